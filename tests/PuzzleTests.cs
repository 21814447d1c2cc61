/*
 * Tests for several puzzle mini-game scripts that build text command scripts, run them on a Host,
 * and then check which objects are active, where they sit, what text they show and whether the
 * output reports completion. Helpers build the recurring pieces: scene setups (Jigsaw, Dots,
 * Buddy), handler-driven drags (Drag), and mouse press-move-release sequences (Join, Path). Each
 * test keeps one Host across several Run calls, so every step continues from the scene the earlier
 * steps left. A test starts a new Host when it moves to another game.
 */
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PuzzleTests
{
    /// <summary>
    /// Appended to most game setups. The DotsConnection, WireConnectManager and BuddyConnect setups
    /// go without it.
    /// </summary>
    const string Sounds = "add SettingPanel SettingsManager\n";

    /// <summary>A drag through a script's begin, drag and end handlers, with the pointer at x y.</summary>
    static string Drag(string script, string begin, string piece, string at, string drag, string end) =>
        $"call {script}.{begin} {piece}\nmouse move {at}\ncall {script}.{drag}\ncall {script}.{end}\n";

    /// <summary>
    /// Reads activeSelf rather than activeInHierarchy, so an object counts as active even when its
    /// parent is off.
    /// </summary>
    static bool Active(string path) => Play.Obj(path).activeSelf;

    static string Jigsaw()
    {
        var sb = new StringBuilder("load JigSawPuzzle Tiles=25 TileScramble=25 TilesSpr=100 TileScrambleSpr=100 ClueImageSpr=4\n" + Sounds +
            "set JigSawPuzzle.HitValue 1\n");
        for (int i = 0; i < 25; i++)
            sb.Append($"name Tiles/{i} t-{i}\nname TileScramble/{i} s-{i}\nset t-{i}.position {i},0,100\nat s-{i} {i} -10\n");
        return sb.Append("wait 0.1\n").ToString();
    }

    [Fact]
    public void JigsawTilesStayOnTheirSlotsAndTheLastShowsTheEnd()
    {
        var host = new Host();
        // Piece 3 is released at x 5, over slot 5, so it returns to its start (3, -10, 0) and slot
        // 3 stays hidden.
        host.Run(Jigsaw() + Drag("JigSawPuzzle", "BeginTileDrag", "s-3", "5 0", "OnTileDrag", "EndDrag"));
        Assert.Equal(new Vector3(3, -10, 0), Play.Obj("s-3").transform.position);
        Assert.False(Active("t-3"));

        var drops = new StringBuilder();
        // Pieces 0 to 23 are each dropped just above their own slot. That is 24 of 25, so the done
        // button must still be off.
        for (int i = 0; i < 24; i++) drops.Append(Drag("JigSawPuzzle", "BeginTileDrag", "s-" + i, i + " 0.2", "OnTileDrag", "EndDrag"));
        host.Run(drops.ToString());
        Assert.True(Active("t-3"));
        Assert.False(Active("s-3"));
        Assert.False(Active("DoneBtn"));

        // The 25th correct drop is the one that reports puzzleFinished and shows the end buttons.
        string output = host.Run(Drag("JigSawPuzzle", "BeginTileDrag", "s-24", "24 0", "OnTileDrag", "EndDrag"));
        Assert.Contains("puzzleFinished", output);
        Assert.True(Active("DoneBtn") && Active("MoregamesBtn") && Active("t-24"));
    }

    /// <summary>
    /// The four Dotsname1 children carry CircleCollider2D and sit one unit above the Dots1 row at x
    /// 0, 4, 8 and 12. parts1/0 is at (20, 20) and parts1/1 is at (30, 20) for the colouring stage.
    /// </summary>
    const string Dots = "load DotsConnection Images=5 Dots1=4 Dotsname1=4 parts1=2 Lineobj=5 ColorImgs=5 BgSprs=5 brushColSprs=2 setColor=2\n" +
        "set Line.positionCount 1\nset CanvasObj.active false\nset hitpos.parent Runobj\nadd Brushes\nadd Brushes/1\n" +
        "at parts1/0 20 20\nat parts1/1 30 20\n" +
        "at Dots1/0 0 0\nat Dots1/1 4 0\nat Dots1/2 8 0\nat Dots1/3 12 0\nat Dotsname1/0 0 1\nat Dotsname1/1 4 1\nat Dotsname1/2 8 1\nat Dotsname1/3 12 1\n" +
        "give Dotsname1/0 CircleCollider2D\ngive Dotsname1/1 CircleCollider2D\ngive Dotsname1/2 CircleCollider2D\ngive Dotsname1/3 CircleCollider2D\nwait 0.1\n";

    /// <summary>
    /// A full pointer gesture: press at one point, move to the other and release there.
    /// </summary>
    static string Join(string from, string to) => $"mouse down {from}\nmouse move {to}\nmouse up {to}\n";

    [Fact]
    public void DotsJoinedInOrderDrawTheLineAndBrushesColourToTheEnd()
    {
        var host = new Host();
        // Joining the third dot to the fourth before any earlier join leaves the Line reporting 1.
        host.Run(Dots + Join("8 1", "12 1"));
        Assert.Contains("line 1", host.Run("show Line"));
        // Joining the first dot to the second moves the Line to 2.
        host.Run(Join("0 1", "4 1"));
        Assert.Contains("line 2", host.Run("show Line"));
        // Dot 2 released on dot 1: no join, and each dot is back at its own place.
        host.Run(Join("4 1", "0 1"));
        Assert.Contains("line 2", host.Run("show Line"));
        Assert.Equal(new Vector3(0, 1, 0), Play.Obj("Dotsname1/1").transform.position);
        Assert.Equal(new Vector3(4, 1, 0), Play.Obj("Dotsname1/2").transform.position);

        // The last join ends the drag too: dot 3 goes home and later presses leave it there.
        host.Run(Join("4 1", "8 1") + Join("8 1", "12 1") + Join("20 20", "25 25"));
        Assert.Equal(new Vector3(8, 1, 0), Play.Obj("Dotsname1/3").transform.position);
        Assert.True(Active("CanvasObj"));
        Assert.False(Active("Line"));
        // setColor gets red then blue. After Brushes/1 is dropped at part 0's position, parts1/0
        // shows blue, and one coloured part of two does not complete.
        string paint = host.Run("set DotsConnection.setColor 1,0,0 0,0,1\n" + Drag("DotsConnection", "BeginDrag", "Brushes/1", "20 20", "OnDrag", "EndDrag") + "show parts1/0");
        Assert.DoesNotContain("OnComplete fired", paint);
        Assert.Contains("color RGBA(0, 0, 1, 1)", paint);
        // Dropping the brush at (30, 20.5) reaches parts1/1, the second and last part, so
        // OnComplete fires.
        paint = host.Run(Drag("DotsConnection", "BeginDrag", "Brushes/1", "30 20.5", "OnDrag", "EndDrag"));
        Assert.Contains("DotsConnection.OnComplete fired", paint);

        // The tap version: points in order reveal the lines, then the parts are coloured.
        host = new Host();
        // The DotsJoin setup turns off both done buttons first, so the test can check when each
        // one comes back.
        host.Run("load DotsJoin DotImg=5 ColorImg=5 Points1=4 Lines1=3 parts1=2 BgSprs=5 brushColSprs=2 setColor=2\n" + Sounds +
            "set DoneBtn.active false\nset FinalDoneBtn.active false\nset hitpos.parent Runobj\nadd Brushes\nadd Brushes/1\nat parts1/1 30 20\nwait 0.1\n" +
            "call DotsJoin.DotsClk Points1/2");
        // A click on the third point before the second reveals neither line.
        Assert.False(Active("Lines1/0") || Active("Lines1/1"));
        // With the second point and then the third clicked, the line between them shows, but the
        // picture is not finished yet.
        host.Run("call DotsJoin.DotsClk Points1/1\ncall DotsJoin.DotsClk Points1/2");
        Assert.True(Active("Lines1/1"));
        Assert.False(Active("DoneBtn"));
        // The fourth point completes the lines. ColorChange starts colouring, and one brush drop
        // at (0, 0) keeps the colour panel open.
        host.Run("call DotsJoin.DotsClk Points1/3\ncall DotsJoin.ColorChange\n" + Drag("DotsJoin", "BeginDrag", "Brushes/1", "0 0", "OnDrag", "EndDrag"));
        Assert.True(Active("ColorPanel"));
        Assert.False(Active("FinalDoneBtn"));
        // The second drop, at parts1/1's position (30, 20), closes the panel and shows
        // FinalDoneBtn.
        host.Run(Drag("DotsJoin", "BeginDrag", "Brushes/1", "30 20", "OnDrag", "EndDrag"));
        Assert.True(Active("FinalDoneBtn"));
        Assert.False(Active("ColorPanel"));
    }

    /// <summary>
    /// Maps a button index to its counter: 0 head, 1 body, any other value tail.
    /// </summary>
    static int Part(AnimalMatch am, int p) => p == 0 ? am.HeadCount : p == 1 ? am.BodyCount : am.TailCount;

    /// <summary>Cycles the three parts to animal t (its counter value: 0, 1, 2, or -1 for the fourth).</summary>
    static void Match(Host host, AnimalMatch am, int t)
    {
        // The fourth animal has counter value -1 but tick index 3.
        string tick = "Tick/" + (t < 0 ? 3 : t);
        // Head and body are clicked until their counters read t. This relies on each click
        // stepping the counter through every animal value.
        for (int p = 0; p < 2; p++)
            while (Part(am, p) != t) host.Run("call AnimalMatch.BtnClicked " + p);
        // The tail counter is not read. The tail button is clicked until the animal's tick shows,
        // up to four clicks, one full cycle of four animals.
        for (int n = 0; n < 4 && !Active(tick); n++) host.Run("call AnimalMatch.BtnClicked 2");
        // Waits the same 1.1 as the test does after its first match, so the deal that follows a
        // match has happened before the next one.
        host.Run("wait 1.1");
    }

    [Fact]
    public void AnimalPartsCycleAndFourMatchesShowDone()
    {
        var host = new Host();
        host.Run("load AnimalMatch btns=3 Tick=4 HeadSpr=4 BodySpr=4 TailSpr=4\n" + Sounds + "wait 0.1\ncall AnimalMatch.BtnClicked 0");
        // One head click moves the head from animal 0 to the sprite named "1".
        Assert.Equal("1", Play.Obj("Head").GetComponent<Image>().sprite.name);
        // After the body and tail clicks, all three parts are animal 1, which shows exactly one
        // tick.
        host.Run("call AnimalMatch.BtnClicked 1\ncall AnimalMatch.BtnClicked 2");
        Assert.True(Active("Tick/1"));
        Assert.Equal(1, Play.Obj("Tick").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        // The reshuffle deals all three parts of animal 2; a deal is not a match, so no tick comes of it.
        host.Run("wait 1.1");
        // After the wait, the tail shows sprite "2", dealt rather than matched.
        Assert.Equal("2", Play.Obj("Tail").GetComponent<Image>().sprite.name);
        Assert.False(Active("Tick/2"));
        Assert.False(Active("dneBtn"));

        var am = Play.Obj("AnimalMatch").GetComponent<AnimalMatch>();
        // Matches the three animals still unticked: 0, 2 and the fourth.
        foreach (int t in new[] { 0, 2, -1 }) Match(host, am, t);
        Assert.True(Active("Tick/0") && Active("Tick/2") && Active("Tick/3"));
        Assert.True(Active("dneBtn") && Active("MoreBtn"));
        // Once done, the part buttons' CanvasGroup stops taking input.
        Assert.False(Play.Obj("btns/0").GetComponent<CanvasGroup>().interactable);
    }

    [Fact]
    public void RightAnswersCountToTheEndAndWrongOnesCountNothing()
    {
        // Differences: a second click on a found spot counts nothing.
        var host = new Host();
        host.Run("load Minigm5 Sets=1 bticks1=2 Rticks1=2\n" + Sounds + "set nextBtn.active false\nwait 0.1\n" +
            "call Minigm5.clkdifference bticks1/0\ncall Minigm5.clkdifference Rticks1/0");
        // Both clicks went to the first spot, one on each tick list, yet only one of two is
        // counted.
        Assert.Equal("1 / 2", Play.Obj("CountTxt").GetComponent<Text>().text);
        Assert.False(Active("nextBtn"));
        host.Run("call Minigm5.clkdifference Rticks1/1");
        Assert.Equal("2 / 2", Play.Obj("CountTxt").GetComponent<Text>().text);
        Assert.True(Active("nextBtn") && Active("Morebtn"));

        // Missing letters: a letter the word lacks, or one dropped away from the box, fills nothing.
        host = new Host();
        // Q is added alongside the letters A to U that the game is given. The next assert uses it
        // as the letter the word lacks.
        host.Run("load minigm1 Boxes=1 boxobjs=1 DisplayTxt=1 imageSprs=10\n" + Sounds + "set Nxtbtn.active false\nadd Letters/Q\nadd Letters/" +
            string.Join("\nadd Letters/", "ABCDEGHIKLMNOPRTU".ToCharArray()) + "\nwait 0.1");
        var game = Play.Obj("minigm1").GetComponent<minigm1>();
        // objName2 holds the whole word and objName holds the word as shown, with '_' for each
        // missing letter.
        string word = game.objName2[0], shown = game.objName[0];
        int blank = shown.IndexOf('_');
        // Q is dropped on the box, then the right letter is dropped at x 5, away from it. Neither
        // changes the shown text.
        host.Run(Drag("minigm1", "BeginDrag", "Letters/Q", "0.5 0", "OnDrag", "EndDrag") +
            Drag("minigm1", "BeginDrag", "Letters/" + word[blank], "5 0", "OnDrag", "EndDrag"));
        Assert.Equal(shown, Play.Obj("DisplayTxt/0").GetComponent<Text>().text);
        // Each pass drags the letter that the first remaining '_' needs. The loop ends only when
        // the shown word has no blank left.
        while (game.objName[0].Contains('_'))
            host.Run(Drag("minigm1", "BeginDrag", "Letters/" + word[game.objName[0].IndexOf('_')], "0.5 0", "OnDrag", "EndDrag"));
        Assert.Equal(word, Play.Obj("DisplayTxt/0").GetComponent<Text>().text);
        Assert.True(Active("Nxtbtn") && Active("HAd"));
        Assert.False(Active("Letters"));

        // Shapes: a shape over another shape's outline stays out.
        var shapes = new StringBuilder("load ShapesDD DragObjects=17 DragEndObects=17\n" + Sounds + "set ShapesDD.HitValue 1\n");
        // Outline i sits at (3i, 0, 100) and shape a-i-i starts at (3i, -10). Here too, a shape is
        // aimed by x alone.
        for (int i = 0; i < 17; i++) shapes.Append($"name DragObjects/{i} a-{i}-{i}\nset DragEndObects/{i}.position {i * 3},0,100\nat a-{i}-{i} {i * 3} -10\n");
        host = new Host();
        // Shape 2 is dropped at x 9, outline 3's place. It stays in play and neither outline is
        // shown.
        host.Run(shapes + "wait 1.5\n" + Drag("ShapesDD", "BeginDrag", "a-2-2", "9 0", "OnDrag", "EndDrag"));
        Assert.True(Active("a-2-2"));
        Assert.False(Active("DragEndObects/3") || Active("DragEndObects/2"));
        // The first 16 shapes go onto their own outlines, and the done button stays off until the
        // 17th.
        for (int i = 0; i < 16; i++) host.Run(Drag("ShapesDD", "BeginDrag", $"a-{i}-{i}", i * 3 + " 0.3", "OnDrag", "EndDrag"));
        Assert.False(Active("dnebtn"));
        host.Run(Drag("ShapesDD", "BeginDrag", "a-16-16", "48 0", "OnDrag", "EndDrag"));
        Assert.True(Active("DragEndObects/16") && Active("dnebtn") && Active("morebtn"));

        // Wires: an end dropped on another wire's end joins nothing.
        host = new Host();
        // The first number in each end's name is its index and the second is its wire, so 0-0
        // pairs with 1-0 and 2-1 with 3-1. 0-0 is left where the setup put it.
        host.Run("load WireConnectManager dragWire=4 wireHalf=2 wireFull=2\nname dragWire/0 0-0\nname dragWire/1 1-0\nname dragWire/2 2-1\nname dragWire/3 3-1\n" +
            "at 1-0 10 0\nat 2-1 0 5\nat 3-1 10 5\nset wireFull/0.active false\nset wireFull/1.active false\nwait 0.1\n" +
            Drag("WireConnectManager", "beginDragWirePoints", "0-0", "10 5", "dragWirePoints", "dropWirePoints"));
        // 0-0 released on 3-1, an end of wire 1, completes neither wire.
        Assert.False(Active("wireFull/0") || Active("wireFull/1"));
        // Released near its partner 1-0, wire 0 becomes full, its half is hidden and 0-0 returns
        // to the origin. One wire of two does not complete.
        string output = host.Run(Drag("WireConnectManager", "beginDragWirePoints", "0-0", "10 0.5", "dragWirePoints", "dropWirePoints"));
        Assert.True(Active("wireFull/0"));
        Assert.False(Active("wireHalf/0"));
        Assert.Equal(Vector3.zero, Play.Obj("0-0").transform.position);
        Assert.DoesNotContain("OnComplete fired", output);
        output = host.Run(Drag("WireConnectManager", "beginDragWirePoints", "3-1", "0 5", "dragWirePoints", "dropWirePoints"));
        Assert.Contains("WireConnectManager.OnComplete fired", output);
    }

    // Layout 0: yellow on tiles 18 and 39, red 1 and 30, blue 10 and 36, pink 3 and 16; tile i sits at (2 col, -2 row).
    static string Buddy()
    {
        // The colour arrays list the tiles each path must pass between its two ends, such as
        // RedArr 8, 15, 22 and 29 between tiles 1 and 30.
        var sb = new StringBuilder("load BuddyConnect BoxPositions=49 PlayCharsPrefab=4 playerColor=4 CharRotation=8\nadd WorldBorder Bounds bounds=5\n" +
            "set LineTrail.tag Finish\nset BuddyConnect.YellowArr 25,32\nset BuddyConnect.RedArr 8,15,22,29\n" +
            "set BuddyConnect.BlueArr 17,24,31,38,37\nset BuddyConnect.PinkArr 2,9\n");
        // Tile i sits at column i % 7 and row i / 7, two units apart. Tile 18 (col 4, row 2) is at
        // (8, -4) and tile 39 is at (8, -10).
        for (int i = 0; i < 49; i++) sb.Append($"give BoxPositions/{i} BoxCollider2D\nat BoxPositions/{i} {i % 7 * 2} {-(i / 7) * 2}\n");
        for (int i = 0; i < 4; i++) sb.Append($"give PlayCharsPrefab/{i} CircleCollider2D\n");
        return sb.Append("set PlayCharsPrefab.active false\nwait 0.5\n").ToString();
    }

    /// <summary>
    /// With two points there are no moves, only a press at the first and a release at the last.
    /// </summary>
    static string Path(params string[] points) =>
        "mouse down " + points[0] + "\n" + string.Concat(points.Skip(1).SkipLast(1).Select(p => "mouse move " + p + "\n")) + "mouse up " + points[^1] + "\n";

    /// <summary>
    /// The setup also tags LineTrail as Finish, so only objects named LINE count as joined lines.
    /// </summary>
    static int Lines() => GameObject.FindGameObjectsWithTag("Finish").Count(g => g.name == "LINE");

    [Fact]
    public void BuddyLinesThroughTheRequiredTilesJoinPairsAndFourComplete()
    {
        var host = new Host();
        // Yellow runs down column 4 from tile 18 through 25 and 32 to 39 and becomes one line. Its
        // start character's collider is turned off.
        host.Run(Buddy() + Path("8 -4", "8 -6", "8 -8", "8 -10"));
        Assert.Equal(1, Lines());
        Assert.False(Play.Obj("CHAR-0-18").GetComponent<CircleCollider2D>().enabled);

        // Red released on pink: the line is dropped and its tiles are free again.
        host.Run(Path("2 0", "2 -2", "2 -4", "4 -4"));
        Assert.Equal(0, Play.Obj("LineTrail").GetComponent<LineRenderer>().positionCount);
        Assert.Equal(1, Lines());

        // Red goes 1, 8, 15, 22, 29 to 30. Blue goes 10, 17, 24, 31, 38, 37 to 36. Three pairs of
        // four do not complete.
        string output = host.Run(Path("2 0", "2 -2", "2 -4", "2 -6", "2 -8", "4 -8") +
            Path("6 -2", "6 -4", "6 -6", "6 -8", "6 -10", "4 -10", "2 -10"));
        Assert.Equal(3, Lines());
        Assert.DoesNotContain("onComplete fired", output);
        // Pink goes 3, 2, 9 to 16 and is the fourth line, which fires onComplete.
        output = host.Run(Path("6 0", "4 0", "4 -2", "4 -4"));
        Assert.Equal(4, Lines());
        Assert.Contains("BuddyConnect.onComplete fired", output);

        // The next level starts with every tile free: its first line is taken.
        host.Run("call BuddyConnect.nextLevel\nwait 0.1\n" + Path("8 -4", "8 -6", "8 -8", "8 -10"));
        Assert.Equal(1, Lines());
    }

    [Fact]
    public void BuddyRestartFreesTheTilesOfTheJoinedLines()
    {
        var host = new Host();
        // After the restart the yellow path is accepted again, leaving a single line and its start
        // collider off.
        host.Run(Buddy() + Path("8 -4", "8 -6", "8 -8", "8 -10") + "call BuddyConnect.restartLevel\nwait 0.1\n" + Path("8 -4", "8 -6", "8 -8", "8 -10"));
        Assert.Equal(1, Lines());
        Assert.False(Play.Obj("CHAR-0-18").GetComponent<CircleCollider2D>().enabled);
    }

    [Fact]
    public void BuddyLinesOffTheRouteOrDiagonalAreRefused()
    {
        var host = new Host();
        // Tile 18 to (10, -6), tile 26, is a diagonal step, so the trail stays empty.
        host.Run(Buddy() + "mouse down 8 -4\nmouse move 10 -6");
        Assert.Equal(0, Play.Obj("LineTrail").GetComponent<LineRenderer>().positionCount);
        // Yellow around the required tiles 25 and 32 reaches its partner but is not accepted.
        host.Run("mouse move 10 -4\nmouse move 10 -6\nmouse move 10 -8\nmouse move 10 -10\nmouse up 8 -10");
        Assert.Equal(0, Lines());
        Assert.True(Play.Obj("CHAR-0-39").GetComponent<CircleCollider2D>().enabled);
        Assert.False(Play.Obj("BuddyConnect").GetComponent<BuddyConnect>().isCrossed[26]);
    }
}
