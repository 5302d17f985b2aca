/*
 * Checks the board's move, capture, six and turn rules by starting a local game through Play,
 * putting tokens straight onto squares with place and forcing die values with Roll, which sets the
 * die, calls after_die and waits out the move. Position counts along each colour's own track, with
 * 57 the finish, while global_pos names the shared square, so a capture needs two colours'
 * positions that meet on one square. After each roll the tests read the tokens' flags and
 * board.turn to see whether the turn stayed or passed.
 */
using UnityEngine;
using Xunit;

// The board's rules, reached by setting the tokens' fields; colour 0 is yellow, 1 the next colour.
public class BoardRulesTests
{
    /// <summary>
    /// Players take the names from player1_name on, so colour 0 is Anna and colour 1 Bert.
    /// </summary>
    static Play local(int players)
    {
        Play play = new Play();
        play.Local(players);
        return play;
    }

    [Fact]
    public void Eligibility_needs_a_six_to_leave_home_allows_no_move_past_57_and_moves_a_single_token_itself()
    {
        using (Play play = local(2))
        {
            play.place(0, 1, 54);
            // 54 + 4 = 58 overshoots 57, so the token stays and the turn passes to colour 1.
            play.Roll(4);
            Assert.Equal(54, play.piece(0, 1).position);
            Assert.Equal(1, play.board.turn);
            // Colour 1 has every token at home and a 5 cannot bring one out, so the turn comes
            // back to colour 0.
            play.Roll(5);
            Assert.True(play.piece(1, 1).is_dead);
            Assert.Equal(0, play.board.turn);
            // 54 + 3 = 57 finishes the token; as the only token off home it moves without a tap,
            // and finishing keeps the turn with the die ready to roll again.
            play.Roll(3);
            Assert.Equal(57, play.piece(0, 1).position);
            Assert.True(play.piece(0, 1).is_won);
            Assert.Equal(0, play.board.turn);
            Assert.False(play.board.is_dieRolled);
            // A six makes the home tokens eligible but never the finished one.
            play.Roll(6);
            Assert.False(play.piece(0, 1).is_eligible);
            Assert.True(play.piece(0, 2).is_eligible && play.piece(0, 4).is_eligible);
        }
    }

    [Fact]
    public void Capture_sends_a_lone_token_home_and_keeps_the_turn()
    {
        using (Play play = local(2))
        {
            // Yellow's 5 plus a roll of 3 lands on global square 8, the square red's track
            // position 34 stands on.
            play.place(0, 1, 5);
            play.place(1, 1, 34);
            // Five seconds leave time for the move and the capture to play out.
            play.Roll(3, 5);
            Assert.Equal(8, play.piece(0, 1).global_pos);
            Assert.True(play.piece(1, 1).is_dead);
            // The captured token goes back to position 0 and the capturer's colour keeps the turn.
            Assert.Equal(0, play.piece(1, 1).position);
            Assert.Equal(0, play.board.turn);
            Assert.False(play.board.is_dieRolled);
        }
    }

    [Fact]
    public void No_capture_on_a_safe_square_or_in_a_home_column_and_a_group_sends_the_mover_home_too()
    {
        using (Play play = local(2))
        {
            // 6 + 3 = 9 is the square red's 35 shares, but it is safe, so no one is sent home and
            // the turn passes.
            play.place(0, 1, 6);
            play.place(1, 1, 35);
            play.Roll(3);
            Assert.Equal(9, play.piece(0, 1).global_pos);
            Assert.Equal(35, play.piece(1, 1).position);
            Assert.Equal(1, play.board.turn);
        }
        using (Play play = local(2))
        {
            // 51 + 1 = 52 is inside yellow's home column, so no red token is hit and the turn
            // passes.
            play.place(0, 1, 51);
            play.place(1, 1, 53);
            play.Roll(1);
            Assert.Equal(52, play.piece(0, 1).position);
            Assert.Equal(53, play.piece(1, 1).position);
            Assert.Equal(1, play.board.turn);
        }
        using (Play play = local(2))
        {
            // Two red tokens on one square make a group: yellow landing there sends both of them
            // and itself home.
            play.place(0, 1, 5);
            play.place(1, 1, 34);
            play.place(1, 2, 34);
            play.Roll(3, 6);
            Assert.True(play.piece(1, 1).is_dead && play.piece(1, 2).is_dead);
            Assert.True(play.piece(0, 1).is_dead);
            Assert.Equal(0, play.piece(0, 1).position);
        }
    }

