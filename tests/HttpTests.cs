/*
 * Drives Http against the echo server, with Save keeping each HttpResult; assertions read result
 * right after each call, so they expect the callback before Http returns.
 */
using System.Text;
using HttpRequest;
using Xunit;

public class HttpTests : IHttpRequest
{
    const string url = "http://127.0.0.1:8765/echo/";
    readonly Dictionary<string, string> dic = new() { ["a"] = "x &y", ["b"] = "2" };
    readonly List<object[]> calls = new();
    HttpResult result;

    /// <summary>
    /// Serve starts the listener before returning, so the unawaited loop task serves every test.
    /// </summary>
    static HttpTests() => EchoServer.Serve(url);

    void Save(HttpResult answer) => result = answer;

    [Fact]
    public void Get()
    {
        Http.Get(url, Save);
        Assert.Equal("GET /echo/\n\n", result.text);
        Assert.True(result.isDone);
        Assert.Null(result.error);
    }

    [Fact]
    public void GetWithDic()
    {
        Http.Get(url, dic, Save);
        // Query values are percent-encoded with space as %20, so "x &y" becomes x%20%26y.
        Assert.Equal("GET /echo/?a=x%20%26y&b=2\n\n", result.text);
    }

    [Fact]
    public void PostForm()
    {
        Http.Post(url, dic, Save);
        Assert.Equal("POST /echo/\napplication/x-www-form-urlencoded\na=x%20%26y&b=2", result.text);
    }

    [Fact]
    public void PostWithBytes()
    {
        Http.Post(url, dic, [0, 200], Save);
        Assert.Matches("(?s)^POST /echo/\nmultipart/form-data; boundary=.+\"a\"\r\n\r\nx &y\r\n.+\"b\"\r\n\r\n2\r\n.+\"file\".+octet-stream\r\n\r\n\0\u00c8\r\n--", Encoding.Latin1.GetString(result.bytes));
    }

    [Fact]
    public void RegisterExHttp()
    {
        // Delegates with the same method and target compare equal, matching the Save delegates
        // made below.
        HttpResultEvent callback = Save;
        Http.RegisterExHttp(this);
        Http.Get(url, Save);
        Http.Get(url, dic, Save);
        Http.Post(url, dic, Save);
        Http.Post(url, dic, [1], Save);
        // The "Post" marker tells the form Post record apart from the Get with dic.
        Assert.Equal<object[]>([[url, callback], [url, dic, callback], [url, dic, "Post", callback], [url, dic, new byte[] { 1 }, callback]], calls);
        // xUnit builds a new instance per test, so result stays null until a real request calls
        // back.
        Http.RegisterExHttp(null);
        Http.Get(url, Save);
        Assert.NotNull(result);
    }

    [Fact]
    public void FailureStillCallsBack()
    {
        Http.Get(url + "../404", Save);
        Assert.NotNull(result.error);
        Assert.Contains("Not Found", result.text);
        // Unlike the 404 above, which keeps its body, this refused connection is expected to give
        // no text.
        Http.Get("http://127.0.0.1:1/", Save);
        Assert.NotNull(result.error);
        Assert.Null(result.text);
    }

    void IHttpRequest.Get(string url, HttpResultEvent e) => calls.Add([url, e]);

    void IHttpRequest.Get(string url, Dictionary<string, string> dic, HttpResultEvent e) => calls.Add([url, dic, e]);

    void IHttpRequest.Post(string url, Dictionary<string, string> dic, HttpResultEvent e) => calls.Add([url, dic, "Post", e]);

    void IHttpRequest.Post(string url, Dictionary<string, string> dic, byte[] bytes, HttpResultEvent e) => calls.Add([url, dic, bytes, e]);
}
