/*
 * Drives each drag-and-drop activity script through Host scripts. A helper builds the begin, mouse
 * move, drag and end calls. Each test first drops out of reach and checks that the object goes
 * back, then drops within the script's hit value and checks what is shown, hidden or fired. Later
 * steps run more script on the same host, so state carries from one Run to the next, and waits let
 * timed animations finish before the asserts.
 */
using UnityEngine;
using Xunit;

public class DragToolTests
{
    /// <summary>
    /// Builds one whole drag as script lines: begin on obj, move the mouse to (x, y), then the move
    /// and end calls; move and end default to onDrag and EndDrag, and an empty obj suits scripts
    /// that drag their own object.
    /// </summary>
    static string Drag(string script, string begin, string obj, float x, float y, string move = "onDrag", string end = "EndDrag") =>
        $"call {script}.{begin} {obj}\nmouse move {x} {y}\ncall {script}.{move}\ncall {script}.{end}\n";

    [Fact]
    public void PartDroppedInReachIsPlacedAMissGoesBackAndTheLastCompletes()
    {
        var host = new Host();
        // hitValue 5 sets the reach; the drop at (150,150) is about 70 units from endObjs/0 at
        // (100,100), a miss, so the part returns to its start at (10,10) and nothing completes.
        string output = host.Run("load PanelSetup dragObjs=0 endObjs=2 tempArr=2 dragHitObjs=0 dragSprs=0 animators=0 movePoses=2\n" +
            "add SettingPanel SettingsManager\nadd Shelf\nadd Shelf/wheel Image RectTransform\nadd Shelf/seat Image RectTransform\n" +
            "set PanelSetup.dragObjs Shelf/wheel,Shelf/seat\nset PanelSetup.defaultStart true\nset PanelSetup.hitValue 5\nset PanelSetup.myPopup null\n" +
            "at Shelf/wheel 10 10\nat Shelf/seat 20 10\nat endObjs/0 100 100\nat endObjs/1 200 100\nwait 0.1\n" +
            Drag("PanelSetup", "BeginDrag", "Shelf/0", 150, 150));

        var wheel = Play.Obj("Shelf/0");
        Assert.True(wheel.activeSelf);
        Assert.Equal(new Vector3(10, 10, 0), wheel.transform.position);
        Assert.False(Play.Obj("endObjs/0").activeSelf);
        Assert.DoesNotContain("OnComplete fired", output);

        // (101,99) is about 1.4 units from endObjs/0, inside the reach: the part hides and the
        // target shows at full alpha, yet one part placed of two does not complete.
        output = host.Run(Drag("PanelSetup", "BeginDrag", "Shelf/0", 101, 99));
        Assert.False(wheel.activeSelf);
        Assert.True(Play.Obj("endObjs/0").activeSelf);
        Assert.Equal(1f, Play.Obj("endObjs/0").GetComponent<CanvasGroup>().alpha);
        Assert.DoesNotContain("OnComplete fired", output);

        // The second part lands exactly on endObjs/1 and completes the panel; the placed first
        // part stays parented under Shelf.
        output = host.Run(Drag("PanelSetup", "BeginDrag", "Shelf/1", 200, 100));
        Assert.Contains("PanelSetup.OnComplete fired", output);
        Assert.True(Play.Obj("endObjs/1").activeSelf);
        Assert.Equal("Shelf", wheel.transform.parent.name);
    }

