// Stand-in for TigerService, the Windows service that runs OpenVPN for the app. It starts no
// tunnel: it hosts the same contract at the same address, so the app can be run and tried.
using System;
using System.ServiceModel;
using System.Threading;

namespace TigerService
{
    public static class Program
    {
        public const string ADDRESS = "http://localhost:8040/TigerService";

        public static void Main()
        {
            using (ServiceHost host = new ServiceHost(new TigerService(), new Uri(ADDRESS)))
            {
                host.AddServiceEndpoint(typeof(ITigerService), new BasicHttpBinding(), "");
                host.Open();
                Console.WriteLine("TigerService stand-in: starts no VPN tunnel; it only logs what OpenVPN would be given.");
                Console.WriteLine("Listening at " + ADDRESS + " until stopped.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
