using UnityEngine;
using DG.Tweening;

/// <summary>
/// Menu panels: loading, update, rate-us and exit. Each opens and closes by scale, and its flag
/// stays true while it is open.
/// </summary>
public class Main_menu : MonoBehaviour
{
    public static Main_menu instance;

    public GameObject loading_panel;
    public GameObject update_panel;
    public GameObject rateus_panel;
    public GameObject exit_panel;

    public bool is_rateus_panel_open;
    public bool is_update_panel_open;
    public bool is_lodding_panel_open;
    public bool is_www_seting_panel_open;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// Opens the loading panel and starts what it waits for: the leaderboard when one was asked
    /// for, otherwise the online entry.
    /// </summary>
    public void loading_pnael_up()
    {
        loading_panel.GetComponent<RectTransform>().DOScale(Vector3.one, 0.25f);
        is_lodding_panel_open = true;
        if (Game_Manager.instance.show_leaderboard)
        {
            Private_services.instance.get_leader();
        }
        else
        {
            Private_services.instance.ads_settings_for_play();
        }
    }

    public void loading_pnael_down()
    {
        loading_panel.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.25f);
        is_lodding_panel_open = false;
    }

    public void show_force_update()
    {
        update_panel.GetComponent<RectTransform>().DOScale(Vector3.one, 0.25f);
        is_update_panel_open = true;
    }

    public void on_update_cancle()
    {
        update_panel.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.25f);
        is_update_panel_open = false;
    }

    public void on_rateus_cancle()
    {
        rateus_panel.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.25f);
        is_rateus_panel_open = false;
    }

    public void on_exit_open()
    {
        exit_panel.GetComponent<RectTransform>().DOScale(Vector3.one, 0.25f);
    }
}