    [Fact]
    public void DoctorCleansEachAnimalThenTheEarDustGoesAndDoneShows()
    {
        var host = new Host();
        // Animals/1 starts hidden and the buttons and ear animation start off, so each assert
        // below shows which step turned them on; pick-1 is expected to bring out Animals/1.
        string output = host.Run("load ScienceLabManger Animals=3 Dustvar=3 pets=3 Dust=6 HandObj=2\nadd SettingPanel SettingsManager\n" +
            "add Buttons\nadd Buttons/pick-0\nadd Buttons/pick-1\nadd Buttons/pick-2\n" +
            "set ScienceLabManger.checkval 0,0,0\nset ScienceLabManger.AnimTime 0,0.5,0.5,0.5,0.5,0.5\n" +
            "set Animals/1.active false\nset DoneBtn.active false\nset MoreBtn.active false\nset AnimEar.active false\nset BudsDust.alpha 0\n" +
            "at ear 100 100\nwait 0.1\n" +
            "call ScienceLabManger.chooseAnimal Buttons/pick-1\ncall ScienceLabManger.CleanDust\n" +
            "call ScienceLabManger.chooseAnimal Buttons/pick-0\ncall ScienceLabManger.CleanDust\n");
        Assert.True(Play.Obj("Animals/1").activeSelf);
        Assert.False(Play.Obj("Dustvar/1").activeSelf);
        Assert.True(Play.Obj("Dustvar/2").activeSelf);
        Assert.DoesNotContain("OnComplete fired", output);

        // The third animal is cleaned, then CurObj is dragged to (101,101) beside the ear at
        // (100,100); within two seconds the activity completes and the ear animation starts.
        output = host.Run("call ScienceLabManger.chooseAnimal Buttons/pick-2\ncall ScienceLabManger.CleanDust\n" +
            Drag("ScienceLabManger", "BeginDrag", "CurObj", 101, 101, "OnDrag") + "wait 2");
        Assert.Contains("ScienceLabManger.OnComplete fired", output);
        Assert.True(Play.Obj("MoreBtn").activeSelf);
        Assert.True(Play.Obj("AnimEar").activeSelf);
        Assert.False(Play.Obj("Dust/1").activeSelf);
        // Dust/1 is already gone while Dust/4 still shows and DoneBtn stays off, so the dust
        // clears over the course of the animation.
        Assert.True(Play.Obj("Dust/4").activeSelf);
        Assert.False(Play.Obj("DoneBtn").activeSelf);

        host.Run("wait 2");
        Assert.False(Play.Obj("Dust/5").activeSelf);
        // InRange allows the fade to end just under 1; by now the ear animation has ended and
        // DoneBtn appears.
        Assert.InRange(Play.Obj("BudsDust").GetComponent<CanvasGroup>().alpha, 0.99f, 1f);
        Assert.False(Play.Obj("AnimEar").activeSelf);
        Assert.True(Play.Obj("DoneBtn").activeSelf);
    }

