// Stand-in back end: echoes each request's method, path and query, content type and body.
using System.Net;
using System.Text;

// Blocks forever, since the served loop never ends and handles one request at a time.
EchoServer.Serve(args[0]).Wait();

class EchoServer
{
    public static Task Serve(string prefix)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        return Task.Run(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                var request = context.Request;
                context.Response.OutputStream.Write(Encoding.UTF8.GetBytes($"{request.HttpMethod} {request.RawUrl}\n{request.ContentType}\n"));
                request.InputStream.CopyTo(context.Response.OutputStream);
                context.Response.Close();
            }
        });
    }
}
