// Stand-in for the game server's match connection: it pairs this player with an opponent and relays
// the opponent's messages ({"result":1,"dice":N} a roll, {"result":2,"token":ID} a token) to the board,
// as the real connection would deliver them. The host's commands "match" and "opponent" drive it.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class OnlineMatch
{
    // A match was found: the online game opens with the opponent's name, and my_turn is this player's turn.
    public static void match(string opponent_name, int my_turn)
    {
        Game_Manager.multi = true;
        Game_Manager.oppo_name = opponent_name;
        SceneManager.LoadScene("Gameplay");
        Engine.Frame();
        BoardController.instance.my_turn = my_turn;
    }

    // A message from the opponent is queued; it is replayed at once when nothing else waits.
    public static void opponent(string json)
    {
        BoardController.instance.cache_list.Add(json);
        if (BoardController.instance.cache_list.Count == 1)
        {
            BoardController.instance.dooo();
        }
    }
}
