// Stand-in for the Firebase realtime database: stores a PUT's JSON under its path, GET answers it or null.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class FirebaseServer
{
    private static void Main(string[] args)
    {
        Start(args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    public static void Start(string address)
    {
        var listener = new HttpListener();
        listener.Prefixes.Add(address.TrimEnd('/') + "/");
        listener.Start();
        var store = new Dictionary<string, string>();
        Task.Run(async () =>
        {
            while (true)
            {
                var context = await listener.GetContextAsync();
                // Ignores the auth query parameter and treats every method other than PUT as a
                // read, unlike the real database.
                var path = context.Request.Url.AbsolutePath;
                if (context.Request.HttpMethod == "PUT")
                    store[path] = new StreamReader(context.Request.InputStream).ReadToEnd();
                var body = Encoding.UTF8.GetBytes(store.TryGetValue(path, out var json) ? json : "null");
                context.Response.OutputStream.Write(body);
                context.Response.Close();
            }
        });
    }
}
