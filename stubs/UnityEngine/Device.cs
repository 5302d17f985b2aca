// Stand-in for the device side of the game engine (UnityEngine): stored preferences kept in the file
// that the setting PLAYER_PREFS names, network reachability that the host switches, the device id
// (DEVICE_ID), the Android bridge answering the package's versionCode (VERSION_CODE), opening a URL
// (printed), and WWW as a real HTTP POST.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;

        static string file { get { return Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "PlayerPrefs.txt"; } }

        // One "key<TAB>value" a line; ints are stored as their text.
        static Dictionary<string, string> stored()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Split('\t', 2);
                    if (parts.Length == 2) values[parts[0]] = parts[1];
                }
            return values;
        }

        static void set(string key, string value)
        {
            stored()[key] = value;
            File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static string GetString(string key) { return stored().TryGetValue(key, out string v) ? v : ""; }
        public static void SetString(string key, string value) { set(key, value); }
        public static int GetInt(string key) { return stored().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }
        public static void SetInt(string key, int value) { set(key, value.ToString()); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Environment.GetEnvironmentVariable("DEVICE_ID") ?? "device-1"; } }
    }

    // The Android bridge: UnityPlayer.currentActivity, its package manager, package name and the
    // package info's versionCode, taken from the setting VERSION_CODE.
    public class AndroidJavaObject
    {
        readonly string kind;

        public AndroidJavaObject(string kind) { this.kind = kind; }

        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(fieldName); }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getPackageName") return (T)(object)"game.package";
            return (T)(object)new AndroidJavaObject(methodName);
        }

        public T Get<T>(string fieldName)
        {
            if (kind != "getPackageInfo" || fieldName != "versionCode") throw new InvalidOperationException(kind + "." + fieldName);
            return (T)(object)int.Parse(Environment.GetEnvironmentVariable("VERSION_CODE") ?? "1");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Networking
{
    // A real HTTP POST of the body; error is null on a 2xx answer, else the status or the failure.
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        static readonly List<Task> pending = new List<Task>();
        readonly Task task;

        public string error { get; private set; }
        public string text { get; private set; } = "";
        public bool isDone { get { return task.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }

        public WWW(string url, byte[] postData)
        {
            task = post(url, postData);
            lock (pending) pending.Add(task);
        }

        async Task post(string url, byte[] body)
        {
            try
            {
                HttpResponseMessage answer = await client.PostAsync(url, new ByteArrayContent(body));
                text = await answer.Content.ReadAsStringAsync();
                if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
            }
            catch (Exception e) { error = e.Message; }
        }

        // The host lets the requests under way finish before the coroutines' step.
        internal static void wait_all()
        {
            Task[] tasks;
            lock (pending) { tasks = pending.ToArray(); pending.Clear(); }
            Task.WaitAll(tasks);
        }
    }
}
