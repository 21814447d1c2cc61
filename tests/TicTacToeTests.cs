/*
 * Drives a tic-tac-toe scene by script: each case builds nine cells, eight win lines and two mark
 * sprites beside a three-heart top panel, picks a side, then taps cells with a one-second wait
 * after each tap so the computer has answered before the next tap or check.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TicTacToeTests
{
    /// <summary>
    /// SelectX comes after the wait, once start-up has run; across these asserts sprite "0" is the
    /// X mark and sprite "1" the O mark.
    /// </summary>
    const string Board = "load ticTactoe XandO=9 WinLine=8 XandOSpr=2\nadd TopPanel TopPanelTailor heart=3\nwait 0.1\ncall ticTactoe.SelectX\n";

    [Fact]
    public void TopRowWinsAgainstTheComputer()
    {
        // The player takes cells 1, 0 and 2, the top row; the win adds 10 to curScore and shows
        // WinLine/2 and the next button.
        string output = Play.Run(Board + "call ticTactoe.playGame XandO/1\nwait 1\ncall ticTactoe.playGame XandO/0\nwait 1\ncall ticTactoe.playGame XandO/2\nwait 1\n" +
            "show TopPanel.curScore\nshow wishTxt");

        Assert.Contains("U Win", output);
        Assert.Contains("TopPanel.curScore = 10", output);
        Assert.Contains("text \"you Win\"", output);
        Assert.True(Play.Obj("WinLine/2").activeSelf);
        Assert.True(Play.Obj("nextBtn").activeSelf);
        // The computer answered in the centre and blocked the left column.
        Assert.Equal("1", Play.Obj("XandO/4").GetComponent<Image>().sprite.name);
        Assert.Equal("1", Play.Obj("XandO/3").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void TapOnFilledCellChangesNothingAndRestartClears()
    {
        var host = new Host();
        host.Run(Board + "call ticTactoe.playGame XandO/1\nwait 1");
        // Cell 1 is the player's and the computer answers in cell 4, so both later taps land on
        // filled cells and Matrix1 must print the same.
        string before = host.Run("show ticTactoe.Matrix1");
        host.Run("call ticTactoe.playGame XandO/4\nwait 1\ncall ticTactoe.playGame XandO/1\nwait 1");
        Assert.Equal(before, host.Run("show ticTactoe.Matrix1"));

        host.Run("call ticTactoe.Restart");
        Assert.Contains("ticTactoe.Matrix1[1] = 0-1\n", host.Run("show ticTactoe.Matrix1"));
        Assert.False(Play.Obj("XandO/1").GetComponent<Image>().enabled);
        Assert.False(Play.Obj("nextBtn").activeSelf);
    }

    [Fact]
    public void ANewGameAfterAnXRoundPlaysTheChosenO()
    {
        var host = new Host();
        // After an X round, StartGame then SelectO makes the player's tap draw O and the computer
        // answer with X in the centre.
        host.Run(Board + "call ticTactoe.playGame XandO/1\nwait 1\ncall ticTactoe.StartGame\ncall ticTactoe.SelectO\ncall ticTactoe.playGame XandO/0\nwait 1");
        Assert.Equal("1", Play.Obj("XandO/0").GetComponent<Image>().sprite.name);
        Assert.Equal("0", Play.Obj("XandO/4").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ComputerLineCostsALife()
    {
        // The player leaves the centre row open and the computer completes it.
        string output = Play.Run(Board + "call ticTactoe.playGame XandO/0\nwait 1\ncall ticTactoe.playGame XandO/8\nwait 1\ncall ticTactoe.playGame XandO/6\nwait 1\nshow TopPanel.curLife");

        Assert.Contains("U Loose", output);
        Assert.Contains("TopPanel.curLife = 1", output);
        Assert.Equal(0.5f, Play.Obj("heart/2").GetComponent<CanvasGroup>().alpha);
    }
}
