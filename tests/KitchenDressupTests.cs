/*
 * Drives the canteen, kitchen, juice, pie, dressup, story and grade scripts through Host scripts
 * built from small helpers for drags, sets and hides. The canteen tests share static CommonManager
 * state, so they reset it first. They then load the kitchen or juice scene on the same host and
 * reload the canteen to check that made dishes and waiting orders carry over. The dressup tests
 * check paging, drops onto model parts, reward locks opened by a video or a global unlock, and
 * saved choices read back through PlayerPrefs by a later scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KitchenDressupTests
{
    /// <summary>
    /// Builds a whole drag with each call name given and the mouse point as one "x y" string, since
    /// these scripts name their drag calls differently.
    /// </summary>
    static string Drag(string script, string begin, string item, string at, string move, string end) =>
        $"call {script}.{begin} {item}\nmouse move {at}\ncall {script}.{move}\ncall {script}.{end}\n";

    /// <summary>
    /// Emits one set line per value, so each "field value" pair is applied to obj.
    /// </summary>
    static string Set(string obj, params string[] values) => string.Concat(values.Select(v => $"set {obj}.{v}\n"));
    static string Off(params string[] objs) => string.Concat(objs.Select(o => $"set {o}.active false\n"));
    /// <summary>
    /// Names("n", 4) gives "n0,n1,n2,n3".
    /// </summary>
    static string Names(string prefix, int n) => string.Join(",", Enumerable.Range(0, n).Select(i => prefix + i));

    /// <summary>
    /// The null-conditional makes a part with no sprite yet read as null, as in the SimpleDressup
    /// miss.
    /// </summary>
    static string Sprite(string path) => Play.Obj(path).GetComponent<Image>().sprite?.name;
    static bool Active(string path) => Play.Obj(path).activeSelf;

    /// <summary>The canteen: two customers at x -5 and 5, the plate at the origin, the bin at (10,-8).</summary>
    static string Canteen()
    {
        string s = "load FruitDragCanteen Charecters=2 plateFood=5 fruitSpr=13 otherFood=3\nadd SettingPanel SettingsManager\nat Dustbin 10 -8\n" +
            Set("FruitDragCanteen", "NoodlesSpr " + Names("n", 4), "JuiceSpr " + Names("j", 22), "fruitSpr " + Names("f", 13));
        // Customer i waits at In{i}, and 10*i-5 gives x -5 and 5; each customer has a popup with
        // two images and two ticks that start hidden.
        for (int i = 0; i < 2; i++)
        {
            s += $"add Charecters/{i}/body RectTransform Image\nadd In{i}\nat In{i} {10 * i - 5} 0\nadd Out{i}\nadd Pop{i} RectTransform Image\n";
            for (int j = 0; j < 2; j++) s += $"add Pop{i}/img{j} RectTransform Image\nadd Pop{i}/tick{j}\n" + Off($"Pop{i}/tick{j}");
        }
        // TableItems points all thirteen slots at the dustbin, Order1 and Order2 start at 0,0, and
        // the shelf gets items 0, 6 and 7.
        return s + Set("CharacterQueue", "Characters Charecters/0,Charecters/1", "CharacterInPos In0,In1", "CharacterOutPos Out0,Out1",
            "Popups Pop0,Pop1", "PopupImgs1 Pop0/img0,Pop0/img1", "PopupImsg2 Pop1/img0,Pop1/img1", "PopupTick1 Pop0/tick0,Pop0/tick1",
            "PopupTick2 Pop1/tick0,Pop1/tick1", "TableItems " + string.Join(",", Enumerable.Repeat("Dustbin", 13)),
            "CharacterSpr " + Names("kid", 4), "PopupItemsSpr " + Names("item", 22), "Order1 0,0", "Order2 0,0") +
            Off("Pop0", "Pop1", "doneBtn", "MoreBtn", "hAD", "Runobj") + "add Shelf\n" +
            string.Concat(new[] { 0, 6, 7 }.Select(i => $"add Shelf/item-{i} RectTransform Image\n"));
    }

    /// <summary>
    /// The CommonManager fields are static and outlive a Host, so each canteen test resets them
    /// rather than read an earlier test's customers or dishes.
    /// </summary>
    static void FreshCanteenState()
    {
        CommonManager.charOnScreen = new bool[2];
        CommonManager.popup1Tick = new int[2];
        CommonManager.popup2Tick = new int[2];
        CommonManager.IsJuiceMade = CommonManager.IsNoodlesMade = false;
        CommonManager.finalJuiceID = CommonManager.FinalNoodlesID = 0;
    }

    /// <summary>
    /// Food drags a shelf item with the script's item calls; PlateTo drags a made plate with its
    /// plate calls.
    /// </summary>
    static string Food(string item, string at) => Drag("FruitDragCanteen", "BeginDrag", item, at, "OndDrag", "EndDrag");
    static string PlateTo(string plate, string at) => Drag("FruitDragCanteen", "PlateBeginDrag", plate, at, "PlateOnDrag", "PlateEndDrag");

    [Fact]
    public void CanteenTicksTheRightDishRefusesTheWrongOneAndEndsAfterTenCustomers()
    {
        FreshCanteenState();
        var host = new Host();
        // Five seconds in, customer 0 has asked for items 0 and 6, and its second popup image
        // shows item6.
        host.Run(Canteen() + "wait 5");
        var cq = Play.Obj("CharacterQueue").GetComponent<CharacterQueue>();
        Assert.Equal(new[] { 0, 6 }, cq.Order1);
        Assert.Equal("item6", Sprite("Pop0/img1"));

        host.Run(Food("Shelf/item-0", "-5 0"));
        Assert.True(Active("Pop0/tick0"));

        // item-7 becomes plate-7 on the table; giving it to customer 0 is refused, with no
        // got_you, no tick and the order kept at 6.
        string output = host.Run(Food("Shelf/item-7", "0 0") + PlateTo("plate-7", "-5 0"));
        Assert.DoesNotContain("got_you", output);
        Assert.False(Active("Pop0/tick1"));
        Assert.Equal(6, cq.Order1[1]);
        // Dragging the wrong plate to the dustbin at (10,-8) clears plateFood/2.
        host.Run(PlateTo("plate-7", "10 -8") + "wait 1");
        Assert.False(Active("plateFood/2"));

        // The right dish, plate-6, is accepted and the served count goes to 1/10.
        output = host.Run(Food("Shelf/item-6", "0 0") + PlateTo("plate-6", "-5 0"));
        Assert.Contains("got_you", output);
        Assert.Equal("1/10", Play.Obj("CustomerCheckTxt").GetComponent<Text>().text);

        // Runs up to 60 rounds of three seconds until doneBtn shows; each round every on-screen
        // customer gets CheckOrder for each entry other than 99, the value a served slot takes in
        // the noodles test.
        for (int round = 0; round < 60 && !Active("doneBtn"); round++)
        {
            output += host.Run("wait 3");
            for (int c = 0; c < 2; c++)
                if (cq.CharacterOnScreen[c])
                    foreach (int o in (c == 0 ? cq.Order1 : cq.Order2).Where(o => o != 99).ToArray())
                        output += host.Run($"call CharacterQueue.CheckOrder {c} {o}");
        }
        // Ten served customers fire OnFinished and show doneBtn and MoreBtn.
        Assert.Contains("CharacterQueue.OnFinished fired", output);
        Assert.Equal("10/10", Play.Obj("CustomerCheckTxt").GetComponent<Text>().text);
        Assert.True(Active("doneBtn") && Active("MoreBtn"));
    }

    [Fact]
    public void ADishGivenToALeavingCustomerIsNotCountedAsAnotherServedCustomer()
    {
        FreshCanteenState();
        var host = new Host();
        // Customer 1, at x 5, gets item 0 and then plate-6 and is counted: 1/10.
        host.Run(Canteen() + "wait 5\n" + Food("Shelf/item-0", "5 0") + Food("Shelf/item-6", "0 0") + PlateTo("plate-6", "5 0"));
        Assert.Equal("1/10", Play.Obj("CustomerCheckTxt").GetComponent<Text>().text);

        // Giving item-0 again to the customer just served must not add to the count, so only
        // customer 0's full order takes the total to 2/10.
        host.Run(Food("Shelf/item-0", "5 0") + Food("Shelf/item-0", "-5 0") + Food("Shelf/item-6", "0 0") + PlateTo("plate-6", "-5 0"));
        Assert.Equal("2/10", Play.Obj("CustomerCheckTxt").GetComponent<Text>().text);
    }

    [Fact]
    public void NoodlesMadeInTheKitchenReachTheWaitingCustomerAfterTheSceneChange()
    {
        FreshCanteenState();
        var host = new Host();
        // Tutorial and seed 35 fix the first order, so serving item-0 leaves Order1 at {99, 1}.
        host.Run(Canteen() + "set CharacterQueue.Tutorial true\nseed 35\nwait 8\n" +
            Food("Shelf/item-0", "-5 0"));
        Assert.Equal(new[] { 99, 1 }, Play.Obj("CharacterQueue").GetComponent<CharacterQueue>().Order1);

        // The kitchen loads on the same host; PlateNoodles picks PanelNoodles/0, and dragging
        // BowlItems/6 onto the plate shows nextBtn.
        host.Run("load MixingManager TableItems=1 BowlItems=7 BowlItemsAnim=7 NoodleSprs=3 FinalDishSprs=3\nadd SettingPanel SettingsManager\n" +
            "name nextBtn stoveNext\n" + Off("nextBtn") + "add PanelNoodles/0\ncall MixingManager.PlateNoodles PanelNoodles/0\n" +
            Drag("MixingManager", "BeginDish", "BowlItems/6", "0 0", "onDragItems", "EndDragDish"));
        Assert.True(Active("nextBtn"));

        // Back in the canteen the order and the first tick are restored, and plateFood/4 holds the
        // noodles with sprite n1.
        host.Run(Canteen() + "wait 0.1");
        Assert.Equal(new[] { 99, 1 }, Play.Obj("CharacterQueue").GetComponent<CharacterQueue>().Order1);
        Assert.True(Active("Pop0/tick0") && Active("plateFood/4"));
        Assert.Equal("n1", Sprite("plateFood/4"));

        // plate-16 is the noodles plate; serving it logs noodlesCheck and counts the customer.
        string output = host.Run(PlateTo("plate-16", "-5 0"));
        Assert.Contains("noodlesCheck", output);
        Assert.Equal("1/10", Play.Obj("CustomerCheckTxt").GetComponent<Text>().text);
    }

    [Fact]
    public void ACustomerWhoComesAfterTheReturnGetsAnOrderBesideTheRestoredOne()
    {
        FreshCanteenState();
        // Two more CommonManager arrays start fresh here, since this test returns to a saved
        // queue.
        CommonManager.CharQId = new int[2];
        CommonManager.charPopUpID = new int[2];
        var host = new Host();
        // With seed 36 only customer 0 has arrived by the time item-0 is served.
        host.Run(Canteen() + "seed 36\nwait 4\n" + Food("Shelf/item-0", "-5 0"));
        Assert.Equal(new[] { true, false }, Play.Obj("CharacterQueue").GetComponent<CharacterQueue>().CharacterOnScreen);

        host.Run(Canteen() + "wait 4");
        var cq = Play.Obj("CharacterQueue").GetComponent<CharacterQueue>();
        // After the return customer 0 keeps its order, {99, 8}, while customer 1 arrives with a
        // new one whose second entry is 4 or more, shown on Pop1/img1.
        Assert.Equal(new[] { 99, 8 }, cq.Order1);
        Assert.True(Active("Pop1") && cq.Order2[1] >= 4);
        Assert.Equal("item" + cq.Order2[1], Sprite("Pop1/img1"));
    }

    [Fact]
    public void SchoolCanteenServesTheOrderedDishThenNoodlesAndTheNextCustomerComes()
    {
        var host = new Host();
        string serve(string at) => Drag("SchoolCanteen", "beginDrag", "handobj/0", at, "onDrag", "EndDrag");
        // CharinShop starts false for both slots; customer 1 stands at (5,0) and leaves to (20,0),
        // and serve drags handobj/0 to a point.
        host.Run("load SchoolCanteen customers=2 Cusomerpostion=2 Cutomeroutposition=2 PopUp=2 handobj=4 trayobj=4 dishSprs=3 objSprs=3 " +
            "FruitSprs=3 NoodleSprs=3 FruitpopupSprs=3\nset SchoolCanteen.CharinShop false,false\nat Cusomerpostion/1 5 0\n" +
            "at Cutomeroutposition/1 20 0\nwait 1.2\n" + serve("0 -8"));
        var school = Play.Obj("SchoolCanteen").GetComponent<SchoolCanteen>();
        // A drop at (0,-8), where no customer stands, is refused: the tray stays hidden while
        // RandCust reads 1.
        Assert.Equal(1, school.RandCust);
        Assert.False(Active("trayobj/0"));

        // Served at customer 1's spot, the tray shows and dishcount reads 4.
        host.Run(serve("5 0"));
        Assert.True(Active("trayobj/0"));
        Assert.Contains("= 4", host.Run("show SchoolCanteen.dishcount"));
        // A second serve and 2.2 seconds send customer 1 out to (20,0) and leave CharinShop at
        // {true, false}.
        host.Run("wait 1.1\n" + serve("5 0") + "wait 2.2");
        Assert.Equal(new[] { true, false }, school.CharinShop);
        Assert.Equal(new Vector3(20, 0, 0), Play.Obj("customers/1").transform.position);
    }

    [Fact]
    public void KitchenTakesIngredientsInOrderRefusesAWrongOneAndServesTheDish()
    {
        CommonManager.IsNoodlesMade = false;
        var host = new Host();
        // The bowl at (0,-5) takes the ingredients and the plate at (8,-5) the dish;
        // PanelNoodles/2 picks noodle look 2, which is why BowlNoodles and plateImg end as n2 and
        // d2.
        host.Run("load MixingManager TableItems=7 BowlItems=7 BowlItemsAnim=7 DragItems=7 Arrow=2 groups=2 NoodleSprs=3 FinalDishSprs=3\n" +
            "add SettingPanel SettingsManager\nname nextBtn stoveNext\nat Bowl 0 -5\nat plate 8 -5\n" + Off("nextBtn") +
            Set("MixingManager", "NoodleSprs n0,n1,n2", "FinalDishSprs d0,d1,d2", "skipObjects \"\"", "AnimTime 1,1,1,1,1,1,1",
                "BowlItemsAnim null,null,null,null,null,null,null") +
            "add PanelNoodles/2\nwait 0.1\ncall MixingManager.OnStrartLevel\ncall MixingManager.PlateNoodles PanelNoodles/2\n" +
            "call MixingManager.OnStoveButton\nwait 1.2");
        string item(int i) => Drag("MixingManager", "BeginDragItems", "TableItems/" + i, "0 -5", "onDragItems", "DropItems");

        // TableItems/2 out of turn is refused: BowlItems/2 stays hidden and askID stays 0.
        host.Run(item(2));
        Assert.False(Active("BowlItems/2"));
        Assert.Equal(0, Play.Obj("MixingManager").GetComponent<MixingManager>().askID);

        // Item 0 dropped twice moves askID only to 1, so the repeat is not counted.
        host.Run(item(0) + item(0) + "wait 1.1\n");
        Assert.Equal(1, Play.Obj("MixingManager").GetComponent<MixingManager>().askID);
        // Items 1 to 6 in order, each followed by 1.1 seconds, finish the bowl.
        string output = host.Run(string.Concat(Enumerable.Range(1, 6).Select(i => item(i) + "wait 1.1\n")));
        Assert.Contains("MixingManager.OnComplete fired", output);
        Assert.Equal("n2", Sprite("BowlNoodles"));
        // Dragging the finished dish onto the plate shows nextBtn and sets the static
        // IsNoodlesMade.
        host.Run("call MixingManager.ActiveBool\ncall MixingManager.OnStoveButton\n" +
            Drag("MixingManager", "BeginDish", "BowlItems/6", "8 -5", "onDragItems", "EndDragDish"));
        Assert.True(Active("nextBtn"));
        Assert.Equal("d2", Sprite("plateImg"));
        Assert.True(CommonManager.IsNoodlesMade);

        // In the lid step the lid is dropped on targetObj after EnableDragObj, StoveControl is
        // called twice 5.1 seconds apart, and ShowFinalGroup then shows nextBtn.
        output = host.Run("load DragControl groups=2 btnsprs=2 Steps=2\nadd SettingPanel SettingsManager\nset dragObj.sprite lid\n" +
            "at targetObj 0 -5\n" + Off("nextBtn", "targetObj") + "wait 0.1\ncall DragControl.EnableDragObj\n" +
            Drag("DragControl", "BeginDragRunObj", "dragObj", "0 -5", "DragRunObj", "EndDragCap") +
            "call DragControl.StoveControl\nwait 5.1\ncall DragControl.StoveControl\ncall DragControl.ShowFinalGroup\nwait 2.1");
        Assert.True(Active("targetObj"));
        Assert.Contains("DragControl.Steps[0] fired", output);
        Assert.True(Active("nextBtn"));
    }

    [Fact]
    public void JuiceMixStopsOnceAndTheJuiceArrivesOnTheCanteenPlate()
    {
        FreshCanteenState();
        var host = new Host();
        // Each milk step drags a partItem into the mixer at (0,-5) and waits 1.1 seconds.
        string milk(string n) => Drag("JuiceMaker", "MilkBeginDrag", "partItem/" + n, "0 -5", "onDragMilk", "MilkEndDrag") + "wait 1.1\n";
        // partItem/3 is named 5 so that milk("5") reaches it; Order1 asks for item 15, which comes
        // back on the canteen plate as j15.
        host.Run("load JuiceMaker Fruits=9 partItem=4 MixItem=6 AnimImg=2 Objects=3 fruitPiece=9 juiceSprs=9 juiceColSprs=9\n" +
            "add SettingPanel SettingsManager\n" + Set("CharacterQueue", "DefaultStart false", "Order1 0,15", "Order2 0,0") +
            Set("JuiceMaker", "objectpos 0,0,0", "AnimTime 1,1,1,1,1,1") + "name partItem/3 5\nat Mixer 0 -5\nset Fruits/2.sprite kiwi\n" +
            Off("DoneBtn", "nextBtn", "Arrow") + "wait 0.1\n" +
            Drag("JuiceMaker", "BeginDrag", "Fruits/2", "0 -5", "OnDrag", "EndDrag") + "wait 1.1\n" +
            milk("1") + milk("2") + milk("5") + "call JuiceMaker.buttonClik\nwait 5");
        var juice = Play.Obj("JuiceMaker").GetComponent<JuiceMaker>();
        Assert.True(Active("Arrow") && Active("DoneBtn"));
        // Five seconds after buttonClik the mix has stopped, with IsMixStart false, juiceCount at
        // 101 and Arrow and DoneBtn shown.
        Assert.False(juice.IsMixStart);
        Assert.Equal(101, juice.juiceCount);
        // DoneBtnClk brings juiceCount back to 0 and sets the static IsJuiceMade.
        host.Run("wait 2\ncall JuiceMaker.DoneBtnClk\nwait 2");
        Assert.Equal(0, juice.juiceCount);
        Assert.True(Active("nextBtn") && CommonManager.IsJuiceMade);

        host.Run(Canteen() + "wait 0.1");
        // The reloaded canteen puts the juice, sprite j15, on plateFood/3 as plate-15.
        Assert.True(Active("plateFood/3"));
        Assert.Equal("j15", Sprite("plateFood/3"));
        Assert.NotNull(Play.Obj("plate-15"));
    }

    [Fact]
    public void PieIsCutOnlyWhereTheKnifeLandsAndDoneFollowsTheLastCut()
    {
        var host = new Host();
        // Each cut drags the knife to (x,-5) and waits 2.1 seconds; the pie, piecesP, is at
        // (0,-5).
        string cut(string x) => Drag("PieCut", "BeginDragRunObj", "knife", x + " -5", "DragRunObj", "EndDragKnife") + "wait 2.1\n";
        host.Run("load PieCut pieces=2 animKnifePos=2 pieceEndPoses=2\nadd SettingPanel SettingsManager\nset knife.sprite knife\n" +
            "at piecesP 0 -5\nat pieceEndPoses/0 3 3\n" + Off("doneBtn", "nextBtn") + "wait 0.1\n" + cut("20"));
        // A cut at x 20 misses, so pieces/0 stays at the origin.
        Assert.Equal(Vector3.zero, Play.Obj("pieces/0").transform.position);
        host.Run(cut("0") + "wait 1");
        // A cut on the pie sends pieces/0 to pieceEndPoses/0 at (3,3); one of two cuts leaves
        // doneBtn off.
        Assert.Equal(new Vector3(3, 3, 0), Play.Obj("pieces/0").transform.position);
        Assert.False(Active("doneBtn"));
        host.Run(cut("0") + "call PieCut.LevelFinished1");
        Assert.True(Active("doneBtn") && Active("nextBtn"));
    }

    /// <summary>
    /// Sets up the dressup scene: two model parts at y 5 and -5, prop sprites hat0, hat1, shirt0
    /// and shirt1 with two per part, reward id 3, hit value 2 and an ads object for rewarded video.
    /// </summary>
    static string WithoutVideoAd() =>
        "load DressupManagerWOVideoAd modelParts=2 modelPropsSpr=4 panel3PropsSpr=4\nadd SettingPanel SettingsManager\n" +
        "name rewardBtnsParent coinRewardBtns\nadd Ads ChiefMediationHandler RewardAdsManager AdPopups=2\n" + Off("CoinRewards", "doneBtn", "nextBtn") +
        Set("DressupManagerWOVideoAd", "rewdCoin null", "modelPartsDummy null,null", "levelMode Dress", "defaultStart true",
            "isSpriteSetMode true", "isRewardAvailable true", "panel3PropsCount 2", "hitValue 2", "p3Groups 11,2", "propsGaps 10,10",
            "IndividualPropSize 100,100", "rewardIds 3", "modelPropsSpr hat0,hat1,shirt0,shirt1") +
        "add Panel3PropsParent/a RectTransform Image ObjManager myParts=1\nadd Panel3PropsParent/b RectTransform Image ObjManager myParts=1\n" +
        "add rewardBtnsParent/lock RectTransform Image ObjManager myParts=1\nadd rewardBtnsParent/lock/icon RectTransform Image\n" +
        Set("Panel3PropsParent/a", "btn Panel3PropsParent/a") + Set("Panel3PropsParent/b", "btn Panel3PropsParent/b") +
        Set("rewardBtnsParent/lock", "btn rewardBtnsParent/lock") + "at modelParts/0 0 5\nat modelParts/1 0 -5\nwait 0.1\n";

    /// <summary>
    /// Drops a prop on the model at (0, y): y 5 is part 0 and y -5 is part 1.
    /// </summary>
    static string Dress(string item, string y) =>
        Drag("DressupManagerWOVideoAd", "BeginDrag", "Panel3PropsParent/" + item, "0 " + y, "OnDrag", "EndDrag");

    [Fact]
    public void DressupPagesDropsSavesUnlocksByVideoAndTheModelShowsItNextTime()
    {
        var host = new Host();
        // Paging to 0 and then -1 shows prop 1 with only the up button.
        host.Run(WithoutVideoAd() + "call DressupManagerWOVideoAd.ShowPanel3Props 0\ncall DressupManagerWOVideoAd.ShowPanel3Props -1");
        Assert.True(Active("Panel3PropsParent/1") && Active("p3BtnUp"));
        Assert.False(Active("p3BtnDown"));

        // Prop 1 dropped on part 0 shows hat1 and saves DecorPartsDress0 as 1; paging to 1 shows
        // the Reward3 lock, and prop 3 takes no input.
        host.Run(Dress("1", "5") + "call DressupManagerWOVideoAd.ShowPanel3Props 1");
        Assert.Equal("hat1", Sprite("modelParts/0"));
        Assert.Equal(1, PlayerPrefs.GetInt("DecorPartsDress0"));
        Assert.False(Active("doneBtn"));
        Assert.True(Active("Reward3"));
        Assert.False(Play.Obj("Panel3PropsParent/3").GetComponent<CanvasGroup>().blocksRaycasts);

        // UnlockReward twice and the video callback must not throw; the video unlocks prop 3 and
        // saves Dress0 as 1.
        string unlock = host.Run("call DressupManagerWOVideoAd.UnlockReward Reward3\ncall DressupManagerWOVideoAd.UnlockReward Reward3\ncall Ads.ShowRewardBasedVideo");
        Assert.DoesNotContain("exception", unlock);
        Assert.True(Play.Obj("Panel3PropsParent/3").GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.False(Active("Reward-1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Dress0"));

        // Prop 3 on part 1 shows shirt1, and finishing fires OnComplete and shows nextBtn.
        string output = host.Run(Dress("3", "-5") + "call DressupManagerWOVideoAd.LevelFinished\ncall DressupManagerWOVideoAd.LevelFinished1");
        Assert.Equal("shirt1", Sprite("modelParts/1"));
        Assert.Contains("DressupManagerWOVideoAd.OnComplete fired", output);
        Assert.True(Active("nextBtn"));

        // A later ModelControl scene reads the saved choices back as hat1 and shirt1.
        host.Run("load ModelControl modelParts=2\n" +
            Set("ModelControl", "levelMode Dress", "panel3PropsCount 2", "modelPropsSpr hat0,hat1,shirt0,shirt1") + "wait 0.1");
        Assert.Equal("hat1", Sprite("modelParts/0"));
        Assert.Equal("shirt1", Sprite("modelParts/1"));
        Assert.True(Active("manager"));
        Assert.False(Active("popup"));
    }

    static Color Tint(string path) => Play.Obj(path).GetComponent<Image>().color;

    [Fact]
    public void DressupWithoutDummiesShowsTheFirstLookAndTintsAColourPartOnDrop()
    {
        var host = new Host();
        // isSpriteGetMode takes the place of the dummy setting, and part 0 is a colour part whose
        // props index modelPropsClrs, so its first look is red, the first colour.
        host.Run(WithoutVideoAd().Replace("modelPartsDummy null,null", "isSpriteGetMode true").Replace("wait 0.1\n",
            Set("DressupManagerWOVideoAd", "colorPartIds 0", "modelPropsClrs 1,0,0 0,1,0 0,0,1 1,1,1") + "wait 0.1\n"));
        Assert.Equal(Color.red, Tint("modelParts/0"));
        Assert.Equal("shirt0", Sprite("modelParts/1"));
        Assert.True(Active("panel2"));

        host.Run("call DressupManagerWOVideoAd.ShowPanel3Props 0\ncall DressupManagerWOVideoAd.ShowPanel3Props -1\n" + Dress("1", "5"));
        // Dropping prop 1 on part 0 tints it with the second colour, green.
        Assert.Equal(Color.green, Tint("modelParts/0"));
    }

    [Fact]
    public void DressupFillEndsOnTheDroppedPartWhenAnotherPartOpensAtOnce()
    {
        var host = new Host();
        // Only part 0 has a dummy; opening part 1 straight after the drop must still end part 0's
        // fill at 1 and leave dummy0 hidden with hat0.
        string output = host.Run(WithoutVideoAd().Replace("set DressupManagerWOVideoAd.modelPartsDummy null,null",
            "add dummy0 RectTransform Image\nset DressupManagerWOVideoAd.modelPartsDummy dummy0,null") +
            "call DressupManagerWOVideoAd.ShowPanel3Props 0\n" + Dress("0", "5") + "call DressupManagerWOVideoAd.ShowPanel3Props 1\nwait 1");
        Assert.DoesNotContain("exception", output);
        Assert.Equal(1f, Play.Obj("modelParts/0").GetComponent<Image>().fillAmount);
        Assert.False(Active("dummy0"));
        Assert.Equal("hat0", Sprite("dummy0"));
    }

    /// <summary>
    /// Sets sixteen part sprites m0..m15, RewardLockID 10 and Panel2Breakup 2, and inserts extra
    /// just before the first wait.
    /// </summary>
    static string Manager(string script, string extra) =>
        $"load {script} ModelParts=2 Panel3Btns=4 Panel2PrevNextBtns=2 Panel3PrevNextBtns=2 Panel2BtnSpr=2 ModelPartsSpr=16 RewardButtons=4 AdPopups=2 Panel3Sprs=16\n" +
        "add SettingPanel SettingsManager\nadd Ads ChiefMediationHandler VideoAdHandler\nadd \"Reward Particle\" ParticleSystem\n" +
        Set(script, "Panel2Breakup 2", "SaveSpriteMode true", "isRewardAvailable true", "RewardLockID 10", "ModelPartsSpr " + Names("m", 16)) +
        "at ModelParts/0 0 5\nat ModelParts/1 0 -5\n" + Off("DoneBtn", "AdPopups/0", "AdPopups/1") + extra + "wait 0.1\n";

    /// <summary>
    /// Drops Panel3Btns/item on the model at (0, y) and then waits one second.
    /// </summary>
    static string Put(string script, string item, string y) =>
        Drag(script, "BeginDragButton", "Panel3Btns/" + item, "0 " + y, "OnDrag", "EndDragButton") + "wait 1\n";

    [Fact]
    public void RewardLockedItemOpensAfterTheVideoOrAtOnceWithUnlockAll()
    {
        var host = new Host();
        host.Run(Manager("DressupManager", "") + "call DressupManager.Panel2ButtonClick PartBtn-0\ncall DressupManager.Panel3BtnPrevNext 1\n" +
            Put("DressupManager", "5", "5") + "call DressupManager.Panel2ButtonClick PartBtn-1\nwait 0.1");
        // Item 5 on part 0 shows m5 and saves 5 under Dress0DRESSUP; on part 1's page item 10, the
        // RewardLockID, is covered by Panel3/10 and takes no input.
        Assert.Equal("m5", Sprite("ModelParts/0"));
        Assert.Equal(5, PlayerPrefs.GetInt("Dress0DRESSUP"));
        Assert.True(Active("Panel3/10"));
        Assert.False(Play.Obj("Panel3Btns/10").GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.False(Active("DoneBtn"));

        // Clicking the lock opens the first ad popup; PlayVideoAds then unlocks item 10 and saves
        // REWARDDress10, and item 10 on part 1 shows DoneBtn and Morebtn.
        host.Run("call DressupManager.RewardButtonClick Panel3/10");
        Assert.True(Active("AdPopups/0"));
        host.Run("call DressupManager.PlayVideoAds\n" + Put("DressupManager", "10", "-5"));
        Assert.Equal(1, PlayerPrefs.GetInt("REWARDDress10"));
        Assert.True(Play.Obj("Panel3Btns/10").GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.Equal("m10", Sprite("ModelParts/1"));
        Assert.True(Active("DoneBtn") && Active("Morebtn"));

        host = new Host();
        // GAME_UNLOCK set before the run leaves no lock over item 10; the ?? true accepts a button
        // that has no CanvasGroup.
        PlayerPrefs.SetInt("GAME_UNLOCK", 1);
        host.Run(Manager("DressupManager", "") + "call DressupManager.Panel2ButtonClick PartBtn-1\nwait 0.1");
        Assert.Null(Play.Obj("Panel3/10"));
        Assert.True(Play.Obj("Panel3Btns/10").GetComponent<CanvasGroup>()?.blocksRaycasts ?? true);
    }

    [Fact]
    public void PanelsWithASinglePageOfferNoNextAndNew2FinishesWithNext()
    {
        foreach (var script in new[] { "DressupManager", "DressupManagerNew2" })
        {
            var host = new Host();
            // Panel3BreakupSingle 4 keeps part 0's items on one page, so neither panel's next
            // button shows.
            host.Run(Manager(script, $"set {script}.Panel3BreakupSingle 4\nset NextBtn.active false\n") + $"call {script}.Panel2ButtonClick PartBtn-0");
            Assert.False(Active("Panel2PrevNextBtns/1"));
            Assert.False(Active("Panel3PrevNextBtns/1"));
            if (script == "DressupManagerNew2")
            {
                // DressupManagerNew2 ends on LevelFinished1 with NextBtn shown and DoneBtn still
                // off.
                host.Run(Put(script, "2", "5") + $"call {script}.Panel2ButtonClick PartBtn-1\n" + Put(script, "9", "-5") + $"call {script}.LevelFinished1");
                Assert.Equal("m9", Sprite("ModelParts/1"));
                Assert.True(Active("NextBtn"));
                Assert.False(Active("DoneBtn"));
            }
        }
        // The dressup scene without video ads shows neither page button on page 1.
        new Host().Run(WithoutVideoAd() + "call DressupManagerWOVideoAd.ShowPanel3Props 1");
        Assert.False(Active("p3BtnDown") || Active("p3BtnUp"));
    }

    [Fact]
    public void MiddlePagesOfferPrevAndNextAndEachPageStartsAfterTheItemsBeforeIt()
    {
        foreach (var script in new[] { "DressupManager", "DressupManagerNew2" })
        {
            var host = new Host();
            // The breakup settings give a middle page, so one step forward shows both prev and
            // next.
            host.Run(Manager(script, Set(script, "Panel2BtnSpr p0,p1,p2", "Panel2Breakup 111", "Panel3BreakupSingle 211", "Panel3CountSingle 4")) +
                $"call {script}.Panel2BtnPrevNext 1");
            Assert.True(Active("Panel2PrevNextBtns/0") && Active("Panel2PrevNextBtns/1"));
            host.Run($"call {script}.Panel2BtnPrevNext 1\ncall {script}.Panel2BtnPrevNext 0");
            Assert.True(Active("Panel2PrevNextBtns/0") && Active("Panel2PrevNextBtns/1"));

            host.Run($"call {script}.Panel2ButtonClick PartBtn-0\ncall {script}.Panel3BtnPrevNext 1");
            Assert.True(Active("Panel3PrevNextBtns/0") && Active("Panel3PrevNextBtns/1"));
            // Item 2 shows as m2 on the model after paging back and forth.
            host.Run($"call {script}.Panel3BtnPrevNext 1\ncall {script}.Panel3BtnPrevNext 0\n" + Put(script, "2", "5"));
            Assert.True(Active("Panel3PrevNextBtns/0") && Active("Panel3PrevNextBtns/1"));
            Assert.Equal("m2", Sprite("ModelParts/0"));
        }
    }

    [Fact]
    public void SimpleDressupRevealsOnlyADropOnThePartAndSavesIt()
    {
        var host = new Host();
        // The part sits at (0,5) with hit value 2; the drop at (0,-5) misses and leaves the part
        // without a sprite.
        host.Run("load SimpleDressup panelProps=3\nadd SettingPanel SettingsManager\n" + Set("SimpleDressup", "isDefaultStart true",
            "isSpriteSetMode true", "levelMode Cake", "hitValue 2", "endAnimObj null", "extra null", "partSprs cream0,cream1,cream2") +
            "set panelProps/1.sprite icon1\nat part 0 5\n" + Off("doneBtn") + "wait 0.1\n" +
            Drag("SimpleDressup", "BeginDrag", "panelProps/1", "0 -5", "Drag", "EndDrag"));
        Assert.Null(Sprite("part"));
        Assert.False(Active("doneBtn"));
        // A drop on the part shows cream1 and saves DecorPartsCake as 1, and FromDone then
        // completes.
        string output = host.Run(Drag("SimpleDressup", "BeginDrag", "panelProps/1", "0 5", "Drag", "EndDrag") +
            "wait 1.1\ncall SimpleDressup.FromDone\nwait 1");
        Assert.Equal("cream1", Sprite("part"));
        Assert.Equal(1, PlayerPrefs.GetInt("DecorPartsCake"));
        Assert.Contains("SimpleDressup.OnComplete fired", output);
    }

    [Fact]
    public void StoryTypesWordsWithMovingMouthsContinuesToTheNextSpeakerBlinksAndPicksTheGradeLook()
    {
        var host = new Host();
        string text() => Play.Obj("InfoTxt").GetComponent<Text>().text;
        // Sets up two lips, a speaker popup and two dialogues typed in conversation mode; the Eye
        // blinker is disabled and re-enabled before the first second passes.
        host.Run("load Typewritter\nadd SettingPanel SettingsManager\nadd Lip0 RectTransform Image LipControl\nadd Lip1 RectTransform Image LipControl\n" +
            Set("Lip0", "isScriptControl true", "sprs0 a0,a1,a2") + Set("Lip1", "isScriptControl true", "sprs0 b0,b1,b2") +
            Set("Popupchange", "lips Lip0,Lip1", "characterOrder 0,1", "popupSpr girl,boy") + Off("continueBtn", "NextBtn") +
            Set("Typewritter", "isConversation true", "Dialogues \"Hello my friend how are you\",\"I am fine\"") +
            "add Eye RectTransform Image EyeBlinkControl\n" + Set("Eye", "isScriptControl true", "sprs0 e0,e1,e2") +
            "wait 0.1\nset Eye.enabled false\nset Eye.enabled true\nwait 1");
        // After one second two words are out, the first speaker's popup and moving lip show, and
        // continue waits.
        Assert.Equal("Hello my", text());
        Assert.Equal("girl", Sprite("popup"));
        Assert.Equal("a1", Sprite("Lip0"));
        Assert.False(Active("continueBtn"));

        string blinks = "";
        // Two and a half seconds more finish the line: the lip rests on a0, continue shows, and
        // the blinker's e2 frame has been seen.
        for (int i = 0; i < 25; i++) blinks += host.Run("wait 0.1\nshow Eye");
        Assert.Equal("Hello my friend how are you", text());
        Assert.Equal("a0", Sprite("Lip0"));
        Assert.True(Active("continueBtn"));
        Assert.Contains("e2", blinks);
        Assert.False(Play.Obj("Eye").GetComponent<Image>().enabled);
        // A disabled blinker blinks no more.
        host.Run("set Eye.enabled false");
        bool blinked = false;
        for (int i = 0; i < 40; i++) blinked |= host.Run("wait 0.1\nshow Eye").Contains("e1");
        Assert.False(blinked);

        // StartTyping moves to the second speaker, whose lip moves at once; by 0.55 seconds the
        // text reads I, and after the last line NextBtn takes the place of continue.
        host.Run("call Typewritter.StartTyping\nwait 0.15");
        Assert.Equal("b1", Sprite("Lip1"));
        Assert.Equal("boy", Sprite("popup"));
        host.Run("wait 0.4");
        Assert.Equal("I", text());
        host.Run("wait 2");
        Assert.True(Active("NextBtn"));
        Assert.False(Active("continueBtn"));

        // Grade -1 leaves the Grade pref unset and expects the big look at myPoses/2 (7,7) in
        // blue; grades 0 and 1 pick entries 0 and 1, and isVisible false hides grade 1's middle
        // look.
        foreach (var (grade, look, at, shown, colour) in new[] { (-1, "big", 7f, true, Color.blue), (0, "small", 0f, true, Color.red), (1, "middle", 4f, false, Color.green) })
        {
            host = new Host();
            if (grade >= 0) PlayerPrefs.SetInt("Grade", grade);
            string output = host.Run("load GradeControl myPoses=3\ngive GradeControl RectTransform Image\nat myPoses/1 4 4\nat myPoses/2 7 7\n" +
                Set("GradeControl", "LevelMode Grade", "mySprs small,middle,big", "isVisible true,false,true", "myClrs 1,0,0 0,1,0 0,0,1") + "wait 0.1");
            Assert.DoesNotContain("exception", output);
            Assert.Equal(look, Sprite("GradeControl"));
            Assert.Equal(new Vector3(at, at, 0), Play.Obj("GradeControl").transform.position);
            Assert.Equal(shown, Active("GradeControl"));
            Assert.Equal(colour, Play.Obj("GradeControl").GetComponent<Image>().color);
        }
    }
}