    [Fact]
    public void Three_sixes_forfeit_the_turn()
    {
        using (Play play = local(2))
        {
            play.place(0, 1, 10);
            // Two sixes already counted plus this six make three in a row.
            play.board.sixth_die_count = 2;
            play.board.die = 6;
            play.board.after_die();
            // Right after the third six the cross and the first child of yellow's die object show;
            // two seconds later the turn passes, the token stays at 10 and the count starts again
            // from 0.
            Assert.True(play.board.cross.activeSelf);
            Assert.True(play.board.master_dice[0].transform.GetChild(0).gameObject.activeSelf);
            play.Do("wait 2");
            Assert.Equal(1, play.board.turn);
            Assert.Equal(10, play.piece(0, 1).position);
            Assert.False(play.board.cross.activeSelf);
            Assert.Equal(0, play.board.sixth_die_count);
        }
    }

    [Fact]
    public void Turns_skip_finished_colours_and_the_rankings_list_the_last_one()
    {
        using (Play play = local(3))
        {
            // Colour 1 is marked finished and listed first, so next_turn goes from 0 to 2 and then
            // from 2 back to 0, skipping it.
            play.board.master_is_won[1] = true;
            play.board.win_list.Add("Bert");
            play.board.next_turn();
            Assert.Equal(2, play.board.turn);
            play.board.next_turn();
            Assert.Equal(0, play.board.turn);

            // Three yellow tokens finished and the fourth at 56; a roll of 1 brings it to 57,
            // making yellow the second colour done.
            for (int i = 1; i <= 3; i++) { play.place(0, i, 57).is_won = true; }
            play.place(0, 4, 56);
            play.Roll(1);
            // With one colour left the game ends: the list names Bert and Anna in finishing order
            // and Cleo, who never finished, third, while the fourth line stays hidden in a
            // three-player game.
            Assert.Equal("Position 1 : Bert", play.board._4_gameover_text1.text);
            Assert.Equal("Position 2 : Anna", play.board._4_gameover_text2.text);
            Assert.Equal("Position 3 : Cleo", play.board._4_gameover_text3.text);
            Assert.False(play.board._4_gameover_text4.gameObject.activeSelf);
            Assert.True(play.board.is_gameover_open);
            Assert.Contains("panel game_over_panel_4 open", play.Do("show"));
            Assert.True(play.board.yellow_win_object.activeSelf);
            // Yellow gets the badge for second place and the turn moves on to colour 2.
            Assert.Equal("badge_2", play.board.yellow_win_object.GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(2, play.board.turn);
        }
        using (Play play = local(3))
        {
            // Dropping the player whose turn it is hands the turn on to the next one.
            play.board.delete_turn();
            Assert.Equal(1, play.board.turn);
            // turn_int holds the colours still playing, here 1 and 2 once 0 is dropped.
            Assert.Equal(new[] { 1, 2 }, play.board.turn_int);
        }
    }

    [Fact]
    public void Opponent_roll_outside_one_to_six_is_ignored()
    {
        using (Play play = new Play())
        {
            // Starts an online match against Oskar; a rolled value of 7 from the opponent leaves
            // the die unrolled at 0 and its animation off.
            play.Do("wait 3", "match Oskar 1", "opponent {\"result\":1,\"dice\":7}", "wait 1.5");
            Assert.False(play.board.is_dieRolled);
            Assert.Equal(0, play.board.die);
            Assert.False(play.board.die_object.GetComponent<Animator>().enabled);
        }
    }
}
