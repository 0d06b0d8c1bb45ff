/*
 * Outcome of one request, filled by the handler and passed to the HttpResultEvent callback.
 */
namespace HttpRequest
{
    public class HttpResult
    {
        public string url;
        public float progress;
        public ulong downloadedBytes;
        public byte[] bytes;
        public string text;
        public bool isDone;
        public string error;
    }
}
