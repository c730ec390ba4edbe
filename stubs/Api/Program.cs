// Stand-in for the CallaTro service API. It sends no mail (it prints each mail on its console),
// starts no tunnel and takes no payment. It keeps its accounts in accounts.json in its working
// folder.
using System;
using System.IO;
using System.Net;

namespace Api
{
    public static class Program
    {
        public const string ADDRESS = "http://localhost:8041/";

        public static void Main()
        {
            ApiService service = new ApiService(new AccountStore("accounts.json"));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(ADDRESS);
            listener.Start();
            Console.WriteLine("CallaTro API stand-in: it sends no mail (each mail is printed here), starts no tunnel and takes no payment.");
            Console.WriteLine("Listening at " + ADDRESS + " until stopped. Accounts are kept in " + Path.GetFullPath("accounts.json") + ".");
            while (true)
            {
                service.handle(listener.GetContext());
            }
        }
    }
}
