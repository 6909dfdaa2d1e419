// Stands in for xsp4, whose front end does not load on this Mono (Mono.Security lost its old TLS types): serves --root's .asmx on --address:--port through ASP.NET's own hosting.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Hosting;

public class StationHost : MarshalByRefObject {
    public static void Main(string[] args) {
        string address = "127.0.0.1", port = "8080", root = ".";
        for (int i = 0; i + 1 < args.Length; i++) {
            if (args[i] == "--address") address = args[i + 1];
            if (args[i] == "--port") port = args[i + 1];
            if (args[i] == "--root") root = args[i + 1];
        }
        StationHost host = (StationHost)ApplicationHost.CreateApplicationHost(typeof(StationHost), "/", Path.GetFullPath(root));
        host.Serve("http://" + address + ":" + port + "/");
    }

    public void Serve(string prefix) {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        // Requests are handled one at a time on this thread, and each one blocks the next until
        // EndOfRequest, unlike xsp4, which serves requests concurrently.
        while (true)
            HttpRuntime.ProcessRequest(new WorkerRequest(listener.GetContext()));
    }

    class WorkerRequest : SimpleWorkerRequest {
        readonly HttpListenerContext context;
        readonly byte[] body;
        readonly MemoryStream response = new MemoryStream();

        public WorkerRequest(HttpListenerContext context)
            : base(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), TextWriter.Null) {
            this.context = context;
            MemoryStream input = new MemoryStream();
            context.Request.InputStream.CopyTo(input);
            body = input.ToArray();
        }

        public override string GetHttpVerbName() { return context.Request.HttpMethod; }
        public override string GetKnownRequestHeader(int index) { return context.Request.Headers[GetKnownRequestHeaderName(index)]; }
        public override string GetUnknownRequestHeader(string name) { return context.Request.Headers[name]; }
        public override string[][] GetUnknownRequestHeaders() {
            return context.Request.Headers.AllKeys.Select(k => new[] { k, context.Request.Headers[k] }).ToArray();
        }
        public override byte[] GetPreloadedEntityBody() { return body; }
        public override bool IsEntireEntityBodyIsPreloaded() { return true; }
        public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

        public override void SendStatus(int statusCode, string statusDescription) { context.Response.StatusCode = statusCode; }
        public override void SendKnownResponseHeader(int index, string value) { SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value); }
        /// <summary>
        /// Every response header except Content-Type is dropped, and SendStatus keeps only the code
        /// and not the status text, unlike xsp4, which passes the application's headers and status
        /// line on to the client.
        /// </summary>
        public override void SendUnknownResponseHeader(string name, string value) {
            if (name == "Content-Type")
                context.Response.ContentType = value;
        }
        public override void SendResponseFromMemory(byte[] data, int length) { response.Write(data, 0, length); }
        public override void FlushResponse(bool finalFlush) { }
        public override void EndOfRequest() {
            context.Response.ContentLength64 = response.Length;
            context.Response.OutputStream.Write(response.GetBuffer(), 0, (int)response.Length);
            context.Response.Close();
        }
    }
}
