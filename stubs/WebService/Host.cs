// Stand-in for the remote web server's HTTP front (the IIS site behind PubUtility.website): an HttpListener
// inside the ASP.NET application domain. *.asmx and *.ashx requests go to System.Web's HttpRuntime; every other
// GET is a stored file under the working data folder (the website root). Paths are normalised first, since the
// client writes website + "/WebInteractive/..." with website ending in "/".
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace LanriLor.Stubs.WebService
{
    /// <summary>
    /// Starts a background thread that takes each incoming request and queues it on the thread
    /// pool. Serve sends .asmx and .ashx paths through ListenerWorkerRequest to HttpRuntime and
    /// waits for the request to end. Any other path is looked up with Store.MapPath, giving 404 for
    /// other verbs and for unmapped or missing files. A throw gives 500, with the error written to
    /// stderr. Returning null from InitializeLifetimeService keeps the remoted object alive.
    /// </summary>
    public class Host : MarshalByRefObject
    {
        private HttpListener _listener;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Start(string address, int port, string dataDir, string seedFile)
        {
            Store.Open(dataDir, seedFile);
            _listener = new HttpListener();
            _listener.Prefixes.Add("http://" + address + ":" + port + "/");
            _listener.Start();
            Thread thread = new Thread(Listen);
            thread.IsBackground = true;
            thread.Start();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    continue;
                }
                ThreadPool.QueueUserWorkItem(Serve, context);
            }
        }

        private static void Serve(object state)
        {
            HttpListenerContext context = (HttpListenerContext)state;
            try
            {
                string path = NormalisePath(context.Request.Url.AbsolutePath);
                string lower = path.ToLowerInvariant();
                if (lower.EndsWith(".asmx") || lower.EndsWith(".ashx") || lower.Contains(".asmx/"))
                {
                    ListenerWorkerRequest request = new ListenerWorkerRequest(context, path);
                    HttpRuntime.ProcessRequest(request);
                    request.WaitForEnd();
                }
                else
                {
                    ServeFile(context, path);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                try
                {
                    context.Response.StatusCode = 500;
                    context.Response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>"//WebInteractive/x" and "/a/./b" become "/WebInteractive/x" and "/a/b".</summary>
        private static string NormalisePath(string path)
        {
            List<string> parts = new List<string>();
            foreach (string part in Uri.UnescapeDataString(path).Replace('\\', '/').Split('/'))
            {
                if (part.Length == 0 || part == ".")
                    continue;
                if (part == "..")
                {
                    if (parts.Count > 0)
                        parts.RemoveAt(parts.Count - 1);
                    continue;
                }
                parts.Add(part);
            }
            return "/" + string.Join("/", parts);
        }

        private static void ServeFile(HttpListenerContext context, string path)
        {
            HttpListenerResponse response = context.Response;
            string file = Store.MapPath(path);
            if (context.Request.HttpMethod != "GET" && context.Request.HttpMethod != "HEAD" || file == null || !File.Exists(file))
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }
            byte[] data = File.ReadAllBytes(file);
            response.ContentType = MimeMapping.GetMimeMapping(file);
            response.ContentLength64 = data.Length;
            if (context.Request.HttpMethod == "GET")
                response.OutputStream.Write(data, 0, data.Length);
            response.Close();
        }
    }
}
