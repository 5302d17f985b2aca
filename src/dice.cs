/*
 * Handles clicks on the dice object: a press rolls only when BoardController says no roll is
 * pending, and in multiplayer only on this player's turn.
 */
using UnityEngine;

public class dice : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnMouseDown()
    {
        if ( ! BoardController.instance.is_dieRolled)
        {
            // The single-device menu buttons clear Game_Manager.multi, so in those modes a roll is
            // accepted on any turn.
            if (Game_Manager.multi == true)
            {
                if (BoardController.instance.turn == BoardController.instance.my_turn)
                {
                    BoardController.instance.rollDie();

                }
            }
            else
            {
                BoardController.instance.rollDie();
            }
        }
    }
    /// <summary>
    /// Disables the dice Animator so its frames stop changing, then calls BoardController.rollDie2.
    /// </summary>
    private void stop()
    {
        transform.GetComponent<Animator>().enabled = false;
        BoardController.instance.rollDie2();
    }
}
