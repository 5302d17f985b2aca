/*
 * Menu button callbacks: each one plays the click sound through audio_manager and then loads a
 * scene or shows a toast. The game-mode buttons clear Game_Manager.multi before loading, so the
 * board scene starts in non-networked mode. The online and leaderboard buttons first check
 * Game_Manager.IsInternetAvailable and then hand off to Main_menu's loading panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Button_Handler : MonoBehaviour
{
    public GameObject multi_player_panel;
    public GameObject www_multi_player_panel;

     /// <summary>
     /// Set by the first Awake. Game_Manager's Escape handling calls go_to_home through this field
     /// in the leaderboard, local_setting and rules scenes, so a Button_Handler has to be present
     /// in those scenes.
     /// </summary>
     public static Button_Handler instance;
    public InputField player_name_box;


    void Awake()
    {
        // A second Button_Handler in the same scene leaves the first one in place. This object is
        // not marked to survive scene loads.
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
       
    }

  
    // Update is called once per frame
    void Update()
    {
        
    }

    public void on_clip_play()
    {
        audio_manager.instance.clickPlay();
        Game_Manager.multi = false;
        SceneManager.LoadScene("Gameplay");
    }
    public void on_click_computer()
    {
        audio_manager.instance.clickPlay();
        Game_Manager.multi = false;
        SceneManager.LoadScene("computer");
    }

    public void go_to_home()
    {
        audio_manager.instance.clickPlay();
        SceneManager.LoadScene("Main_menu");
    }
    public void open_rules()
    {
        audio_manager.instance.clickPlay();
        SceneManager.LoadScene("rules");
    }
    public void on_click_local_multilayer()
    {
        audio_manager.instance.clickPlay();
        SceneManager.LoadScene("local_setting");
    }
    

  

    public void show_leader()
    {
        audio_manager.instance.clickPlay();

        if (Game_Manager.IsInternetAvailable())
        {
            // This flag tells Game_Manager's Escape handler that the loading panel was opened for
            // the leaderboard, so backing out of the panel also clears the flag.
            Game_Manager.instance.show_leaderboard = true;

            // Both spellings of the menu scene name are accepted. Any other scene gets a short
            // toast instead of the loading panel.
            if (SceneManager.GetActiveScene().name == "main_menu" || SceneManager.GetActiveScene().name == "Main_menu")
            {
                Main_menu.instance.loading_pnael_up();
            }

            else
            {
                DeadMosquito.AndroidGoodies.AndroidGoodiesMisc.ShowToast("Loading leaderboard, please wait.", DeadMosquito.AndroidGoodies.AndroidGoodiesMisc.ToastLength.Short);

            }



        }

        else
        {
            DeadMosquito.AndroidGoodies.AndroidGoodiesMisc.ShowToast("No Internet", DeadMosquito.AndroidGoodies.AndroidGoodiesMisc.ToastLength.Long);

        }

    }
    public void like_us()
    {
        audio_manager.instance.clickPlay();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.tortato.ludohero");
    }
    public void on_click_online_mul()
    {
        audio_manager.instance.clickPlay();

        if (Game_Manager.IsInternetAvailable())
        {

            // my_name is read from PlayerPrefs by loader, so it is empty rather than null when no
            // name was saved. A name of 0 to 2 characters makes this button do nothing, with no
            // message.
            if (Game_Manager.my_name.Length > 2)
            {
                Main_menu.instance.loading_pnael_up();
            }

        }
        else
        {
            DeadMosquito.AndroidGoodies.AndroidGoodiesMisc.ShowToast("No Internet", DeadMosquito.AndroidGoodies.AndroidGoodiesMisc.ToastLength.Long);

        }
    }
}
