using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using ClassLibrary_Firebase;
using NorriLin;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class NorriLinTests
{
    // Points FirebaseClass at a free loopback port, with the server stand-in listening there or not.
    private static string Address(bool serve = true)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var address = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
        probe.Stop();
        if (serve)
            FirebaseServer.Start(address);
        Environment.SetEnvironmentVariable("FIREBASE_BASE_PATH", address);
        return address;
    }

    [Fact]
    public async Task ConfigRecordIsSavedAndReadBack()
    {
        Address();
        var firebase = new FirebaseClass();
        firebase.appconfig(new ClassLibrary_Firebase.AppConfigModel { BaseSiteAddress = "https://example.org", IsLocked = true });
        ClassLibrary_Firebase.AppConfigModel saved = null;
        for (var i = 0; i < 100 && saved == null; i++)
            saved = await firebase.appconfigGet();
        Assert.Equal(("https://example.org", true), (saved.BaseSiteAddress, saved.IsLocked));
        var read = await new CWClass().ApplicationdataGetAsync();
        Assert.Equal(("https://example.org", true), (read.BaseSiteAddress, read.IsLocked));
    }

    [Fact]
    public async Task MissingRecordOrServerReachesTheCaller()
    {
        Address();
        await Assert.ThrowsAsync<NullReferenceException>(() => new CWClass().ApplicationdataGetAsync());
        Address(serve: false);
        await Assert.ThrowsAsync<HttpRequestException>(() => new CWClass().ApplicationdataGetAsync());
    }
}
