// Stand-in for the document-management web service that Api (src/Api.cs) calls: starts
// StandInServer on the listen prefix given as the argument, with settings.json beside the program.
using System;
using System.IO;
using System.Threading;

namespace Stubs.Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            StandInServer server = new StandInServer(args[0], Path.Combine(AppContext.BaseDirectory, "settings.json"));
            server.Start();
            Console.WriteLine("Stand-in service listening on " + args[0] + "; Ctrl+C stops it.");
            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            server.Stop();
        }
    }
}
