/*
 * Decides the computer player's move. do_ai tries a fixed list of strategies in priority order.
 * Each strategy scans four tokens in BoardController.token_Master_List, hands the first token that
 * fits to BoardController.move_token and returns true, so one call makes at most one move.
 * Positions are compared through token.token_ai_pos: values 1 to 52 form a loop, values above 52
 * lie beyond it, and opponents at 0 are ignored. A fixed set of squares counts as safe. Opponents
 * are always list 0; most strategies move list 1, while three use the current turn index.
 */
using System.Collections.Generic;
using UnityEngine;

public class computer_ai : MonoBehaviour
{
    public bool do_not_move;
    public static computer_ai Instance;
    /// <summary>
    /// Rebuilt by bubbleSort on each move_anything_anyway call. It holds the eligible list-1 tokens
    /// sorted by token_ai_pos, highest first.
    /// </summary>
    public List<GameObject> temp_list;

    void Awake()
    {
        // The first Awake sets this. The object is not kept across scene loads.
        if (Instance == null)
        {
            Instance = this;
        }
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Hands the first token of the current side flagged is_dead to move_token; is_eligible is not
    /// checked. do_ai calls this only on a roll of 6. It returns false when no token of that side
    /// is dead.
    /// </summary>
    public bool move_out_of_home()
    {
        for (int i = 0; i < 4; i++)
        {
            if (BoardController.instance.token_Master_List[BoardController.instance.turn][i].transform.GetComponent<token>().is_dead == true )
            {
                BoardController.instance.move_token(BoardController.instance.token_Master_List[BoardController.instance.turn][i]);
                return true;
            }
           
        }

      
        return false;
    }
    /// <summary>
    /// Looks for a capture. It picks a live, unfinished token of the current side whose
    /// token_ai_pos plus the die equals the token_ai_pos of a live, unfinished opponent in list 0.
    /// For example, own token at 20, die 4 and opponent at 24 gives a move. The sum is not wrapped
    /// at 52, so from 51 with a 4 an opponent at 3 is not matched.
    /// </summary>
    public bool direct_kill()
    {
        GameObject target_token;
        GameObject my_token;        
        int target_pos = 0;

        for (int j = 0; j < 4; j++)
        {
            my_token = BoardController.instance.token_Master_List[BoardController.instance.turn][j];


            if (!my_token.transform.GetComponent<token>().is_dead)
            {
                if (!my_token.GetComponent<token>().is_won) {

                    for (int i = 0; i < 4; i++)
                    {
                        target_token = BoardController.instance.token_Master_List[0][i];

                        if (!target_token.transform.GetComponent<token>().is_dead)
                        {
                            if (!target_token.GetComponent<token>().is_won)
                            {
                                target_pos = target_token.GetComponent<token>().token_ai_pos;
                                // An opponent on any of these eight squares is never targeted. An
                                // opponent at 53 or above is skipped by the test below.
                                switch (target_pos)
                                {
                                    case 27:
                                        break;
                                    case 35:
                                        break;
                                    case 40:
                                        break;
                                    case 48:
                                        break;


                                    case 1:
                                        break;
                                    case 9:
                                        break;
                                    case 14:
                                        break;
                                    case 22:
                                        break;

                                    default:
                                        {
                                            if (target_pos < 53)
                                            {
                                                if ((my_token.transform.GetComponent<token>().token_ai_pos + BoardController.instance.die) == (target_token.GetComponent<token>().token_ai_pos))
                                                {
                                                    BoardController.instance.move_token(my_token);
                                                    return true;

                                                }
                                            }
                                            break;
                                        }
                                }

                            }
                        }
                    }
                }
            }

               
        }

        return false;
        
    }

    /// <summary>
    /// Moves an eligible list-1 token that is not on a safe square or 26, is at most 52, has an
    /// opponent within six squares behind it (check_for_behind with 6), and has no opponent within
    /// reach of the die ahead (check_for_ahead). The square it lands on is not examined.
    /// </summary>
    public bool behind_6_anyway()
    {
        GameObject temp_token;
        int token_pos = 0;

        for (int j = 0; j < 4; j++)
        {
            temp_token = BoardController.instance.token_Master_List[1][j];

            if (temp_token.GetComponent<token>().is_eligible)
            {

                token_pos = temp_token.GetComponent<token>().token_ai_pos;
                switch (token_pos)
                {
                    case 27:
                        break;
                    case 35:
                        break;
                    case 40:
                        break;
                    case 48:
                        break;


                    case 1:
                        break;
                    case 9:
                        break;
                    case 14:
                        break;
                    case 22:
                        break;
                    // Besides the eight squares direct_kill skips, 26 is also excluded as a token
                    // to move, here and in the next two strategies.
                    case 26:
                        break;

                    default:
                        {
                            if (token_pos < 53)
                            {
                                if ( (check_for_behind(temp_token, 6)) && (!check_for_ahead(temp_token)) )
                                {
                                    BoardController.instance.move_token(temp_token);

                                    return true;
                                }

                            }
                            break;
                        }

                }
            }
        }

        return false;

    }

    /// <summary>
    /// For each eligible list-1 token off the safe squares and at most 52, this computes landing =
    /// position + die. The token moves when the landing is safe and some live, unfinished opponent
    /// on the board is 1 to 6 squares behind it.
    /// </summary>
    public bool direct_safe_oppo_behind_6()
    {
        GameObject temp_token, oppo_token;
        int landing_pos = 0;
        int token_pos = 0;

        for (int j = 0; j < 4; j++)
        {
            temp_token =  BoardController.instance.token_Master_List[1][j];

            if (temp_token.GetComponent<token>().is_eligible)
            {               

                token_pos = temp_token.GetComponent<token>().token_ai_pos;
                switch (token_pos)
                {
                    case 27:
                        break;
                    case 35:
                        break;
                    case 40:
                        break;
                    case 48:
                        break;


                    case 1:
                        break;
                    case 9:
                        break;
                    case 14:
                        break;
                    case 22:
                        break;
                    case 26:
                        break;

                    default:
                        {
                            if (token_pos < 53)
                            {
                                bool lands_safe;

                                landing_pos = temp_token.GetComponent<token>().token_ai_pos + BoardController.instance.die;
                                switch (landing_pos)
                                {
                                    case 27:
                                    case 35:
                                    case 40:
                                    case 48:
                                    case 1:
                                    case 9:
                                    case 14:
                                    case 22:
                                    case 26:
                                        lands_safe = true;
                                        break;

                                    default:
                                        // Any landing above 52 counts as safe. For example, 50 + 4
                                        // = 54 qualifies, while 50 + 2 = 52 does not.
                                        lands_safe = landing_pos > 52;
                                        break;
                                }

                                if (lands_safe)
                                {
                                    for (int i = 0; i < 4; i++)
                                    {
                                        oppo_token = BoardController.instance.token_Master_List[0][i];

                                        if (!oppo_token.GetComponent<token>().is_dead)
                                        {
                                            if (!oppo_token.GetComponent<token>().is_won)
                                            {
                                                if (oppo_token.GetComponent<token>().token_ai_pos != 0)
                                                {
                                                    int distance;
                                                    // distance = own position minus the opponent's. A
                                                    // value of 1 to 6 means the opponent is directly
                                                    // behind. The range −46 to −51 covers the wrap at
                                                    // 52: own 2 and opponent 50 give −48, which is 4
                                                    // squares behind (1, 52, 51, 50).
                                                    distance = temp_token.GetComponent<token>().token_ai_pos - oppo_token.GetComponent<token>().token_ai_pos;

                                                    if ((distance <= 6 && distance > 0) || (distance <= -46 && distance >= -51))
                                                    {
                                                        BoardController.instance.move_token(temp_token);

                                                        return true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                            break;
                        }

                }
            }
        }

        return false;

    }

    /// <summary>
    /// Uses the same landing test as direct_safe_oppo_behind_6 but needs no threat behind. The
    /// first eligible token that is off a safe square and lands on one, or beyond 52, is moved.
    /// </summary>
    public bool adjust_for_safe_direct()
    {
        GameObject temp_token;
       
        int landing_pos = 0;
        int token_pos = 0;

        for (int j = 0; j < 4; j++)
        {
            temp_token = BoardController.instance.token_Master_List[1][j];

            if (temp_token.GetComponent<token>().is_eligible)
            {

               
                token_pos = temp_token.GetComponent<token>().token_ai_pos;
                switch (token_pos)
                {
                    case 27:
                        break;
                    case 35:
                        break;
                    case 40:
                        break;
                    case 48:
                        break;


                    case 1:
                        break;
                    case 9:
                        break;
                    case 14:
                        break;
                    case 22:
                        break;
                    case 26:
                        break;

                    default:
                        {
                            if (token_pos < 53)
                            {
                                bool lands_safe;

                                landing_pos = temp_token.GetComponent<token>().token_ai_pos + BoardController.instance.die;
                                switch (landing_pos)
                                {
                                    case 27:
                                    case 35:
                                    case 40:
                                    case 48:
                                    case 1:
                                    case 9:
                                    case 14:
                                    case 22:
                                    case 26:
                                        lands_safe = true;
                                        break;

                                    default:
                                        lands_safe = landing_pos > 52;
                                        break;
                                }

                                if (lands_safe)
                                {
                                    BoardController.instance.move_token(temp_token);

                                    return true;
                                }

                            }
                            break;
                        }

                }
            }
        }

        return false;

    }

    /// <summary>
    /// Moves the first eligible list-1 token whose token_ai_pos is already above 52. No opponent
    /// position is consulted.
    /// </summary>
    public bool move_for_wining()
    {
        GameObject temp_token;
        int position;
        for (int i = 0; i < 4; i++)
        {
            temp_token = BoardController.instance.token_Master_List[1][i];

            if (temp_token.GetComponent<token>().is_eligible)
            {
                position = temp_token.GetComponent<token>().token_ai_pos;
                if (position > 52)
                {
                    BoardController.instance.move_token(temp_token);

                    return true;
                }
            }

        }

        return false;
    }

    /// <summary>
    /// Last resort. After bubbleSort, the eligible token with the highest token_ai_pos is moved.
    /// temp_list holds only eligible tokens, so this returns false only when no list-1 token is
    /// eligible.
    /// </summary>
    public bool move_anything_anyway()
    {
        bubbleSort();

        if (temp_list.Count > 0)
        {
            GameObject temp_token;

            for (int i = 0; i < temp_list.Count; i++)
            {
                temp_token = temp_list[i];

                if (temp_token.GetComponent<token>().is_eligible)
                {
                    BoardController.instance.move_token(temp_token);

                    return true;
                }

            }
        }

        return false;
    }

    /// <summary>
    /// Moves the first eligible token that has an opponent ahead (found by check_for_nearest_ahead)
    /// and whose position + die stays at or behind that opponent; landing exactly on the opponent
    /// counts. Tokens with no opponent ahead are passed over.
    /// </summary>
    public bool move_anyone_dont_go_ahead_of_anyone()
    {
        GameObject temp_token, near_ahead;
        int token_pos;
        for (int i = 0; i < 4; i++)
        {
            temp_token = BoardController.instance.token_Master_List[1][i];

            if (temp_token.GetComponent<token>().is_eligible)
            {
               
                token_pos= temp_token.GetComponent<token>().token_ai_pos;

                near_ahead = check_for_nearest_ahead(temp_token);
                if (near_ahead != null)
                {
                    if (BoardController.instance.die + token_pos <= near_ahead.GetComponent<token>().token_ai_pos)
                    {
                        BoardController.instance.move_token(temp_token);

                        return true;



                    }
                }
            }

        }

        return false;
    }

    /// <summary>
    /// Only tokens standing on a safe square are considered; the switch cases fall through to one
    /// block. A token moves when the nearest opponent ahead is 0 to 6 squares away, the landing
    /// does not pass that opponent, and no opponent is within 7 squares behind. Example: a token on
    /// 14, an opponent on 19 and a die of 3 give 17 ≤ 19 with a gap of 5, so the token moves if
    /// nothing sits on 7 to 13.
    /// </summary>
    public bool any1_ahead_6_and_not_behind_on_safe()
    {
        GameObject temp_token = null, nearest_ahead;
        int token_pos;

        for (int i = 0; i < 4; i++)
        {
            temp_token = BoardController.instance.token_Master_List[1][i];

            if (temp_token.GetComponent<token>().is_eligible)
            {

                token_pos = temp_token.GetComponent<token>().token_ai_pos;
                switch (token_pos)
                {
                    case 27:
                    case 35:
                    case 40:
                    case 48:
                    case 1:
                    case 9:
                    case 14:
                    case 22:
                    case 26:
                        {
                            
                            nearest_ahead = check_for_nearest_ahead(temp_token);

                            if (nearest_ahead != null)
                            {


                                if ( (nearest_ahead.GetComponent<token>().token_ai_pos - token_pos >= 0 &&
                                        nearest_ahead.GetComponent<token>().token_ai_pos - token_pos <= 6) &&

                                    (BoardController.instance.die + token_pos <= nearest_ahead.GetComponent<token>().token_ai_pos) &&

                                    (!check_for_behind(temp_token, 7)) )
                                {
                                    BoardController.instance.move_token(temp_token);

                                    return true;


                                }
                            }
                            break;


                        }

                    default:
                        break;

                }
            }


        }
        return false;



    }

    /// <summary>
    /// Uses the same gap and landing test as any1_ahead_6_and_not_behind_on_safe, but for any
    /// eligible token on any square and without the behind check.
    /// </summary>
    public bool any1_ahead_6_anyway()
    {
        GameObject temp_token, nearest_ahead;

        for (int i = 0; i < 4; i++)
        {
            temp_token = BoardController.instance.token_Master_List[1][i];

            if (temp_token.GetComponent<token>().is_eligible)
            {
                int token_pos;
                token_pos = temp_token.GetComponent<token>().token_ai_pos;

                nearest_ahead = check_for_nearest_ahead(temp_token);


                if (nearest_ahead != null)
                {


                    if ((nearest_ahead.GetComponent<token>().token_ai_pos - token_pos >= 0
                        && nearest_ahead.GetComponent<token>().token_ai_pos - token_pos <= 6))

                    {
                        if (BoardController.instance.die + token_pos <= nearest_ahead.GetComponent<token>().token_ai_pos)
                        {
                            BoardController.instance.move_token(temp_token);
                            return true;

                        }


                    }
                }
              
            }


        }
        return false;



    }

    /// <summary>
    /// Uses token.position rather than token_ai_pos. A live, unfinished token of the current side
    /// moves only when position plus the die is exactly 57, so rolls that would overshoot never
    /// match.
    /// </summary>
    public bool check_for_win()
    {
        GameObject my_token;
      

        for (int j = 0; j < 4; j++)
        {
            my_token = BoardController.instance.token_Master_List[BoardController.instance.turn][j];


            if (!my_token.transform.GetComponent<token>().is_dead)
            {
                if (!my_token.GetComponent<token>().is_won)
                {

                    if( ( my_token.transform.GetComponent<token>().position + BoardController.instance.die)==57)
                            {
                        BoardController.instance.move_token(my_token);
                        return true;
                            }



                }
            }


        }

        return false;
    }

    /// <summary>
    /// Order matters: the first strategy that returns true ends the call, so earlier entries
    /// override later ones. The 6-roll release from move_out_of_home is tried before everything
    /// else. If every strategy returns false, no move is made.
    /// </summary>
    public void do_ai()
    {
        
        if (BoardController.instance.die == 6)
        {
            if (move_out_of_home())
            {
                return;
            }
        }

        if (check_for_win())
        {
            return;
        }

        if (direct_kill())
        {
            return;
        }
        if (direct_safe_oppo_behind_6())
        {
            return;
        }
        if (behind_6_anyway())
        {
            return;
        }
        
        if (adjust_for_safe_direct())
        {
            return;
        }
        if (any1_ahead_6_and_not_behind_on_safe())
        {
            return;
        }
        if (any1_ahead_6_anyway())
        {
            return;
        }
        if (move_anyone_dont_go_ahead_of_anyone())
        {
            return;
        }
        if (move_for_wining())
        {
            return;
        }
        if (move_anything_anyway())
        {
            return;
        }

       

    }

    public  bool check_for_ahead(GameObject temp_token)
    {      
        int token_pos=0;
        token_pos = (temp_token.GetComponent<token>().token_ai_pos);

        GameObject oppo_token;
        int chk_token_pos = 0;
        

        // Tries each step from 1 up to the die value, so with position 10 and die 4 it checks
        // squares 11 to 14 for a live, unfinished opponent. The sum is not wrapped at 52.
        for (int die_no = 1; die_no <= BoardController.instance.die; die_no++)
        { 
            for (int j = 0; j < 4; j++)
            {
                oppo_token = BoardController.instance.token_Master_List[0][j];

                if (!oppo_token.GetComponent<token>().is_dead)
                {
                    if (!oppo_token.GetComponent<token>().is_won)
                    {
                        if(oppo_token.GetComponent<token>().token_ai_pos != 0)
                        {
                            chk_token_pos = oppo_token.GetComponent<token>().token_ai_pos;

                            if (token_pos + die_no == chk_token_pos)
                            {
                                return true;
                            }
                        }
                    }

                }


            }
        }


        

        return false;


    }
    /// <summary>
    /// Reports whether any live, unfinished opponent on the board lies within box squares behind
    /// the token on the 52-square loop. An opponent on the token's own square is not counted.
    /// </summary>
    public bool check_for_behind(GameObject temp_token, int box)
    {
        int token_pos=0, new_pos=0;
        token_pos = (temp_token.GetComponent<token>().token_ai_pos);
        GameObject oppo_token;
        int chk_token_pos = 0;

        // When the window would reach below 1, it wraps. A token at 3 with box 6 gives new_pos 49,
        // so opponents at 49 to 52 or at 1 to 2 count. Otherwise the window is new_pos to position
        // − 1; for example, token 20 with box 6 gives 14 to 19.
        if (token_pos <= box)
        {
            new_pos = 52- box + token_pos;
        }
        else
        {
            new_pos = token_pos - box;
        }

        for (int j = 0; j < 4; j++)
        {
            oppo_token = BoardController.instance.token_Master_List[0][j];

            if (!oppo_token.GetComponent<token>().is_dead)
            {
                if (!oppo_token.GetComponent<token>().is_won)
                {
                    if (oppo_token.GetComponent<token>().token_ai_pos != 0)
                    {
                        chk_token_pos = oppo_token.GetComponent<token>().token_ai_pos;

                        if (token_pos > box)
                        {
                            if (chk_token_pos >= new_pos && chk_token_pos < token_pos)
                            {
                                return true;

                            }
                        }
                        else if (token_pos <= box)
                        {
                           
                                if ((chk_token_pos >= new_pos && chk_token_pos <= 52) || (chk_token_pos < token_pos && chk_token_pos>=1))
                                {
                                return true;

                                }
                            
                        }
                    }


                }

            }


        }

        return false;
    }
    public GameObject  check_for_nearest_ahead(GameObject temp_token)
    {
        int token_pos;
        token_pos = (temp_token.GetComponent<token>().token_ai_pos);

        GameObject oppo_token;
        int chk_token_pos = 0;


        // Walks squares from the token's own position up to 51, in order, and returns the first
        // live, unfinished opponent found. An opponent on the same square therefore counts as
        // nearest. Square 52 and wrapped squares are not scanned, and the result is null when
        // nothing is found.
        for (int i = token_pos; i < 52; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                oppo_token = BoardController.instance.token_Master_List[0][j];

                if (!oppo_token.GetComponent<token>().is_dead)
                {
                    if (!oppo_token.GetComponent<token>().is_won)
                    {
                        if (oppo_token.GetComponent<token>().token_ai_pos != 0)
                        {
                            chk_token_pos = oppo_token.GetComponent<token>().token_ai_pos;

                            if (i == chk_token_pos)
                            {
                                return oppo_token;
                            }
                        }
                    }

                }


            }
        }




        return null;


    }

    /// <summary>
    /// Refills temp_list with only the eligible list-1 tokens. It then sorts them by token_ai_pos,
    /// highest first, by moving larger values toward the front. Swaps happen only on strictly
    /// greater values, so ties keep their list order.
    /// </summary>
    public void bubbleSort()
    {

        temp_list.Clear();

        for (int i = 0; i < 4; i++)
        {
            if(BoardController.instance.token_Master_List[1][i].GetComponent<token>().is_eligible)
            temp_list.Add(BoardController.instance.token_Master_List[1][i]);
        }



        int n = temp_list.Count;      
        GameObject temp;

        for (int i = 0; i < n; i++)

            for (int j = n - 1; j >= i + 1; j--)
            {

                if (temp_list[j].GetComponent<token>().token_ai_pos
                       > temp_list[j - 1].GetComponent<token>().token_ai_pos)
                {
                    temp = temp_list[j];
                    temp_list[j] = temp_list[j - 1];
                    temp_list[j - 1] = temp;
                }
            }
    }

}
