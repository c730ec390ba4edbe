/*
 * Shows whichever server has answered a ping fastest so far, labelled Recommended. It listens for
 * every PingComplete broadcast by server view models and adopts a message's server when it beats
 * the current time.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MyToolkit.Messaging;
using CallaTro.Commands;
using CallaTro.Models;
using CallaTro.Utils;
using CallaTro.Utils.Messages;

namespace CallaTro.ViewModels
{
    class RecommendedServerViewModel : ServerViewModel
    {
        public ICommand infoCommand { get; private set; }

        public string serverName
        {
            get
            {
                return "Recommended";
            }
        }

        public RecommendedServerViewModel(Server model, ICommand infoCommand)
            : base(model)
        {
            this.infoCommand = infoCommand;

            Messenger.Default.Register<PingComplete>(this, (msg =>
            {
                // A value of -1 means no reply yet, so the first result is taken; after that only
                // a lower time wins. For example, with a current 80 an incoming 45 switches
                // servers, but an incoming 120 does not.
                if (ping == -1 || (msg.ping != -1 && msg.ping < ping))
                {
                    ping = msg.ping;
                    this.model = msg.server;
                    OnPropertyChanged("serverName");
                    OnPropertyChanged("name");
                    OnPropertyChanged("flag");
                    OnPropertyChanged("is_favorite");
                }
            }));
        }

        public void unregisterPingListener()
        {
            Console.WriteLine("Recommended server: unregister PingComplete listener");
            // Without this call the instance keeps reacting to every later PingComplete.
            Messenger.Default.Deregister<PingComplete>(this);
        }
    }
}
