/*
 * Runs a token-race board game for up to four coloured seats: it builds per-seat token, path, home
 * and decoration lists, rolls the die, walks tokens box by box, sends captured tokens back home,
 * and rotates turns until seats finish. The setup methods fill every per-seat list in the same
 * seat order, and the shared index turn selects into all of them. A turn runs from rollDie,
 * through after_die (entered through rollDie2), check_valid_token and move_token, then token_anim
 * or check_for_last_die, do_killing, and the pre_kill, move_to_home and go_to_home loop. It ends
 * in post_anim, which goes on to do_wining or next_turn, with DOTween OnComplete callbacks and
 * Invoke delays chaining the steps. Mode 2 pairs seat 0 with seat 1, which is driven by
 * computer_ai, while mode 1 covers local play with a die per colour and online play, where the
 * other seat's rolls and picks arrive as JSON strings in cache_list and are replayed by dooo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class BoardController : MonoBehaviour
{
    public Button test;
    public List<GameObject> super_master_list_gameobject;
    public List<int> super_master_list_int;
    /// <summary>
    /// Each seat's four tokens, indexed [seat][0..3]; the seat order comes from initial_setup or
    /// initial_setup_for_2 and must match every other per-seat list here.
    /// </summary>
    public List<List<GameObject>> token_Master_List = new List<List<GameObject>>();
    /// <summary>
    /// Each seat's path of boxes; a token at position p stands on index p - 1, so position 1 is
    /// index 0 and the finishing position 57 is index 56.
    /// </summary>
    public List<List<GameObject>> box_Master_List = new List<List<GameObject>>();
    /// <summary>
    /// Border sprites lit for the seat whose turn it is; rollDie switches all of them off except
    /// those of seats whose border_shine.i_won was set by do_wining.
    /// </summary>
    public List<List<SpriteRenderer>> master_border_shine = new List<List<SpriteRenderer>>();
    /// <summary>
    /// Per-colour border sources that setup appends to master_border_shine in seat order.
    /// </summary>
    public List<SpriteRenderer> red_borders, yellow_borders, blue_borders, green_borders;
    /// <summary>
    /// Seat index of each entry in to_kill, at the same list index, used to walk a captured token
    /// back along its own seat's path and into its own home.
    /// </summary>
    public List<int> killed_box_no = new List<int>();
    public bool testing = false;
    public List<GameObject> master_win_object = new List<GameObject>();
    public List<GameObject> yellow_box, red_box, blue_box,green_box;
    public GameObject prefab_red_token, prefab_green_token, prefab_blue_token, prefab_yellow_token;
    public List<GameObject> red_token = new List<GameObject>();
    public List<GameObject> green_token = new List<GameObject>();
    public List<GameObject> blue_token = new List<GameObject>();
    public List<GameObject> yellow_token = new List<GameObject>();
    /// <summary>
    /// Each seat's four home slots; box_script.home_pos 1 marks a slot as occupied and 0 as free.
    /// </summary>
    public List<List<GameObject>> home_Master_List = new List<List<GameObject>>();
    public List<GameObject> red_home, green_home, blue_home,yellow_home;
    public List<Sprite> dice_Sprite_List;
    /// <summary>
    /// Set when a roll starts and cleared whenever the same or the next seat may roll again;
    /// on_dice_click ignores clicks while it is set.
    /// </summary>
    public bool is_dieRolled;
    /// <summary>
    /// Holds the roll, then counts down by one per box in token_anim, so it is 0 after a move;
    /// die_clone keeps the original value.
    /// </summary>
    public int die;
    public Image die_object;
    public List<List<int>> global_master_list = new List<List<int>>();
    public Vector3 temp_box_pos;
    /// <summary>
    /// Seats still in the rotation, in play order; next_turn steps through it and delete_turn
    /// removes a seat from it.
    /// </summary>
    public List<int> turn_int;
    public int turn;
    /// <summary>
    /// Number of sixes the current seat has rolled in a row; next_turn resets it.
    /// </summary>
    public int sixth_die_count;
    /// <summary>
    /// The token being moved, shared by token_anim, do_killing, token_pos_adjust, post_anim and
    /// check_for_last_die.
    /// </summary>
    public GameObject token_to_move;
    /// <summary>
    /// Copy of the roll taken in after_die before token_anim uses up die; a value of 6 grants
    /// another roll.
    /// </summary>
    public int die_clone;
    public GameObject killed_token;
    /// <summary>
    /// Tokens to send home after the last move, processed one at a time with kill_counter as the
    /// cursor.
    /// </summary>
    public List<GameObject> to_kill = new List<GameObject>();
    /// <summary>
    /// Seat of the local player in online play; the other seat's actions are replayed from
    /// cache_list.
    /// </summary>
    public int my_turn;
    public List<Sprite> token_sprite_list;
    public Sprite yellow_sprite, red_sprite;
    public Image my_sprite, oppo_sprite;
    public Text my_name, oppo_name;
    public GameObject opponents_turn;
    public List<GameObject> player_Master_obj_list = new List<GameObject>();
    public List<string> master_turn_string = new List<string>();
    public List<GameObject> temp_list;
    /// <summary>
    /// Per seat, true once all four tokens have reached position 57; next_turn skips such seats.
    /// </summary>
    public List<bool> master_is_won;
    /// <summary>
    /// Box the moving token reached last; do_killing reads its box_pos to decide whether captures
    /// are allowed there.
    /// </summary>
    public GameObject temp_box_obj;
    public GameObject temp_box_old;
    /// <summary>
    /// Set in Awake; on_dice_click reads is_dieRolled through it.
    /// </summary>
    public static BoardController instance;

    /// <summary>
    /// Index into to_kill of the token being sent home; do_killing resets it to 0.
    /// </summary>
    public int kill_counter;
    /// <summary>
    /// 1 for local or online play, 2 for seat 0 against seat 1 driven by computer_ai; nearly every
    /// step branches on it.
    /// </summary>
    public int mode;
    /// <summary>
    /// Set when the last move captured; post_anim then grants the mover another roll and clears it.
    /// </summary>
    public bool just_killed;
    public GameObject yellowe_dice, green_dice, red_dice, blue_dice;
    /// <summary>
    /// Per-seat die objects, used in local mode 1 in place of the shared die_object.
    /// </summary>
    public List<GameObject> master_dice;
    public GameObject base_ui;
    public TextMesh yellow_mesh, red_mesh, blue_mesh, green_mesh;
    public GameObject yellow_win_object, red_win_object, blue_win_object, green_win_object;
    public GameObject game_over_panel;
    public Text computer_gameover_text1, computer_gameover_text2;
    public GameObject game_over_panel_4;
    public Text _4_gameover_text1, _4_gameover_text2, _4_gameover_text3, _4_gameover_text4;
    public bool is_gameover_open;
    /// <summary>
    /// Names of finished seats in finishing order; its count picks the rank sprite and decides when
    /// the local game-over panel opens.
    /// </summary>
    public List<string> win_list;
    public GameObject paused;
    public bool is_paused;
    public GameObject left_panel;
    public bool is_left_panel_open;
    public GameObject disconect_panel;
    public bool is_disconect_panel_open;
    public List<Sprite> win_object_sprite_list;
    public GameObject arrow;
    public GameObject YellowArrowAnim, RedArrowAnim, GreenArrowAnim, BlueArrowAnim , ArrowAnim;
    /// <summary>
    /// Queue of JSON messages for the remote seat's actions; dooo reads index 0, callers drop index
    /// 0 before calling it again, and next_turn empties it.
    /// </summary>
    public List<string> cache_list;
    public GameObject cross;
    public Button sound_on_btn, sound_off_btn;
    public GameObject PlayerBorder, CompBorder;
    public GameObject WinParticleEffect,KillEffect;
    /// <summary>
    /// Seat count, copied from Game_Manager in Start and forced to 2 in online play before
    /// initial_setup runs.
    /// </summary>
    private int total_player;

    private void Awake()
    {
        // Only the first instance is stored; a later BoardController leaves instance pointing at
        // the first and is not destroyed.
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        // The three-sixes cross starts hidden; after_die shows it and next_turn hides it again.
        cross.SetActive(false);
        audio_manager.instance.Musicstop();
        KillEffect.SetActive(false);
        
        // PlayerPrefs.GetInt returns 0 for a missing key, so sound starts muted until
        // on_sound_click stores 1.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            sound_on_btn.gameObject.SetActive(false);
            sound_off_btn.gameObject.SetActive(true);
            audio_manager.instance.mute();
        }
        else
        {
            sound_on_btn.gameObject.SetActive(true);
            sound_off_btn.gameObject.SetActive(false);
            audio_manager.instance.unmute();
        }

        // Mode 1 starts with every per-colour die and its parent hidden; the local branch below
        // re-enables only those of seats in play.
        if (mode == 1)
        {
            yellowe_dice.SetActive(false);
            red_dice.SetActive(false);
            green_dice.SetActive(false);
            blue_dice.SetActive(false);
            yellowe_dice.transform.parent.gameObject.SetActive(false);
            red_dice.transform.parent.gameObject.SetActive(false);
            blue_dice.transform.parent.gameObject.SetActive(false);
            green_dice.transform.parent.gameObject.SetActive(false);

            if (!Game_Manager.multi)
            {
                // Schedules inter_ads every 420 seconds, first after 420 seconds.
                InvokeRepeating("inter_ads", 420, 420);
                // Name labels are raised to sorting order 10 in local play, while online play
                // hides them instead.
                yellow_mesh.GetComponent<Renderer>().sortingOrder = 10;
                red_mesh.GetComponent<Renderer>().sortingOrder = 10;
                blue_mesh.GetComponent<Renderer>().sortingOrder = 10;
                green_mesh.GetComponent<Renderer>().sortingOrder = 10;
                base_ui.SetActive(false);
            }
            else
            {
                blue_mesh.gameObject.SetActive(false);
                green_mesh.gameObject.SetActive(false);
                yellow_mesh.gameObject.SetActive(false);
                red_mesh.gameObject.SetActive(false);
            }
        }
        // Copied before the per-count branches below; online play overrides it to 2 just before
        // initial_setup.
        total_player = Game_Manager.no_of_player;

        if (mode == 1 && !Game_Manager.multi)
        {
            // The label mapping follows the seat order of initial_setup: with 2 seats yellow and
            // red are seats 0 and 1, while with 3 or 4 seats green is seat 1 and red is seat 2, so
            // green shows player2 and red shows player3.
            if (total_player == 2)
            {
                yellow_mesh.text = Game_Manager.instance.player1_name;
                red_mesh.text = Game_Manager.instance.player2_name;
                green_mesh.text = Game_Manager.instance.player3_name;
                blue_mesh.text = Game_Manager.instance.player4_name;
            }
            else
            {
                yellow_mesh.text = Game_Manager.instance.player1_name;
                red_mesh.text = Game_Manager.instance.player3_name;
                green_mesh.text = Game_Manager.instance.player2_name;
                blue_mesh.text = Game_Manager.instance.player4_name;
            }
            // Only seat 0's yellow die is shown at the start; next_turn later shows just the die
            // of the seat to play.
            if (total_player == 4)
            {
                yellowe_dice.transform.parent.gameObject.SetActive(true);
                red_dice.transform.parent.gameObject.SetActive(true);
                green_dice.transform.parent.gameObject.SetActive(true);
                blue_dice.transform.parent.gameObject.SetActive(true);
                yellowe_dice.SetActive(true);
            }
            else if (total_player == 3)
            {
                yellowe_dice.transform.parent.gameObject.SetActive(true);
                red_dice.transform.parent.gameObject.SetActive(true);
                green_dice.transform.parent.gameObject.SetActive(true);
                blue_dice.transform.parent.gameObject.SetActive(false);
                yellowe_dice.SetActive(true);
                blue_mesh.gameObject.SetActive(false);
            }
            else if (total_player == 2)
            {
                yellowe_dice.transform.parent.gameObject.SetActive(true);
                red_dice.transform.parent.gameObject.SetActive(true);
                green_dice.transform.parent.gameObject.SetActive(false);
                blue_dice.transform.parent.gameObject.SetActive(false);
                yellowe_dice.SetActive(true);
                blue_mesh.gameObject.SetActive(false);
                green_mesh.gameObject.SetActive(false);
            }
        }
        // Seat 0 opens the game in every mode.
        turn = 0;
        if (Game_Manager.multi)
        {
            my_name.text = Game_Manager.my_name;
            oppo_name.text = Game_Manager.oppo_name;
        }
        else
        {
            turn = 0;
            if (mode == 1)
            {
                yellowe_dice.SetActive(true);
            }
        }
        // Mode 2 shows the arrow at once because seat 0, the player who clicks, rolls first.
        if (mode == 2)
        {
            this.arrow.SetActive(true);
            ArrowAnim.SetActive(true);
            initial_setup_for_2();
        }
        else
        {
            if (Game_Manager.multi)
            {
                total_player = 2;
            }
            initial_setup();
        }
        // Lights seat 0's borders; this has to follow the setup call, which fills
        // master_border_shine.
        foreach (SpriteRenderer b in master_border_shine[turn])
        {
            b.enabled = true;
        }
        audio_manager.instance.start_gameplay();
    }


    /// <summary>
    /// Panels open and close by tweening their scale to one or to zero over 0.25 seconds; the is_*
    /// flags record which one is open.
    /// </summary>
    public void opn_paused()
    {
        paused.GetComponent<RectTransform>().DOScale(Vector3.one, 0.25f);
        is_paused = true;
    }

    public void close_paused()
    {
        audio_manager.instance.clickPlay();
        paused.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.25f);
        is_paused = false;
    }

    public void open_left()
    {
        left_panel.GetComponent<RectTransform>().DOScale(Vector3.one, 0.25f);
        is_left_panel_open = true;
    }

    public void go_to_intro()
    {
        audio_manager.instance.clickPlay();
        Button_Handler.instance.go_to_home();
    }
    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Marks which of the current seat's tokens can use die and counts them. On a six, tokens at
    /// home (is_dead) qualify, as does any live token whose position + die stays at or under 57; on
    /// other rolls only live tokens qualify. Example: position 51 with a 6 reaches 57 and
    /// qualifies, while position 52 would reach 58 and does not.
    /// </summary>
    public void check_valid_token()
    {
        int count = 0;
        if (die == 6)
        {
            for (int i = 0; i < 4; i++)
            {
                if (token_Master_List[turn][i].GetComponent<token>().is_dead)
                {
                    token_Master_List[turn][i].GetComponent<token>().is_eligible = true;
                    count++;
                }
                else if (token_Master_List[turn][i].GetComponent<token>().position + die <= 57 && !token_Master_List[turn][i].GetComponent<token>().is_dead)
                {
                    token_Master_List[turn][i].GetComponent<token>().is_eligible = true;
                    count++;
                }
            }
        }
        else
        {
            for (int i = 0; i < 4; i++)
            {
                if (!token_Master_List[turn][i].GetComponent<token>().is_dead && token_Master_List[turn][i].GetComponent<token>().position + die <= 57)
                {
                    token_Master_List[turn][i].GetComponent<token>().is_eligible = true;
                    count++;
                }
            }
        }
        // When no token can move, a roll other than six passes the turn, but a six lets the same
        // seat roll again: the local player is prompted, the next cached message is replayed
        // online, or the computer seat's roll is scheduled.
        if (count == 0)
        {
            if (die_clone != 6)
            {
                next_turn();
            }
            else
            {
 
                is_dieRolled = false;
                if (mode == 2 && turn == 0)
                {
                    this.arrow.SetActive(true);
                    ArrowAnim.SetActive(true);
                }
                else if (mode == 1 && Game_Manager.multi && turn == my_turn)
                {
                    this.arrow.SetActive(true);
                    ArrowAnim.SetActive(true);
                }
                foreach (SpriteRenderer b in master_border_shine[turn])
                {
                    b.enabled = true;
                }
                // For the remote seat the entry at index 0, which dooo last read, is dropped so
                // that dooo replays the next one.
                if (mode == 1 && Game_Manager.multi && turn != my_turn)
                {
                    if (cache_list.Count != 0)
                    {
                        cache_list.RemoveAt(0);
                    }
                    dooo();
                }
                if (mode == 2 && turn == 1)
                {
                    Invoke("rollDie", 0.7f);
                }
            }
        }
        else if (count == 1)
        {
            // A single legal token is moved without waiting for a choice.
            for (int i = 0; i < 4; i++)
            {
                if(token_Master_List[turn][i].GetComponent<token>().is_eligible)
                {
                    move_token(token_Master_List[turn][i]);
                    return;
                }
            }
        }
        else if (count > 1)
        {
            // With several choices, seat 1 in mode 2 asks computer_ai to pick and the remote seat
            // replays its next cached message; otherwise this method returns and the move waits
            // for a call to move_token.
            if (mode == 2 && turn == 1)
            {
                computer_ai.Instance.do_ai();
            }
            if (mode == 1 && Game_Manager.multi && turn != my_turn)
            {
                if (cache_list.Count != 0)
                {
                    cache_list.RemoveAt(0);
                }
                dooo();
            }
        }
    }
    /// <summary>
    /// Hands play to the next seat in turn_int and readies it to roll, after clearing cached remote
    /// messages, the cross, the arrow and the six streak.
    /// </summary>
    public void next_turn()
    {
        cache_list.Clear();
        cross.SetActive(false);
        this.arrow.SetActive(false);
        sixth_die_count = 0;
        Debug.Log(" mode >>> " + mode);
        if (mode == 1 && !Game_Manager.multi)
        {
            // Hides child 0 of every per-colour die, which after_die shows on a third six.
            for (int i = 0; i < master_dice.Count; i++)
            {
                master_dice[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        // Finds the current seat in turn_int and takes the entry after it, wrapping from the last
        // back to the first. Example: turn_int [0, 2, 3] with turn 3 gives turn 0. If turn is not
        // in turn_int, it stays unchanged.
        for (int i = 0; i < turn_int.Count; i++)
        {
            if (turn_int[i] == turn)
            {
                if (i == turn_int.Count - 1)
                {
                    turn = turn_int[0];
                    break;
                }
                turn = turn_int[i + 1];
                break;
            }
        }

        // A seat that has already finished is skipped by advancing again.
        if (master_is_won[turn])
        {
            next_turn();
        }
        is_dieRolled = false;
        // The arrow prompts only a seat that rolls by click: seat 0 in mode 2, or my_turn online.
        if (mode == 2 && turn == 0)
        {
            this.arrow.SetActive(true);
           
            ArrowAnim.SetActive(true);
        }
        else if (mode == 1 && Game_Manager.multi && turn == my_turn)
        {
            this.arrow.SetActive(true);
            ArrowAnim.SetActive(true);
        }
        if (mode == 1 && !Game_Manager.multi)
        {
            // In local mode 1 only the die of the seat to play stays visible.
            for (int i = 0; i < master_dice.Count; i++)
            {
                if (i == turn)
                {
                    master_dice[i].SetActive(true);
                }
                else
                {
                    master_dice[i].SetActive(false);
                }
            }
        }
        foreach (SpriteRenderer b in master_border_shine[turn])
        {
            b.enabled = true;
        }
        // Seat 1 in mode 2 rolls by itself after 0.7 seconds, but only while more than one seat
        // remains in turn_int.
        if (mode == 2 && turn == 1 && turn_int.Count > 1)
        {
            Invoke("rollDie", 0.7f);
        }
    }

    /// <summary>
    /// Shows the rolled face and decides what the roll allows. Three sixes in a row forfeit the
    /// turn: sixth_die_count goes to 1, 2 and then 3, and on the third the cross is shown and
    /// next_turn runs after 1.35 seconds with no move.
    /// </summary>
    public void after_die()
    {
        if (die == 6)
        {
            sixth_die_count++;
            if (sixth_die_count > 2)
            {
                if (mode == 1 && !Game_Manager.multi)
                {
                    // dice_Sprite_List is indexed by die - 1, so faces 1 to 6 map to entries 0 to
                    // 5.
                    master_dice[turn].transform.GetComponent<SpriteRenderer>().sprite = dice_Sprite_List[die - 1];
                    master_dice[turn].transform.GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    die_object.sprite = dice_Sprite_List[die - 1];
                }
                cross.SetActive(true);
                // is_dieRolled stays true here, so dice clicks are ignored during the 1.35-second
                // wait.
                Invoke("next_turn", 1.35f);
            }
            else
            {
                if (mode == 1 && !Game_Manager.multi)
                {
                    master_dice[turn].transform.GetComponent<SpriteRenderer>().sprite = dice_Sprite_List[die - 1];
                }
                else
                {
                    die_object.sprite = dice_Sprite_List[die - 1];
                }
                is_dieRolled = true;
                // die_clone is saved here because token_anim counts die down to 0.
                die_clone = die;
                // check_valid_token runs after 0.5 seconds, so the face is on screen before any
                // token moves.
                Invoke("check_valid_token", 0.5f);
            }
        }
        else
        {
            if (mode == 1 && !Game_Manager.multi)
            {
                master_dice[turn].transform.GetComponent<SpriteRenderer>().sprite = dice_Sprite_List[die - 1];
            }
            else
            {
                die_object.sprite = dice_Sprite_List[die - 1];
            }
            is_dieRolled = true;
            die_clone = die;
            Invoke("check_valid_token", 0.5f);

        }
    }

    /// <summary>
    /// Starts a roll: hides the arrow, sets is_dieRolled, runs a die Animator and chooses the
    /// value. The value is applied later, in after_die.
    /// </summary>
    public void rollDie()
    {
        audio_manager.instance.playdice();
        if (mode == 2)
        {
            this.arrow.SetActive(false);
            ArrowAnim.SetActive(false);
        }
        else if (mode == 1 && Game_Manager.multi)
        {
            this.arrow.SetActive(false);
            ArrowAnim.SetActive(false);
        }
        is_dieRolled = true;
        // Mode 2 and online play share die_object, while local mode 1 animates the current seat's
        // own die.
        if (mode == 2)
        {
            die_object.GetComponent<Animator>().enabled = true;
        }
        else if (Game_Manager.multi)
        {
            die_object.GetComponent<Animator>().enabled = true;
        }
        else
        {
            master_dice[turn].GetComponent<Animator>().enabled = true;
        }
        // For the remote seat in online play, die keeps the value that dooo copied from the cached
        // message. Random.Range with ints excludes the upper bound, giving 1 to 6, and testing
        // forces 6.
        if (!Game_Manager.multi || turn == my_turn)
        {
            if (!testing)
            {
                die = UnityEngine.Random.Range(1, 7);
            }
            else
            {
                die = 6;
            }
        }
        // Every border goes dark during the roll except those of seats whose border_shine.i_won
        // was set on finishing.
        for (int i = 0; i < master_border_shine.Count; i++)
        {
            for (int j = 0; j < master_border_shine[i].Count; j++)
            {
                if (!master_border_shine[i][j].GetComponent<border_shine>().i_won)
                {
                    master_border_shine[i][j].enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// Toggles testing, which makes every locally chosen roll a 6.
    /// </summary>
    public void testingg()
    {
        if (testing)
        {
            testing = false;
        }
        else
        {
            testing = true;
        }
    }
    public void rollDie2()
    {
        // Online, the opponents_turn indicator is hidden before the roll is applied.
        if (mode == 1 && Game_Manager.multi)
        {
            opponents_turn.SetActive(false);
        }
        after_die();
    }
    void OnApplicationPause(bool is_paused)
    {
    }

    public void leave_game()
    {
        SceneManager.LoadScene("Main_menu");
    }

    public void inter_ads()
    {
    }
    /// <summary>
    /// Starts moving a token picked for the current roll. First the camera script's stable call
    /// runs, release_scalling re-lays out the tokens the token leaves behind, child 2 is hidden,
    /// and every token of the seat has is_eligible cleared.
    /// </summary>
    public void move_token(GameObject token)
    {
        Camera.main.GetComponent<NewBehaviourScript>().stable();
        release_scalling(token);
        token.transform.GetChild(2).gameObject.SetActive(false);
        for (int i = 0; i < token_Master_List[turn].Count; i++)
        {
            token_Master_List[turn][i].transform.GetComponent<global::token>().is_eligible = false;
        }
        // A token at home enters at path index 0 (position 1) in one 0.5-second move, whatever the
        // roll. It frees its home slot and copies the box's board, AI and adjust values, and
        // check_for_last_die then ends the move without running do_killing.
        if (token.GetComponent<global::token>().is_dead)
        {
            token_to_move = token;
            token.transform.DOMove(box_Master_List[turn][0].transform.position, 0.5f).OnComplete(check_for_last_die);
            audio_manager.instance.safe_sound_0_5();
            token.transform.GetComponent<global::token>().position = 1;


            token.GetComponent<global::token>().his_home.GetComponent<box_script>().home_pos = 0;
            token.GetComponent<global::token>().his_home = null;

            token.GetComponent<global::token>().global_pos = box_Master_List[turn][0].GetComponent<box_script>().box_pos;
            token.GetComponent<global::token>().token_ai_pos = box_Master_List[turn][0].GetComponent<box_script>().box_ai_pos;
            token_to_move.GetComponent<global::token>().adjust_no = box_Master_List[turn][0].GetComponent<box_script>().adjust_no;
            token.transform.GetComponent<global::token>().is_dead = false;
        }
        else
        {
            // A token already on the path walks one box per step in token_anim.
            token_to_move = token;
            token_anim();
        }
    }

    public void jump_up()
    {
    }
    /// <summary>
    /// Second half of the hop: scales back to the resting size over 0.15 seconds.
    /// </summary>
    public void jump_down()
    {
        token_to_move.transform.DOScale(new Vector3(1.353695f, 1.406136f, 1f), 0.15f);
    }
    /// <summary>
    /// Moves token_to_move one box per call and calls itself again from the DOMove completion until
    /// die reaches 0. The box used has the old position as its index, which is where the new
    /// position (old + 1) stands. Example: position 5 with die 3 visits indices 5, 6 and 7 and ends
    /// at position 8.
    /// </summary>
    public void token_anim()
    {
        // Restores the full resting scale first, undoing any shrink from sharing a square.
        token_to_move.transform.localScale = new Vector3(1.353695f, 1.406136f, 1f);
        if (die != 0)
        {
            audio_manager.instance.jump_sound();
            Debug.Log("Enter Jump Sound");
            int temp_position = token_to_move.transform.GetComponent<token>().position;
            die--;
            token_to_move.transform.GetComponent<token>().position++;
            // Board position, AI position and adjust_no are copied from the target box at each
            // step, so they match the box the token is heading to.
            token_to_move.transform.GetComponent<token>().global_pos = box_Master_List[turn][temp_position].GetComponent<box_script>().box_pos;
            token_to_move.transform.GetComponent<token>().token_ai_pos = box_Master_List[turn][temp_position].GetComponent<box_script>().box_ai_pos;
            token_to_move.transform.GetComponent<token>().adjust_no = box_Master_List[turn][temp_position].GetComponent<box_script>().adjust_no;
            // The 0.15-second scale-up to 2, followed by jump_down, plays inside the 0.35-second
            // move and gives a hop.
            token_to_move.transform.DOScale(new Vector3(2f, 2f, 1f), 0.15f).OnComplete(jump_down);
            token_to_move.transform.DOMove(box_Master_List[turn][temp_position].transform.position, 0.35f).OnComplete(token_anim);
            // temp_box_obj ends as the last box reached, which do_killing reads.
            temp_box_pos = box_Master_List[turn][temp_position].transform.position;
            temp_box_obj = box_Master_List[turn][temp_position];
            // A token moved through check_valid_token can only reach 57 on its final step, since
            // longer rolls are refused there.
            if (token_to_move.transform.GetComponent<token>().position == 57)
            {
                token_to_move.transform.GetComponent<token>().is_won = true;
                StartCoroutine(EffectTimer(1.0f));
            }
        }
        else
        {
            // With die at 0 the walk is over: after a capture, tokens are sent home first through
            // pre_kill, which ends in post_anim; without one, post_anim runs at once.
            bool isKill = do_killing();
            if (!isKill)
            {
                just_killed = false;
                post_anim();
            }
            else
            {
                just_killed = true;
                pre_kill();
            }
        }
    }

    /// <summary>
    /// Shows the win particle effect 0.15 seconds after the token reaches 57 and hides it waitTime
    /// seconds later.
    /// </summary>
    IEnumerator EffectTimer(float waitTime)
    {
        yield return new WaitForSeconds(.15f);
        WinParticleEffect.SetActive(true);
        yield return new WaitForSeconds(waitTime);
        WinParticleEffect.SetActive(false);
    }

    /// <summary>
    /// Drives the return of captured tokens: while kill_counter is inside to_kill it starts
    /// move_to_home for that token, and go_to_home calls back here after raising kill_counter. Once
    /// all are home, post_anim continues the turn.
    /// </summary>
    public void pre_kill()
    {
        if (kill_counter < to_kill.Count)
        {
            audio_manager.instance.playDie();

            move_to_home();
        }
        else
        {
            post_anim();
        }
    }
    /// <summary>
    /// Runs when a token reaches 57. The loop leaves won true only if all four of the seat's tokens
    /// have is_won; the first token still out sets it false and stops the loop.
    /// </summary>
    public void do_wining()
    {
        bool won = false;
        for (int i = 0; i < 4; i++)
        {
            if (token_Master_List[turn][i].transform.GetComponent<token>().is_won)
            {
                won = true;

            }
            else
            {
                won = false;
                break;
            }
        }
        if (won)
        {
            // The finished seat is recorded and its borders stay lit, because i_won keeps rollDie
            // from turning them off.
            master_is_won[turn] = true;
            foreach (SpriteRenderer b in master_border_shine[turn])
            {
                b.enabled = true;
                b.GetComponent<border_shine>().i_won = true;
            }
            win_list.Add(master_turn_string[turn]);
            master_win_object[turn].SetActive(true);
            // The rank sprite follows finishing order: the first seat to finish gets
            // win_object_sprite_list[0], the second gets [1], and so on.
            master_win_object[turn].GetComponent<SpriteRenderer>().sprite = win_object_sprite_list[win_list.Count - 1];
            // Mode 2 ends as soon as either seat finishes; a finish by seat 0 adds one to the
            // saved comp_score.
            if (mode == 2)
            {
                if (turn == 1)
                {
                    computer_gameover_text1.text = "You lost the game";
                    computer_gameover_text2.text = "Points Win : 0";
                }
                else
                {
                    computer_gameover_text1.text = "You won the game";
                    computer_gameover_text2.text = "Points win : 1";
                    PlayerPrefs.SetInt("comp_score", PlayerPrefs.GetInt("comp_score") + 1);
                }
                game_over_panel.GetComponent<RectTransform>().DOScale(Vector3.one, 0.25f);
                is_gameover_open = true;
            }
            else if (mode == 1)
            {
                // Online, the first seat to finish ends the game, and the text depends on whether
                // it is my_turn.
                if (Game_Manager.multi)
                {
                    if (turn != my_turn)
                    {
                        computer_gameover_text1.text = "You lost the game";
                        computer_gameover_text2.text = "Points Win : 0";
                    }
                    else
                    {
                        computer_gameover_text1.text = "You won the game";
                        computer_gameover_text2.text = "Points win : 1";
                    }
                    game_over_panel.GetComponent<RectTransform>().DOScale(Vector3.one, 0.25f);
                    is_gameover_open = true;
                }
                else
                {
                    // Local games end when one seat is left: after 1 finisher of 2, 2 of 3, or 3
                    // of 4. Last place goes to the first seat in master_is_won that is still
                    // false, which is then the only unfinished seat.
                    if (total_player == 2 && win_list.Count == 1)
                    {
                        _4_gameover_text1.text = "Position 1 : " + win_list[0];
                        for(int i=0;i<master_is_won.Count;i++)
                        {
                            if(!master_is_won[i])
                            {
                                _4_gameover_text2.text = "Position 2 : " + master_turn_string[i];
                                break;
                            }
                        }
                        _4_gameover_text3.gameObject.SetActive(false);
                        _4_gameover_text4.gameObject.SetActive(false);
                        game_over_panel_4.GetComponent<RectTransform>().DOScale(Vector3.one, 0.25f);
                        is_gameover_open = true;
                    }
                    if (total_player == 3 && win_list.Count == 2)
                    {
                        _4_gameover_text1.text = "Position 1 : " + win_list[0];
                        _4_gameover_text2.text = "Position 2 : " + win_list[1];
                        for(int i=0;i<master_is_won.Count;i++)
                        {
                            if(!master_is_won[i])
                            {
                                _4_gameover_text3.text = "Position 3 : " + master_turn_string[i];
                                break;
                            }
                        }
                        _4_gameover_text4.gameObject.SetActive(false);
                        game_over_panel_4.GetComponent<RectTransform>().DOScale(Vector3.one, 0.25f);
                        is_gameover_open = true;
                    }
                    if (total_player == 4 && win_list.Count == 3)
                    {
                        _4_gameover_text1.text = "Position 1 : " + win_list[0];
                        _4_gameover_text2.text = "Position 2 : " + win_list[1];
                        _4_gameover_text3.text = "Position 3 : " + win_list[2];
                        for(int i=0;i<master_is_won.Count;i++)
                        {
                            if(!master_is_won[i])
                            {
                                _4_gameover_text4.text = "Position 4 : " + master_turn_string[i];
                                break;
                            }
                        }
                        game_over_panel_4.GetComponent<RectTransform>().DOScale(Vector3.one, 0.25f);
                        is_gameover_open = true;
                    }
                }
            }

            // Outside mode 2, play passes on from the finished seat; in mode 2 the game is already
            // over, so no turn follows.
            if (mode != 2)
            {
                 next_turn();
            }
        }
        else
        {
            // A token reached 57 but the seat still has tokens out, so the same seat rolls again,
            // as after a six.
            foreach (SpriteRenderer b in master_border_shine[turn])
            {
                b.enabled = true;
            }
            is_dieRolled = false;
            if (mode == 2 && turn == 0)
            {
                this.arrow.SetActive(true);
                ArrowAnim.SetActive(true);
            }
            else if (mode == 1 && Game_Manager.multi && turn == my_turn)
            {
                this.arrow.SetActive(true);
                ArrowAnim.SetActive(true);
            }
            if (mode == 2 && turn == 1)
            {
                Invoke("rollDie", 0.7f);
            }
            if (mode == 1 && Game_Manager.multi && turn != my_turn)
            {
                if (cache_list.Count != 0)
                {
                    cache_list.RemoveAt(0);
                }
                dooo();
            }
        }
    }
    /// <summary>
    /// Decides what follows a completed move: reaching 57 goes to do_wining, a six or a capture
    /// gives the same seat another roll, and anything else passes the turn.
    /// </summary>
    public void post_anim()
    {
        token_to_move.transform.GetChild(2).gameObject.SetActive(true);
        // The 57 check comes first, so a six that ends on 57 is handled by do_wining, which grants
        // the extra roll itself when the seat has not finished.
        if (token_to_move.transform.GetComponent<token>().position == 57)
        {
            audio_manager.instance.winPlay();
            do_wining();
        }
        else if (die_clone == 6)
        {
            is_dieRolled = false;
            if (mode == 2 && turn == 0)
            {
                this.arrow.SetActive(true);
                ArrowAnim.SetActive(true);
            }
            else if (mode == 1 && Game_Manager.multi && turn == my_turn)
            {
                this.arrow.SetActive(true);
                ArrowAnim.SetActive(true);
            }
            foreach (SpriteRenderer b in master_border_shine[turn])
            {
                b.enabled = true;
            }
            if (mode == 2 && turn == 1)
            {
                Invoke("rollDie", 0.7f);
            }
            if (mode == 1 && Game_Manager.multi && turn != my_turn)
            {
                if (cache_list.Count != 0)
                {
                    cache_list.RemoveAt(0);
                }
                dooo();
            }
        }
        else if (just_killed)
        {
            // A capture earns another roll even without a six; just_killed is cleared at the end
            // so it does not carry over into the next move.
            foreach (SpriteRenderer b in master_border_shine[turn])
            {
                b.enabled = true;
            }
            is_dieRolled = false;
            if (mode == 2 && turn == 0)
            {
                this.arrow.SetActive(true);
                ArrowAnim.SetActive(true);
            }
            else if (mode == 1 && Game_Manager.multi && turn == my_turn)
            {
                this.arrow.SetActive(true);
                ArrowAnim.SetActive(true);
            }
            if (mode == 2 && turn == 1)
            {
                Invoke("rollDie", 0.7f);
            }
            if (mode == 1 && Game_Manager.multi && turn != my_turn)
            {
                if (cache_list.Count != 0)
                {
                    cache_list.RemoveAt(0);
                }
                dooo();
            }
            just_killed = false;
        }
        else
        {
            next_turn();
        }
    }
    /// <summary>
    /// Walks the captured token backwards along its own seat's path, one box per call at 0.05
    /// seconds a step, calling itself from each DOMove completion. From position p it goes to index
    /// p - 2, the box for position p - 1. Example: position 4 visits indices 2, 1 and 0, then the
    /// position-1 branch moves to index 0 and sets position 0, and the next call reaches
    /// go_to_home.
    /// </summary>
    public void move_to_home()
    {
        if (to_kill[kill_counter].GetComponent<token>().position > 1)
        {
            to_kill[kill_counter].transform.GetChild(2).gameObject.SetActive(false);
            int temp_position = to_kill[kill_counter].transform.GetComponent<token>().position;
             to_kill[kill_counter].transform.GetComponent<token>().position--;
             to_kill[kill_counter].transform.DOMove(box_Master_List[killed_box_no[kill_counter]][temp_position - 2].transform.position, 0.05f).SetEase(Ease.Linear).OnComplete(move_to_home);
            
        }
        else if (to_kill[kill_counter].GetComponent<token>().position == 1)
        {
            to_kill[kill_counter].transform.GetChild(2).gameObject.SetActive(false);
             to_kill[kill_counter].transform.GetComponent<token>().position--;
             to_kill[kill_counter].transform.DOMove(box_Master_List[killed_box_no[kill_counter]][0].transform.position, 0.1f).SetEase(Ease.Linear).OnComplete(move_to_home);
           
        }
        else
        {
            go_to_home();
        }
    }

    /// <summary>
    /// Parks the token in the first free home slot of its seat, resets it to the at-home state
    /// (is_dead set, position and board values 0) and marks the slot as taken. If all four slots
    /// read as occupied, the token's values are left as they are, but kill_counter still advances.
    /// </summary>
    public void go_to_home()
    {
        for (int i = 0; i < 4; i++)
        {
            if (home_Master_List[killed_box_no[kill_counter]][i].GetComponent<box_script>().home_pos == 0)
            {
                to_kill[kill_counter].transform.DOMove(home_Master_List[killed_box_no[kill_counter]][i].transform.position, 0.3f);
                to_kill[kill_counter].transform.GetChild(2).gameObject.SetActive(true);
                to_kill[kill_counter].GetComponent<token>().is_dead = true;
                to_kill[kill_counter].GetComponent<token>().position = 0;
                to_kill[kill_counter].GetComponent<token>().global_pos = 0;
                to_kill[kill_counter].GetComponent<token>().adjust_no = 0;
                to_kill[kill_counter].GetComponent<token>().is_eligible = false;
                to_kill[kill_counter].GetComponent<token>().is_won = false;
                to_kill[kill_counter].GetComponent<token>().his_home = home_Master_List[killed_box_no[kill_counter]][i];
                home_Master_List[killed_box_no[kill_counter]][i].transform.GetComponent<box_script>().home_pos = 1;
                break;
            }
        }
        // kill_counter is raised before pre_kill, so the next captured token, or post_anim,
        // follows.
        audio_manager.instance.stopdie();
        kill_counter++;
        pre_kill();
    }

    /// <summary>
    /// Lays out every token from any seat that shares the mover's non-zero adjust_no side by side,
    /// centred on the mover's x, and shrinks them by count. Example: 2 tokens give divide_value
    /// 0.66 / 3 = 0.22, x offsets of -0.11 and +0.11, an x scale of 1.353698 / 1.1 ≈ 1.231 and a y
    /// scale of 1.406136 / 1.05 ≈ 1.339; 3 tokens give offsets of -0.165, 0 and +0.165.
    /// </summary>
    public void token_pos_adjust()
    {
        Vector2 temp_pos = token_to_move.transform.position;
        List<GameObject> same_square = new List<GameObject>();
        for (int i = 0; i < token_Master_List.Count; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (token_Master_List[i][j].GetComponent<token>().adjust_no == token_to_move.GetComponent<token>().adjust_no && token_to_move.GetComponent<token>().adjust_no != 0)
                {
                    same_square.Add(token_Master_List[i][j]);
                }
            }
        }
        // A token alone on its square is left as token_anim scaled it.
        if (same_square.Count > 1)
        {
            float divide_value = 0.66f / (same_square.Count + 1);
            for (int i = 0; i < same_square.Count; i++)
            {
                same_square[i].transform.position = new Vector3(temp_pos.x - 0.33f + (i + 1) * divide_value, same_square[i].transform.position.y, same_square[i].transform.position.z);
                same_square[i].transform.localScale = new Vector3((1.353698f / (same_square.Count * 0.55f)), (1.406136f / (same_square.Count * 0.525f)), (1f / (same_square.Count * 0.55f)));
            }
        }
    }

    /// <summary>
    /// Re-lays out the tokens that stay behind when leaving_token moves off its square. The
    /// square's centre comes from a box with the same adjust_no, the last match across all seats'
    /// paths, and falls back to the token's own position when no box matches.
    /// </summary>
    public void release_scalling(GameObject leaving_token)
    {
        Vector3 temp_pos = leaving_token.transform.position;

        for (int i = 0; i < box_Master_List.Count; i++)
        {
            for (int j = 0; j < box_Master_List[i].Count; j++)
            {
                if (box_Master_List[i][j].GetComponent<box_script>().adjust_no == leaving_token.GetComponent<token>().adjust_no && leaving_token.GetComponent<token>().adjust_no != 0)
                {
                    temp_pos = box_Master_List[i][j].transform.position;
                }
            }
        }
        List<GameObject> same_square = new List<GameObject>();
        for (int i = 0; i < token_Master_List.Count; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                if (token_Master_List[i][j].GetComponent<token>().adjust_no == leaving_token.GetComponent<token>().adjust_no && leaving_token.GetComponent<token>().adjust_no != 0)
                {
                    same_square.Add(token_Master_List[i][j]);
                }
            }
        }
        // Only the leaving token is dropped, matched by reference.
        for (int i = 0; i < same_square.Count; i++)
        {
            if (same_square[i] == leaving_token)
            {
                same_square.RemoveAt(i);
                break;
            }
        }
        // Two or more remaining tokens are spread with the same spacing and scale formula as in
        // token_pos_adjust.
        if (same_square.Count > 1)
        {
            float divide_value = 0.66f / (same_square.Count + 1);
            for (int i = 0; i < same_square.Count; i++)
            {
                same_square[i].transform.position = new Vector3(temp_pos.x - 0.33f + (i + 1) * divide_value, same_square[i].transform.position.y, same_square[i].transform.position.z);
                same_square[i].transform.localScale = new Vector3((1.353698f / (same_square.Count * 0.55f)), (1.406136f / (same_square.Count * 0.525f)), (1f / (same_square.Count * 0.55f)));
            }
        }
        else if (same_square.Count == 1)
        {
            for (int i = 0; i < same_square.Count; i++)
            {
                // A token left alone returns to the square's centre at the full resting scale.
                same_square[i].transform.position = temp_pos;
                same_square[i].transform.localScale = new Vector3(1.353698f, 1.406136f, 1f);
            }
        }
    }

    /// <summary>
    /// Decides whether the move just ended captures. The landed box's box_pos picks out the listed
    /// squares where nothing is captured, and tokens of other seats that share the mover's
    /// global_pos are collected in to_kill, with their seat in killed_box_no.
    /// </summary>
    public bool do_killing()
    {
        killed_box_no.Clear();
        to_kill.Clear();

        bool result = false;
        int position = temp_box_obj.transform.GetComponent<box_script>().box_pos;
        bool safe_box = position == 1 || position == 9 || position == 14 || position == 22 || position == 27 || position == 35 || position == 40 || position == 48;
        for (int i = 0; i < token_Master_List.Count; i++)
        {
            // The inner bound is the current seat's token count, which is 4 for every seat, and it
            // is used for all seats.
            for (int j = 0; j < token_Master_List[turn].Count; j++)
            {
                if (token_Master_List[i][j].transform.GetComponent<token>().global_pos == token_to_move.transform.GetComponent<token>().global_pos && token_Master_List[i][j] != token_to_move)
                {
                    // A token of the mover's own seat on the square sets result back to false and
                    // stops the scan of that seat only; seats scanned later can still set it to
                    // true.
                    if (i == turn)
                    {
                        result = false;
                        break;
                    }

                    if (token_to_move.transform.GetComponent<token>().global_pos != -1 && token_Master_List[i][j].transform.GetComponent<token>().global_pos == token_to_move.transform.GetComponent<token>().global_pos)
                    {
                        // On a listed square the scan of that seat stops without a capture.
                        if (safe_box)
                        {
                            break;
                        }
                        result = true;
                        killed_token = token_Master_List[i][j];
                        to_kill.Add(killed_token);
                        killed_box_no.Add(i);
                    }
                }
            }
        }
        if (result == true)
        {
            // When two or more tokens are captured at once, the mover is added to to_kill as well
            // and walks back to its own home with them.
            if (to_kill.Count > 1)
            {
                to_kill.Add(token_to_move);
                killed_box_no.Add(turn);
            }
            // kill_counter starts at 0 so that pre_kill begins with the first entry.
            kill_counter = 0;

            return true;
        }
        else
        {
            // Without a capture, landing on one of the listed squares plays the safe sound;
            // token_pos_adjust runs only on this no-capture path.
            switch (position)
            {
                case 1:
                case 9:
                case 14:
                case 22:
                case 27:
                case 35:
                case 40:
                case 48:
                    audio_manager.instance.safe_sound();
                    break;


            }
        }
        token_pos_adjust();
        return false;
    }

    public void delete_turn()
    {
        // The current player is removed from the rotation before advancing. next_turn looks the
        // player up in turn_int, so turn first becomes the entry before the removed one and
        // next_turn moves on to the entry that followed it.
        int index = turn_int.IndexOf(turn);
        // Example: turn_int [0, 1, 2, 3] with turn 1 gives index 1 and then [0, 2, 3], so turn =
        // turn_int[(1 + 3 - 1) % 3] = 0 and next_turn moves on to 2. Removing index 0 wraps to the
        // last entry.
        turn_int.Remove(turn);
        turn = turn_int[(index + turn_int.Count - 1) % turn_int.Count];
        next_turn();
    }

    /// <summary>
    /// Builds mode 2 with seat 0 yellow and seat 1 red. Four tokens per colour are created on their
    /// home slots, each slot is marked occupied and linked back from its token, and every per-seat
    /// list gets its entries in that same order. No master_dice entries are added, because mode 2
    /// rolls with die_object.
    /// </summary>
    public void initial_setup_for_2()
    {
        turn_int.Add(0);
        turn_int.Add(1);

        // GameObject.Find returns null when no active object has the name, and the result is
        // stored unchanged.
        GameObject player_one = GameObject.Find("player1");
        GameObject computer = GameObject.Find("computer");
        for (int i = 0; i < 4; i++)
        {
            GameObject new_token = Instantiate(prefab_yellow_token, yellow_home[i].transform.position, Quaternion.identity);
            yellow_token.Add(new_token);
            yellow_home[i].GetComponent<box_script>().home_pos = 1;
            new_token.GetComponent<token>().his_home = yellow_home[i];
        }
        for (int i = 0; i < 4; i++)
        {
            GameObject new_token = Instantiate(prefab_red_token, red_home[i].transform.position, Quaternion.identity);
            red_token.Add(new_token);
            red_home[i].GetComponent<box_script>().home_pos = 1;
            new_token.GetComponent<token>().his_home = red_home[i];
        }
        token_Master_List.Add(yellow_token);
        token_Master_List.Add(red_token);

        home_Master_List.Add(yellow_home);
        home_Master_List.Add(red_home);

        box_Master_List.Add(yellow_box);
        box_Master_List.Add(red_box);

        master_win_object.Add(yellow_win_object);
        master_win_object.Add(red_win_object);
        master_is_won.Add(false);
        master_is_won.Add(false);

        master_turn_string.Add("yellow");
        master_turn_string.Add("red");

        master_border_shine.Add(yellow_borders);
        master_border_shine.Add(red_borders);
            player_Master_obj_list.Add(player_one);
            player_Master_obj_list.Add(computer);
    }

    /// <summary>
    /// Builds the board for 2, 3 or 4 seats outside mode 2. Seat order is yellow and red for 2;
    /// yellow, green and red for 3; and yellow, green, red and blue for 4. Each per-seat list is
    /// filled in that order, so a turn value means the same colour in all of them. Any other
    /// total_player leaves every list empty.
    /// </summary>
    public void initial_setup()
    {
        if (total_player == 2)
        {
            turn_int.Add(0);
            turn_int.Add(1);

            // Empty GameObjects carry the player names, and master_turn_string takes the names
            // from them.
            GameObject player1 = new GameObject();
            GameObject player2 = new GameObject();
            player2.name = Game_Manager.instance.player2_name;
            player1.name = Game_Manager.instance.player1_name;

            for (int i = 0; i < 4; i++)
            {
                GameObject new_token = Instantiate(prefab_red_token, red_home[i].transform.position, Quaternion.identity);
                red_token.Add(new_token);
                // token_id runs from 1 to 4 per colour; pick_token matches remote picks against
                // it.
                new_token.GetComponent<token>().token_id = i + 1;
                red_home[i].GetComponent<box_script>().home_pos = 1;
                new_token.GetComponent<token>().his_home = red_home[i];
            }

            for (int i = 0; i < 4; i++)
            {
                GameObject new_token = Instantiate(prefab_yellow_token, yellow_home[i].transform.position, Quaternion.identity);
                yellow_token.Add(new_token);
                new_token.GetComponent<token>().token_id = i + 1;
                yellow_home[i].GetComponent<box_script>().home_pos = 1;
                new_token.GetComponent<token>().his_home = yellow_home[i];
            }


            token_Master_List.Add(yellow_token);
            token_Master_List.Add(red_token);

            home_Master_List.Add(yellow_home);
            home_Master_List.Add(red_home);

            box_Master_List.Add(yellow_box);
            box_Master_List.Add(red_box);

            master_dice.Add(yellowe_dice);
            master_dice.Add(red_dice);

            master_border_shine.Add(yellow_borders);
            master_border_shine.Add(red_borders);

            master_win_object.Add(yellow_win_object);
            master_win_object.Add(red_win_object);
            master_turn_string.Add(player1.name);
            master_turn_string.Add(player2.name);

            player_Master_obj_list.Add(player1);
            player_Master_obj_list.Add(player2);

            master_is_won.Add(false);
            master_is_won.Add(false);
        }
        if (total_player == 3)
        {
            turn_int.Add(0);
            turn_int.Add(1);
            turn_int.Add(2);
            GameObject player1 = new GameObject();
            GameObject player2 = new GameObject();
            GameObject player3 = new GameObject();
            player2.name = Game_Manager.instance.player2_name;
            player1.name = Game_Manager.instance.player1_name;
            player3.name = Game_Manager.instance.player3_name;

            for (int i = 0; i < 4; i++)
            {
                GameObject new_token = Instantiate(prefab_red_token, red_home[i].transform.position, Quaternion.identity);
                red_token.Add(new_token);
                new_token.GetComponent<token>().token_id = i + 1;
                red_home[i].GetComponent<box_script>().home_pos = 1;
                new_token.GetComponent<token>().his_home = red_home[i];
            }

            for (int i = 0; i < 4; i++)
            {
                GameObject new_token = Instantiate(prefab_yellow_token, yellow_home[i].transform.position, Quaternion.identity);
                yellow_token.Add(new_token);
                new_token.GetComponent<token>().token_id = i + 1;
                yellow_home[i].GetComponent<box_script>().home_pos = 1;
                new_token.GetComponent<token>().his_home = yellow_home[i];

            }
          
            for (int i = 0; i < 4; i++)
            {
                GameObject new_token = Instantiate(prefab_green_token, green_home[i].transform.position, Quaternion.identity);
                green_token.Add(new_token);
                new_token.GetComponent<token>().token_id = i + 1;
                green_home[i].GetComponent<box_script>().home_pos = 1;
                new_token.GetComponent<token>().his_home = green_home[i];

            }


            token_Master_List.Add(yellow_token);
            token_Master_List.Add(green_token);
            token_Master_List.Add(red_token);

            home_Master_List.Add(yellow_home);
            home_Master_List.Add(green_home);
            home_Master_List.Add(red_home);

            box_Master_List.Add(yellow_box);
            box_Master_List.Add(green_box);
            box_Master_List.Add(red_box);

            master_dice.Add(yellowe_dice);
            master_dice.Add(green_dice);
              master_dice.Add(red_dice);

            master_win_object.Add(yellow_win_object);
            master_win_object.Add(green_win_object);
            master_win_object.Add(red_win_object);

            master_turn_string.Add(player1.name);
            master_turn_string.Add(player2.name);
            master_turn_string.Add(player3.name);

            player_Master_obj_list.Add(player1);
            player_Master_obj_list.Add(player2);
            player_Master_obj_list.Add(player3);
            master_border_shine.Add(yellow_borders);
            master_border_shine.Add(green_borders);
            master_border_shine.Add(red_borders);
            master_is_won.Add(false);
            master_is_won.Add(false);
            master_is_won.Add(false);


        }
        if (total_player == 4)
        {
            turn_int.Add(0);
            turn_int.Add(1);
            turn_int.Add(2);
            turn_int.Add(3);
            GameObject player1 = new GameObject();
            GameObject player2 = new GameObject();
            GameObject player3 = new GameObject();
            GameObject player4 = new GameObject();
            player2.name = Game_Manager.instance.player2_name;
            player1.name = Game_Manager.instance.player1_name;
            player3.name = Game_Manager.instance.player3_name;
            player4.name = Game_Manager.instance.player4_name;

            for (int i = 0; i < 4; i++)
            {
                GameObject new_token = Instantiate(prefab_red_token, red_home[i].transform.position, Quaternion.identity);
                red_token.Add(new_token);
                new_token.GetComponent<token>().token_id = i + 1;
                red_home[i].GetComponent<box_script>().home_pos = 1;
                new_token.GetComponent<token>().his_home = red_home[i];
            }

            for (int i = 0; i < 4; i++)
            {
                GameObject new_token = Instantiate(prefab_yellow_token, yellow_home[i].transform.position, Quaternion.identity);
                yellow_token.Add(new_token);
                new_token.GetComponent<token>().token_id = i + 1;
                yellow_home[i].GetComponent<box_script>().home_pos = 1;
                new_token.GetComponent<token>().his_home = yellow_home[i];

            }
            for (int i = 0; i < 4; i++)
            {
                GameObject new_token = Instantiate(prefab_green_token, green_home[i].transform.position, Quaternion.identity);
                green_token.Add(new_token);
                new_token.GetComponent<token>().token_id = i + 1;
                green_home[i].GetComponent<box_script>().home_pos = 1;
                new_token.GetComponent<token>().his_home = green_home[i];

            }
            for (int i = 0; i < 4; i++)
            {
                GameObject new_token = Instantiate(prefab_blue_token, blue_home[i].transform.position, Quaternion.identity);
                blue_token.Add(new_token);
                new_token.GetComponent<token>().token_id = i + 1;
                blue_home[i].GetComponent<box_script>().home_pos = 1;
                new_token.GetComponent<token>().his_home = blue_home[i];

            }

            token_Master_List.Add(yellow_token);
            token_Master_List.Add(green_token);
            token_Master_List.Add(red_token);
            token_Master_List.Add(blue_token);

            home_Master_List.Add(yellow_home);
            home_Master_List.Add(green_home);
            home_Master_List.Add(red_home);
            home_Master_List.Add(blue_home);

            master_win_object.Add(yellow_win_object);
            master_win_object.Add(green_win_object);
            master_win_object.Add(red_win_object);
            master_win_object.Add(blue_win_object);

            box_Master_List.Add(yellow_box);
            box_Master_List.Add(green_box);
            box_Master_List.Add(red_box);
            box_Master_List.Add(blue_box);

            master_dice.Add(yellowe_dice);
            master_dice.Add(green_dice);
            master_dice.Add(red_dice);
            master_dice.Add(blue_dice);
            master_turn_string.Add(player1.name);
            master_turn_string.Add(player2.name);
            master_turn_string.Add(player3.name);
            master_turn_string.Add(player4.name);

            player_Master_obj_list.Add(player1);
            player_Master_obj_list.Add(player2);
            player_Master_obj_list.Add(player3);
            player_Master_obj_list.Add(player4);

            master_border_shine.Add(yellow_borders);
            master_border_shine.Add(green_borders);
            master_border_shine.Add(red_borders);
            master_border_shine.Add(blue_borders);

            master_is_won.Add(false);
            master_is_won.Add(false);
            master_is_won.Add(false);
            master_is_won.Add(false);
        }
    }
    /// <summary>
    /// Completes a token's entry from home: child 2 is shown again, temp_box_obj is set from the
    /// token's position, and token_pos_adjust spreads the tokens sharing the entry box. No capture
    /// check runs on entry.
    /// </summary>
    public void check_for_last_die()
    {
        token_to_move.transform.GetChild(2).gameObject.SetActive(true);
        int temp_position = token_to_move.transform.GetComponent<token>().position;
        temp_box_obj = box_Master_List[turn][temp_position];

        token_pos_adjust();
        // Through check_valid_token only a six frees a home token, so this branch normally gives
        // the seat another roll; any other value passes the turn after 0.15 seconds.
        if (die_clone == 6)
        {
            is_dieRolled = false;
            if (mode == 2 && turn == 0)
            {
                this.arrow.SetActive(true);
                ArrowAnim.SetActive(true);
            }
            else if (mode == 1 && Game_Manager.multi && turn == my_turn)
            {
                this.arrow.SetActive(true);
                ArrowAnim.SetActive(true);
            }
            foreach (SpriteRenderer b in master_border_shine[turn])
            {
                b.enabled = true;
            }
            if (mode == 1 && Game_Manager.multi && turn != my_turn)
            {
                if (cache_list.Count != 0)
                {
                    cache_list.RemoveAt(0);
                }
                dooo();
            }
            if (mode == 2 && turn == 1)
            {
                Invoke("rollDie", 0.7f);
            }
        }
        else
        {
            Invoke("next_turn", 0.15f);
        }
    }

    /// <summary>
    /// Replays the remote seat's pick in online play: the opponent is seat 0 when my_turn is 1 and
    /// seat 1 otherwise, and the token is found by token_id. An id with no match moves nothing.
    /// </summary>
    public void pick_token(int token_no)
    {
        int oppo_index;
        if (my_turn == 1)
            oppo_index=0;
        else 
        oppo_index=1;
        for (int i = 0; i < 4; i++)
        {
            if (token_Master_List[oppo_index][i].GetComponent<token>().token_id == token_no)
            {
                move_token(token_Master_List[oppo_index][i]);
                break;
            }
        }
    }

    /// <summary>
    /// Roll click handler, ignored while a roll is in progress; online only my_turn may roll this
    /// way, and otherwise only seat 0.
    /// </summary>
    public void on_dice_click()
    {
        if (!instance.is_dieRolled)
        {
            if (Game_Manager.multi)
            {
                if (turn == my_turn)
                    rollDie();
            }
            else
            {

                if (turn == 0)
                    rollDie();
            }
        }
    }

    public void opn_disconect_panel()
    {
        disconect_panel.GetComponent<RectTransform>().DOScale(Vector3.one, 0.25f);
        is_disconect_panel_open = true;
    }
    public void close_disconect_panel()
    {
        disconect_panel.GetComponent<RectTransform>().DOScale(Vector3.zero, 0.25f);
        is_disconect_panel_open = false;
    }

    /// <summary>
    /// Replays the oldest cached remote message without removing it. A result of 1 carries a dice
    /// value that goes through rollDie, and a result of 2 carries a token id passed to pick_token.
    /// An empty cache or any other result does nothing.
    /// </summary>
    public void dooo()
    {

        if (cache_list.Count != 0)
        {
            var message = SimpleJSON.JSON.Parse(cache_list[0]);
            if (message["result"].AsInt == 1)//roll dice event
            {
                int dice_value = message["dice"].AsInt;
                // Out-of-range values are ignored, so die is left untouched and no roll starts.
                if (dice_value >= 1 && dice_value <= 6)
                {
                    die = dice_value;
                    rollDie();
                }
            }
            if(message["result"].AsInt==2)
            {
                int token_no=message["token"].AsInt;
                pick_token(token_no);
            }
            
        }
    }

    // for sounds
    public void on_sound_click(int a)
    {
        // An argument of 1 turns sound off and stores 0; any other value turns it on and stores 1,
        // matching the check in Start.
        if (a == 1)
        {
            PlayerPrefs.SetInt("sound", 0);
            sound_on_btn.gameObject.SetActive(false);
            sound_off_btn.gameObject.SetActive(true);
            audio_manager.instance.mute();
        }
        else
        {
            audio_manager.instance.clickPlay();
            PlayerPrefs.SetInt("sound", 1);
            sound_on_btn.gameObject.SetActive(true);
            sound_off_btn.gameObject.SetActive(false);
            audio_manager.instance.unmute();
        }
    }


}
