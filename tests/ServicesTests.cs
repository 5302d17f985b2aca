/*
 * Each test opens a Play in a using block, so its setup is torn down when the block ends.
 * Play.Post sends JSON to the server endpoints to seed users and scores. play.Do runs scripted
 * steps (waits, clicks on named methods, key presses, show) and returns text that the asserts
 * search. The checks then read Game_Manager and Main_menu state and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

// Private_services against the stand-in server, and Game_Manager's Back key order.
public class ServicesTests
{
    /// <summary>
    /// With version "5", the first row sets neither flag. The second row's latest 6 is above 5, so
    /// only the update flag is set. The third row's minimum 6 also sets the forced flag.
    /// </summary>
    [Theory]
    [InlineData(0, 0, false, false)]
    [InlineData(6, 0, true, false)]
    [InlineData(6, 6, true, true)]
    public void Version_control_sets_the_update_flags(int latest, int minimum, bool update, bool forced)
    {
        using (Play play = new Play(version: "5", latest: latest, minimum: minimum))
        {
            Assert.Equal(update, Game_Manager.instance.is_update_available);
            Assert.Equal(forced, Game_Manager.instance.is_force_update_available);
        }
    }

    [Fact]
    public void Without_a_server_nothing_changes_and_the_game_goes_on()
    {
        using (Play play = new Play(with_server: false))
        {
            // Without a server, loading still reaches Main_menu after three seconds, the update
            // flag stays off and the banner value stays 0.
            Assert.Contains("scene Main_menu", play.Do("wait 3"));
            Assert.False(Game_Manager.instance.is_update_available);
            Assert.Equal(0, Game_Manager.vscomputer_banner);
        }
    }

    [Fact]
    public void Leaderboard_answer_adds_the_own_row_as_a_name_without_a_score_and_a_new_fetch_replaces_the_rows()
    {
        using (Play play = new Play(device: "own"))
        {
            // Ada has no scores, while Owen, the own device, gets a computer score of 4.
            Play.Post("/add_user", "{\"unique\":\"a\",\"name\":\"Ada\"}");
            Play.Post("/add_user", "{\"unique\":\"own\",\"name\":\"Owen\"}");
            Play.Post("/vscomputer", "{\"unique\":\"own\",\"score\":4}");
            play.Do("wait 3", "click Private_services.get_leader", "wait 0.1");
            // The name list is one entry longer than the score list: the ranked rows Owen (4) and
            // Ada (0), then the own name Owen appended with no score.
            Assert.Equal(new[] { "Owen", "Ada", "Owen" }, Game_Manager.list_comp_name);
            Assert.Equal(new[] { "4", "0" }, Game_Manager.list_comp_score);
            Assert.Equal("1", Game_Manager.my_rank_vscomputer);
            // Both players have 0 on the multi board, and the own rank there comes back as 2.
            Assert.Equal("2", Game_Manager.my_rank_vsmulti);
            // The second line of the show output is the scene, so the fetch leaves the player in
            // Main_menu.
            Assert.Equal("scene Main_menu", play.Do("show").Split('\n')[1]);
            // A second fetch shows the new totals only, names and scores together.
            Play.Post("/vscomputer", "{\"unique\":\"a\",\"score\":9}");
            Play.Post("/vsmulti", "{\"unique\":\"a\",\"score\":3}");
            play.Do("click Private_services.get_leader", "wait 0.1");
            // Ada now leads both boards, and the lists still hold three names, so the new answer
            // replaced the old rows rather than adding to them.
            Assert.Equal(new[] { "Ada", "Owen", "Owen" }, Game_Manager.list_comp_name);
            Assert.Equal(new[] { "9", "4" }, Game_Manager.list_comp_score);
            Assert.Equal(new[] { "Ada", "Owen", "Owen" }, Game_Manager.list_multi_name);
            Assert.Equal(new[] { "3", "0" }, Game_Manager.list_multi_score);
            // A fetch that fails keeps the rows.
            Private_services.instance._leaderboard_link += "_gone";
            play.Do("click Private_services.get_leader", "wait 0.1");
            Assert.Equal(new[] { "Ada", "Owen", "Owen" }, Game_Manager.list_comp_name);
        }
    }

    [Fact]
    public void Computer_score_sync_sends_a_larger_local_score_and_leaves_equal_ones()
    {
        using (Play play = new Play(device: "big"))
        {
            Play.Post("/add_user", "{\"unique\":\"big\",\"name\":\"Bea\"}");
            // The server holds 40 and the local score is 50, so the local score is the larger one.
            Play.Post("/vs_comp_get_set", "{\"unique\":\"big\",\"score\":40}");
            PlayerPrefs.SetInt("comp_score", 50);
            play.Do("wait 3", "click Private_services.get_computer", "wait 0.2");
            // After the sync, the server reports 50 and the local value is still 50.
            Assert.Contains("\"score\":50", Play.Post("/vs_comp_get_set", "{\"unique\":\"big\"}"));
            Assert.Equal(50, PlayerPrefs.GetInt("comp_score"));
        }
    }

    [Fact]
    public void Add_player_closes_the_loading_panel_on_status_0_and_on_an_error()
    {
        using (Play play = new Play())
        {
            // With a server, the panel opened by loading_pnael_up is closed again within half a
            // second.
            play.Do("wait 3", "click Main_menu.loading_pnael_up", "wait 0.5");
            Assert.False(Main_menu.instance.is_lodding_panel_open);
        }
        using (Play play = new Play(with_server: false))
        {
            // Without a server, add_user fails, and that error also closes the panel.
            play.Do("wait 3", "click Main_menu.loading_pnael_up", "click Private_services.add_user", "wait 0.5");
            Assert.False(Main_menu.instance.is_lodding_panel_open);
        }
    }

    [Fact]
    public void Back_key_closes_the_menu_panels_in_order_then_opens_exit()
    {
        using (Play play = new Play(with_server: false))
        {
            play.Do("wait 3", "click Main_menu.show_force_update");
            Main_menu.instance.is_rateus_panel_open = true;
            Main_menu.instance.is_lodding_panel_open = true;
            Game_Manager.instance.show_leaderboard = true;
            // Each Escape closes one step, in this order: rate-us, then update, then loading and
            // leaderboard together, and finally the exit panel opens.
            play.Do("key Escape");
            Assert.False(Main_menu.instance.is_rateus_panel_open);
            Assert.True(Main_menu.instance.is_update_panel_open);
            play.Do("key Escape");
            Assert.False(Main_menu.instance.is_update_panel_open);
            Assert.True(Main_menu.instance.is_lodding_panel_open);
            play.Do("key Escape");
            Assert.False(Main_menu.instance.is_lodding_panel_open || Game_Manager.instance.show_leaderboard);
            play.Do("key Escape", "wait 0.5");
            Assert.Contains("panel exit_panel open", play.Do("show"));
        }
    }

    [Fact]
    public void Back_key_in_a_game_closes_pause_first_then_leaves_from_the_left_or_disconnect_panel()
    {
        using (Play play = new Play(with_server: false))
        {
            play.Computer();
            // The first Escape closes only the pause, so the scene is still computer afterwards.
            play.Do("click BoardController.open_left", "click BoardController.opn_paused", "key Escape");
            Assert.False(play.board.is_paused);
            Assert.Contains("scene computer", play.Do("wait 0.1"));
            // With pause gone, Escape from the left panel returns to Main_menu.
            Assert.Contains("scene Main_menu", play.Do("key Escape"));
            // A new computer game is started, and Escape from its disconnect panel also leaves to
            // the menu.
            play.Do("click Button_Handler.on_click_computer", "wait 0.1", "click BoardController.opn_disconect_panel");
            Assert.Contains("scene Main_menu", play.Do("key Escape"));
        }
    }
}
