/*
 * Holds game-wide state and routes the Android back button. A single instance survives scene
 * loads, while most data lives in static fields that other scripts read and write directly:
 * leaderboard lists, player names, rank strings and the multi flag. Each frame, Update checks for
 * Escape and, depending on the active scene's name, closes the topmost open panel of
 * BoardController or Main_menu, or returns to the main menu through Button_Handler.
 * IsInternetAvailable is a static reachability check that the menu buttons call before network
 * actions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Game_Manager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake. Later copies destroy their own GameObject, so duplicates placed in
    /// other scenes never replace this one.
    /// </summary>
    public static Game_Manager instance=null;

    public static int no_of_player = 0;
    public static bool multi = false;

    /// <summary>
    /// These leaderboard rows are filled elsewhere. leaderboard.cs reads entries 0 to 9 of each
    /// name and score list, so every list needs at least ten entries before that scene opens.
    /// </summary>
    public static List<string> list_comp_name = new List<string>();
    public static List<string> list_comp_score = new List<string>();
    public static List<string> list_multi_name = new List<string>();
    public static List<string> list_multi_score = new List<string>();

    /// <summary>
    /// Loaded from PlayerPrefs by loader at startup. Button_Handler requires more than two
    /// characters here before it opens online play.
    /// </summary>
    public static string my_name;
    public static string oppo_name;

  

  

    public static string unique_no;
    public bool is_update_available = false;
    public bool is_force_update_available = false;

    public string player1_name;
    public string player2_name;
    public string player3_name;
    public string player4_name;

    public static bool isConnected = false;

    public static int Main_menu_banner;
    public static int vscomputer_banner;
    public static int online_banner;

    public static int quite_inter;
    public static int unity_ads;
    public static int session_id;

    public string game_version;

    public static string my_rank_vscomputer;
    public static string my_rank_vsmulti;
    public static string my_score_vscomputer;
    public static string my_score_vsmulti;

    /// <summary>
    /// Set by Button_Handler.show_leader. The Escape handler clears it when it closes the loading
    /// panel.
    /// </summary>
    public bool show_leaderboard = false;

    public bool is_sound_on;
    public bool isShowTitleScreen;


    void Awake()
    {

        if (instance == null)
        {
            instance = this;
            // Passing the component keeps its GameObject alive across scene loads.
            DontDestroyOnLoad(this);
        }
        else
        {
            // This destroys the whole duplicate GameObject, not just this component, so any other
            // script on that object goes with it.
            Destroy(gameObject);
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            // Both board scenes use BoardController.instance. Its flags are checked from the top
            // layer down, so one press affects one layer: an open pause panel closes, the
            // game-over, left or disconnect panels leave through go_to_intro, and with nothing
            // open the game pauses.
            if ( (SceneManager.GetActiveScene().name == "computer") || (SceneManager.GetActiveScene().name == "Gameplay") )
            {
                audio_manager.instance.clickPlay();
                if (BoardController.instance.is_paused == true)
                {
                    BoardController.instance.close_paused();
                }
                else if (BoardController.instance.is_gameover_open == true)
                {
                    BoardController.instance.go_to_intro();
                
                }
                else if (BoardController.instance.is_left_panel_open == true)
                {
                    BoardController.instance.go_to_intro();

                }
                else if (BoardController.instance.is_disconect_panel_open == true)
                {
                    BoardController.instance.go_to_intro();

                }
                else
                {
                    BoardController.instance.opn_paused();
                }


            }

            else if (SceneManager.GetActiveScene().name == "Main_menu")
            {
                audio_manager.instance.clickPlay();
                // The menu uses the same layering: the rate-us panel first, then the update panel,
                // then the loading panel. With nothing open, the exit prompt appears.
                if ( Main_menu.instance.is_rateus_panel_open == true)
                {
                    Main_menu.instance.on_rateus_cancle();
                }
                else if ( Main_menu.instance.is_update_panel_open == true)
                {
                    Main_menu.instance.on_update_cancle();
                }
                else if ( Main_menu.instance.is_lodding_panel_open == true && show_leaderboard == true)
                {
                    show_leaderboard = false;
                    Main_menu.instance.loading_pnael_down();

                }
                else if ( Main_menu.instance.is_lodding_panel_open == true)
                {
                    Main_menu.instance.loading_pnael_down();

                }
                else
                {
                    Main_menu.instance.on_exit_open();

                }

            }
            else if (SceneManager.GetActiveScene().name == "leaderboard" )
            {
               // Scene names are compared case-sensitively. Escape does nothing in any scene not
               // listed here.
               Button_Handler.instance.go_to_home();

            }
            else if (SceneManager.GetActiveScene().name == "local_setting")
            {
                Button_Handler.instance.go_to_home();

            }
            else if (SceneManager.GetActiveScene().name == "rules")
            {
                Button_Handler.instance.go_to_home();

            }


        }
    }

    public void Game_Close_Btn()
    {
       Main_menu. instance.on_exit_open();
    }

    /// <summary>
    /// The switch covers all three NetworkReachability values, so isConnected is refreshed on every
    /// call before it is returned.
    /// </summary>
    public static bool IsInternetAvailable()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                isConnected = true;
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                isConnected = true;
                break;
            case NetworkReachability.NotReachable:
                isConnected = false;
                break;
        }
        return isConnected;
    }

    

   


}
