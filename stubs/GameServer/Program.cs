// Stand-in of the game's server (not part of the game).
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// Arguments: [port] (default 9527) [war frame seconds] (default 0.066). Listens on 127.0.0.1 until killed.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 9527;
            var server = new HomeServer(Path.Combine(AppContext.BaseDirectory, "players.json"));
            if (args.Length > 1) server.warServer.frameSeconds = double.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture);
            server.Start(port);
            Console.WriteLine("[server] listening on 127.0.0.1:" + server.port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
