using System.Collections.Generic;
using System.Net;

namespace HttpRequest
{
    /// <summary>
    /// Default handler that Http creates only when no handler has been registered through
    /// RegisterExHttp.
    /// </summary>
    class HttpClass : IHttpRequest
    {
        public HttpWebRequest httpWebRequest;

        public void Get(string url, HttpResultEvent resultEvent)
        {
        }

        public void Get(string url, Dictionary<string, string> dic, HttpResultEvent resultEvent)
        {
        }

        public void Post(string url, Dictionary<string, string> dic, HttpResultEvent resultEvent)
        {
        }

        public void Post(string url, Dictionary<string, string> dic, byte[] bytes, HttpResultEvent resultEvent)
        {
        }
    }
}
