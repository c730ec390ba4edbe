// Stand-in for the CallaTro service API: answers each call in the shapes that the app's Net reads.
// It sends no mail (it prints each mail on its console), starts no tunnel and takes no payment.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json;

namespace Api
{
    public class ApiService
    {
        private const string CONFIGURATION_ROUTE = "GET /api/v3/app/config/openvpn.json/";

        /// <summary>
        /// host_name, short_name, ip_address, verbose_name, country and server_id of each server.
        /// The loopback addresses answer the app's pings.
        /// </summary>
        private static readonly string[][] SERVERS =
        {
            new[] { "nl1.vpn.callatro.test", "nl1", "127.0.0.2", "Amsterdam", "NL", "1" },
            new[] { "de1.vpn.callatro.test", "de1", "127.0.0.3", "Frankfurt", "DE", "2" },
            new[] { "us1.vpn.callatro.test", "us1", "127.0.0.4", "New York", "US", "3" }
        };

        private AccountStore accounts;

        public ApiService(AccountStore accounts)
        {
            this.accounts = accounts;
        }

        public void handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string route = request.HttpMethod + " " + request.Url.AbsolutePath;
            int status = 200;
            object body;
            try
            {
                NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd());
                body = answer(route, request.QueryString, form, ref status);
            }
            catch (Exception ex)
            {
                status = 500;
                body = error("request", ex.Message);
            }
            Console.WriteLine(route + " -> " + status);

            byte[] bytes = Encoding.UTF8.GetBytes(body as string ?? JsonConvert.SerializeObject(body));
            context.Response.StatusCode = status;
            context.Response.ContentType = body is string ? "text/plain; charset=utf-8" : "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private object answer(string route, NameValueCollection query, NameValueCollection form, ref int status)
        {
            Account account = accounts.findByToken(query["api_key"]);
            if (query["api_key"] != null && account == null)
            {
                status = 403;
                return error("api_key", "This token is not valid. Please sign in again.");
            }

            switch (route)
            {
                case "POST /api/v3/auth/register.json":
                    return register(form);
                case "POST /api/v3/auth/login.json":
                    return login(form["email"], form["password"]);
                case "POST /api/auth/email/resend-confirmation-mail":
                    return resendConfirmationMail(form["email"]);
                case "POST /api/v3/auth/passwordrecovery.json":
                    return recoverPassword(form["email"]);
                case "GET /confirm":
                    return confirm(query["code"], ref status);
                case "GET /api/v3/auth/account_info.json":
                    return refusal(account, false, ref status) ?? accountInfo(account);
                case "GET /api/v3/app/servers.json":
                    return refusal(account, true, ref status) ?? success(servers(account));
                case "POST /api/v3/app/set_favorites.json":
                    return refusal(account, false, ref status) ?? toggleFavorite(account, form["hostname"]);
                case "GET /api/v3/app/config/openvpn/ca.crt.json":
                    return refusal(account, true, ref status) ?? success(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ca.crt")));
                case "POST /api/v3/app/acceptGdpr.json":
                    return refusal(account, false, ref status) ?? acceptGdpr(account, form);
                case "POST /api/v3/app/debuglog.json":
                    return refusal(account, false, ref status) ?? writeReport(account, form);
            }
            if (route.StartsWith(CONFIGURATION_ROUTE))
            {
                return refusal(account, true, ref status) ?? configuration(route.Substring(CONFIGURATION_ROUTE.Length), query["protocol"]);
            }

            status = 404;
            return error("path", "There is no such call.");
        }

        /// <summary>
        /// 403 without a signed-in account; 402 where the call needs an account that has not
        /// expired. Null where the call may go on.
        /// </summary>
        private object refusal(Account account, bool needsActiveAccount, ref int status)
        {
            if (account == null)
            {
                status = 403;
                return error("api_key", "Please sign in.");
            }
            if (needsActiveAccount && account.isExpired())
            {
                status = 402;
                return error("account", "Your account has expired.");
            }
            return null;
        }

        private object register(NameValueCollection form)
        {
            string email = form["email"];
            if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(form["password"]))
            {
                return error("email", "Please fill in your email and password.");
            }
            if (accounts.findByEmail(email) != null)
            {
                return error("email", "This email is already registered.");
            }

            Account account = new Account
            {
                email = email,
                password = form["password"],
                confirmationCode = secret(),
                vpnUsername = "u" + secret().Substring(0, 12),
                vpnPassword = secret(),
                expiresAt = DateTime.Now.AddDays(7),
                trafficMbAllowed = 500,
                trafficMbLeft = 500,
                maxConnections = 1,
                gdprAcknowledged = form["gdpr_acknowledged"] == "true",
                gdprMarketingOptIn = form["gdpr_marketing_opt_in"] == "true"
            };
            accounts.add(account);
            printConfirmationMail(account);
            return success(null);
        }

