// Stand-in exchange server: run it, then start the program with WINHTTP_REDIRECT pointing here.
using System;

namespace Exchange
{
    static class Program
    {
        // Exchange.exe [port]   (default 8800, on 127.0.0.1)
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8800;
            StandInServer server = new StandInServer();
            server.Start(port);
            Console.WriteLine("Stand-in exchange on http://127.0.0.1:" + port + "  (bitmex key " + server.Bitmex.ApiKey +
                              ", bybit key " + server.Bybit.ApiKey + ", upbit access key " + server.Upbit.AccessKey + ")");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
