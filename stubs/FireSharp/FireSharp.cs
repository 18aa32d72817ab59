// Stand-in for the FireSharp client (not served here): only what FirebaseClass calls,
// speaking the Firebase realtime database REST form over real HTTP.
using System.Net.Http;
using System.Threading.Tasks;
using FireSharp.Interfaces;
using FireSharp.Response;
using Newtonsoft.Json;

namespace FireSharp.Interfaces
{
    public interface IFirebaseConfig
    {
        string AuthSecret { get; set; }
        string BasePath { get; set; }
    }
}

namespace FireSharp.Config
{
    public class FirebaseConfig : IFirebaseConfig
    {
        public string AuthSecret { get; set; }
        public string BasePath { get; set; }
    }
}

namespace FireSharp.Response
{
    public class FirebaseResponse
    {
        public FirebaseResponse(string body) => Body = body;

        public string Body { get; }

        public T ResultAs<T>() => JsonConvert.DeserializeObject<T>(Body);
    }
}

namespace FireSharp
{
    public class FirebaseClient
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly IFirebaseConfig _config;

        public FirebaseClient(IFirebaseConfig config) => _config = config;

        public Task<FirebaseResponse> SetAsync<T>(string path, T data) =>
            SendAsync(HttpMethod.Put, path, new StringContent(JsonConvert.SerializeObject(data)));

        public Task<FirebaseResponse> GetAsync(string path) => SendAsync(HttpMethod.Get, path, null);

        private async Task<FirebaseResponse> SendAsync(HttpMethod method, string path, HttpContent content)
        {
            var address = $"{_config.BasePath.TrimEnd('/')}/{path}.json?auth={_config.AuthSecret}";
            var response = await Http.SendAsync(new HttpRequestMessage(method, address) { Content = content });
            // A failing status throws HttpRequestException here, whereas FireSharp itself raises
            // its own FirebaseException.
            response.EnsureSuccessStatusCode();
            return new FirebaseResponse(await response.Content.ReadAsStringAsync());
        }
    }
}
