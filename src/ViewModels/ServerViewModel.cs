/*
 * Wraps a Server model for binding: it derives display text and a flag image path, exposes the
 * ping time and keeps the favourite flag in step with the server. When the model has an IP
 * address, the constructor starts one ping after a random delay. A successful reply stores the
 * round-trip time and broadcasts PingComplete with this model, which the recommended-server view
 * model uses to pick the fastest server.
 */
using System;
using System.Text;
using System.Windows;
using System.Threading.Tasks;
using CallaTro.Commands;
using CallaTro.Models;
using CallaTro.Utils;
using System.Net.NetworkInformation;
using MyToolkit.Messaging;
using CallaTro.Utils.Messages;

namespace CallaTro.ViewModels
{
    class ServerViewModel : ViewModelBase
    {
        public Server model { get; protected set; }
        public string short_name
        {
            get
            {
                return this.model.short_name;
            }
        }

        public bool is_favorite 
        { 
            get
            {
                return this.model.is_favorite;
            }
            set
            {
                // The model changes before the server call. A failed call sets the flag back.
                this.model.is_favorite = value;
                OnPropertyChanged("is_favorite");

                setFavorite();
            }
        }

        private async void setFavorite()
        {
            await Net.Instance.setFavorite(model.host_name, (data) =>
            {
                // Nothing
            }, (error) =>
            {
                // The flag is inverted from its current value rather than restored from a saved
                // one, which undoes the change the setter made.
                this.model.is_favorite = !this.model.is_favorite;
                OnPropertyChanged("is_favorite");
            });
        }

        public string name 
        { 
            get {
                // With a country, the verbose name and the country are joined, for example "Paris"
                // and "FR" give "Paris, FR"; otherwise only the verbose name is shown.
                if (!string.IsNullOrEmpty(this.model.country))
                {
                    return this.model.verbose_name + ", " + this.model.country;
                }

                return this.model.verbose_name;
            } 
        }

        public string serverName
        {
            get
            {
                return name;
            }
        }

        public string flag
        {
            get {
                // The country code is lower-cased into the file name, so "FR" becomes
                // /Assets/Flags/country_fr.png.
                return "/Assets/Flags/country_" + this.model.country.ToLower() + ".png";
            }
        }

        /// <summary>
        /// -1 stands for no successful reply yet; RecommendedServerViewModel relies on this value.
        /// </summary>
        private long _ping = -1;
        public long ping
        {
            get
            {
                return _ping;
            }
            set
            {
                _ping = value;
                OnPropertyChanged("ping");
            }
        }

        public ServerViewModel(Server model)
        {
            if (model == null)
            {
                throw new Exception("Server model cannot be null");
            }
            this.model = model;
            
            // Without an IP address no ping is sent, and ping stays at -1.
            if (!string.IsNullOrEmpty(this.model.ip_address)) {
                startPing();
            }
        }

        public async void startPing()
        {
            // Add some randomization in order not to flood router
            await Task.Delay(RandomSingleton.Instance.next(3000));

            // Destination IP address
            string who = model.ip_address;

            Ping pingSender = new Ping();

            // When the PingCompleted event is raised,
            // the PingCompletedCallback method is called.
            pingSender.PingCompleted += new PingCompletedEventHandler(PingCompletedCallback);

            // Create a buffer of 32 bytes of data to be transmitted.
            string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
            byte[] buffer = Encoding.ASCII.GetBytes(data);

            // Wait 1 second for a reply.
            int timeout = 1000;

            // Time-to-live of 64, with the don't-fragment flag set.
            PingOptions options = new PingOptions(64, true);

            // Send the ping asynchronously.
            pingSender.SendAsync(who, timeout, buffer, options);
        }

        /// <summary>
        /// Runs when the ping finishes. The Ping object is disposed here because only this handler
        /// still refers to it; cancellation and errors are only logged before the reply is handled.
        /// </summary>
        private void PingCompletedCallback(object sender, PingCompletedEventArgs e)
        {
            ((Ping)sender).Dispose();

            if (e.Cancelled)
            {
                Console.WriteLine("Ping canceled.");
            }

            if (e.Error != null)
            {
                Console.WriteLine("Ping failed:");
                Console.WriteLine(e.Error.ToString());
            }

            DisplayReply(e.Reply);
        }

        public void DisplayReply(PingReply reply)
        {
            if (reply == null)
            {
                return;
            }

            // Only a successful reply updates ping and sends PingComplete. A timeout or any other
            // status is ignored, so ping stays -1 for a server that never answers within the 1000
            // ms timeout.
            if (reply.Status == IPStatus.Success)
            {
                ping = reply.RoundtripTime;
                Messenger.Default.Send(new PingComplete(ping, this.model));
            }
        }
    }
}
