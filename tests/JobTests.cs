/*
 * Drives the whole game as a player would, one test for each job, from start-up and naming through
 * the leaderboard, online entry and each kind of game to sound, score sync, the reminder and the
 * plug-ins. Each test builds a Play, which points the game at a prefs file, a device id, a version
 * code and a local game server on a free loopback port, then feeds command lines through Do.
 * Checks read the printed text, the game's statics or the player prefs. Timed wait commands give
 * scene loads, animations and server replies their time, so the waits are part of each step.
 */
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job, each driven as a player drives the game.
public class JobTests
{
    [Fact]
    public void Start_up_reaches_the_menu_with_the_stored_name()
    {
        // One stored name, key and value split by a tab, read at start-up.
        string prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, "name\tZora\n");
        using (Play play = new Play(version: "12", prefs: prefs))
        {
            // Before 3 seconds pass the loader scene shows; then the menu, with the name from the
            // file, the screen kept awake, the version code from Play and the device id as the
            // player's unique number.
            Assert.Contains("scene loader", play.Do("show"));
            Assert.Contains("scene Main_menu", play.Do("wait 3"));
            Assert.Equal("Zora", Game_Manager.my_name);
            Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
            Assert.Equal("12", Game_Manager.instance.game_version);
            Assert.Equal("device-1", Game_Manager.unique_no);
        }
    }

    [Fact]
    public void Player_name_needs_four_letters_to_confirm_and_is_kept()
    {
        using (Play play = new Play())
        {
            // Three letters leave the OK button off; the fourth turns it on, and confirming greets
            // the player by name within a second.
            play.Do("wait 3", "click www_settings.on_name_click", "type input Abc");
            Assert.Contains("button ok (not interactable)", play.Do("show"));
            play.Do("type input Abcd");
            Assert.DoesNotContain("(not interactable)", play.Do("show"));
            Assert.Contains("text my_name: Hello, Abcd", play.Do("click www_settings.on_ok", "wait 1", "show"));
            // Restart clears Game_Manager's statics but keeps the prefs file, so the name read
            // back at start-up shows it was saved.
            play.Restart();
            play.Do("wait 3");
            Assert.Equal("Abcd", Game_Manager.my_name);
        }
    }

    [Fact]
    public void Leaderboard_is_fetched_and_shows_both_tabs()
    {
        using (Play play = new Play(device: "me"))
        {
            // Eleven other players: vs-multi scores 101 to 111 and vs-computer scores 199 down to
            // 189.
            for (int i = 1; i <= 11; i++)
            {
                Play.Post("/add_user", "{\"unique\":\"p" + i + "\",\"name\":\"P" + i + "\"}");
                Play.Post("/vsmulti", "{\"unique\":\"p" + i + "\",\"score\":" + (100 + i) + "}");
                Play.Post("/vscomputer", "{\"unique\":\"p" + i + "\",\"score\":" + (200 - i) + "}");
            }
            // The device's own player has 100 vs-multi and no vs-computer score.
            Play.Post("/add_user", "{\"unique\":\"me\",\"name\":\"Mona\"}");
            Play.Post("/vsmulti", "{\"unique\":\"me\",\"score\":100}");
            play.Do("wait 3", "click Button_Handler.show_leader");
            // The loading panel shows while the fetch runs; half a second later the leaderboard is
            // up.
            Assert.True(Main_menu.instance.is_lodding_panel_open);
            string shown = play.Do("wait 0.5", "show");
            Assert.Contains("scene leaderboard", shown);
            // Rows run from the highest score: P11 with 111 first, P2 with 102 tenth, and an
            // eleventh row gives the player as You, ranked 12 behind all eleven.
            Assert.Contains("text name_1: P11\ntext score_1: 111", shown);
            Assert.Contains("text name_10: P2\ntext score_10: 102", shown);
            Assert.Contains("text rank_11: 12\ntext name_11: You\ntext score_11: 100", shown);
            shown = play.Do("click leaderboard.show_vs_comp", "show");
            // On the vs-computer tab P1's 199 leads, and the player, with no score, shows 0 and
            // still ranks 12.
            Assert.Contains("text name_1: P1\ntext score_1: 199", shown);
            Assert.Contains("text rank_11: 12\ntext name_11: You\ntext score_11: 0", shown);

            // Escape leaves the leaderboard; with the network off, opening it again only toasts No
            // Internet.
            play.Do("key Escape", "wait 0.5", "net off");
            Assert.Contains("[toast] No Internet", play.Do("click Button_Handler.show_leader"));
            // Escape while the fetch runs closes the loading panel, and the next second still
            // reports the menu scene rather than the leaderboard.
            play.Do("net on", "click Button_Handler.show_leader", "key Escape");
            Assert.False(Main_menu.instance.is_lodding_panel_open);
            Assert.Contains("scene Main_menu", play.Do("wait 1"));
        }
    }

    [Fact]
    public void Online_entry_registers_the_player_or_asks_for_an_update()
    {
        using (Play play = new Play(device: "entry"))
        {
            // A two-letter name does not start online entry, so no loading panel opens.
            play.Do("wait 3", "type input Al");
            play.Do("click Button_Handler.on_click_online_mul", "wait 0.5");
            Assert.False(Main_menu.instance.is_lodding_panel_open);
            // A five-letter name with an accented letter starts it; the vs-multi list then gives
            // that name intact, as registered with the server.
            play.Do("type input Alméa", "click Button_Handler.on_click_online_mul", "wait 0.5");
            Assert.True(Main_menu.instance.is_lodding_panel_open);
            Play.Post("/vsmulti", "{\"unique\":\"entry\",\"score\":3}");
            play.Do("click Private_services.get_leader", "wait 0.5");
            Assert.Equal("Alméa", Game_Manager.list_multi_name[0]);
            Assert.Contains("[toast] No Internet", play.Do("net off", "click Button_Handler.on_click_online_mul"));
        }
        // Version 3 is below the server's minimum of 4, so the update panel opens instead of the
        // loading panel, and Escape closes it.
        using (Play play = new Play(version: "3", minimum: 4, latest: 4))
        {
            play.Do("wait 3", "type input Alma", "click Button_Handler.on_click_online_mul", "wait 0.5");
            Assert.False(Main_menu.instance.is_lodding_panel_open);
            Assert.Contains("panel update_panel open", play.Do("show"));
            play.Do("key Escape", "wait 0.5");
            Assert.DoesNotContain("panel update_panel open", play.Do("show"));
        }
        // With nothing listening on the server's port the loading panel stays open after a second
        // until Escape closes it.
        using (Play play = new Play(with_server: false))
        {
            play.Do("wait 3", "type input Alma", "click Button_Handler.on_click_online_mul", "wait 1");
            Assert.True(Main_menu.instance.is_lodding_panel_open);
            play.Do("key Escape");
            Assert.False(Main_menu.instance.is_lodding_panel_open);
        }
    }

    [Fact]
    public void Back_key_goes_home_from_rules_settings_and_leaderboard_and_opens_exit_on_the_menu()
    {
        using (Play play = new Play())
        {
            play.Do("wait 3");
            // Like us opens the app's store page.
            Assert.Contains("[open url] https://play.google.com/store/apps/details?id=", play.Do("click Button_Handler.like_us"));
            // Rules and local settings each open their scene within 0.1 seconds, and Escape
            // returns to the menu.
            foreach (string open in new[] { "open_rules", "on_click_local_multilayer" })
            {
                Assert.Contains("scene " + (open == "open_rules" ? "rules" : "local_setting"), play.Do("click Button_Handler." + open, "wait 0.1"));
                Assert.Contains("scene Main_menu", play.Do("key Escape", "wait 0.1"));
            }
            // Escape on the menu itself opens the exit panel.
            play.Do("wait 0.1", "key Escape", "wait 0.5");
            Assert.Contains("panel exit_panel open", play.Do("show"));
        }
    }

    [Fact]
    public void Local_game_rolls_brings_a_token_out_moves_it_and_forfeits_three_sixes()
    {
        using (Play play = new Play())
        {
            play.Local(2);
            // Yellow is Anna and red Bert, the first two names typed.
            Assert.Contains("name yellow_mesh: Anna\nname red_mesh: Bert", play.Do("show"));
            // After testingg the yellow die gives a six, which makes the home tokens eligible;
            // tapping token 2 brings it to 1, and after a six yellow rolls again.
            play.Do("click BoardController.testingg", "tap yellow_dice", "wait 1.5");
            Assert.Equal(6, play.board.die_clone);
            Assert.True(play.piece(0, 1).is_eligible);
            play.Do("tap yellow_token(Clone) 2", "wait 1");
            Assert.Equal(1, play.piece(0, 2).position);
            Assert.False(play.board.is_dieRolled);
            Assert.Equal(0, play.board.turn);
            // The next roll is a six too: the token steps a square at a time, so 0.4 seconds in it
            // is at 2 or 3, and 1 + 6 = 7 after the rest.
            play.Do("tap yellow_dice", "wait 1.5", "tap yellow_token(Clone) 2", "wait 0.4");
            Assert.InRange(play.piece(0, 2).position, 2, 3);
            play.Do("wait 2.5");
            Assert.Equal(7, play.piece(0, 2).position);
            // A third six in a row shows the cross, and two seconds later the turn passes to Bert
            // with the token still at 7.
            play.Do("tap yellow_dice", "wait 0.6");
            Assert.True(play.board.cross.activeSelf);
            play.Do("wait 2");
            Assert.Equal(1, play.board.turn);
            Assert.Equal(7, play.piece(0, 2).position);
            Assert.Contains("turn 1 (Bert)", play.Do("show"));
            // The seed is chosen so the next roll is 3; with every red token at home nothing moves
            // and the turn returns to yellow.
            play.Do("click BoardController.testingg", "seed " + Play.seed_for(3), "tap red_dice", "wait 2");
            Assert.Equal(0, play.board.turn);
        }
    }

    [Fact]
    public void Computer_game_plays_by_itself_and_a_win_adds_to_comp_score()
    {
        using (Play play = new Play())
        {
            play.Computer();
            play.Do("wait 0.1");
            // The borders mark whose turn it is: yellow's first, then the computer's once yellow's
            // seeded roll of 2, with every token at home, passes the turn.
            Assert.True(play.board.PlayerBorder.activeSelf);
            Assert.False(play.board.CompBorder.activeSelf);
            play.Do("seed " + Play.seed_for(2), "click BoardController.on_dice_click", "wait 1.2");
            Assert.Equal(1, play.board.turn);
            Assert.True(play.board.CompBorder.activeSelf);
            Assert.False(play.board.PlayerBorder.activeSelf);
            // Four seconds let the computer play its turn, after which the turn is yellow's again.
            play.Do("wait 4");
            Assert.Equal(0, play.board.turn);

            // Three tokens finished and the fourth at 51; with testingg the roll is six, and 51 +
            // 6 = 57 ends the game as a win that adds 1 to comp_score in the prefs.
            for (int i = 1; i <= 3; i++) { play.place(0, i, 57).is_won = true; }
            play.place(0, 4, 51);
            play.Do("click BoardController.testingg", "click BoardController.on_dice_click", "wait 5");
            Assert.True(play.board.is_gameover_open);
            Assert.Equal("You won the game", play.board.computer_gameover_text1.text);
            Assert.Equal(1, PlayerPrefs.GetInt("comp_score"));
            Assert.Contains("scene Main_menu", play.Do("key Escape", "wait 0.1"));
        }
    }

    [Fact]
    public void Online_match_replays_the_opponents_messages()
    {
        using (Play play = new Play())
        {
            // Starts an online match against Oskar; both names appear on the board.
            play.Do("wait 3", "type input Mira", "match Oskar 0");
            Assert.Contains("text my_name: Mira\ntext oppo_name: Oskar", play.Do("show"));
            // A six brings token 1 out at 1; then a seeded roll of 2 moves it to 3 and hands the
            // turn to Oskar.
            play.Do("click BoardController.testingg", "click BoardController.on_dice_click", "wait 1.5", "tap yellow_token(Clone)", "wait 1");
            Assert.Equal(1, play.piece(0, 1).position);
            play.Do("click BoardController.testingg", "seed " + Play.seed_for(2), "click BoardController.on_dice_click", "wait 3");
            Assert.Equal(3, play.piece(0, 1).position);
            Assert.Equal(1, play.board.turn);
            // During the opponent's turn the die and the red tokens ignore taps.
            play.Do("click BoardController.on_dice_click", "tap red_token(Clone)", "wait 1");
            Assert.False(play.board.is_dieRolled);
            // Opponent messages carry a roll (result 1 with dice) or a token choice (result 2 with
            // token): here a six, then token 3 out to 1.
            play.Do("opponent {\"result\":1,\"dice\":6}", "wait 1.5");
            Assert.Equal(6, play.board.die_clone);
            play.Do("opponent {\"result\":2,\"token\":3}", "wait 1");
            Assert.Equal(1, play.piece(1, 3).position);
            // Moved to 50, red's token 3 goes to 54 on a roll of 4 and the turn comes back to
            // yellow.
            play.place(1, 3, 50);
            play.Do("opponent {\"result\":1,\"dice\":4}", "wait 3");
            Assert.Equal(54, play.piece(1, 3).position);
            Assert.Equal(0, play.board.turn);

            // Three red tokens finished and token 3 at 54; a roll of 3 gives 57, so Oskar wins and
            // the player has lost.
            foreach (int i in new[] { 1, 2, 4 }) { play.place(1, i, 57).is_won = true; }
            play.board.turn = 1;
            play.Do("opponent {\"result\":1,\"dice\":3}", "wait 4");
            Assert.Equal("You lost the game", play.board.computer_gameover_text1.text);
            // After these two clicks the disconnect panel is open, and Escape returns to the menu.
            play.Do("click BoardController.opn_disconect_panel", "click BoardController.open_left", "wait 0.5");
            Assert.Contains("panel disconect_panel open", play.Do("show"));
            Assert.Contains("scene Main_menu", play.Do("key Escape", "wait 0.1"));
        }
    }

    [Fact]
    public void Pause_and_sound_switch_and_the_next_game_keeps_the_sound_setting()
    {
        using (Play play = new Play())
        {
            play.Computer();
            // Escape in a game toggles pause on and off.
            play.Do("key Escape");
            Assert.True(play.board.is_paused);
            play.Do("key Escape");
            Assert.False(play.board.is_paused);
            // An argument of 1 mutes the sounds and stores sound 0; 0 unmutes them and stores 1.
            play.Do("click BoardController.on_sound_click 1");
            Assert.True(audio_manager.instance.music.mute && audio_manager.instance.click.mute);
            Assert.Equal(0, PlayerPrefs.GetInt("sound"));
            play.Do("click BoardController.on_sound_click 0");
            Assert.False(audio_manager.instance.jump.mute || audio_manager.instance.dice.mute);
            Assert.Equal(1, PlayerPrefs.GetInt("sound"));
            // Muted again, the next computer game starts with its start sound muted and the
            // sound-off button showing.
            play.Do("click BoardController.on_sound_click 1", "click Button_Handler.on_click_computer", "wait 0.1");
            Assert.True(audio_manager.instance.start_game.mute);
            Assert.True(play.board.sound_off_btn.gameObject.activeSelf);
        }
    }

    [Fact]
    public void Score_sync_keeps_the_larger_score_and_adds_game_scores()
    {
        using (Play play = new Play(device: "sync"))
        {
            play.Do("wait 3", "type input Sven");
            Play.Post("/add_user", "{\"unique\":\"sync\",\"name\":\"Sven\"}");
            // The server holds 40 vs-computer points for this device, more than the 0 stored
            // locally, so fetching keeps 40.
            Play.Post("/vs_comp_get_set", "{\"unique\":\"sync\",\"score\":40}");
            play.Do("click Private_services.get_computer", "wait 0.1");
            Assert.Equal(40, PlayerPrefs.GetInt("comp_score"));
            // Game scores add to what is held: 40 + 5 = 45 vs computer and 0 + 7 = 7 vs multi, and
            // add_user_only sends the new name, which the leaderboard then lists.
            play.Do("click Private_services.update_comp 5", "click Private_services.update_mul 7", "type input Svenja",
                    "click Private_services.add_user_only", "wait 0.1", "click Private_services.get_leader", "wait 0.1");
            Assert.Equal("45", Game_Manager.my_score_vscomputer);
            Assert.Equal("7", Game_Manager.my_score_vsmulti);
            Assert.Equal("Svenja", Game_Manager.list_multi_name[0]);
        }
    }

    [Fact]
    public void Reminder_notification_is_set_for_a_day()
    {
        using (Play play = new Play())
        {
            play.Do("wait 3");
            string said = play.Do("click LocalPushNotificationScript.CallForNotification");
            // One day is 24 × 60 × 60 × 1000 = 86400000 ms; the printed notification starts with
            // the app's name, and its pending text is found in Msg.
            Assert.Contains("[notification] 1 in 86400000 ms: " + LocalPushNotificationScript.SharedInstance.AppName + ": ", said);
            Assert.Single(LocalNotification.pending);
            Assert.Contains(LocalNotification.pending[0].Value, LocalPushNotificationScript.SharedInstance.Msg);
        }
    }

    [Fact]
    public void Plug_in_calls_reach_their_services()
    {
        using (Play play = new Play())
        {
            play.Do("wait 3");
            // Each plug-in call prints its service's line, but Firebase prints nothing until
            // GPS_Check has run.
            Assert.Contains("[ad] banner shown", play.Do("click PluginManager.ShowBanner_Ad"));
            Assert.Contains("[ad] rewarded ad shown", play.Do("click PluginManager.ShowRewarded"));
            Assert.Contains("[analytics] session started", play.Do("click PluginManager.Init_Flurry"));
            Assert.Contains("[analytics] event game_start", play.Do("click FlurryManager.FlurryLogEvent game_start"));
            Assert.DoesNotContain("[firebase]", play.Do("click PluginManager.Init_Firebase"));
            play.Do("click PluginManager.GPS_Check");
            Assert.Contains("[firebase] initialised", play.Do("click PluginManager.Init_Firebase"));
        }
    }
}
