using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Local game setup: the player count and the four names that BoardController reads. Play is
/// Button_Handler.on_clip_play.
/// </summary>
public class local_setting : MonoBehaviour
{
    public InputField player1_name;
    public InputField player2_name;
    public InputField player3_name;
    public InputField player4_name;

    public void on_player_count(int count)
    {
        Game_Manager.no_of_player = count;
    }

    public void on_name_changed()
    {
        Game_Manager.instance.player1_name = player1_name.text;
        Game_Manager.instance.player2_name = player2_name.text;
        Game_Manager.instance.player3_name = player3_name.text;
        Game_Manager.instance.player4_name = player4_name.text;
    }
}
