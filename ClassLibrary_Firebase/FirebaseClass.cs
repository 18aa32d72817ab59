/*
 * Stores and reads one app configuration record at a fixed key in a Firebase Realtime Database;
 * the constructor must run first because both methods use the client it creates.
 */
using System.Threading.Tasks;
using FireSharp.Config;
using FireSharp.Response;
using FireSharp;
using FireSharp.Interfaces;

namespace ClassLibrary_Firebase
{
    public class FirebaseClass
    {
        private const string BasePath = "https://sample-network-default-rtdb.example";
        private const string FirebaseSecret = "YOUR_FIREBASE_SECRET";
        /// <summary>
        /// Static, so each new instance replaces the client all instances use.
        /// </summary>
        private static FirebaseClient _client;

        public FirebaseClass()
        {

            IFirebaseConfig config = new FirebaseConfig
            {
                AuthSecret = FirebaseSecret,
                BasePath = System.Environment.GetEnvironmentVariable("FIREBASE_BASE_PATH") ?? BasePath
            };

            _client = new FirebaseClient(config);
        }

        public async Task appconfig(AppConfigModel todo)
        {
            await _client.SetAsync("AppConfigData", todo);
        }

        public async Task<AppConfigModel> appconfigGet()
        {
            var res = await _client.GetAsync("AppConfigData");
            return res.ResultAs<AppConfigModel>();
        }

    }
}