        private object login(string email, string password)
        {
            Account account = accounts.findByEmail(email);
            if (account == null || account.password != password)
            {
                return error("email", "Wrong email or password.");
            }
            if (!account.confirmed)
            {
                return error("email", "Please check your mailbox and confirm your email address first.");
            }

            account.token = secret();
            accounts.save();
            return success(new
            {
                token = account.token,
                vpn_username = account.vpnUsername,
                vpn_password = account.vpnPassword,
                vpn_max_connections = account.maxConnections,
                vpn_enabled = !account.isExpired()
            });
        }

        private object resendConfirmationMail(string email)
        {
            Account account = accounts.findByEmail(email);
            if (account == null || account.confirmed)
            {
                return new { success = false, message = "No account awaits confirmation for this email." };
            }
            printConfirmationMail(account);
            return new { success = true, message = "The confirmation mail was sent again." };
        }

        private object recoverPassword(string email)
        {
            Account account = accounts.findByEmail(email);
            if (account == null)
            {
                return new { success = false, message = "No account has this email." };
            }
            printMail(account.email, "Reset your CallaTro password",
                "Reset your password on the CallaTro website. (This stand-in does not rebuild the website.)");
            return new { success = true, message = "We sent you a mail to reset your password." };
        }

        private string confirm(string code, ref int status)
        {
            Account account = accounts.findByConfirmationCode(code);
            if (account == null)
            {
                status = 404;
                return "This confirmation link is not valid.";
            }
            account.confirmed = true;
            accounts.save();
            return "The mailbox " + account.email + " is confirmed. You can sign in now.";
        }

        private object accountInfo(Account account)
        {
            return success(new
            {
                max_connections = account.maxConnections,
                is_trial_account = true,
                traffic_mb_allowed = account.trafficMbAllowed,
                traffic_mb_left = account.trafficMbLeft,
                vpn_enabled = !account.isExpired(),
                plan = "trial",
                expires_at = account.expiresAt.ToString("yyyy-MM-dd HH:mm:ss"),
                date_now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                trial_days_allowed = 7,
                gdpr_acknowledged = account.gdprAcknowledged,
                gdpr_marketing_opt_in = account.gdprMarketingOptIn
            });
        }

        private object servers(Account account)
        {
            return SERVERS.Select(s => new
            {
                host_name = s[0],
                short_name = s[1],
                ip_address = s[2],
                verbose_name = s[3],
                country = s[4],
                server_id = s[5],
                is_favorite = account.favorites.Contains(s[0])
            }).ToList();
        }

        /// <summary>
        /// The app sends this same call to mark a favourite and to unmark it.
        /// </summary>
        private object toggleFavorite(Account account, string hostname)
        {
            if (!SERVERS.Any(s => s[0] == hostname))
            {
                return error("hostname", "There is no such server.");
            }
            if (!account.favorites.Remove(hostname))
            {
                account.favorites.Add(hostname);
            }
            accounts.save();
            return success(null);
        }

        private object configuration(string shortName, string protocol)
        {
            string[] server = SERVERS.FirstOrDefault(s => s[1] == shortName);
            if (server == null)
            {
                return error("server", "There is no such server.");
            }
            bool tcp = protocol == "tcp";
            return success("client\ndev tun\nproto " + (tcp ? "tcp" : "udp") + "\nremote " + server[0] + " " + (tcp ? "443" : "1194") + "\n");
        }

        private object acceptGdpr(Account account, NameValueCollection form)
        {
            account.gdprAcknowledged = form["gdpr_acknowledged"] == "true";
            account.gdprMarketingOptIn = form["gdpr_marketing_opt_in"] == "true";
            accounts.save();
            return success(null);
        }

        private object writeReport(Account account, NameValueCollection form)
        {
            string log = Encoding.UTF8.GetString(Convert.FromBase64String(form["log"] ?? ""));
            Directory.CreateDirectory("reports");
            string path = Path.GetFullPath(Path.Combine("reports", "report-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".txt"));
            File.WriteAllText(path, "Account: " + account.email + "\nOS: " + form["os"] + "\nApp version: " + form["appVersion"]
                + "\nMessage: " + form["customerMessage"] + "\nLog:\n" + log);
            Console.WriteLine("Report written to " + path);
            return success(null);
        }

        private void printConfirmationMail(Account account)
        {
            printMail(account.email, "Confirm your CallaTro account",
                "Open this link to confirm your mailbox: " + Program.ADDRESS + "confirm?code=" + account.confirmationCode);
        }

        private static void printMail(string to, string subject, string text)
        {
            Console.WriteLine("--- Mail to " + to + " (printed here, not sent) ---");
            Console.WriteLine("Subject: " + subject);
            Console.WriteLine(text);
            Console.WriteLine("---");
        }

        private static object success(object data)
        {
            return new { status = "success", data = data };
        }

        private static object error(string field, string message)
        {
            return new { status = "error", errors = new[] { new { @for = field, message = message } } };
        }

        private static string secret()
        {
            byte[] bytes = new byte[16];
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                random.GetBytes(bytes);
            }
            return BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
        }
    }
}
