// Stand-in plumbing for the IIS pipeline in front of the remote web service: hands one HttpListener request
// (verb, headers including SOAPAction, body) to System.Web's HttpRuntime and copies its answer back.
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
    /// Reads the whole request body into memory when it is built and reports that body as fully
    /// preloaded, so ReadEntityBody gives 0 and Content-Length is answered with the body's length.
    /// The response body is collected in memory and written once, with its length, on the final
    /// flush. Headers sent after that are dropped, as are Content-Length, Transfer-Encoding,
    /// Connection and Keep-Alive from the runtime. EndOfRequest closes the response and releases
    /// WaitForEnd, which otherwise gives up after five minutes. Sending a response from a file
    /// handle throws NotSupportedException.
    /// </summary>
    public class ListenerWorkerRequest : SimpleWorkerRequest
    {
        private readonly HttpListenerContext _context;
        private readonly string _path;
        private readonly byte[] _body;
        private readonly MemoryStream _output = new MemoryStream();
        private readonly ManualResetEvent _ended = new ManualResetEvent(false);
        private bool _headersSent;

        public ListenerWorkerRequest(HttpListenerContext context, string path)
            : base(path.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            _context = context;
            _path = path;
            using (MemoryStream body = new MemoryStream())
            {
                if (context.Request.HasEntityBody)
                    context.Request.InputStream.CopyTo(body);
                _body = body.ToArray();
            }
        }

        public void WaitForEnd()
        {
            _ended.WaitOne(TimeSpan.FromMinutes(5));
        }

        public override string GetUriPath() { return _path; }
        public override string GetFilePath() { return _path; }
        public override string GetRawUrl() { return _context.Request.RawUrl.Replace("//", "/"); }
        public override string GetHttpVerbName() { return _context.Request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/1.1"; }
        public override string GetRemoteAddress() { return _context.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return _context.Request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return _context.Request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return _context.Request.LocalEndPoint.Port; }
        public override string GetServerName() { return _context.Request.Url.Host; }

        public override string GetKnownRequestHeader(int index)
        {
            if (index == HeaderContentLength)
                return _body.Length.ToString();
            return _context.Request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return _context.Request.Headers[name];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            List<string[]> headers = new List<string[]>();
            foreach (string name in _context.Request.Headers.AllKeys)
            {
                if (GetKnownRequestHeaderIndex(name) < 0)
                    headers.Add(new[] { name, _context.Request.Headers[name] });
            }
            return headers.ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return _body; }
        public override int GetPreloadedEntityBodyLength() { return _body.Length; }
        public override int GetTotalEntityBodyLength() { return _body.Length; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            _context.Response.StatusCode = statusCode;
            _context.Response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (_headersSent)
                return;
            if (string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, "Transfer-Encoding", StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, "Connection", StringComparison.OrdinalIgnoreCase)
                || string.Equals(name, "Keep-Alive", StringComparison.OrdinalIgnoreCase))
                return;
            if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
                _context.Response.ContentType = value;
            else
                _context.Response.Headers[name] = value;
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            _output.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (FileStream file = File.OpenRead(filename))
            {
                file.Seek(offset, SeekOrigin.Begin);
                byte[] data = new byte[length < 0 ? file.Length - offset : length];
                int read = file.Read(data, 0, data.Length);
                _output.Write(data, 0, read);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            throw new NotSupportedException();
        }

        public override void FlushResponse(bool finalFlush)
        {
            if (!finalFlush)
                return;
            _headersSent = true;
            byte[] data = _output.ToArray();
            _context.Response.ContentLength64 = data.Length;
            _context.Response.OutputStream.Write(data, 0, data.Length);
        }

        public override void EndOfRequest()
        {
            try
            {
                _context.Response.Close();
            }
            catch (Exception)
            {
            }
            _ended.Set();
        }
    }
}
