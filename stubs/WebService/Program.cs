// Stand-in for the remote web server the program talks to (PubUtility.website and the SOAP URL in
// Settings.LanriLor_WebReference_MyWebService): one process on 127.0.0.1 that answers the SOAP service
// MyWebService.asmx (namespace http://tempuri.org/), GETs of stored files, and the image upload handler
// /WebInteractive/ImageUpload.ashx. Mono's own System.Web runs the .asmx; Debian's xsp4 does not start on this Mono.
// Usage: mono WebService.exe [--port 8081] [--data DIR] [--seed FILE]
//   DIR is the working data folder (state.json plus the stored files, which are the website root);
//   when DIR has no state.json yet, FILE (default: seed.json beside the exe) is the starting state.
using System;
using System.IO;
using System.Threading;
using System.Web.Hosting;

namespace LanriLor.Stubs.WebService
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 8081;
            string address = "127.0.0.1";
            string exeDir = AppDomain.CurrentDomain.BaseDirectory;
            string dataDir = Environment.GetEnvironmentVariable("LANRILOR_DATA") ?? Path.Combine(Path.GetTempPath(), "lanrilor-data");
            string seedFile = Path.Combine(exeDir, "seed.json");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--address": address = args[i + 1]; break;
                    case "--data": dataDir = args[i + 1]; break;
                    case "--seed": seedFile = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            dataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(dataDir);

            // The application root is the exe's folder (MyWebService.asmx, Web.config, bin/).
            Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", exeDir.TrimEnd('/', '\\'));
            host.Start(address, port, dataDir, Path.GetFullPath(seedFile));
            Console.WriteLine("WebService listening on http://{0}:{1}/ data {2}", address, port, dataDir);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
