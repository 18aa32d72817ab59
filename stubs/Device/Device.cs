// Stand-in for an Android device: starts the launcher activity, takes actions (pull, tap <url>, back) from stdin.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Xamarin.Forms.Platform.Android;

var looper = new MainLooper();
SynchronizationContext.SetSynchronizationContext(looper);
var launcher = Assembly.Load("NorriLin.Droid").GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
var activity = (FormsAppCompatActivity)Activator.CreateInstance(launcher);
launcher.GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(activity, new object[] { null });
looper.RunUntilIdle();
string line;
while (!activity.IsFinishing && (line = Console.ReadLine()) != null)
{
    var action = line.Split(' ');
    if (action[0] == "pull")
        activity.Renderers.OfType<RefreshViewRenderer>().Single().Pull();
    else if (action[0] == "tap")
        activity.Renderers.OfType<WebViewRenderer>().Single().LoadUrl(action[1]);
    else if (action[0] == "back")
        activity.OnBackPressed();
    looper.RunUntilIdle();
}

// The main thread: runs posted work while an async void method is under way.
class MainLooper : SynchronizationContext
{
    private readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
    private int _pending;

    public override void Post(SendOrPostCallback callback, object state) => _work.Add(() => callback(state));
    public override void OperationStarted() => Interlocked.Increment(ref _pending);
    public override void OperationCompleted() => Interlocked.Decrement(ref _pending);

    /// <summary>
    /// Returns once no async operation is pending and no work is queued, unlike a real Android main
    /// looper, which runs for the app's lifetime.
    /// </summary>
    public void RunUntilIdle()
    {
        while (_pending > 0 || _work.Count > 0)
            _work.Take()();
    }
}
