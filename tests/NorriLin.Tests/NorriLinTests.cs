/*
 * Tests the app through the stubs: each test takes a free loopback port, points FIREBASE_BASE_PATH
 * at it and mostly starts the in-process database there, and the UI tests run Device.dll as a
 * child process, feed it actions on stdin and compare the lines it prints. Parallelization is off
 * because the tests share that environment variable and the console.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading.Tasks;
using ClassLibrary_Firebase;
using NorriLin;
using NorriLin.Views;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class NorriLinTests
{
    /// <summary>
    /// A clean start: the title, the spinner while loading, the record's address with its
    /// surrounding spaces trimmed, then the spinner off.
    /// </summary>
    private const string Started = "title DradeRo\nspinner on\nweb NewPage https://example.org/\nspinner off\n";

    private static string Address(bool serve = true)
    {
        // Port 0 lets the OS pick a free port; releasing it lets the server bind that port, and
        // when nothing is served, requests to it are refused.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var address = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
        probe.Stop();
        if (serve)
            FirebaseServer.Start(address);
        Environment.SetEnvironmentVariable("FIREBASE_BASE_PATH", address);
        return address;
    }

    /// <summary>
    /// A null record skips both the server and the PUT, while the string "null" stores a JSON null
    /// instead.
    /// </summary>
    private static string Run(string actions, string record = "{\"BaseSiteAddress\":\" https://example.org/ \"}")
    {
        var address = Address(record != null);
        if (record != null)
            new HttpClient().PutAsync($"{address}/AppConfigData.json", new StringContent(record)).Wait();
        var device = Path.Combine(AppContext.BaseDirectory, "Device.dll");
        using var process = Process.Start(new ProcessStartInfo("dotnet", device) { RedirectStandardInput = true, RedirectStandardOutput = true });
        process.StandardInput.Write(actions);
        // Closing stdin ends the device's read loop after the last action, so ReadToEnd returns.
        process.StandardInput.Close();
        return process.StandardOutput.ReadToEnd();
    }

    [Fact]
    public async Task ConfigRecordIsSavedAndReadBack()
    {
        Address();
        var firebase = new FirebaseClass();
        await firebase.appconfig(new ClassLibrary_Firebase.AppConfigModel { BaseSiteAddress = "https://example.org", IsLocked = true });
        var saved = await firebase.appconfigGet();
        Assert.Equal(("https://example.org", true), (saved.BaseSiteAddress, saved.IsLocked));
        var read = await new CWClass().ApplicationdataGetAsync();
        Assert.Equal(("https://example.org", true), (read.BaseSiteAddress, read.IsLocked));
    }

    [Fact]
    public async Task MissingRecordOrServerReachesTheCaller()
    {
        Address();
        // With no record stored, the server answers null and the caller gets a
        // NullReferenceException.
        await Assert.ThrowsAsync<NullReferenceException>(() => new CWClass().ApplicationdataGetAsync());
        Address(serve: false);
        // Nothing listens now, so reads and writes both fail with HttpRequestException.
        await Assert.ThrowsAsync<HttpRequestException>(() => new CWClass().ApplicationdataGetAsync());
        await Assert.ThrowsAsync<HttpRequestException>(() => new FirebaseClass().appconfig(null));
    }

    [Fact]
    public void StartShowsTheTrimmedAddress() => Assert.Equal(Started, Run(""));

    [Theory]
    [InlineData("null")]
    [InlineData(null)]
    public void StartWithoutRecordOrServerAlertsAndPullRetries(string record)
    {
        const string alert = "alert Error..! | Please Check Internet Connection...! | Close\n";
        // The failed load stops the spinner; a pull restarts it and stops it again, then alerts
        // again.
        Assert.Equal($"title DradeRo\nspinner on\n{alert}spinner off\nspinner on\nspinner off\n{alert}", Run("pull\n", record));
    }

    [Fact]
    public void PullReloadsAndStopsTheSpinner() =>
        Assert.Equal(Started + "spinner on\nweb Refresh https://example.org/\nspinner off\n", Run("pull\n"));

    [Fact]
    public void BackWalksTheHistoryThenFinishes() =>
        Assert.Equal(Started + "web NewPage https://example.org/next\nweb Back https://example.org/\nfinish\n",
            Run("tap https://example.org/next\nback\nback\n"));

    [Fact]
    public void AboutLearnMoreOpensTheQuickstart()
    {
        // Init installs the printing platform services and App sets Application.Current; console
        // output is captured to check the opened address.
        Forms.Init(new Android.App.Activity(), null);
        new App();
        var page = new AboutPage();
        var output = new StringWriter();
        Console.SetOut(output);
        page.Descendants().OfType<Button>().Single().Command.Execute(null);
        Assert.Equal(("About", "open https://aka.ms/xamarin-quickstart\n"), (page.Title, output.ToString()));
    }

    [Fact]
    public void LoadingViewIsAScalingPopupWithASpinner()
    {
        var view = new LoadingView();
        var scale = (ScaleAnimation)view.Animation;
        Assert.Equal((1.2, 0.8, 400u, 300u, Easing.SinOut, Easing.SinIn, MoveAnimationOptions.Center, MoveAnimationOptions.Center),
            (scale.ScaleIn, scale.ScaleOut, scale.DurationIn, scale.DurationOut, scale.EasingIn, scale.EasingOut, scale.PositionIn, scale.PositionOut));
        Assert.True(view.Descendants().OfType<ActivityIndicator>().Single().IsRunning);
    }
}
