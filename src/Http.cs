/*
 * Routes GET and POST calls to one shared IHttpRequest handler, which reports back through the
 * HttpResultEvent callback. A handler passed to RegisterExHttp is used if present; otherwise a
 * HttpClass is created on first use and kept.
 */
using System.Collections.Generic;

namespace HttpRequest
{
    /// <summary>
    /// 结果返回
    /// </summary>
    public delegate void HttpResultEvent(HttpResult result);

    public static class Http
    {
        /// <summary>
        /// Stays null until RegisterExHttp is called or the first request is made.
        /// </summary>
        private static IHttpRequest handler;

        /// <summary>
        /// 实现Http接口
        /// </summary>
        public static void RegisterExHttp(IHttpRequest httpRegister)
        {
            handler = httpRegister;
        }


        public static void Post(string url, Dictionary<string, string> dic, HttpResultEvent resultEvent)
        {
            GetHttpHandle.Post(url, dic, resultEvent);
        }

        public static void Post(string url, Dictionary<string, string> dic, byte[] bytes, HttpResultEvent resultEvent)
        {
            GetHttpHandle.Post(url, dic, bytes, resultEvent);
        }

        public static void Get(string url, HttpResultEvent resultEvent)
        {
            GetHttpHandle.Get(url, resultEvent);
        }

        public static void Get(string url, Dictionary<string, string> dic, HttpResultEvent resultEvent)
        {
            GetHttpHandle.Get(url, dic, resultEvent);
        }

        private static IHttpRequest GetHttpHandle
        {
            get
            {
                if (handler != null)
                    return handler;

                // Only reached when nothing was registered, so a later RegisterExHttp call still
                // replaces this default.
                handler = new HttpClass();
                return handler;
            }
        }
    }
}
