/*
 * Contract that Http forwards every call to; a custom implementation can be registered through
 * Http.RegisterExHttp and receives each caller's result callback.
 */
using System.Collections.Generic;

namespace HttpRequest
{
    public interface IHttpRequest
    {
        void Post(string url, Dictionary<string, string> dic, byte[] bytes, HttpResultEvent resultEvent);

        void Post(string url, Dictionary<string, string> dic, HttpResultEvent resultEvent);

        void Get(string url, HttpResultEvent resultEvent);

        void Get(string url, Dictionary<string, string> dic, HttpResultEvent resultEvent);
    }
}
