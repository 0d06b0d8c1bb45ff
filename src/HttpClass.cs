/*
 * Sends HTTP requests synchronously with HttpWebRequest and hands the outcome to the callback
 * before returning. GET overloads can append a percent-encoded query string. POST overloads build
 * either a form-urlencoded body or a multipart body that holds the dictionary fields plus one
 * binary part named "file". All paths meet in Send, which switches to POST only when a body is
 * given, and which still fills an HttpResult when a WebException occurs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace HttpRequest
{
    class HttpClass : IHttpRequest
    {
        /// <summary>
        /// Holds the request most recently created by Send; each call overwrites it.
        /// </summary>
        public HttpWebRequest httpWebRequest;

        public void Get(string url, HttpResultEvent resultEvent)
        {
            Send(url, null, null, resultEvent);
        }

        public void Get(string url, Dictionary<string, string> dic, HttpResultEvent resultEvent)
        {
            // With {"a": "x y"} this gives url?a=x%20y; an empty dictionary leaves a trailing "?".
            Send(url + "?" + Query(dic), null, null, resultEvent);
        }

        public void Post(string url, Dictionary<string, string> dic, HttpResultEvent resultEvent)
        {
            Send(url, "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(Query(dic)), resultEvent);
        }

        public void Post(string url, Dictionary<string, string> dic, byte[] bytes, HttpResultEvent resultEvent)
        {
            // The "N" format gives 32 hex digits without hyphens, so the boundary is unlikely to
            // occur in the field values or the file bytes.
            string boundary = Guid.NewGuid().ToString("N");
            string part = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"";
            string head = string.Concat(dic.Select(p => part + p.Key + "\"\r\n\r\n" + p.Value + "\r\n")) + part + "file\"; filename=\"file\"\r\nContent-Type: application/octet-stream\r\n\r\n";
            // The body is the field parts, then the file part header, then the raw bytes, then the
            // closing delimiter "--boundary--".
            byte[] body = Encoding.UTF8.GetBytes(head).Concat(bytes).Concat(Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n")).ToArray();
            Send(url, "multipart/form-data; boundary=" + boundary, body, resultEvent);
        }

        private static string Query(Dictionary<string, string> dic)
        {
            return string.Join("&", dic.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
        }

        private void Send(string url, string contentType, byte[] body, HttpResultEvent resultEvent)
        {
            // isDone and progress are set to finished up front because Send blocks until the
            // response is read.
            var result = new HttpResult { url = url, isDone = true, progress = 1 };
            WebResponse response;
            try
            {
                httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                if (body != null)
                {
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = contentType;
                    using (var stream = httpWebRequest.GetRequestStream())
                        stream.Write(body, 0, body.Length);
                }
                response = httpWebRequest.GetResponse();
            }
            catch (WebException e)
            {
                // Error status codes such as 404 also throw here, and e.Response keeps the
                // server's reply so its body is still read below; it can be null, for example when
                // no connection was made.
                result.error = e.Message;
                response = e.Response;
            }
            // Without a response, bytes and text stay null and downloadedBytes stays 0.
            if (response != null)
                using (response)
                using (var memory = new MemoryStream())
                {
                    response.GetResponseStream().CopyTo(memory);
                    result.bytes = memory.ToArray();
                    // Always decoded as UTF-8, whatever charset the response declares.
                    result.text = Encoding.UTF8.GetString(result.bytes);
                    result.downloadedBytes = (ulong)result.bytes.Length;
                }
            // Exceptions other than WebException propagate instead, so the callback is not invoked
            // for them.
            resultEvent(result);
        }
    }
}
