/*
 * Drives the cleaning and facial mini-games through Host scripts that move the mouse and then
 * invoke the drag handlers by name with call commands. Drag, Vacuum, Rub and Use each build one
 * gesture: begin a drag on an item, feed mouse points with the matching on-drag calls, and end it.
 * Results are read back through Play.Obj: active flags, CanvasGroup alpha, bar scales and fills,
 * and the logged output of each Run. CommonManager.IsErase is a static field, so it keeps its
 * value across Hosts, and the scratch and facial tests set it to false first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CleaningTests
{
    /// <summary>
    /// Joins n copies of line, each ending in its own newline, so that n calls run as n separate
    /// commands.
    /// </summary>
    static string Repeat(string line, int n) => string.Concat(Enumerable.Repeat(line + "\n", n));

    /// <summary>
    /// Item names take the form DragObjects-group-index, so DragObjects-1-2 is item 2 in group 1.
    /// The drop point is the mouse position set before onDragItems.
    /// </summary>
    static string Drag(string script, string item, float x, float y) =>
        $"call {script}.beginDragItems {item}\nmouse move {x} {y}\ncall {script}.onDragItems\ncall {script}.EndDragItems\n";

    static bool Active(string path) => Play.Obj(path).activeSelf;

    // Two groups (items 0-1 to spot 0, item 2 to spot 1); item 2 has no end object of its own.
    const string Cleaning = "load CleaningManager DragObjects=3 DragHit=2 DragEndObjs=2 CleanObjects=2 CleanParticle=2 dust1=1 sprayWater=1\n" +
        "add SettingPanel SettingsManager\nset CleaningManager.dragItemsSeperator 2,1\nset CleaningManager.cleaningOrder 01\n" +
        "set CleaningManager.CleanHit null,null\nat DragHit/0 5 0\nat DragHit/1 -5 0\nat dust1/0 3 3\nat sprayWater/0 -3 3\nwait 0.1\n";

    [Fact]
    public void ItemsDraggedToTheirSpotsCountUpAndRubbingEachObjectInOrderCompletesTheLevel()
    {
        var host = new Host();
        // Item 2 goes first to the wrong spot and then to its own, item 0 lands 0.5 off spot 0,
        // and item 1 completes the set.
        string output = host.Run(Cleaning + Drag("CleaningManager", "DragObjects-1-2", 5, 0) +
            Drag("CleaningManager", "DragObjects-1-2", -5, 0) + Drag("CleaningManager", "DragObjects-0-0", 5, 0.5f) +
            "show dragCountText\n" + Drag("CleaningManager", "DragObjects-0-1", 4.5f, 0));

        // The wrong spot sends item 2 back; the right one takes it, though no end object is shown for it.
        Assert.Contains("dragCountText: active, pos (0, 0, 0), text \"2/3\"", output);
        Assert.Contains("Drag End Item Not Set", output);
        Assert.DoesNotContain("exception", output);
        Assert.Contains("CleaningManager.onCompleteDragItem fired", output);
        Assert.True(Active("DragEndObjs/1") && Active("CleanObjects/0") && !Active("CleanObjects/1"));

        // Fifty onDrag calls over the dust at (3, 3) must take both its alpha and the bar to 0.5,
        // so each call changes them by 0.01.
        output = host.Run("call CleaningManager.BeginClean CleanObjects/0\nmouse move 3 3\n" + Repeat("call CleaningManager.onDrag", 50));
        Assert.Equal(0.5f, Play.Obj("dust1/0").GetComponent<CanvasGroup>().alpha, 3);
        Assert.Equal(0.5f, Play.Obj("bar").transform.localScale.x, 3);
        Assert.DoesNotContain("onCompleteCleaning", output);

        // Fifty more calls finish object 0. Object 1 then needs the full 100 to go from alpha 1 to
        // 0, and cleaning both must complete the level.
        output = host.Run(Repeat("call CleaningManager.onDrag", 50) + "call CleaningManager.EndClean\n" +
            "call CleaningManager.BeginClean CleanObjects/1\nmouse move -3 3\n" + Repeat("call CleaningManager.onDrag", 100));
        Assert.False(Active("CleanObjects/0") || Active("CleanObjects/1"));
        Assert.Equal(0f, Play.Obj("sprayWater/0").GetComponent<CanvasGroup>().alpha, 3);
        Assert.Contains("CleaningManager.onCompleteCleaning fired", output);
    }

    [Fact]
    public void LevelWithoutPopupOrParticleCleansAnOrderThatSkipsAnObject()
    {
        var host = new Host();
        // No popup, only object 1 in the order and no particle for it. Every item is dropped on
        // its own spot the first time.
        string output = host.Run(Cleaning + "set CleaningManager.popup null\nset CleaningManager.cleaningOrder 1\n" +
            "set CleaningManager.CleanParticle CleanParticle/0,null\n" + Drag("CleaningManager", "DragObjects-0-0", 5, 0) +
            Drag("CleaningManager", "DragObjects-0-1", 5, 0) + Drag("CleaningManager", "DragObjects-1-2", -5, 0));
        Assert.Contains("CleaningManager.onCompleteDragItem fired", output);
        Assert.True(Active("CleanObjects/1") && !Active("CleanObjects/0"));

        output += host.Run("call CleaningManager.BeginClean CleanObjects/1\nmouse move -3 3\n" + Repeat("call CleaningManager.onDrag", 100));
        Assert.DoesNotContain("exception", output);
        Assert.Equal(0f, Play.Obj("sprayWater/0").GetComponent<CanvasGroup>().alpha, 3);
        Assert.Contains("CleaningManager.onCompleteCleaning fired", output);
    }

    [Fact]
    public void LockedCleanObjectIgnoresRubbingUntilItsTurn()
    {
        var host = new Host();
        host.Run(Cleaning + Drag("CleaningManager", "DragObjects-0-0", 5, 0) + Drag("CleaningManager", "DragObjects-0-1", 5, 0) +
            Drag("CleaningManager", "DragObjects-1-2", -5, 0));
        // With order 01, object 1 is rubbed while object 0 is still first, so its spray must stay
        // at alpha 1.
        string output = host.Run("call CleaningManager.BeginClean CleanObjects/1\nmouse move -3 3\n" + Repeat("call CleaningManager.onDrag", 100));
        Assert.Equal(1f, Play.Obj("sprayWater/0").GetComponent<CanvasGroup>().alpha);
        Assert.DoesNotContain("onCompleteCleaning", output);
    }

    [Fact]
    public void CleanToolFadesTheDustFillsTheBarAndReturnsUnderItsOwnParent()
    {
        var host = new Host();
        // A tool on a Shelf, with dust marks at (2, 0) and (2, 0.8) and the mouse between them at
        // (2, 0.4). Five drags must fill half the bar, 0.1 each, and on release the tool must
        // return under Shelf at (0, -3).
        string output = host.Run("load SettingsManager\nadd Shelf\nadd Shelf/Tool RectTransform Image CleanToolControl dust=2\n" +
            "set Tool.defaultStart true\nset Tool.myPopup null\nset Tool.toolHit null\nset Tool.hitValue 1\nset Tool.fadeValue 0.1\n" +
            "set Tool.sprite toolSpr\nat Tool 0 -3\nat dust/0 2 0\nat dust/1 2 0.8\nwait 0.1\n" +
            "call Tool.BeginDrag\nmouse move 2 0.4\n" + Repeat("call Tool.onDrag", 5) + "call Tool.EndDrag");
        var tool = Play.Obj("Tool");
        Assert.Equal("Shelf", tool.transform.parent.name);
        Assert.Equal(new Vector3(0, -3, 0), tool.transform.position);
        Assert.Equal(0.5f, Play.Obj("bar").transform.localScale.x, 3);
        Assert.DoesNotContain("fired", output);

        // Five more drags must fill the bar to 1 and fire OnComplete, with the loader hidden and
        // the tool again under Shelf.
        output = host.Run("call Tool.BeginDrag\nmouse move 2 0.4\n" + Repeat("call Tool.onDrag", 5));
        Assert.Contains("Tool.OnComplete fired", output);
        Assert.Equal("Shelf", tool.transform.parent.name);
        Assert.False(Active("loader"));
    }

    [Fact]
    public void ItemsOnTheirTargetsCountDownThenTheTablesGoBack()
    {
        var host = new Host();
        // Three items split 2,1, with levelName temp and tempCount 2. Item 2 starts at (0, 4), and
        // the show after its wrong drop must report it back there.
        string output = host.Run("load DragAndDropManager DragObjects=3 DragHit=2 DragEndObjects=2 TableArrws=4 tableBtns=4 tables=4 tableInPos=4 TableOutPos=4\n" +
            "add SettingPanel SettingsManager\nset DragAndDropManager.ItemSeparator 2,1\nset DragAndDropManager.levelName temp\n" +
            "set DragAndDropManager.tempCount 2\nat DragHit/0 5 0\nat DragHit/1 -5 0\nat DragObjects/2 0 4\nwait 0.1\n" +
            Drag("DragAndDropManager", "DragObjects-1-2", 5, 0) + "show DragObjects\n" +
            Drag("DragAndDropManager", "DragObjects-1-2", -5, 0) + Drag("DragAndDropManager", "DragObjects-0-0", 5, 0) +
            Drag("DragAndDropManager", "DragObjects-0-1", 5, 1));

        Assert.Contains("DragObjects-1-2: active, pos (0, 4, 0)", output);
        // Item 2 has no end object: it is taken without one, and the count runs over the end objects shown.
        Assert.DoesNotContain("exception", output);
        Assert.True(Active("DragEndObjects/0") && Active("DragEndObjects/1"));
        // countText must reach 0 once all three items are on their spots.
        Assert.Equal("0", Play.Obj("countText").GetComponent<Text>().text);
        Assert.Contains("DragAndDropManager.onCompleteDrag fired", output);

        // All four tables must return before onComplete2Drag fires, so three calls must not be
        // enough.
        output = host.Run("call DragAndDropManager.TableBack2Pos 0\ncall DragAndDropManager.TableBack2Pos 1\n" +
            "call DragAndDropManager.TableBack2Pos 2\n");
        Assert.DoesNotContain("onComplete2Drag", output);
        Assert.Contains("DragAndDropManager.onComplete2Drag fired", host.Run("call DragAndDropManager.TableBack2Pos 3"));
    }

    [Fact]
    public void LitterGoesOnlyIntoItsOwnBinAndTablesLeaveInTurn()
    {
        var host = new Host();
        // ItemSeparator 1,1 makes the can item 0 and the paper item 1, each in its own group with
        // its own in-bin object. A bin is placed at (5, 0) and the paper starts at (0, 3).
        string output = host.Run("load DustbinCleanup\nadd SettingPanel SettingsManager\nadd DustbinCleanup/Dustbin\nadd DustbinCleanup/Dustbin\n" +
            "add DustbinCleanup/DustBinOutPos\nadd DustbinCleanup/DustBinInPos\nadd DragObjectParent/can\nadd DragObjectParent/paper\n" +
            "add DragEndObjectParent/canIn\nadd DragEndObjectParent/paperIn\nset DustbinCleanup.ItemSeparator 1,1\n" +
            "set DustbinCleanup.InnerParent DragObjectParent\nat DustbinCleanup/Dustbin 5 0\nat DragObjectParent/paper 0 3\nwait 0.1\n" +
            Drag("DustbinCleanup", "DragObjects-1-1", 5, 0) + Drag("DustbinCleanup", "DragObjects-0-0", 3, 3));
        // The paper dropped on the can's bin and the can dropped away from any bin must both be
        // sent back, with the paper at (0, 3) under DragObjectParent and the count still 0 / 2.
        var paper = Play.Obj("DragObjects-1-1");
        Assert.True(paper.activeSelf && Active("DragObjects-0-0") && paper.transform.parent.name == "DragObjectParent");
        Assert.Equal(new Vector3(0, 3, 0), paper.transform.position);
        Assert.Equal("0 / 2", Play.Obj("dragCountText").GetComponent<Text>().text);

        // The can dropped at (5, 0.5) must count 1 / 2. The paper released at (-0.5, 0) must be
        // taken, leaving no items and showing both in-bin objects.
        output = host.Run(Drag("DustbinCleanup", "DragObjects-0-0", 5, 0.5f) + "show dragCountText\n" +
            Drag("DustbinCleanup", "DragObjects-1-1", -0.5f, 0) + "show DustbinCleanup.RemainingItems");
        Assert.Contains("text \"1 / 2\"", output);
        Assert.Contains("DustbinCleanup.RemainingItems = 0", output);
        Assert.Contains("DustbinCleanup.onCompleteDrag fired", output);
        Assert.True(Active("canIn") && Active("paperIn"));

        // A second load in the same host builds four tables with arrow 1 hidden in advance. Table
        // 0 must move out to (-8, 0) within 1 s, and buttons 1 and 2 follow at once. Only button 3
        // may complete the level.
        output = host.Run("load tableArrangement Tables=4 tableInPositions=4 TableOutPositions=4 TableArrow=4\nset TableArrow/1.active false\n" +
            "at TableOutPositions/0 -8 0\nwait 0.1\ncall tableArrangement.TableBtns 0\nwait 1\n" +
            "call tableArrangement.TableBtns 1\ncall tableArrangement.TableBtns 2\n");
        Assert.Equal(new Vector3(-8, 0, 0), Play.Obj("Tables/0").transform.position);
        Assert.True(!Active("TableArrow/0") && !Active("TableArrow/1") && !Active("TableArrow/2") && Active("TableArrow/3"));
        Assert.DoesNotContain("fired", output);
        Assert.Contains("tableArrangement.onCompleteDrag fired", host.Run("call tableArrangement.TableBtns 3"));
    }

    const string Scratch = "load scratchCardSingle\nadd SettingPanel SettingsManager\nadd vac-0\nadd hose-1\nat vac-0 10 10\nat hose-1 10 10\n" +
        "add Vac tempvacum\nset Vac.vacum vac-0\nset ScratchCard.localScale 2,2\nwait 0.1\n";

    static string Vacuum(string tool, params float[] path)
    {
        // Each pair of values is a mouse point: the first pair is the press, every later pair is a
        // move, and each point gets a VacumOnDrag call. The release follows EndDrag at the last
        // pair, so path needs an even count of at least two.
        string s = $"call Vac.BeginVacumDrag {tool}\nmouse down {path[0]} {path[1]}\ncall Vac.VacumOnDrag\n";
        for (int i = 2; i < path.Length; i += 2) s += $"mouse move {path[i]} {path[i + 1]}\ncall Vac.VacumOnDrag\n";
        return s + $"call Vac.EndDrag\nmouse up {path[path.Length - 2]} {path[path.Length - 1]}\n";
    }

    [Fact]
    public void VacuumScratchesTheCardAwayAndAtEightyPercentItHides()
    {
        CommonManager.IsErase = false;
        var host = new Host();
        // The first path sweeps only y -1 to 0 and must scratch between 30% and 79%, below the 80%
        // that hides the card. The vacuum must be back at (10, 10).
        string output = host.Run(Scratch + Vacuum("vac-0", -1, -1, -1, -0.5f, 1, -0.5f, 1, 0));
        Assert.InRange(Play.Obj("EraseProgress").GetComponent<EraseProgress>().GetProgress(), 0.3f, 0.79f);
        Assert.True(Active("ScratchCardImg"));
        Assert.Equal(new Vector3(10, 10, 0), Play.Obj("vac-0").transform.position);
        Assert.DoesNotContain("fired", output);

        // The second path covers y 0 to 1 and must pass 80%, hiding the card, Loader and game, and
        // bringing Bar to full scale.
        output = host.Run(Vacuum("vac-0", 1, 0, -1, 0, -1, 0.5f, 1, 0.5f, 1, 1, -1, 1));
        Assert.Contains("scratchCardSingle.OncompleteDrag fired", output);
        Assert.False(Active("ScratchCardImg") || Active("Loader") || Active("scratchCardSingle"));
        Assert.True(Play.Obj("Bar").transform.localScale.x >= 1f);
    }

    [Fact]
    public void OnlyTheVacuumScratches()
    {
        CommonManager.IsErase = false;
        var host = new Host();
        // A partial vacuum path first, so there is progress for the hose result to be compared
        // with.
        host.Run(Scratch + Vacuum("vac-0", -1, -1, -1, -0.5f));
        float scratched = Play.Obj("EraseProgress").GetComponent<EraseProgress>().GetProgress();
        Assert.True(scratched > 0);
        // After the vacuum's release the hose does not scratch.
        string output = host.Run(Vacuum("hose-1", -1, 0, 1, 0, 1, 1, -1, 1));
        Assert.Equal(new Vector3(10, 10, 0), Play.Obj("hose-1").transform.position);
        Assert.Equal(scratched, Play.Obj("EraseProgress").GetComponent<EraseProgress>().GetProgress());
        Assert.True(Active("ScratchCardImg"));
        Assert.DoesNotContain("fired", output);
    }

    // Cream i is scratched on in CreamScrathCardA[i] and rinsed off CreamScrathCardE[i]; all on the face at 0,0.
    static string Facial()
    {
        // Builds the facial scene with the count of every array. The camera sits at z -100, the
        // face wash starts at alpha 0, and the done, more and gold objects start hidden.
        string s = "load TeacherMakeUp tableItems=13 Arrows=12 Particle=4 ToolHit=5 CreamScrathCardA=3 CreamScrathCardE=4 CreamOrder=4 " +
            "faceMask=3 dust=3 Creams=3 Brushes=3 Sets=3 FaceWash=1 GoldOnface=1 KiwiOnFace=2 EyeBrowHair=2 EyeBrowDust=2 " +
            "EyeUnderCream=2 EyeAnim=2 tempArrow=2 eyeCreamArrrow=2 plate=1 Pimples=2 BrushSpr=3 tempSpr=2\n" +
            "add SettingPanel SettingsManager\nset \"Main Camera.position\" 0,0,-100\nset TeacherMakeUp.HitVal 2\n" +
            "set TeacherMakeUp.PimpleHitVal 2\nset TeacherMakeUp.creamVal 0.5\nset FaceWash/0.alpha 0\n" +
            "set dneBtn.active false\nset Morebtn.active false\nset GoldOnface/0.active false\n";
        // Table items are renamed item-0 to item-12 so that Rub and Use can reach them by name.
        for (int i = 0; i < 13; i++) s += $"name tableItems/{i} item-{i}\n";
        // Every cream card gets its own ScratchCard and EraseProgress, with Card pointing at
        // itself. All cards except CreamScrathCardA/0 start hidden, so only the first cream is
        // open at the start.
        foreach (var (card, n) in new[] { ("CreamScrathCardA", 3), ("CreamScrathCardE", 4) })
            for (int i = 0; i < n; i++)
                s += $"give {card}/{i} ScratchCard EraseProgress\nset {card}/{i}.Card {card}/{i}\n" + (card.EndsWith("A") && i == 0 ? "" : $"set {card}/{i}.active false\n");
        return s + "set TeacherMakeUp.Erase CreamScrathCardA/0,CreamScrathCardA/1,CreamScrathCardA/2\n" +
            "set TeacherMakeUp.Erase2 CreamScrathCardE/0,CreamScrathCardE/1,CreamScrathCardE/2,CreamScrathCardE/3\nwait 0.1\n";
    }

    static string Rub(int item)
    {
        // A zigzag over the face: a press at (-0.5, -0.3), then five moves ending at (0.5, 0.3),
        // with an Ondrag call at each point, six calls in all.
        string s = $"call TeacherMakeUp.BeginDrag tableItems/item-{item}\nmouse down -0.5 -0.3\ncall TeacherMakeUp.Ondrag\n";
        foreach (var (x, y) in new[] { (0.5, -0.3), (0.5, 0), (-0.5, 0), (-0.5, 0.3), (0.5, 0.3) })
            s += $"mouse move {x} {y}\ncall TeacherMakeUp.Ondrag\n";
        return s + "call TeacherMakeUp.EndDrag\nmouse up 0.5 0.3\n";
    }

    /// <summary>
    /// Presses, drags and releases at one point, with drags setting how many Ondrag calls run. The
    /// default (0, 0) is on the face.
    /// </summary>
    static string Use(int item, int drags = 1, float x = 0, float y = 0) =>
        $"call TeacherMakeUp.BeginDrag tableItems/item-{item}\nmouse down {x} {y}\n" + Repeat("call TeacherMakeUp.Ondrag", drags) +
        $"call TeacherMakeUp.EndDrag\nmouse up {x} {y}\n";

    [Fact]
    public void FacialStepsRunInOrderToThePlateAndDone()
    {
        CommonManager.IsErase = false;
        var host = new Host();
        // Creams 0, 1 and 2, each followed by the shower (item 3), must count three showers. The
        // first two creams, their dust and their rinse cards must be gone, and the third brush,
        // third cream and the right button must be showing.
        host.Run(Facial() + Rub(0) + Rub(3) + Rub(1) + Rub(3) + Rub(2) + Rub(3));
        var teacher = Play.Obj("TeacherMakeUp").GetComponent<TeacherMakeUp>();
        Assert.Equal(3, teacher.showerCount);
        Assert.False(Active("Creams/0") || Active("Creams/1") || Active("dust/0") || Active("CreamScrathCardE/1"));
        Assert.True(Active("Brushes/2") && Active("Creams/2") && Active("RightBtn"));

        // On the next page, items 5, 4, 6 twice and 7 must clear the pimples and brow hair, show
        // both under-eye creams and the gold button, and raise the face wash to alpha 1.
        host.Run("call TeacherMakeUp.LeftAndRightArrow\nwait 1.1\n" + Use(5, 2) + Use(4, 2) +
            Use(6) + "wait 1.1\n" + Use(6) + "wait 1.1\n" + Use(7, 2));
        Assert.Equal(0f, Play.Obj("Pimples/1").GetComponent<CanvasGroup>().alpha);
        Assert.Equal(0f, Play.Obj("EyeBrowHair/1").GetComponent<CanvasGroup>().alpha);
        Assert.True(Active("EyeUnderCream/0") && Active("EyeUnderCream/1") && Active("GoldButton"));
        var wash = Play.Obj("FaceWash/0").GetComponent<CanvasGroup>();
        Assert.Equal(1f, wash.alpha);
        // A shower at this point must take both the wash and the under-eye cream off.
        host.Run(Use(3, 2));
        Assert.Equal(0f, wash.alpha);
        Assert.Equal(0f, Play.Obj("EyeUnderCream/1").GetComponent<CanvasGroup>().alpha);

        // The gold stage opens the gold book and uses items 8 to 10. The 13 s wait must end with
        // the timer display and the done button hidden.
        host.Run("call TeacherMakeUp.LeftAndRightArrow\nwait 1.1\ncall TeacherMakeUp.GolDbuttn\ncall TeacherMakeUp.goldBookOpen\n" +
            Use(8) + Use(9) + Use(10) + "wait 13\n");
        Assert.True(Active("GoldOnface/0") && Active("leftEB") && Active("KiwiOnFace/1"));
        Assert.False(Active("timeDisp") || Active("dneBtn"));

        // Both eye buttons and a last shower must finish the facial: done and more appear, the
        // kiwi and the last cream order hide, and the shower count reaches 5.
        string output = host.Run("call TeacherMakeUp.lefteyebtn\ncall TeacherMakeUp.RighteyeBtn\n" + Rub(3));
        Assert.True(Active("dneBtn") && Active("Morebtn"));
        Assert.False(Active("KiwiOnFace/1") || Active("CreamOrder/3"));
        Assert.Equal(5, teacher.showerCount);
        Assert.DoesNotContain("exception", output);
    }

    [Fact]
    public void FacialToolsOutOfTurnOrOffTheFaceDoNothing()
    {
        CommonManager.IsErase = false;
        var host = new Host();
        // Half a cream leaves the bar part-filled and the step open.
        host.Run(Facial() + "call TeacherMakeUp.BeginDrag tableItems/item-0\nmouse down -0.5 -0.3\ncall TeacherMakeUp.Ondrag\n" +
            "mouse move 0.5 -0.3\ncall TeacherMakeUp.Ondrag\ncall TeacherMakeUp.EndDrag\nmouse up 0.5 -0.3");
        var bar = Play.Obj("Bar").GetComponent<Image>();
        float fill = bar.fillAmount;
        // One stroke of item 0 must leave the bar between 0.3 and 0.99, with IsErase false after
        // the release.
        Assert.InRange(fill, 0.3f, 0.99f);
        Assert.False(CommonManager.IsErase);
        // The brush rubbed beside the face, and the shower before the cream is done, change nothing.
        host.Run(Use(0, 3, 4, 4) + Rub(3));
        Assert.Equal(fill, bar.fillAmount);
        Assert.Equal(0, Play.Obj("TeacherMakeUp").GetComponent<TeacherMakeUp>().showerCount);
        Assert.Equal(1f, Play.Obj("dust/0").GetComponent<CanvasGroup>().alpha);
        Assert.True(Active("CreamScrathCardA/0"));
        Assert.False(Active("CreamScrathCardE/0") || Active("Brushes/0"));
    }
}
