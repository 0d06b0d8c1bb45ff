/*
 * Sends the first argument's url a GET, a query GET, a form POST and a byte POST, printing each
 * reply.
 */
#:project ../src/HttpRequest.csproj
using HttpRequest;

var dic = new Dictionary<string, string> { ["a"] = "1", ["b"] = "x y" };
HttpResultEvent print = r => Console.WriteLine(r.url + "\n" + (r.error ?? r.text));
Http.Get(args[0], print);
Http.Get(args[0], dic, print);
Http.Post(args[0], dic, print);
Http.Post(args[0], dic, "hello"u8.ToArray(), print);
