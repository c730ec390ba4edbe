/*
 * Wraps the app's HTTP API calls behind one shared instance. Each request builds a fresh
 * HttpClient, sends a form POST or a GET (most carry the session token as an api_key query value),
 * deserializes the JSON reply and reports through an OnSuccess or OnError callback instead of a
 * return value. Most replies are checked for a status of "success", and on failure the first error
 * message is passed on; the password-reset and resend-email replies are read dynamically through a
 * success flag instead. Several token-bearing calls react to 403 Forbidden by logging in again
 * with the stored email and password and then calling themselves with a raised retry count.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Exceptionless;
using MyToolkit.Messaging;
using Newtonsoft.Json;
using CallaTro.Models.Responses;
using CallaTro.Utils.Messages;

namespace CallaTro.Utils
{
    /// <summary>
    /// Callers reach it only through Instance, since the constructor is private; every public
    /// method completes its Task after exactly one of its callbacks has been invoked for the common
    /// paths, except that a callback which itself throws inside the try is followed by onError with
    /// ERROR_UNKNOWN.
    /// </summary>
    class Net
    {
        /// <summary>
        /// Created on the first read of Instance and reused for every later call.
        /// </summary>
        private static Net _instance;

        /// <summary>
        /// The object handed over depends on the call: the deserialized data part of the reply for
        /// login, servers, certificate, configuration and account info, and null for the calls that
        /// only confirm success.
        /// </summary>
        public delegate void OnSuccess(Object data);

        /// <summary>
        /// Receives either the first server-side error message, a message field from the dynamic
        /// replies, or ERROR_UNKNOWN when an exception was caught.
        /// </summary>
        public delegate void OnError(String error);

        /// <summary>
        /// Compared against the status field of every typed reply; any other value, including a
        /// missing one, takes the error path.
        /// </summary>
        public const string STATUS_SUCCESS = "success";
        public const string STATUS_ERROR = "error";
        /// <summary>
        /// The only text OnError gets when an exception is caught, so network failures, non-success
        /// HTTP codes, bad JSON and throwing callbacks all look alike to the caller.
        /// </summary>
        public const string ERROR_UNKNOWN = "Something went wrong. Please retry.";

        /// <summary>
        /// Shared by all requests; submitReport has a parameter with the same name, so there this
        /// field is reached as this.log.
        /// </summary>
        Log log;

        public static Net Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Net();
                }
                return _instance;
            }
        }

        private Net()
        {
            // Runs once, when Instance first creates the object.
            log = new Log(Constants.TIGER_LOG, false);
        }

        /// <summary>
        /// No BaseAddress is set, so every Constants endpoint passed to GetAsync or PostAsync has
        /// to be an absolute URI.
        /// </summary>
        private HttpClient getHttpClient()
        {
            var client = new HttpClient(new HttpClientHandler());

            // Only when the base URL contains "developer" does each request also carry a Basic
            // Authorization header; otherwise requests go out without one.
            if (Constants.BASE_URL.Contains("developer"))
            {
                // Basic authentication expects base64 of "user:password" in UTF-8, which the next
                // line builds from this fixed pair.
                var byteArray = System.Text.Encoding.UTF8.GetBytes("BASIC_AUTH_USER:BASIC_AUTH_PASSWORD");
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(byteArray));
            }

            return client;
        }

        /// <summary>
        /// Logs in again from the email and password held in Session and forwards login's outcome
        /// unchanged; the retry paths below pass empty callbacks, so a failed refresh is not
        /// reported and the retried call simply runs with whatever token Session then holds.
        /// </summary>
        public async Task refreshToken(OnSuccess onSuccess, OnError onError)
        {
            await login(new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("email", Session.getEmail()),
                new KeyValuePair<string, string>("password", Session.getPassword())
            },
                delegate (Object data)
                {
                    onSuccess(data);
                },
                delegate (String error)
                {
                    onError(error);
                }
            );
        }

        /// <summary>
        /// Posts the given form fields to the login endpoint; on a "success" status the reply data
        /// is stored in Session before onSuccess runs, so callbacks can already read the new
        /// session.
        /// </summary>
        public async Task login(List<KeyValuePair<string, string>> parameters, OnSuccess onSuccess, OnError onError)
        {
            var client = getHttpClient();

            try
            {
                var postContent = new FormUrlEncodedContent(parameters);
                var response = await client.PostAsync(Constants.API_LOGIN, postContent);

                // Turns any non-2xx status into an exception, which the catch below reports as
                // ERROR_UNKNOWN.
                response.EnsureSuccessStatusCode();

                var responseString = await response.Content.ReadAsStringAsync();
                // Only the status code is logged here, not the reply body.
                log.write("Login: " + response.StatusCode);

                var result = JsonConvert.DeserializeObject<AuthResponse>(responseString);

                if (result.status != STATUS_SUCCESS)
                {
                    onError(getError(result));
                    return;
                }

                Session.login(result.data);

                // Tags later error reports with the session email after Session.login has run.
                Exceptionless.ExceptionlessClient.Default.Configuration.SetUserIdentity(Session.getEmail());

                onSuccess(result.data);
            }
            catch (Exception ex)
            {
                log.write("Login exception: " + ex.Message);
                onError(ERROR_UNKNOWN);
                // Inner exceptions are logged only here, after onError has already been called, so
                // the extra detail reaches the log alone.
                if (ex.InnerException != null)
                {
                    log.write("Login inner exception: " + ex.InnerException.Message);
                    log.write(ex.InnerException.StackTrace);
                }
            }
        }

        /// <summary>
        /// Besides the status check, a reply that says "success" but still has errors is treated as
        /// a failure.
        /// </summary>
        public async Task register(List<KeyValuePair<string, string>> parameters, OnSuccess onSuccess, OnError onError)
        {
            var client = getHttpClient();

            try
            {
                var postContent = new FormUrlEncodedContent(parameters);
                var response = await client.PostAsync(Constants.API_REGISTER, postContent);

                response.EnsureSuccessStatusCode();

                var responseString = await response.Content.ReadAsStringAsync();
                log.write("Register: " + responseString);

                var result = JsonConvert.DeserializeObject<Response>(responseString);

                if (result.status != STATUS_SUCCESS || result.hasErrors())
                {
                    onError(getError(result));
                    return;
                }

                onSuccess(null);
            }
            catch (Exception ex)
            {
                log.write("Register exception: " + ex.Message);
                onError(ERROR_UNKNOWN);
            }
        }

        /// <summary>
        /// Unlike the other calls there is no EnsureSuccessStatusCode, so a non-2xx reply body is
        /// still parsed and its message shown; only unparsable JSON or a transport failure ends in
        /// ERROR_UNKNOWN.
        /// </summary>
        public async Task passwordReset(List<KeyValuePair<string, string>> parameters, OnSuccess onSuccess, OnError onError)
        {
            var client = getHttpClient();

            try
            {
                var postContent = new FormUrlEncodedContent(parameters);
                var response = await client.PostAsync(Constants.API_PASSWORD_RESET, postContent);
                var responseString = await response.Content.ReadAsStringAsync();
                log.write("Password reset: " + responseString);

                dynamic result = JsonConvert.DeserializeObject(responseString);

                // A reply without a success field gives null here, which is not equal to true, so
                // it takes the error path; a missing message then reaches onError as null.
                if (result.success != true)
                {
                    onError((string)result.message);
                    return;
                }

                onSuccess(null);
            }
            catch (Exception ex)
            {
                log.write("Password reset exception: " + ex.Message);
                onError(ERROR_UNKNOWN);
            }
        }

        /// <summary>
        /// Requests the server list with the session token; on 403 it refreshes the token and
        /// retries itself, the incremented retryCount bounding the depth, e.g. with a limit of 2
        /// calls 0 and 1 may retry while call 2 lets EnsureSuccessStatusCode throw on 403 and
        /// report ERROR_UNKNOWN.
        /// </summary>
        public async Task getServers(OnSuccess onSuccess, OnError onError, int retryCount = 0)
        {
            var client = getHttpClient();

            try
            {
                var response = await client.GetAsync(Constants.API_SERVERS + "?api_key=" + Session.getToken());

                if (response.StatusCode == HttpStatusCode.Forbidden && retryCount < Constants.API_MAX_RETRIES)
                {
                    log.write("Servers: 403 Forbidden. Refreshing API token.");
                    await refreshToken(delegate (Object data)
                    {
                    },
                    delegate (String error)
                    {
                    }
                    );
                    // The retried call gets wrappers around the caller's callbacks, so the outcome
                    // of the deepest attempt is what the caller sees, and the return below keeps
                    // this call from reporting a second time.
                    await getServers(
                        delegate (Object data)
                        {
                            onSuccess(data);
                        },
                        delegate (String error)
                        {
                            onError(error);
                        },
                        ++retryCount
                    );
                    return;
                }

                // A 402 reply is broadcast for other parts of the app to react to, and
                // EnsureSuccessStatusCode then still throws, so the caller also gets
                // ERROR_UNKNOWN.
                if (response.StatusCode == HttpStatusCode.PaymentRequired)
                {
                    Messenger.Default.Send(new Error402());
                }

                response.EnsureSuccessStatusCode();

                var responseString = await response.Content.ReadAsStringAsync();
                var result = JsonConvert.DeserializeObject<ServersResponse>(responseString);

                if (result.status != STATUS_SUCCESS)
                {
                    onError(getError(result));
                    return;
                }

                onSuccess(result.data);
            }
            catch (Exception ex)
            {
                log.write("Servers exception: " + ex.Message);
                onError(ERROR_UNKNOWN);
            }
        }

        /// <summary>
        /// Same flow as getServers, for the certificate endpoint, with the reply data passed to
        /// onSuccess.
        /// </summary>
        public async Task getCertificate(OnSuccess onSuccess, OnError onError, int retryCount = 0)
        {
            var client = getHttpClient();

            try
            {
                var response = await client.GetAsync(Constants.API_CERTIFICATE + "?api_key=" + Session.getToken());

                if (response.StatusCode == HttpStatusCode.Forbidden && retryCount < Constants.API_MAX_RETRIES)
                {
                    log.write("Certificate: 403 Forbidden. Refreshing API token.");
                    await refreshToken(delegate (Object data)
                    {
                    },
                    delegate (String error)
                    {
                    }
                    );
                    await getCertificate(
                        delegate (Object data)
                        {
                            onSuccess(data);
                        },
                        delegate (String error)
                        {
                            onError(error);
                        },
                        ++retryCount
                    );
                    return;
                }

                if (response.StatusCode == HttpStatusCode.PaymentRequired)
                {
                    Messenger.Default.Send(new Error402());
                }

                response.EnsureSuccessStatusCode();

                var responseString = await response.Content.ReadAsStringAsync();
                var result = JsonConvert.DeserializeObject<CertificateResponse>(responseString);

                if (result.status != STATUS_SUCCESS)
                {
                    onError(getError(result));
                    return;
                }

                onSuccess(result.data);
            }
            catch (Exception ex)
            {
                log.write("Certificate exception: " + ex.Message);
                onError(ERROR_UNKNOWN);
            }
        }

        /// <summary>
        /// Asks for one server's configuration, identified by its short name, and passes the
        /// returned string data to onSuccess.
        /// </summary>
        public async Task getConfiguration(String serverShortName, OnSuccess onSuccess, OnError onError, int retryCount = 0)
        {
            var client = getHttpClient();

            // Built outside the try, so an exception from Session here leaves the method instead
            // of reaching onError; values are appended unescaped, e.g. short name "ab" gives
            // API_CONFIGURATION/ab?api_key=…&protocol=…&openvpn_version=2.4.1&os=windows&app_version=….
            string configUri = Constants.API_CONFIGURATION + "/" + serverShortName
                + "?api_key=" + Session.getToken()
                + "&protocol=" + Session.getPrefProtocol()
                + "&openvpn_version=2.4.1"
                + "&os=windows"
                + "&app_version=" + Constants.APP_VERSION;

            try
            {
                var response = await client.GetAsync(configUri);

                if (response.StatusCode == HttpStatusCode.Forbidden && retryCount < Constants.API_MAX_RETRIES)
                {
                    log.write("Configuration: 403 Forbidden. Refreshing API token.");
                    await refreshToken(delegate (Object data)
                    {
                    },
                    delegate (String error)
                    {
                    }
                    );
                    // The server short name is passed along so the retry requests the same
                    // configuration.
                    await getConfiguration(
                        serverShortName,
                        delegate (Object data)
                        {
                            onSuccess(data);
                        },
                        delegate (String error)
                        {
                            onError(error);
                        },
                        ++retryCount
                    );
                    return;
                }

                if (response.StatusCode == HttpStatusCode.PaymentRequired)
                {
                    Messenger.Default.Send(new Error402());
                }

                response.EnsureSuccessStatusCode();

                var responseString = await response.Content.ReadAsStringAsync();
                log.write("Configuration: " + response.StatusCode);
                var result = JsonConvert.DeserializeObject<StringResponse>(responseString);

                if (result.status != STATUS_SUCCESS)
                {
                    onError(getError(result));
                    return;
                }

                onSuccess(result.data);
            }
            catch (Exception ex)
            {
                log.write("Configuration exception: " + ex.Message);
                onError(ERROR_UNKNOWN);
            }
        }

        /// <summary>
        /// Has no 403 retry: an expired token makes EnsureSuccessStatusCode throw and the caller
        /// sees ERROR_UNKNOWN.
        /// </summary>
        public async Task setFavorite(String hostname, OnSuccess onSuccess, OnError onError)
        {
            var parameters = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("hostname", hostname)
            };
            var client = getHttpClient();

            try
            {
                var postContent = new FormUrlEncodedContent(parameters);
                var response = await client.PostAsync(Constants.API_SET_FAVORITE + "?api_key=" + Session.getToken(), postContent);

                response.EnsureSuccessStatusCode();

                var responseString = await response.Content.ReadAsStringAsync();
                log.write("Set favorite: " + responseString);

                var result = JsonConvert.DeserializeObject<Response>(responseString);

                if (result.status != STATUS_SUCCESS)
                {
                    onError(getError(result));
                    return;
                }

                onSuccess(null);
            }
            catch (Exception ex)
            {
                log.write("Set favorite exception: " + ex.Message);
                onError(ERROR_UNKNOWN);
            }
        }

        /// <summary>
        /// Same refresh-and-retry flow as getServers, without the 402 broadcast.
        /// </summary>
        public async Task getAccountInfo(OnSuccess onSuccess, OnError onError, int retryCount = 0)
        {
            var client = getHttpClient();

            try
            {
                var response = await client.GetAsync(Constants.API_ACCOUNT_INFO + "?api_key=" + Session.getToken());

                if (response.StatusCode == HttpStatusCode.Forbidden && retryCount < Constants.API_MAX_RETRIES)
                {
                    log.write("Account info: 403 Forbidden. Refreshing API token.");
                    await refreshToken(delegate (Object data)
                    {
                    },
                    delegate (String error)
                    {
                    }
                    );
                    await getAccountInfo(
                        delegate (Object data)
                        {
                            onSuccess(data);
                        },
                        delegate (String error)
                        {
                            onError(error);
                        },
                        ++retryCount
                    );
                    return;
                }

                response.EnsureSuccessStatusCode();

                var responseString = await response.Content.ReadAsStringAsync();
                log.write("Account info: " + response.StatusCode);

                var result = JsonConvert.DeserializeObject<AccountInfoResponse>(responseString);

                if (result.status != STATUS_SUCCESS)
                {
                    onError(getError(result));
                    return;
                }

                onSuccess(result.data);
            }
            catch (Exception ex)
            {
                log.write("Account info exception: " + ex.Message);
                onError(ERROR_UNKNOWN);
            }
        }

        /// <summary>
        /// Sends the user's feedback together with the OS version, app version and a log text, the
        /// log being UTF-8 bytes encoded as base64 for the form field.
        /// </summary>
        public async Task submitReport(String feedback, String log, OnSuccess onSuccess, OnError onError, int retryCount = 0)
        {
            var client = getHttpClient();

            try
            {
                // Built inside the try: a null log throws from GetBytes and ends in onError.
                var parameters = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("os", Environment.OSVersion.ToString()),
                    new KeyValuePair<string, string>("appVersion", Constants.APP_VERSION),
                    new KeyValuePair<string, string>("log", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(log))),
                    new KeyValuePair<string, string>("customerMessage", feedback)
                };
                var postContent = new FormUrlEncodedContent(parameters);
                var response = await client.PostAsync(Constants.API_SUBMIT_REPORT + "?api_key=" + Session.getToken(), postContent);

                if (response.StatusCode == HttpStatusCode.Forbidden && retryCount < Constants.API_MAX_RETRIES)
                {
                    this.log.write("Submit report: 403 Forbidden. Refreshing API token.");
                    await refreshToken(delegate (Object data)
                    {
                    },
                    delegate (String error)
                    {
                    }
                    );
                    // The raw log text is passed on, so the retry encodes it again from scratch
                    // rather than reusing the encoded form.
                    await submitReport(
                        feedback,
                        log,
                        delegate (Object data)
                        {
                            onSuccess(data);
                        },
                        delegate (String error)
                        {
                            onError(error);
                        },
                        ++retryCount
                    );
                    return;
                }

                response.EnsureSuccessStatusCode();

                var responseString = await response.Content.ReadAsStringAsync();
                this.log.write("Submit report: " + responseString);

                var result = JsonConvert.DeserializeObject<Response>(responseString);

                if (result.status != STATUS_SUCCESS)
                {
                    onError(getError(result));
                    return;
                }

                onSuccess(null);
            }
            catch (Exception ex)
            {
                this.log.write("Submit report exception: " + ex.Message);
                onError(ERROR_UNKNOWN);
            }
        }

        /// <summary>
        /// The address is written to the log before the request, so it appears there even if the
        /// request fails.
        /// </summary>
        public async Task resendEmail(String email, OnSuccess onSuccess, OnError onError)
        {
            log.write("Resend email to: " + email);

            var parameters = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("email", email)
            };
            var client = getHttpClient();

            try
            {
                var postContent = new FormUrlEncodedContent(parameters);
                var response = await client.PostAsync(Constants.API_RESEND_EMAIL, postContent);

                response.EnsureSuccessStatusCode();

                var responseString = await response.Content.ReadAsStringAsync();
                log.write("Resend email: " + responseString);

                // Read the same way as passwordReset: only a success flag equal to true counts,
                // otherwise its message is forwarded.
                dynamic result = JsonConvert.DeserializeObject(responseString);

                if (result.success != true)
                {
                    onError((string)result.message);
                    return;
                }

                onSuccess(null);
            }
            catch (Exception ex)
            {
                log.write("Resend email exception: " + ex.Message);
                onError(ERROR_UNKNOWN);
            }
        }

        /// <summary>
        /// Records consent with the flags as the literal strings "true" or "false", and retries
        /// once per level after a token refresh on 403 like the other token calls.
        /// </summary>
        public async Task acceptGdpr(Boolean marketingOptIn, OnSuccess onSuccess, OnError onError, int retryCount = 0)
        {
            var parameters = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("gdpr_acknowledged", "true"),
                new KeyValuePair<string, string>("gdpr_marketing_opt_in", (marketingOptIn ? "true" : "false"))
            };
            var client = getHttpClient();

            try
            {
                var postContent = new FormUrlEncodedContent(parameters);
                var response = await client.PostAsync(Constants.API_GDPR + "?api_key=" + Session.getToken(), postContent);

                if (response.StatusCode == HttpStatusCode.Forbidden && retryCount < Constants.API_MAX_RETRIES)
                {
                    log.write("Accept gdpr: 403 Forbidden. Refreshing API token.");
                    await refreshToken(delegate (Object data)
                    {
                    },
                    delegate (String error)
                    {
                    }
                    );
                    // marketingOptIn is carried into the retry so the repeated request sends the
                    // same choice.
                    await acceptGdpr(
                        marketingOptIn,
                        delegate (Object data)
                        {
                            onSuccess(data);
                        },
                        delegate (String error)
                        {
                            onError(error);
                        },
                        ++retryCount
                    );
                    return;
                }

                response.EnsureSuccessStatusCode();

                var responseString = await response.Content.ReadAsStringAsync();
                log.write("Accept gdpr: " + responseString);

                var result = JsonConvert.DeserializeObject<Response>(responseString);

                if (result.status != STATUS_SUCCESS)
                {
                    onError(getError(result));
                    return;
                }

                onSuccess(null);
            }
            catch (Exception ex)
            {
                log.write("Accept gdpr exception: " + ex.Message);
                onError(ERROR_UNKNOWN);
            }
        }

        /// <summary>
        /// Reads the first entry of the reply's errors; every caller runs it inside its try, so if
        /// errors is null or empty the resulting exception ends as ERROR_UNKNOWN instead of a
        /// server message.
        /// </summary>
        private String getError(Response response)
        {
            return response.errors[0].message;
        }
    }
}
