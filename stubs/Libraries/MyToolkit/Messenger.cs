// Stand-in for MyToolkit's Messenger, which NuGet doesn't serve: it hands on to the served
// CommunityToolkit.Mvvm's StrongReferenceMessenger.
using System;
using CommunityToolkit.Mvvm.Messaging;

namespace MyToolkit.Messaging
{
    public class Messenger
    {
        public static Messenger Default { get; } = new Messenger();

        private readonly StrongReferenceMessenger messenger = new StrongReferenceMessenger();

        public void Register<T>(object receiver, Action<T> action) where T : class
        {
            messenger.Register<object, T>(receiver, (r, message) => action(message));
        }

        public void Send<T>(T message) where T : class
        {
            messenger.Send(message);
        }

        public void Deregister<T>(object receiver) where T : class
        {
            messenger.Unregister<T>(receiver);
        }
    }
}
