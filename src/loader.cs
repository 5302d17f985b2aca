/*
 * Startup scene script. It stores the app's version code, the device identifier and the saved
 * player name in Game_Manager, keeps the screen awake, animates the logo with DOTween, and loads
 * Main_menu after three seconds. Game_Manager.instance must already exist when Start runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class loader : MonoBehaviour
{
    public Image logo;
    // Start is called before the first frame update
    void Start()
    {
        Game_Manager.instance.game_version = GetVersionCode().ToString();
        Game_Manager.unique_no = SystemInfo.deviceUniqueIdentifier;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // GetString returns an empty string when no name has been saved, so my_name is not null
        // after this line.
        Game_Manager.my_name = PlayerPrefs.GetString("name");

        // Invoke looks load_scene up by its name, so renaming the method would silently stop the
        // scene change.
        Invoke("load_scene",3f);
        logo.transform.DOScale(new Vector2(0.8f, 0.8f), 6f);
        logo.DOColor(new Color(255, 255, 255, 1), 3f);

    }

    // Update is called once per frame
    void Update()
    {
        
    }

   
    void load_scene()
    {
        SceneManager.LoadScene("Main_menu");
    }

    /// <summary>
    /// Reads versionCode from the Android package manager through the current Unity activity over
    /// JNI. It depends on the Android player, so it only yields a value when running on Android.
    /// </summary>
    public int GetVersionCode()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        string packageName = currentActivity.Call<string>("getPackageName");
        AndroidJavaObject packageInfo = packageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
        return packageInfo.Get<int>("versionCode");
    }
}
