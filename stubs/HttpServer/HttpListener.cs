// Replacement for the HttpServer namespace of the C# WebServer library (not served here), with
// the members the HTTP interface calls. The HTTP work is handed to System.Net.HttpListener; the
// handler fills Status, ContentType and Body, which go out when it returns.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

namespace HttpServer
{
    public interface IRequest
    {
        Uri Uri { get; }
    }

    public interface IResponse
    {
        Headers.ContentTypeHeader ContentType { get; set; }
        Stream Body { get; }
        HttpStatusCode Status { get; set; }
    }

    public class RequestEventArgs : EventArgs
    {
        public RequestEventArgs(IRequest request, IResponse response)
        {
            Request = request;
            Response = response;
        }

        public IRequest Request { get; }
        public IResponse Response { get; }
    }

    public static class ContentTypeHelper
    {
        public static string GetType(string extension)
        {
            return MimeMapping.GetMimeMapping("file" + extension);
        }
    }

    public class HttpListener
    {
        private readonly System.Net.HttpListener listener = new System.Net.HttpListener();

        private HttpListener(IPAddress address, int port)
        {
            listener.Prefixes.Add("http://" + address + ":" + port + "/");
        }

        public event EventHandler<RequestEventArgs> RequestReceived;

        public static HttpListener Create(IPAddress address, int port)
        {
            return new HttpListener(address, port);
        }

        /// <summary>
        /// The backlog argument is ignored in this stub, unlike the library's listener, which hands
        /// it to the socket it listens on.
        /// </summary>
        public void Start(int backlog)
        {
            listener.Start();
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            var response = new Response();
            try
            {
                RequestReceived?.Invoke(this, new RequestEventArgs(new Request(context.Request.Url), response));
                context.Response.StatusCode = (int)response.Status;
                context.Response.ContentType = response.ContentType.Value;
                byte[] body = ((MemoryStream)response.Body).ToArray();
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            finally
            {
                context.Response.Close();
            }
        }

        private class Request : IRequest
        {
            public Request(Uri uri)
            {
                Uri = uri;
            }

            public Uri Uri { get; }
        }

        private class Response : IResponse
        {
            public Headers.ContentTypeHeader ContentType { get; set; } = new Headers.ContentTypeHeader("text/html");
            public Stream Body { get; } = new MemoryStream();
            public HttpStatusCode Status { get; set; } = HttpStatusCode.OK;
        }
    }
}

namespace HttpServer.Headers
{
    public class ContentTypeHeader
    {
        public ContentTypeHeader(string value)
        {
            Value = value;
        }

        public string Value { get; set; }
    }
}
