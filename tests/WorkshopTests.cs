/*
 * Exercises the workshop and menu scene scripts end to end through a scripted Host. Each test
 * builds a Host and feeds Run newline-separated command text: load a script with its child arrays
 * and counts, then set fields, place objects with at, rename with name, call handlers, advance
 * time with wait and move the pointer. It then checks object state through Play.Obj and searches
 * the text Run returns for show lines and "fired" events. Times, D, Drop, Stick and Trumpet build
 * the repeated parts of those scripts. Some tests set static fields on CommonManager or
 * CommonToolMake before a load and put some of them back afterwards, because statics keep their
 * values between hosts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorkshopTests
{
	/// <summary>
	/// Appended right after the load line of several tests, so that a SettingPanel carrying a
	/// SettingsManager is in the scene with the script under test.
	/// </summary>
	const string Snd = "add SettingPanel SettingsManager\n";

	/// <summary>
	/// Each copy gets its own trailing newline, so Times(3, "a") is "a\na\na\n" and n of zero
	/// yields an empty script. A multi-line argument repeats as a whole, as in Times(4, "call
	/// ...\nwait 1.6").
	/// </summary>
	static string Times(int n, string line) => string.Concat(Enumerable.Repeat(line + "\n", n));

	/// <summary>
	/// activeSelf is the object's own flag, so an object whose parent is hidden still reads as on.
	/// </summary>
	static bool On(string path) => Play.Obj(path).activeSelf;

	/// <summary>
	/// Reads the name of the sprite on the object's UI Image; tests compare it with names such as
	/// "woodSprs" or "6".
	/// </summary>
	static string Spr(string path) => Play.Obj(path).GetComponent<UnityEngine.UI.Image>().sprite.name;

	/// <summary>
	/// World position, so a child placed under a moved parent reports the parent's offset too.
	/// </summary>
	static Vector3 Pos(string path) => Play.Obj(path).transform.position;

	/// <summary>A drag of OBJ by the pointer to (X, 0), through the script's own drag handlers.</summary>
	static string D(string s, string obj, object x, string begin = "BeginDrag", string drag = "onDrag", string end = "EndDrag") =>
		$"mouse move {x} 0\ncall {s}.{begin} {obj}\ncall {s}.{drag}\ncall {s}.{end}\n";

	/// <summary>
	/// Four tool drops each switch on the matching ToolAnim, with woodclk called after the second.
	/// Two rubbing tools are then dragged over the wood layers with hundreds of onDrag calls, and
	/// the next button must appear.
	/// </summary>
	[Fact]
	public void GuitarToolsDropOnWoodThenRubbingFadesLayersInAndShowsNext()
	{
		var host = new Host();
		// The name lines relabel tool/5 as "6" and tool/4 as "5". Later, "tool/5" and "tool/6"
		// therefore address the fifth and sixth tools, and hitValue 3 is set before any drag.
		host.Run("load GuitarMakePart2 movepos=2 tool=6 ToolAnim=6 LineAnim=6 outerLine=6 Woods=6 AnimTime=6 ParticleSet=2\n" + Snd +
			"set GuitarMakePart2.isDefaulStart true\nset GuitarMakePart2.hitValue 3\nname tool/5 6\nname tool/4 5\n" +
			"set Woods/4.alpha 0\nset Woods/5.alpha 0\nset nextBtn.active false\nwait 0.6");
		for (int i = 0; i < 4; i++)
		{
			host.Run(D("GuitarMakePart2", "tool/" + i, 0));
			Assert.True(On("ToolAnim/" + i));
			// woodclk runs only after the second drop, when i is 1, and each drop gets 0.1 s
			// before the next.
			host.Run("wait 0.1" + (i == 1 ? "\ncall GuitarMakePart2.woodclk" : ""));
		}
		Assert.Equal("woodSprs", Spr("wood"));
		Assert.True(On("outerLine/3"));
		// With the first rubbing tool, 100 onDrag calls leave Woods/4 at alpha 0.5 to two
		// decimals, and the loader is showing by then.
		host.Run("call GuitarMakePart2.BeginDrag tool/5\n" + Times(100, "call GuitarMakePart2.onDrag"));
		Assert.Equal(0.5f, Play.Obj("Woods/4").GetComponent<CanvasGroup>().alpha, 2);
		Assert.True(On("loader"));
		// A further 100 calls on the first layer, then 200 with the second tool, must hide both
		// rubbing tools and the loader.
		host.Run(Times(100, "call GuitarMakePart2.onDrag") + "call GuitarMakePart2.BeginDrag tool/6\n" + Times(200, "call GuitarMakePart2.onDrag"));
		Assert.False(On("tool/5") || On("tool/6") || On("loader"));
		Assert.True(On("nextBtn"));
	}

	/// <summary>
	/// A drop away from the target leaves GuitarMake unchanged. Then GuitarToolTwo takes all eleven
	/// tools, and the wire is accepted only at the target spot.
	/// </summary>
	[Fact]
	public void GuitarDropOutOfReachIsRefusedAndWireDropFinishesGuitar()
	{
		var host = new Host();
		// movepos/0 sits at x -10 and tool/0 at (50, 50), and EndDrag follows BeginDrag with no
		// drag call. The asserts expect Startint to stay 0, Animations/0 to stay off and the tool
		// to keep its place.
		string output = host.Run("load GuitarMake movepos=2 Animations=11 tool=12 line=11 outerline=11 lineAnims=15 drilAnim=15 AnimTime=11 DrillTime=16 drilAnim1=16 woodsprs=1 AllParticles=1\n" + Snd +
			"set GuitarMake.isDefaultStart true\nat movepos/0 -10 0\nat tool/0 50 50\nset Animations/0.active false\nwait 1.2\n" +
			"call GuitarMake.beginDrag tool/0\ncall GuitarMake.EndDrag\nwait 0.1\nshow GuitarMake.Startint");
		Assert.Contains("GuitarMake.Startint = 0", output);
		Assert.False(On("Animations/0"));
		Assert.Equal(new Vector3(50, 50, 0), Pos("tool/0"));

		// Tools/3 is renamed Screw, so the Select drags it by that name at i == 3. All eleven
		// drops end with the pointer at x 0, and the wire is first dropped at x 20.
		output = host.Run("load GuitarToolTwo Tools=11 Anim=11 Poss=2 Dots=11 panel=11 AnimTime=11\n" + Snd +
			"set GuitarToolTwo.isDefaultStart true\nname Tools/3 Screw\nset FinalGuitar.active false\nset FinalDneBtn.active false\nwait 1.1\n" +
			string.Concat(Enumerable.Range(0, 11).Select(i => D("GuitarToolTwo", "Tools/" + (i == 3 ? "Screw" : i.ToString()), 0) + "wait 0.1\n")) +
			"at WireGuitar 20 0\ncall GuitarToolTwo.FinalEndDrag\nshow GuitarToolTwo.curId");
		// Output is expected to hold "dropSound" and curId 10, while the finish button stays off
		// after the wire drop at x 20.
		Assert.Contains("dropSound", output);
		Assert.Contains("GuitarToolTwo.curId = 10", output);
		Assert.False(On("FinalDneBtn"));
		// With the wire at the origin, FinalEndDrag shows the finished guitar and its button and
		// hides the wire.
		host.Run("at WireGuitar 0 0\ncall GuitarToolTwo.FinalEndDrag");
		Assert.True(On("FinalGuitar") && On("FinalDneBtn"));
		Assert.False(On("WireGuitar"));
		// The finished guitar sets the shared music level to 2.
		Assert.Equal(2, CommonManager.musicleve);
	}

	/// <summary>
	/// After two tool drops and WoodClk, tool/3 shows and the wood stops catching raycasts. In
	/// GuitarToolTwo, the dropped Screw likewise stops catching raycasts.
	/// </summary>
	[Fact]
	public void GuitarWoodClickAndACopyDroppedPartAreTakenOnce()
	{
		var host = new Host();
		host.Run("load GuitarMake movepos=2 Animations=11 tool=12 line=11 outerline=11 lineAnims=15 drilAnim=15 AnimTime=11 DrillTime=16 drilAnim1=16 woodsprs=1 AllParticles=1\n" + Snd +
			"set GuitarMake.isDefaultStart true\nat movepos/0 -10 0\nwait 1.2\n" + D("GuitarMake", "tool/0", 0, "beginDrag") + "wait 0.1\n" + D("GuitarMake", "tool/1", 0, "beginDrag") +
			"wait 0.1\ncall GuitarMake.WoodClk");
		Assert.True(On("tool/3"));
		// With blocksRaycasts false, the wood can no longer receive pointer events, so it cannot
		// be clicked a second time.
		Assert.False(Play.Obj("wood").GetComponent<CanvasGroup>().blocksRaycasts);

		host.Run("load GuitarToolTwo Tools=11 Anim=11 Poss=2 Dots=11 panel=11 AnimTime=11\n" + Snd + "set GuitarToolTwo.isDefaultStart true\nname Tools/3 Screw\nwait 1.1\n" +
			string.Concat(Enumerable.Range(0, 3).Select(i => D("GuitarToolTwo", "Tools/" + i, 0) + "wait 0.1\n")) + D("GuitarToolTwo", "Tools/Screw", 0));
		Assert.True(On("Anim/3"));
		Assert.False(Play.Obj("Tools/Screw").GetComponent<CanvasGroup>().blocksRaycasts);
	}

	/// <summary>
	/// Drop ends a DrumsTools drag through the script's EnaDrag handler, then waits the given
	/// seconds.
	/// </summary>
	static string Drop(string tool, float wait) => D("DrumsTools", "Tools/" + tool, 0, end: "EnaDrag") + $"wait {wait}\n";

	/// <summary>
	/// Stick drags sticks/0 through the item handlers, ending in FinalEndDrag, then waits.
	/// </summary>
	static string Stick(float wait) => D("DrumsTools", "sticks/0", 0, "BeginDragItem", "onDragItem", "FinalEndDrag") + $"wait {wait}\n";

	/// <summary>
	/// Tools 4, 6, 8, 9 and 11 are never dragged; stick drags take those places in the order. The
	/// drum sprite advances to "6" before the long wait and to "8" after the last drop.
	/// </summary>
	[Fact]
	public void DrumToolsTapsAndSticksFinishTheDrumAndFireCompletion()
	{
		var host = new Host();
		string output = host.Run("load DrumsTools Boxs=12 Poss=4 Tools=12 Dots=12 ExtraTools=8 sticks=2 drumsprs=10 dragSprs=8\n" +
			"set DrumsTools.isDefaultStart true\nat Poss/2 -10 0\nat Poss/1 -10 0\nset AnimObj.active false\nset DoneBtn.active false\nwait 1.1\n" +
			Drop("0", 3.2f) + Drop("1", 0.6f) + "call DrumsTools.drumclk\ncall DrumsTools.drumclk\nwait 0.6\n" + Drop("2", 1.1f) + Drop("3", 1.6f) +
			Stick(3.1f) + Drop("5", 1.6f) + Stick(3.1f) + Drop("7", 1.6f) + Stick(1.6f) + Stick(1));
		// The first run must not fire completion yet, even though every drop up to tool 7 and two
		// sticks have run.
		Assert.DoesNotContain("OnComplete fired", output);
		Assert.Equal("6", Spr("Drum"));
		Assert.True(On("AnimObj"));
		// After a 9 s wait, tool 10, one stick and LevelCompleted fire OnComplete, hide AnimObj
		// and show DoneBtn.
		output = host.Run("wait 9\n" + Drop("10", 1.6f) + Stick(0.1f) + "call DrumsTools.LevelCompleted");
		Assert.Contains("DrumsTools.OnComplete fired", output);
		Assert.Equal("8", Spr("Drum"));
		Assert.False(On("AnimObj"));
		Assert.True(On("DoneBtn"));
	}

	/// <summary>
	/// The brush only fills while the pointer is near the sheet. After that, a chain of clicks and
	/// tool drags leads to the round clicks, and Drumpart3 empties the water drum once.
	/// </summary>
	[Fact]
	public void DrumBrushFillsOnlyNearTheSheetAndTapsEmptyTheWaterDrum()
	{
		var host = new Host();
		// Tool/2 is renamed Brush, and Sheets/2 starts at alpha 0. The five BrushOnDrag calls run
		// with the pointer at (5, 5).
		host.Run("load DrumsMake movepos=2 Sheets=8 Tool=8 AnimTool=8 LineAnim=8 sheetsprs=16 Animtime=8\n" +
			"set DrumsMake.defaultstart true\nname Tool/2 Brush\nset Brush.sprite brush\nat movepos/0 -10 0\nset Sheets/2.alpha 0\nwait 1.1\n" +
			D("DrumsMake", "Tool/0", 0) + "wait 0.1\n" + D("DrumsMake", "Tool/1", 0) + "wait 0.1\ncall DrumsMake.BeginDrag Brush\nmouse move 5 5\n" + Times(5, "call DrumsMake.BrushOnDrag"));
		// The five far drags leave Sheets/2 at alpha 0, while Runobj already shows the brush
		// sprite.
		Assert.Equal(0f, Play.Obj("Sheets/2").GetComponent<CanvasGroup>().alpha);
		Assert.Equal("brush", Spr("Runobj"));
		// Nineteen drags at the origin still leave Sheets/1 on; the twentieth drag plus
		// brushEndDrag hides it and shows Arrow.
		host.Run("mouse move 0 0\n" + Times(19, "call DrumsMake.BrushOnDrag"));
		Assert.True(On("Sheets/1"));
		host.Run("call DrumsMake.BrushOnDrag\ncall DrumsMake.brushEndDrag");
		Assert.False(On("Sheets/1"));
		Assert.True(On("Arrow"));
		// Four sheet clicks, each followed by 1.6 s, then the machine tool, two rubbing tools with
		// 20 drags each and a last drop bring up nextBtn, Nextbtn1 and AnimTool/5.
		host.Run("set Sheets/6.alpha 0\nset Sheets/7.alpha 0\nset Nextbtn1.active false\nset Nextbtn2.active false\nset AnimTool/5.active false\n" +
			Times(4, "call DrumsMake.sheetClick\nwait 1.6") + "call DrumsMake.startTool\nwait 1.1\n" + D("DrumsMake", "Tool/3", 0) + "call DrumsMake.Machineclik\nwait 0.6\n" +
			D("DrumsMake", "Tool/4", 0) + "call DrumsMake.BeginDrag Tool/5\n" + Times(20, "call DrumsMake.onDrag") + "call DrumsMake.BeginDrag Tool/7\n" + Times(20, "call DrumsMake.onDrag") +
			D("DrumsMake", "Tool/6", 0));
		Assert.True(On("nextBtn") && On("Nextbtn1") && On("AnimTool/5"));
		// Three RoundClik calls hide AnimTool/5 but leave Nextbtn2 off; the fourth shows Nextbtn2
		// and sets Sheets/5 to sprite "13".
		host.Run("wait 0.1\n" + Times(3, "call DrumsMake.RoundClik"));
		Assert.False(On("AnimTool/5") || On("Nextbtn2"));
		host.Run("call DrumsMake.RoundClik");
		Assert.True(On("Nextbtn2"));
		Assert.Equal("13", Spr("Sheets/5"));

		host.Run("load Drumpart3 Drumsprs=4");
		string output = string.Concat(Enumerable.Range(0, 4).Select(i => host.Run("call Drumpart3.DrumClick\nwait 0.6")));
		// Split yields one more piece than there are matches, so one completion across the four
		// drum clicks gives a length of 2.
		Assert.Equal(1, output.Split("onComplete fired").Length - 1);
		Assert.Equal(0f, Play.Obj("waterDrum").GetComponent<CanvasGroup>().alpha);
		Assert.Equal("3", Spr("Drum"));
	}

	/// <summary>
	/// Builds the shared TrumpetMake script. Tools/3 is renamed "t3" and Tools/2 renamed "3", so
	/// the drag order 0, 1, "3", "t3" takes the tools in their original order, with a 4 s wait
	/// after the third. Each drag is preceded by 1.6 s, and the last one, Tools/4, ends through
	/// EndDrag instead of AnimEndDrag.
	/// </summary>
	static string Trumpet(string s) => $"load {s} Tools=6 SheetsAnim=6 movepos=5 ToolsAnim=6 Holes=4 AnimTime=6 HoleAnim=4 DragSprs=8\n" +
		$"set {s}.isDefaulStart true\nset {s}.SpriteVal 5\nset {s}.Lastval 6\nname Tools/3 t3\nname Tools/2 3\nat movepos/2 -10 0\nat movepos/4 -30 0\n" +
		"set Holes/1.active false\nset Holes/2.active false\nset Holes/3.active false\nwait 1.1\n" +
		string.Concat(new[] { "0", "1", "3", "t3" }.Select(t => $"wait 1.6\ncall {s}.AnimBeginDrag Tools/{t}\ncall {s}.AnimEndDrag\n" + (t == "3" ? "wait 4\n" : ""))) +
		$"wait 1.6\ncall {s}.AnimBeginDrag Tools/4\ncall {s}.EndDrag\n";

	[Fact]
	public void TrumpetToolsShapeTheSheetHolesAppearAndPartsCompleteIt()
	{
		var host = new Host();
		// 0.6 s after the Tools/4 drop, the sheet is at the origin with sprite 6, and only the
		// first hole is open.
		string output = host.Run(Trumpet("TrumpetMake") + "wait 0.6\nshow sheet");
		Assert.Contains("sheet: active, pos (0, 0, 0), sprite 6", output);
		Assert.True(On("Holes/1"));
		Assert.False(On("Holes/3"));
		// By 1.5 s later Holes/3 is on and curId has reached 5.
		output = host.Run("wait 1.5\nshow TrumpetMake.curId");
		Assert.True(On("Holes/3"));
		Assert.Contains("TrumpetMake.curId = 5", output);
		output = host.Run("wait 1.6\ncall TrumpetMake.AnimBeginDrag Tools/5\ncall TrumpetMake.AnimEndDrag\nwait 1");
		Assert.DoesNotContain("onComplete fired", output);
		// Tools/5 fires onComplete between 1 and 2.5 s after its drop. The sheet then sits at x
		// -30, the spot the script gave movepos/4.
		output = host.Run("wait 1.5\nshow sheet");
		Assert.Contains("TrumpetMake.onComplete fired", output);
		Assert.Contains("sheet: active, pos (-30, 0, 0), sprite 0", output);
		Assert.False(On("Holes/1"));

		// Parts hangs at x 20. Parts/2 dropped with the pointer at x 19 is refused, while Parts/1
		// and Parts/3 at x 0 are taken; Parts/3 still reports (20, 0), its parent's spot.
		output = host.Run("load TrumpetDragTool movepos=2 Model=4 ModelSprs=0\nadd \"Reward Particle\" ParticleSystem\nset TrumpetDragTool.isDefaultStart true\n" +
			"add Parts\nadd Parts/1\nadd Parts/2\nadd Parts/3\nat Parts 20 0\nwait 1.1\n" + D("TrumpetDragTool", "Parts/2", 19) + D("TrumpetDragTool", "Parts/1", 0) + D("TrumpetDragTool", "Parts/3", 0));
		Assert.False(On("Model/2"));
		Assert.True(On("Parts/2") && On("Model/1") && On("Model/3"));
		Assert.Equal(new Vector3(20, 0, 0), Pos("Parts/3"));
		Assert.DoesNotContain("onComplete fired", output);
		// The same Parts/2 dropped at x 0 completes the model and starts the reward particle.
		output = host.Run(D("TrumpetDragTool", "Parts/2", 0));
		Assert.Contains("TrumpetDragTool.onComplete fired", output);
		Assert.True(Play.Obj("Reward Particle").GetComponent<ParticleSystem>().isPlaying);
	}

	/// <summary>
	/// The same script on TrumpetMake11 completes at once, shows finalDneBtn and raises the music
	/// level to 3. Two further Tools/5 drags complete it again with the sheet at x -30 but sprite
	/// 5.
	/// </summary>
	[Fact]
	public void TrumpetHammerShowsDoneAndTheSheetSlideOutCompletes()
	{
		var host = new Host();
		string output = host.Run(Trumpet("TrumpetMake11") + "wait 0.1");
		Assert.True(On("finalDneBtn"));
		Assert.Equal(3, CommonManager.musicleve);
		Assert.Contains("TrumpetMake11.onComplete fired", output);
		output = host.Run(Times(2, "wait 1.6\ncall TrumpetMake11.AnimBeginDrag Tools/5\ncall TrumpetMake11.AnimEndDrag") + "wait 2.5\nshow sheet");
		Assert.Contains("TrumpetMake11.onComplete fired", output);
		Assert.Contains("sheet: active, pos (-30, 0, 0), sprite 5", output);
	}

	[Fact]
	public void SpeakerPartsScrewsWiresAndButtonsCompleteTheBuild()
	{
		var host = new Host();
		// Models 1 to 4 sit at x 10 to 40, and Panelobj/2 is renamed Screw. The screw handler
		// drags pass x 10, 10, 20, 30 and 40, the repeated 10 included, and curId ends at 2.
		string output = host.Run("load SprakerKeyStep Model=5 Panelobj=3 AnimObj=5 toolAnim=5 FinalScrew=0 AnimTime=5 ScrewSprs=0\n" +
			"set SprakerKeyStep.IsDefaultStart true\nat Model/1 10 0\nat Model/2 20 0\nat Model/3 30 0\nat Model/4 40 0\nname Panelobj/2 Screw\nwait 0.1\n" +
			D("SprakerKeyStep", "Panelobj/0", 0) + string.Concat(new[] { 10, 10, 20, 30, 40 }.Select(x => D("SprakerKeyStep", "Panelobj/1", x, "ScrewBeginDrag", "screwOnDrag", "ScrewEndDrag"))) +
			"show SprakerKeyStep.curId");
		Assert.Contains("SprakerKeyStep.curId = 2", output);
		Assert.True(On("Model/4") && On("Screw"));
		// Here the tool's spot is set by moving toolHit, not the pointer. Hits at 10, 20, the
		// repeated 20 and 30 must not complete; they hide Model/3 and keep Model/4.
		output = host.Run("call SprakerKeyStep.BeginDrag Screw\n" + string.Concat(new[] { 10, 20, 20, 30 }.Select(x => $"at toolHit {x} 0\ncall SprakerKeyStep.EndDrag\nwait 0.1\n")));
		Assert.DoesNotContain("onComplete fired", output);
		Assert.False(On("Model/3"));
		Assert.True(On("Model/4"));
		// The hit at x 40 completes the build and hides the screw.
		output = host.Run("at toolHit 40 0\ncall SprakerKeyStep.EndDrag\nwait 0.1");
		Assert.Contains("SprakerKeyStep.onComplete fired", output);
		Assert.False(On("Screw"));

		// Two left connections alone keep nextBtn off; the right connection shows it and sets
		// Wires/1 to sprite "1".
		host.Run("load Keyprocess1 Wires=2 Arrows=2 WireSprs=2\nwait 0.1\nset nextBtn.active false\ncall Keyprocess1.wireConnectLeft\ncall Keyprocess1.wireConnectLeft");
		Assert.False(On("nextBtn"));
		host.Run("call Keyprocess1.wireConnectRight");
		Assert.True(On("nextBtn"));
		Assert.Equal("1", Spr("Wires/1"));

		// The shared button counter is reset before process2 loads. After load, only buttons/0 is
		// on, and six changeSprs calls fire completion with models/5 at sprite "5".
		CommonToolMake.buttonsval1 = 0;
		output = host.Run("load process2 buttons=6 models=6 imagesprs=6\nset process2.DefaultStart true\nwait 0.1");
		Assert.True(On("buttons/0"));
		Assert.False(On("buttons/1"));
		output += host.Run(Times(6, "call process2.changeSprs"));
		Assert.Contains("process2.onComplete fired", output);
		Assert.Equal("5", Spr("models/5"));
		Assert.False(On("buttons/4"));
	}

	[Fact]
	public void KeyboardPartsOutOfReachGoBackAndTheDamagedPartIsReplaced()
	{
		// The shared KeyTool and processval are set before the load so that KeyBoardMake starts
		// from these values.
		CommonToolMake.KeyTool = 2;
		CommonToolMake.processval = 0;
		var host = new Host();
		// The object named "0" is placed at x 30 and released without a drag call. curId stays 0,
		// and the part stays at x 30.
		string output = host.Run("load KeyBoardMake Modelsprs=3 movepos=2 buttons=4 popupSprs=3 processSprs=6\nset KeyBoardMake.IsDefaultStart true\nat movepos/0 -10 0\nset NextBtn.active false\nwait 1.1\n" +
			"at 0 30 0\ncall KeyBoardMake.BeginDrag 0\ncall KeyBoardMake.EndDrag\nshow KeyBoardMake.curId");
		Assert.Contains("KeyBoardMake.curId = 0", output);
		Assert.False(On("Modelsprs/0"));
		Assert.Equal(new Vector3(30, 0, 0), Pos("0"));
		// The real drag at x 0 shows Modelsprs/0 and moves panelobj on to the part named "1".
		host.Run(D("KeyBoardMake", "0", 0));
		Assert.True(On("Modelsprs/0"));
		Assert.Equal("1", Play.Obj("KeyBoardMake").GetComponent<KeyBoardMake>().panelobj.name);
		host.Run(D("KeyBoardMake", "1", 0) + "wait 0.5");
		Assert.False(On("NextBtn"));
		// NextBtn stays off 0.5 s after part "1"; after 0.6 s more, Backprocess shows it with
		// buttons/0, and Modelsprs/1 shows sprite "0".
		host.Run("wait 0.6\ncall KeyBoardMake.Backprocess");
		Assert.True(On("NextBtn") && On("buttons/0"));
		Assert.Equal("0", Spr("Modelsprs/1"));

		// RamoveDamage moves Damageobj to movepos/1's x of -20 within 1.1 s. panelobj dropped at x
		// 0 is not enough; at x 5, UnDamageobj's spot, it completes.
		output = host.Run("load KeyStep movepos=2\nset KeyStep.IsStart true\nat movepos/1 -20 0\nat UnDamageobj 5 0\nwait 0.1\ncall KeyStep.RamoveDamage\nwait 1.1\n" + D("KeyStep", "panelobj", 0));
		Assert.Equal(new Vector3(-20, 0, 0), Pos("Damageobj"));
		Assert.DoesNotContain("onComplete fired", output);
		output = host.Run(D("KeyStep", "panelobj", 5));
		Assert.Contains("KeyStep.onComplete fired", output);
		Assert.Equal("DamageSprs", Spr("UnDamageobj"));
		Assert.False(On("panel"));
	}

	[Fact]
	public void CyclePartsChainPumpGearsTyresAirAndFuelCompleteTheRepair()
	{
		var host = new Host();
		// CycleParts sits at x 10, and each ArrowShow/clickevt pair is followed by 1.1 s. The pump
		// slider is then driven with values 0.5, 1 and 1.
		string output = host.Run("load Cycle parts=3 popups=6 tyreSprs=3\n" + "add Pump Slider\nat CycleParts 10 0\nset popups/3.active false\nset FinalPopUP.active false\n" +
			Times(2, "call Cycle.ArrowShow\ncall Cycle.clickevt\nwait 1.1") + "call Cycle.ChainPopup\ncall Cycle.Chaindonebtn\n" +
			"set Pump.value 0.5\ncall Cycle.pumpAnim Pump\nset Pump.value 1\ncall Cycle.pumpAnim Pump\ncall Cycle.pumpAnim Pump");
		// The chain steps fire Cycle.onComplete exactly twice, and parts/1 ends at CycleParts's x
		// of 10.
		Assert.Equal(2, output.Split("Cycle.onComplete fired").Length - 1);
		Assert.Equal(new Vector3(10, 0, 0), Pos("parts/1"));
		Assert.Equal("tempsprs", Spr("cycleChain"));
		Assert.DoesNotContain("onCompletePump", output);
		// A fourth pumpAnim call, the third at value 1, fires onCompletePump. The gear and final
		// steps then play pumpAnimation, set the puncher to sprite "2" and show both final popups.
		output = host.Run("call Cycle.pumpAnim Pump\ncall Cycle.gearpopUp\ncall Cycle.FinalCycle\nwait 1.1\nshow anim");
		Assert.Contains("Cycle.onCompletePump fired", output);
		Assert.Contains("anim pumpAnimation", output);
		Assert.Equal("2", Spr("puncher"));
		Assert.True(On("popups/3") && On("FinalPopUP"));

		// panelparts/1 becomes "8" and panelparts/0 becomes "9", and "9" starts at x 20. A drop at
		// x 15 leaves it at x 20; drops at x 0 for both parts complete the tyres.
		output = host.Run("load TyresSetup Tyresparts=2 panelparts=2 tyreSprs=3\n" + "wait 0.1\ncall TyresSetup.ArrowClick Tyresparts/0\nwait 0.6\ncall TyresSetup.ArrowClick Tyresparts/1\n" +
			"name panelparts/1 8\nname panelparts/0 9\nat 9 20 0\n" + D("TyresSetup", "9", 15, "beginDrag") + "show 9\n" + D("TyresSetup", "9", 0, "beginDrag") + D("TyresSetup", "8", 0, "beginDrag"));
		Assert.Contains("9: active, pos (20, 0, 0)", output);
		Assert.Contains("TyresSetup.onComplete fired", output);
		Assert.Equal("2", Spr("BackTyres"));
		Assert.False(On("popup"));

		// The props are renamed air-0, air2-0 and fuel-1, the two tyres are placed at x 10 and 20,
		// the fuel target at x 30 and EndPos at x -5. Every drag here goes through the handler
		// named ondarg.
		const string F = "fuelPumpAndAirPump";
		host.Run($"load {F} Props=3 TyreSet=2 AirFillAnim=2 TyreAnim=2 tempArrw=3\n" +
			"name Props/0 air-0\nname Props/1 air2-0\nname Props/2 fuel-1\nset TyreSet/0.position 10,0,100\nset TyreSet/1.position 20,0,100\nset fuelHit.position 30,0,100\nat EndPos -5 0\n" +
			"set donebtn.active false\nwait 1.1\n" + D(F, "air-0", 20, drag: "ondarg"));
		// air-0 dropped on the second tyre's spot goes to EndPos at x -5 and stays active.
		Assert.Equal(new Vector3(-5, 0, 0), Pos("air-0"));
		Assert.True(On("air-0"));
		// Each prop then lands on its own target, with 3.5 s between them. The tyre animations and
		// the fuel animation play, the loader shows, and donebtn waits another 3.1 s.
		output = host.Run(D(F, "air-0", 10, drag: "ondarg") + "wait 3.5\n" + D(F, "air2-0", 20, drag: "ondarg") + "wait 3.5\n" + D(F, "fuel-1", 30, drag: "ondarg") +
			"wait 1.8\nshow TyreAnim\nshow fulefullingAnim");
		Assert.Contains("0: active, pos (0, 0, 0), anim T1", output);
		Assert.Contains("1: active, pos (0, 0, 0), anim t0", output);
		Assert.Contains("anim fuelAnim", output);
		Assert.True(On("loader"));
		Assert.False(On("donebtn"));
		host.Run("wait 3.1");
		Assert.True(On("donebtn"));
		Assert.False(On("fulefullingAnim"));
	}

	[Fact]
	public void ScrewsSpannerAndGearsTakeEachSlotOnceAndRefuseMisses()
	{
		var host = new Host();
		// Drags one group piece through the group handlers to the given pointer x.
		string Group(string obj, int x) => D("ScrewSetup", "dragObjs/" + obj, x, "BeginDragGroup", "Drag", "EndDragGroup");
		// Slot 1 of the first group sits at x 10, the pieces are renamed 0-0 and 1-0, and hitValue
		// is 2. 0-0 is refused at x 5 and taken at x 10; 1-0 then goes to the same x 10.
		string output = host.Run("load ScrewSetup group0EndObjs=2 dragObjs=2 screwAnimObjs=2 Steps=2 endObjs=0\n" + Snd +
			"set ScrewSetup.isDefaultStart true\nset ScrewSetup.hitValue 2\nname dragObjs/0 0-0\nname dragObjs/1 1-0\nset 0-0.sprite a\nset 1-0.sprite b\n" +
			"at group0EndObjs/1 10 0\nset screwAnimObjs/0.active false\nset screwAnimObjs/1.active false\nwait 0.1\n" + Group("0-0", 5) + Group("0-0", 10) + Group("1-0", 10));
		// 0-0 is consumed by the x 10 slot. 1-0 stays visible at full alpha, and no step fires
		// yet.
		Assert.False(On("dragObjs/0-0") || On("group0EndObjs/0-0"));
		Assert.True(On("group0EndObjs/1-0") && On("dragObjs/1-0"));
		Assert.Equal(1f, Play.Obj("dragObjs/1-0").GetComponent<CanvasGroup>().alpha);
		Assert.DoesNotContain("Steps[0] fired", output);
		string driver = D("ScrewSetup", "screwDriver", 0, "BeginDragObj", "DragObj", "EndDragDriver");
		// 1-0 at x 0 fills the other slot, and the driver at screwDriverHit x 10 fires Steps[0]
		// within 1 s and hides the driver.
		output = host.Run(Group("1-0", 0) + "call ScrewSetup.EnableScewDriver\nat screwDriverHit 10 0\n" + driver + "wait 1");
		Assert.Contains("ScrewSetup.Steps[0] fired", output);
		Assert.True(On("screwAnimObjs/1"));
		Assert.False(On("screwDriver"));
		// The driver at x 0 fires Steps[1] between 1.9 and 2.1 s after its drop.
		output = host.Run("wait 1.1\nat screwDriverHit 0 0\n" + driver + "wait 1.9");
		Assert.DoesNotContain("Steps[1] fired", output);
		Assert.Contains("ScrewSetup.Steps[1] fired", host.Run("wait 0.2"));

		// spannerAnim/1 is at x 10 and the spanner starts at (5, 5). Drops at x 3, 0 and again 0
		// do not complete, and the spanner returns to (5, 5).
		output = host.Run("load SpannerControl spannerAnim=2 Screw=2 ScrewSprs=2\nset SpannerControl.isScrewStart false,false\nat spannerAnim/1 10 0\nat spanner 5 5\nwait 0.7\n" +
			D("SpannerControl", "spanner", 3) + D("SpannerControl", "spanner", 0) + "wait 1.1\n" + D("SpannerControl", "spanner", 0) + "wait 1.1");
		Assert.DoesNotContain("OnComplete fired", output);
		Assert.Equal(new Vector3(5, 5, 0), Pos("spanner"));
		Assert.Equal("0", Spr("Screw/0"));
		// The drop at x 10 completes and hides the spanner.
		output = host.Run(D("SpannerControl", "spanner", 10) + "wait 1.1");
		Assert.Contains("SpannerControl.OnComplete fired", output);
		Assert.False(On("spanner"));

		// endObj/1 is at x 10. DragObj/0 at x 10 stays out, DragObj/1 at x 10 is taken, and
		// DragObj/0 at x 0 is taken, showing Donebtn and gearobj.
		host.Run("load gearpopup endObj=2 DragObj=2\nset gearpopup.levelname Gear\nset gearpopup.hitValue 2\nat endObj/1 10 0\nset Donebtn.active false\nset gearobj.active false\nwait 0.1\n" +
			D("gearpopup", "DragObj/0", 10) + D("gearpopup", "DragObj/1", 10));
		Assert.True(On("DragObj/0"));
		Assert.False(On("DragObj/1") || On("Donebtn"));
		host.Run(D("gearpopup", "DragObj/0", 0));
		Assert.True(On("Donebtn") && On("gearobj"));
		Assert.False(On("endObj/0"));
	}

	[Fact]
	public void ScrewDriverOnTheSecondGroupTurnsEachOfItsScrews()
	{
		var host = new Host();
		// Each driver drag ends through the given handler and is followed by 2.1 s.
		string Driver(string end) => D("ScrewSetup", "screwDriver", 0, "BeginDragObj", "DragObj", end) + "wait 2.1\n";
		// The second group's slot 1 is at x 10, and isDefaultStart is left unset. EndDragDriver
		// with the pointer at x 0 fires Steps[1].
		string output = host.Run("load ScrewSetup group0EndObjs=1 group1EndObjs=2 screwAnimObjs=2 Steps=2 dragObjs=1\n" + Snd +
			"set ScrewSetup.hitValue 2\nat group1EndObjs/1 10 0\nwait 0.1\ncall ScrewSetup.EnableScewDriver\n" + Driver("EndDragDriver"));
		Assert.Contains("ScrewSetup.Steps[1] fired", output);
		// Through EndDragDriver1 with screwDriverHit not yet moved, the driver stays on and no
		// step fires.
		output = host.Run("call ScrewSetup.EnableScewDriver\n" + Driver("EndDragDriver1"));
		Assert.DoesNotContain("Steps[1] fired", output);
		Assert.True(On("screwDriver"));
		// With screwDriverHit moved to x 10, the same handler fires Steps[1].
		output = host.Run("at screwDriverHit 10 0\n" + Driver("EndDragDriver1"));
		Assert.Contains("ScrewSetup.Steps[1] fired", output);
	}

	[Fact]
	public void HomeAnimatesInMenuUnlocksByProgressAndKeepsItsScroll()
	{
		var host = new Host();
		// Two objects start at y 10 and end near y -2, each with a 0.5 s delay, and the title
		// starts at (0, 3).
		host.Run("load HomeManager moveObjs=2 endPoses=2 nextMoveObjDelayies=2\nset HomeManager.isTitleAnim true\nset HomeManager.nextMoveObjDelayies 0.5,0.5\n" +
			"add particleP/p0 ParticleSystem\nadd particleP/p1 ParticleSystem\nat Title 0 3\nat endPoses/0 -5 -2\nat endPoses/1 5 -2\nat moveObjs/0 -5 10\nat moveObjs/1 5 10\nwait 0.1");
		Assert.Equal(Vector3.zero, Play.Obj("Title").transform.localScale);
		// The title's scale goes from zero at 0.1 s to one by 2.1 s. moveObjs/1 is then within 0.5
		// of its end y and still moving in y, but never in x.
		host.Run("wait 2");
		Assert.Equal(Vector3.one, Play.Obj("Title").transform.localScale);
		float y = Pos("moveObjs/1").y;
		Assert.InRange(y, -2.5f, -1.5f);
		Assert.True(new[] { "p0", "p1" }.Any(p => Play.Obj("particleP/" + p).GetComponent<ParticleSystem>().isPlaying));
		host.Run("wait 0.3");
		Assert.NotEqual(y, Pos("moveObjs/1").y);
		Assert.Equal(5f, Pos("moveObjs/1").x);

		// Music level 2 unlocks the first two menu items, so only the third mask shows.
		// SelectPopUP 1 loads the scene at MenuLevels index 1.
		CommonManager.musicleve = 2;
		host.Run("load musicRoomPopUp MenuItems=3 maskMenuItems=3\nset musicRoomPopUp.MenuLevels DrumsScene,GuitarScene,TrumpetScene\nwait 0.1");
		Assert.False(On("maskMenuItems/0") || On("maskMenuItems/1"));
		Assert.True(On("maskMenuItems/2") && On("MenuPanel"));
		Assert.Contains("scene: GuitarScene", host.Run("call musicRoomPopUp.SelectPopUP 1"));

		// The scroll offset of x -7 is kept in PlayerPrefs under MenuXPos and restored on the next
		// load; ResetMenuPos deletes the key.
		host.Run("load MenuManagerScroll\nat ScrollContent -7 0\nwait 0.1\nload MenuManagerScroll");
		Assert.Equal(-7f, Pos("ScrollContent").x);
		Assert.True(PlayerPrefs.HasKey("MenuXPos"));
		host.Run("load ResetMenuPos\nwait 0.1");
		Assert.False(PlayerPrefs.HasKey("MenuXPos"));
	}

	[Fact]
	public void PlaygroundPicksAnotherNextButtonAndMusicScreensFollowProgress()
	{
		// The cleanup flag starts false, so the first load shows cleanups/1 and no popups. After
		// Showpopup, the next load shows the popups and NextBtn/0 and hides cleanups/0.
		CommonManager.IsPlayGroundCleanup = false;
		var host = new Host();
		host.Run("load PlayGroungManager cleanups=2 NextBtn=1\nwait 0.1");
		Assert.True(On("cleanups/1"));
		Assert.False(On("popups"));
		host.Run("call PlayGroungManager.Showpopup\nload PlayGroungManager cleanups=2 NextBtn=1\nset NextBtn/0.active false\nwait 0.1");
		Assert.True(On("NextBtn/0") && On("popups"));
		Assert.False(On("cleanups/0"));
		// With Val 1 and three next buttons all off, exactly one of buttons 0 and 2 comes on,
		// never button 1. The flag is reset afterwards for later loads.
		host.Run("load PlayGroungManager cleanups=2 NextBtn=3\nset PlayGroungManager.Val 1\nset NextBtn/0.active false\nset NextBtn/1.active false\nset NextBtn/2.active false\nwait 0.1");
		Assert.False(On("NextBtn/1"));
		Assert.Equal(1, new[] { 0, 2 }.Count(i => On("NextBtn/" + i)));
		CommonManager.IsPlayGroundCleanup = false;

		// chartempId 2 unmasks the first two character buttons and leaves charBtns/1 without
		// raycasts. It is put back to 0 right after the load.
		CommonToolMake.chartempId = 2;
		host.Run("load musicDressPopUp CharecterDress=3 charBtns=3 CharBtnsMask=3\nwait 0.1\nset CharecterDress/0.active false\ncall musicDressPopUp.LoadingDressUp 0");
		CommonToolMake.chartempId = 0;
		Assert.False(On("CharBtnsMask/1") || On("CharBtnsMask/0"));
		Assert.True(On("CharBtnsMask/2") && On("CharecterDress/0"));
		Assert.False(Play.Obj("charBtns/1").GetComponent<CanvasGroup>().blocksRaycasts);

		// With FinalMuiscScene true, musicFinalManager hides musicPanel/0 and shows dragEndObjs/1
		// and popupManager.
		CommonManager.FinalMuiscScene = true;
		host.Run("load musicFinalManager musicPanel=2 dragEndObjs=2\nset dragEndObjs/1.active false\nset popupManager.active false\nwait 0.1");
		CommonManager.FinalMuiscScene = false;
		Assert.False(On("musicPanel/0"));
		Assert.True(On("dragEndObjs/1") && On("popupManager"));
	}

	[Fact]
	public void FlowerParticleKeepsOneCopyAcrossScenesAndHelpersAnimate()
	{
		// A Respawn-tagged FlowerParticle plays its particle and survives loading menuManager. A
		// second Respawn-tagged copy added there is removed, leaving one FlowerParticle.
		var host = new Host();
		host.Run("scene Home\nload dummy\nadd Flower\nadd Flower/p0 ParticleSystem\nset Flower.tag Respawn\ngive Flower FlowerParticle\nset Flower.FlowerP Flower/p0\n" +
			"set Flower/p0.active false\ncall Flower.PlayFlowerParticle\nload menuManager\nadd Flower2\nset Flower2.tag Respawn\ngive Flower2 FlowerParticle");
		Assert.True(On("Flower/p0"));
		Assert.True(Play.Obj("Flower/p0").GetComponent<ParticleSystem>().isPlaying);
		Assert.Null(Play.Obj("Flower2"));
		Assert.Single(Object.FindObjectsOfType<FlowerParticle>());

		// SortingLayerOrder puts the renderer on the "Particle" sorting layer.
		host.Run("add Fx ParticleSystem Renderer SortingLayerOrder\nwait 0.1");
		Assert.Equal("Particle", Play.Obj("Fx").GetComponent<Renderer>().sortingLayerName);
		// The arrow reaches x 8 to 10 within 0.3 s of moving toward moveToObj at x 10, and is back
		// within x 0 to 2 by 0.6 s, keeping y 0.
		host.Run("load ArrowAnimate arrowSprs=2\nset ArrowAnimate.isAnimate true\nat moveToObj 10 0\nwait 0.3");
		Assert.InRange(Pos("Arrow").x, 8f, 10f);
		host.Run("wait 0.3");
		Assert.InRange(Pos("Arrow").x, 0f, 2f);
		Assert.Equal(0f, Pos("Arrow").y);

		// Floating bobs y as 3 + 0.5·sin(2·time), so y stays within 2.5 to 3.5 while x holds at 2.
		// Switching to horizontal moves x the same way and keeps the last y.
		host.Run("add Bob Floating\nat Bob 2 3\nwait 0.5");
		var bob = Pos("Bob");
		Assert.Equal(2f, bob.x);
		Assert.Equal(3f + 0.5f * Mathf.Sin(2 * Time.time), bob.y, 3);
		host.Run("set Bob.Vertical false\nset Bob.Horizontal true\nwait 0.3");
		Assert.Equal(2f + 0.5f * Mathf.Sin(2 * Time.time), Pos("Bob").x, 3);
		Assert.Equal(bob.y, Pos("Bob").y);
	}

	[Fact]
	public void PulseFollowsInteractableAndSwipeHonoursItsLock()
	{
		var host = new Host();
		// Scale x follows 1 + 0.1·cos(4·unscaledTime), so it stays within 0.9 to 1.1. It holds
		// while a CanvasGroup is not interactable, and StopPulsate returns it to one.
		host.Run("load Pulsate\nwait 0.4");
		var pulse = Play.Obj("Pulsate").transform;
		Assert.Equal(1f + 0.1f * Mathf.Cos(Time.unscaledTime * 4), pulse.localScale.x, 3);
		host.Run("give Pulsate CanvasGroup\nset Pulsate.interactable false");
		var held = pulse.localScale;
		host.Run("wait 0.3");
		Assert.Equal(held, pulse.localScale);
		host.Run("set Pulsate.interactable true\nwait 0.2\ncall Pulsate.StopPulsate\nwait 0.2");
		Assert.Equal(Vector3.one, pulse.localScale);

		// With lockX, moving the pointer alone does not move the object.
		host.Run("load MoveObjectSwipe\nset MoveObjectSwipe.lockX true\nat MoveObjectSwipe 1 4\nwait 0.4\nmouse move 6 7");
		Assert.Equal(new Vector3(1, 4, 0), Pos("MoveObjectSwipe"));
		// Pressing at (6, 7) and releasing at (8, 9) moves only y, to 9, keeping x 1. The pointer
		// move after release changes nothing.
		host.Run("mouse down 6 7\nmouse move 8 9\nmouse up 8 9\nmouse move 3 2");
		Assert.Equal(new Vector3(1, 9, 0), Pos("MoveObjectSwipe"));
		// Locked in y alone, it keeps its start height.
		host.Run("load MoveObjectSwipe\nset MoveObjectSwipe.lockY true\nat MoveObjectSwipe 1 4\nwait 0.4\nmouse down 6 7\nmouse move 8 9\nmouse up 8 9");
		Assert.Equal(new Vector3(8, 4, 0), Pos("MoveObjectSwipe"));
	}
}
