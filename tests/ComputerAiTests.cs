/*
 * Checks which token the computer picks on the computer board. Each case places tokens with
 * Play.place, then computer_rolls hands the computer a die, and the assertions check, right after
 * the choice, that the chosen token has taken its first step and the rest have not moved. The
 * cases follow the order of priorities in the test's name, each set up so that a single rule
 * decides; check_for_behind is also called directly.
 */
using Xunit;

// The computer's choices on the "computer" board: list 0 is the player (yellow), list 1 the computer (red).
public class ComputerAiTests
{
    static Play computer()
    {
        Play play = new Play();
        play.Computer();
        return play;
    }

    // The computer's turn with this die; check_valid_token hands a choice to computer_ai.
    static void computer_rolls(Play play, int die)
    {
        // The computer plays colour 1; setting turn and die by hand skips the roll and its
        // animation.
        play.board.turn = 1;
        play.board.die = play.board.die_clone = die;
        play.board.check_valid_token();
    }

    [Fact]
    public void Do_ai_leaves_home_then_finishes_then_kills_then_flees_then_moves_the_furthest()
    {
        using (Play play = computer())
        {
            play.place(1, 1, 10);
            // A six with a token out still brings a new token from home: token 2 stands on 1 and
            // token 1 keeps 10.
            computer_rolls(play, 6);
            Assert.Equal(1, play.piece(1, 2).position);
            Assert.Equal(10, play.piece(1, 1).position);
        }
        using (Play play = computer())
        {
            play.place(1, 1, 10);
            play.place(1, 2, 53);
            // 53 + 4 = 57 finishes token 2, so it is chosen; its first step shows as 54.
            computer_rolls(play, 4);
            Assert.Equal(54, play.piece(1, 2).position);
            Assert.Equal(10, play.piece(1, 1).position);
        }
        using (Play play = computer())
        {
            play.place(1, 1, 28);
            play.place(1, 2, 10);
            play.place(0, 1, 39);
            // 10 + 3 = 13 is the square of yellow's 39 (red 34 sits on yellow 8 in the board
            // tests), so token 2 is chosen over the one at 28, and after 4 seconds yellow's token
            // is home.
            computer_rolls(play, 3);
            Assert.Equal(11, play.piece(1, 2).position);
            Assert.Equal(28, play.piece(1, 1).position);
            play.Do("wait 4");
            Assert.True(play.piece(0, 1).is_dead);
        }
        using (Play play = computer())
        {
            play.place(1, 1, 30);
            play.place(1, 2, 20);
            play.place(0, 1, 43);
            // Yellow's 43 is three squares behind red's 20 (yellow 46), so that threatened token
            // moves instead of the one at 30.
            computer_rolls(play, 2);
            Assert.Equal(21, play.piece(1, 2).position);
            Assert.Equal(30, play.piece(1, 1).position);
        }
        using (Play play = computer())
        {
            play.place(1, 1, 10);
            play.place(1, 2, 30);
            // With no other reason to choose, the token furthest along, at 30, moves.
            computer_rolls(play, 2);
            Assert.Equal(31, play.piece(1, 2).position);
            Assert.Equal(10, play.piece(1, 1).position);
        }
    }

    [Fact]
    public void Check_for_behind_looks_back_across_the_wrap()
    {
        using (Play play = computer())
        {
            play.place(1, 1, 3);
            play.place(0, 1, 24);
            // Yellow's 24 counts as 50 on the computer's scale, near its end, so red's 3 (yellow
            // 29, five ahead) is found only by looking back across the wrap; from 19 it is ten
            // back, beyond a six.
            Assert.Equal(50, play.piece(0, 1).token_ai_pos);
            Assert.True(computer_ai.Instance.check_for_behind(play.board.token_Master_List[1][0], 6));
            play.place(0, 1, 19);
            Assert.False(computer_ai.Instance.check_for_behind(play.board.token_Master_List[1][0], 6));
            play.place(1, 1, 20);
            play.place(0, 1, 43);
            Assert.True(computer_ai.Instance.check_for_behind(play.board.token_Master_List[1][0], 6));
            play.place(0, 1, 47);
            Assert.False(computer_ai.Instance.check_for_behind(play.board.token_Master_List[1][0], 6));
        }
    }
}
