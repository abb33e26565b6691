// Stand-in for the two servers the program can't reach here: the departure board page of the
// mobile timetable site and the program's own SOAP web service.
// Usage: mono DepartureServer.exe <port> [timetable file]
using System;
using System.Threading;

namespace DepartureServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || args.Length > 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: DepartureServer.exe <port> [timetable file]");
                return 2;
            }
            var server = new Server(port, args.Length > 1 ? args[1] : null);
            server.Start();
            Console.WriteLine("DepartureServer listening on 127.0.0.1:" + port + " with "
                + server.Timetable.Stations.Count + " stations and " + server.Timetable.Lines.Count + " lines");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
