// Stand-ins for the device and service plug-ins: analytics (Flurry), local notifications, Android
// toasts, ads (AdMob) and Firebase. None of these services is here; each call prints, one line, what
// the device or the service would show, and answers with nothing the scripts did not give it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
    public enum LogLevel { All }

    public interface IAnalytics
    {
        void SetLogLevel(LogLevel level);
        void StartSession(string iosApiKey, string androidApiKey);
        void LogEvent(string eventName);
        void LogEvent(string eventName, Dictionary<string, string> parameters);
    }

    // Made on first use, on a hidden object that survives scene loads.
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("[" + typeof(T).Name + "]");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<T>();
                }
                return instance;
            }
        }
    }

    public class Flurry : MonoSingleton<Flurry>, IAnalytics
    {
        public void SetLogLevel(LogLevel level) { Console.WriteLine("[analytics] log level " + level); }
        public void StartSession(string iosApiKey, string androidApiKey) { Console.WriteLine("[analytics] session started"); }
        public void LogEvent(string eventName) { Console.WriteLine("[analytics] event " + eventName); }

        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            Console.WriteLine("[analytics] event " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
        }
    }
}

public static class LocalNotification
{
    // The notifications waiting to be shown: id and message.
    public static readonly List<KeyValuePair<int, string>> pending = new List<KeyValuePair<int, string>>();

    public static void ClearNotifications()
    {
        pending.Clear();
        Console.WriteLine("[notification] cleared");
    }

    /// <summary>
    /// This stub keeps only the id and message and ignores the colour, sound, vibrate, lights and
    /// icon arguments, which the notification plugin applies to the notification it shows.
    /// </summary>
    public static void SendNotification(int id, long delayMs, string title, string message, Color32 bgColor, bool sound, bool vibrate, bool lights, string bigIcon)
    {
        pending.Add(new KeyValuePair<int, string>(id, message));
        Console.WriteLine("[notification] " + id + " in " + delayMs + " ms: " + title + ": " + message);
    }
}

namespace DeadMosquito.AndroidGoodies
{
    public static class AndroidGoodiesMisc
    {
        public enum ToastLength { Short, Long }

        public static void ShowToast(string text, ToastLength length) { Console.WriteLine("[toast] " + text); }
    }
}

public class AdmobManager : MonoBehaviour
{
    static AdmobManager _instance;

    public static AdmobManager SharedInstance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType(typeof(AdmobManager)) as AdmobManager;
            return _instance;
        }
    }

    public void Init_Admob() { Console.WriteLine("[ad] init"); }
    public void ShowBanner() { Console.WriteLine("[ad] banner shown"); }
    public void HideBanner() { Console.WriteLine("[ad] banner hidden"); }
    public void DestroyBanner() { Console.WriteLine("[ad] banner destroyed"); }
    public void ShowInterstitial() { Console.WriteLine("[ad] interstitial shown"); }
    public void ShowRewardedAd() { Console.WriteLine("[ad] rewarded ad shown"); }
}

public class FirebaseManager : MonoBehaviour
{
    static FirebaseManager _instance;
    public bool isFirebaseReady;

    public static FirebaseManager SharedInstance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType(typeof(FirebaseManager)) as FirebaseManager;
            return _instance;
        }
    }

    // This device has Play services.
    public void CheckForPlayServices_version()
    {
        isFirebaseReady = true;
        Console.WriteLine("[firebase] play services available");
    }

    public void InitialiseFirebase() { Console.WriteLine("[firebase] initialised"); }
}