    [Fact]
    public void HammerMissGoesBackAndAHitSwingsTheBarBeforeTheNextStep()
    {
        var host = new Host();
        // The script's own object is the hammer, placed at (10,10), with endObj at (100,100) and
        // reach 5; the first drop at (300,300) misses, so the hammer returns with its own sprite
        // and nothing fires.
        string output = host.Run("load DragToolControl hammersprs=2 movePoses=2\nadd SettingPanel SettingsManager\n" +
            "give DragToolControl Image RectTransform\nset DragToolControl.sprite hammer\nset DragToolControl.defaultStart true\n" +
            "set DragToolControl.myPopup null\nset DragToolControl.toolHit null\nset DragToolControl.hitValue 5\n" +
            "set DragToolControl.LevelName HammerHit\nset endObj.active false\nat endObj 100 100\nat DragToolControl 10 10\nwait 0.1\n" +
            Drag("DragToolControl", "BeginDrag", "", 300, 300));
        var hammer = Play.Obj("DragToolControl");
        Assert.Equal(new Vector3(10, 10, 0), hammer.transform.position);
        Assert.Equal("hammer", hammer.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.False(Play.Obj("endObj").activeSelf);
        Assert.DoesNotContain("fired", output);

        // A drop at (101,101) hits: within 1.6 seconds OnComplete fires, the hammer hides, endObj
        // shows and Handbar starts on sprite 0.
        output = host.Run(Drag("DragToolControl", "BeginDrag", "", 101, 101) + "wait 1.6");
        Assert.Contains("DragToolControl.OnComplete fired", output);
        Assert.False(hammer.activeSelf);
        Assert.True(Play.Obj("endObj").activeSelf);
        Assert.Equal("0", Play.Obj("Handbar").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // Three seconds later Handbar has moved to sprite 1, onCompleteNose has fired and endObj
        // is hidden again.
        output = host.Run("wait 3");
        Assert.Equal("1", Play.Obj("Handbar").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Contains("DragToolControl.onCompleteNose fired", output);
        Assert.False(Play.Obj("endObj").activeSelf);
    }

    [Fact]
    public void PickToolCarriesOnePieceAtATimeUntilAllAreInTheBowl()
    {
        var host = new Host();
        // The two crumbs are half a unit apart and both lie under the pointer at (10,10), yet only
        // dust/0 is taken and shown on dustobj: one piece is carried at a time.
        string output = host.Run("load PickTool dust=2\nadd SettingPanel SettingsManager\nadd tool Image RectTransform\nset PickTool.ToolHit null\n" +
            "at dust/0 10 10\nat dust/1 10.5 10\nset dust/0.sprite crumb0\nset dust/1.sprite crumb1\nat bowlhit 50 50\nwait 0.1\n" +
            "call PickTool.BeginDrag tool\nmouse move 10 10\ncall PickTool.onDrag\n");
        Assert.False(Play.Obj("dust/0").activeSelf);
        Assert.True(Play.Obj("dust/1").activeSelf);
        Assert.Equal("crumb0", Play.Obj("dustobj").GetComponent<UnityEngine.UI.Image>().sprite.name);

        // Dropped away from the bowl the piece stays on the tool, which goes back.
        host.Run("mouse move 30 30\ncall PickTool.onDrag\ncall PickTool.EndDrag");
        Assert.Equal(0, Play.Obj("PickTool").GetComponent<PickTool>().count);
        Assert.True(Play.Obj("dustobj").activeSelf);
        // The tool was never placed, so the origin is the start point it returns to.
        Assert.Equal(Vector3.zero, Play.Obj("tool").transform.position);

        // The first drag here drops the carried crumb on bowlhit at (50,50); the second picks up
        // dust/1 and drops it too, and both pieces end up as children of bowlhit.
        output = host.Run("call PickTool.BeginDrag tool\nmouse move 50 50\ncall PickTool.onDrag\ncall PickTool.EndDrag\n" +
            "call PickTool.BeginDrag tool\nmouse move 10.5 10\ncall PickTool.onDrag\nmouse move 50 50\ncall PickTool.onDrag\ncall PickTool.EndDrag");
        Assert.Contains("PickTool.onComplete fired", output);
        Assert.Equal(2, Play.Obj("bowlhit").transform.childCount);
    }

    [Fact]
    public void MixToolFillsItsBarsThenCompletesAndAMissReturnsItToItsPlace()
    {
        var host = new Host();
        // The spoon starts at (10,10) with no parent and reach 5 around endHit at (100,100); the
        // first drop at (300,300) misses and leaves it there with its own sprite.
        host.Run("load MixToolControl animObjs=0 fadeObjs=1 animFadeObjs=2 movePoses=2\nadd SettingPanel SettingsManager\n" +
            "give MixToolControl Image RectTransform\nset MixToolControl.sprite spoon\nset MixToolControl.defaultStart true\n" +
            "set MixToolControl.myPopup null\nset MixToolControl.toolHit null\nset MixToolControl.hitValue 5\nset MixToolControl.fadeTime 1\n" +
            "set MixToolControl.isFillFadeForAnimObj true\nat endHit 100 100\nat MixToolControl 10 10\nwait 1.1\n" +
            Drag("MixToolControl", "BeginDrag", "", 300, 300));
        var spoon = Play.Obj("MixToolControl");
        Assert.Null(spoon.transform.parent);
        Assert.Equal(new Vector3(10, 10, 0), spoon.transform.position);
        Assert.Equal("spoon", spoon.GetComponent<UnityEngine.UI.Image>().sprite.name);

        string output = host.Run(Drag("MixToolControl", "BeginDrag", "", 100, 102) + "wait 0.5");
        // With fadeTime 1, half a second after the hit the second bar is about half full;
        // precision 1 compares to one decimal place.
        Assert.Equal(0.5f, Play.Obj("animFadeObjs/1").GetComponent<UnityEngine.UI.Image>().fillAmount, 1);
        Assert.DoesNotContain("OnComplete fired", output);
        output = host.Run("wait 0.6");
        // Another 0.6 seconds ends the fill: OnComplete fires, the first bar reads 0 and the spoon
        // shows finalSpr at full alpha.
        Assert.Contains("MixToolControl.OnComplete fired", output);
        Assert.Equal(0f, Play.Obj("animFadeObjs/0").GetComponent<UnityEngine.UI.Image>().fillAmount);
        Assert.Equal("finalSpr", spoon.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(1f, spoon.GetComponent<CanvasGroup>().alpha);
    }

    [Fact]
    public void OnePieceAtATimeWithAPanelCompletesAfterThePanelSlidesOut()
    {
        var host = new Host();
        // isFirstMove, isLastMove and isLastHide are set, and movePoses/0 at (-300,0) is where the
        // panel is expected to end after the last part.
        string output = host.Run("load DragToolSetup2 dragObjs=2 endObjs=2 tempArr=2 dragHitObjs=0 dragSprs=0 animators=0 movePoses=2\n" +
            "add SettingPanel SettingsManager\nset DragToolSetup2.defaultStart true\nset DragToolSetup2.isFirstMove true\n" +
            "set DragToolSetup2.isLastMove true\nset DragToolSetup2.isLastHide true\nset DragToolSetup2.hitValue 5\nset DragToolSetup2.myPopup null\n" +
            "set DragToolSetup2.hand null\nat movePoses/0 -300 0\nat endObjs/0 100 100\nat endObjs/1 200 100\nwait 1.1\n");
        // The panel has arrived: the first part is shown, the next only once the first is placed.
        Assert.True(Play.Obj("dragObjs/0").activeSelf);
        Assert.False(Play.Obj("dragObjs/1").activeSelf);
        // dragObjs/0 dropped at (101,99), beside endObjs/0, brings dragObjs/1 out within 1.1
        // seconds.
        output += host.Run(Drag("DragToolSetup2", "BeginDrag", "dragObjs/0", 101, 99) + "wait 1.1\n");
        Assert.True(Play.Obj("dragObjs/1").activeSelf);
        output += host.Run(Drag("DragToolSetup2", "BeginDrag", "dragObjs/1", 200, 100));
        Assert.DoesNotContain("OnComplete fired", output);
        Assert.True(Play.Obj("endObjs/1").activeSelf);

        // After 1.1 seconds the panel is at (-300,0), OnComplete has fired and, with isLastHide,
        // the script's own object is off.
        output = host.Run("wait 1.1");
        Assert.Contains("DragToolSetup2.OnComplete fired", output);
        Assert.Equal(new Vector3(-300, 0, 0), Play.Obj("panel").transform.position);
        Assert.False(Play.Obj("DragToolSetup2").activeSelf);
    }

    [Fact]
    public void SceneStepsHideWhatIsDroppedOnTheTargetAndFinishAfterTheLastStep()
    {
        var host = new Host();
        // Room/Cap and Room/Bag are the step objects, with reach 5 around endObj at (100,100); the
        // drop at (60,60) misses and Cap returns to (10,10).
        host.Run("load SceneActivity objs=0 popups=2 bgSprs=0\nadd SettingPanel SettingsManager\nadd Room\nadd Room/Cap\nadd Room/Bag\n" +
            "set SceneActivity.objs Room/Cap,Room/Bag\nset SceneActivity.hitValue 5\nset nextBtn.active false\nset popups/0.active false\n" +
            "at Room/Cap 10 10\nat Room/Bag 20 10\nat endObj 100 100\nwait 0.1\n" + Drag("SceneActivity", "BeginDrag", "Room/Cap", 60, 60));
        var cap = Play.Obj("Room/Cap");
        Assert.True(cap.activeSelf);
        Assert.Equal(new Vector3(10, 10, 0), cap.transform.position);

        // A hit at (101,101) hides Cap but keeps it under Room, and ShowPopup opens the first
        // popup.
        host.Run(Drag("SceneActivity", "BeginDrag", "Room/Cap", 101, 101) + "call SceneActivity.ShowPopup");
        Assert.False(cap.activeSelf);
        Assert.Equal("Room", cap.transform.parent.name);
        Assert.True(Play.Obj("popups/0").activeSelf);

        host.Run("call SceneActivity.GotoNextstep");
        // The first GotoNextstep moves the arrow on to Room/Bag at (20,10) without showing
        // nextBtn; the second passes the last of the two objects and shows it.
        Assert.Equal(new Vector3(20, 10, 0), Play.Obj("arrow").transform.position);
        Assert.False(Play.Obj("nextBtn").activeSelf);
        host.Run("call SceneActivity.GotoNextstep");
        Assert.True(Play.Obj("nextBtn").activeSelf);
    }

    [Fact]
    public void ActivityStepsFollowTheSavedProgressAndEndWhenAllAreDone()
    {
        // Scene is run again for every hub visit, so step progress must carry over the reload;
        // ActivityName Bath is set each time.
        const string Scene = "load CustomActivity EnableObjs=2 Arrows=2 dust=2 nextBtn=2 Activity=2\nset CustomActivity.ActivityName Bath\n" +
            "set Arrows/0.active false\nset Arrows/1.active false\nwait 0.1\n";
        var host = new Host();
        string output = host.Run(Scene + "call CustomActivity.LoadActivity 0");
        Assert.Contains("CustomActivity.Activity[0] fired", output);
        // Back at the hub, step 0 shows as done; a second check counts it once.
        output = host.Run(Scene + "call CustomActivity.ActivityCheck");
        // A done step has its arrow and dust hidden and its EnableObjs entry blocks no raycasts,
        // while step 1 stays open.
        Assert.False(Play.Obj("Arrows/0").activeSelf);
        Assert.False(Play.Obj("dust/0").activeSelf);
        Assert.False(Play.Obj("EnableObjs/0").GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.True(Play.Obj("Arrows/1").activeSelf);
        Assert.True(Play.Obj("EnableObjs/1").GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.DoesNotContain("OnActivityEnd fired", output);

        host.Run("call CustomActivity.LoadActivity 1");
        // Returning after step 1 marks it done as well, and Single requires OnActivityEnd exactly
        // once in that load's output.
        output = host.Run(Scene);
        Assert.False(Play.Obj("Arrows/1").activeSelf);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "OnActivityEnd fired"));
    }

    [Fact]
    public void ClawHooksEachItemOnTheWayDownAndShowsDoneAfterTheLast()
    {
        var host = new Host();
        // The rod is Crane/Rod with its hook as the hit object; the items sit at y -50 and -80
        // between Toppos (0,100) and BottomPos (0,-100), and each HitButton gets four seconds for
        // its trip.
        string output = host.Run("load CatInjury items=2 PathArr=2\nadd SettingPanel SettingsManager\nadd Crane\nadd Crane/Rod\nadd Crane/Rod/Hook Image RectTransform\n" +
            "set CatInjury.Rod Crane/Rod\nset CatInjury.curHit Crane/Rod/Hook\nset CatInjury.Hookobj Crane/Rod/Hook\nset curobj.active false\n" +
            "set Donebtn.active false\nset items/0.sprite splinter\nset items/1.sprite thorn\nat items/0 0 -50\nat items/1 0 -80\n" +
            "at BottomPos 0 -100\nat Toppos 0 100\nwait 0.1\ncall CatInjury.HitButton\nwait 4\ncall CatInjury.HitButton\nwait 0.5");
        // Half a second into the second trip the first item is hooked and hidden, count is 1 and
        // the second item still waits.
        Assert.False(Play.Obj("items/0").activeSelf);
        Assert.True(Play.Obj("items/1").activeSelf);
        Assert.Equal(1, Play.Obj("CatInjury").GetComponent<CatInjury>().count);
        Assert.False(Play.Obj("Donebtn").activeSelf);

        host.Run("wait 4");
        // After the last item the done button shows and clkbtn is hidden.
        Assert.False(Play.Obj("items/1").activeSelf);
        Assert.True(Play.Obj("Donebtn").activeSelf);
        Assert.False(Play.Obj("clkbtn").activeSelf);
    }

    [Fact]
    public void InjuryDropsRevealOnlyHiddenTargetsInReach()
    {
        var host = new Host();
        // The targets sit at x 100 and 104 with reach 5; the drop at (150,300) misses both, and
        // RunObj stays hidden.
        string output = host.Run("load allInjuryscript2 DragEndObects=2\nadd SettingPanel SettingsManager\nset allInjuryscript2.HitValue 5\n" +
            "set DragEndObects/0.position 100,100,100\nset DragEndObects/1.position 104,100,100\nwait 0.1\n" +
            Drag("allInjuryscript2", "BeginDrag", "DragObj", 150, 300, "OnDrag"));
        Assert.False(Play.Obj("DragEndObects/0").activeSelf);
        Assert.False(Play.Obj("DragEndObects/1").activeSelf);
        Assert.False(Play.Obj("RunObj").activeSelf);

        // (102,100) is 2 units from each target, inside the reach of both, yet only
        // DragEndObects/0 shows; the same drop again reveals /1, passing over the one already
        // shown, and that last reveal completes.
        output = host.Run(Drag("allInjuryscript2", "BeginDrag", "DragObj", 102, 100, "OnDrag"));
        Assert.True(Play.Obj("DragEndObects/0").activeSelf);
        Assert.False(Play.Obj("DragEndObects/1").activeSelf);
        Assert.DoesNotContain("OnComplete fired", output);
        output = host.Run(Drag("allInjuryscript2", "BeginDrag", "DragObj", 102, 100, "OnDrag"));
        Assert.True(Play.Obj("DragEndObects/1").activeSelf);
        Assert.Contains("allInjuryscript2.OnComplete fired", output);
    }

    [Fact]
    public void LabInjuryItemShowsAgainAfterEachDropAndIsCarriedOnTheNextDrag()
    {
        var host = new Host();
        host.Run("load allInjuryscript2 DragEndObects=2\nadd SettingPanel SettingsManager\nset allInjuryscript2.HitValue 5\n" +
            "set allInjuryscript2.levelname Lab\nset DragEndObects/0.position 100,100,100\nwait 0.1\n");
        // No drag sprite: RunObj is carried with its own look.
        Play.Obj("allInjuryscript2").GetComponent<allInjuryscript2>().Dragspr = null;
        host.Run(Drag("allInjuryscript2", "BeginDrag", "DragObj", 150, 300, "OnDrag"));
        Assert.Equal(1f, Play.Obj("DragObj").GetComponent<CanvasGroup>().alpha);

        // While RunObj is dragged near the target DragObj is hidden with alpha 0; after EndDrag
        // the target shows and DragObj is visible again for the next drag.
        host.Run("call allInjuryscript2.BeginDrag DragObj\nmouse move 102 100\ncall allInjuryscript2.OnDrag");
        Assert.True(Play.Obj("RunObj").activeSelf);
        Assert.Equal(0f, Play.Obj("DragObj").GetComponent<CanvasGroup>().alpha);
        host.Run("call allInjuryscript2.EndDrag");
        Assert.True(Play.Obj("DragEndObects/0").activeSelf);
        Assert.Equal(1f, Play.Obj("DragObj").GetComponent<CanvasGroup>().alpha);
    }
}
