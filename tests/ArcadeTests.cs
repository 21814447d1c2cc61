/*
 * Drives arcade mini-games end to end through a Host that runs text scripts, one command per line,
 * which load a game, add, give, name, place and set objects, press and move the mouse, hold keys,
 * fake contacts, call methods and wait. Each test makes a new Host and keeps calling Run on it, so
 * every later script acts on the scene the earlier ones left. State is read back through Play.Obj
 * paths and components, and the string each Run returns is searched for logged lines and the
 * results of show commands.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ArcadeTests
{
    /// <summary>
    /// Panels shared by every arcade game: the TopPanel that holds score, lives and coins, a pause
    /// panel and the GameOver panel that the game-over asserts look at.
    /// </summary>
    const string Panels = "add TopPanel TopPanelTailor heart=3\nadd Paused GamePaused\nadd GameOverPanel GameOver\n";

    /// <summary>
    /// Archery scene: three life icons under lifePoints and two bull's-eye children, the bow ends
    /// at (0, 2) and (0, -2), the arrow at 0.5 and 1.5, and the hit point and both bull's-eyes at
    /// (8, 3). Shot moves ArrowHitpos away from this centre to change where the arrow lands.
    /// </summary>
    const string Archery = "load ArcherManager lifePoints=3 BullsEyeSet=2\n" + Panels +
        "set BowLineRenderer.positionCount 2\ngive ArrowEndpos BoxCollider2D\nname ArrowEndpos ArrowEndPos\n" +
        "add ArrowEndPos/tip\nset ArcherManager.Arrowpos ArrowEndPos/tip\nadd mainBE/small\nset ArcherManager.smallBSpos mainBE/small\n" +
        "add BullsEyeZoom/large\nset ArcherManager.LargeBSpos BullsEyeZoom/large\nset ArcherBoard.localScale 4,4,1\n" +
        "at bowupPos 0 2\nat BowDownPos 0 -2\nat ArrowEndPos 0.5 0\nat ArrowStartpos 1.5 0\nat ArrowHitpos 8 3\nat BullsEyeSet/0 8 3\nat BullsEyeSet/1 8 3\nwait 0.1\n";

    /// <summary>
    /// One shot moves the hit point to (hitX, 3), draws the bow from x 0.5 to 0.3 and releases it,
    /// then waits 1.2 s for the arrow to land. For example, 8.13 is 0.13 from the bull's-eye centre
    /// at x 8, and 9 is a full unit off.
    /// </summary>
    static string Shot(float hitX) => "at ArrowHitpos " + hitX + " 3\nmouse down 0.5 0\nmouse move 0.3 0\nmouse up 0.3 0\nwait 1.2\n";

    [Fact]
    public void ArrowOnTheRingsScoresAndAMissTakesALife()
    {
        var host = new Host();
        // Mid-draw, the bow line set up with two points must have a third, and the arrow end must
        // follow the mouse to x 0.3.
        host.Run(Archery + "mouse down 0.5 0\nmouse move 0.3 0");
        Assert.Equal(3, Play.Obj("BowLineRenderer").GetComponent<LineRenderer>().positionCount);
        Assert.Equal(0.3f, Play.Obj("ArrowEndPos").transform.position.x, 3);

        // Three arrows in all: the one drawn above, released here at the centre, then shots at
        // 8.13 and 8.5. Together they must log both hit messages, leave the score text at 75 and
        // curLife at 1, and hide the third life icon.
        string output = host.Run("mouse up 0.3 0\nwait 1.2\ncall ArcherManager.ResetLevel\n" + Shot(8.13f) + "call ArcherManager.ResetLevel\n" + Shot(8.5f) +
            "show score\nshow TopPanel.curLife");
        Assert.Contains("bullsEye", output);
        Assert.Contains("good One", output);
        Assert.Contains("text \"75\"", output);
        Assert.Contains("TopPanel.curLife = 1", output);
        Assert.False(Play.Obj("lifePoints/2").activeSelf);
    }

    [Fact]
    public void ThirdMissEndsTheGameAndNextReloadsTheScene()
    {
        var host = new Host();
        // Three shots at x 9, each followed by ResetLevel, must hide all three life icons and show
        // the game over panel, and a further ResetLevel then logs a scene load.
        host.Run(Archery + Shot(9) + "call ArcherManager.ResetLevel\n" + Shot(9) + "call ArcherManager.ResetLevel\n" + Shot(9));
        Assert.True(GameOver.Instance.panel.activeSelf);
        Assert.All(Enumerable.Range(0, 3), i => Assert.False(Play.Obj("lifePoints/" + i).activeSelf));
        Assert.Contains("scene: ", host.Run("call ArcherManager.ResetLevel"));
    }

    /// <summary>
    /// Basketball scene: the ball serves as its own prefab, and BallHit and Floor are the colliders
    /// that the contact commands use for a basket and for the ground.
    /// </summary>
    const string Basket = "load BasketBallThrow\n" + Panels + "add WorldBorder Bounds bounds=5\ngive BasketBallThrow Rigidbody2D\n" +
        "set BasketBallThrow.BallPrefb BasketBallThrow\ngive TrajectoryPointPrefeb SpriteRenderer\nadd BallHit BoxCollider2D\nadd Floor BoxCollider2D\n";

    // A throw of (-10, 10): falling after 1.5 s.
    const string Throw = "at BasketBallThrow 900 100\nmouse down 900 100\nmouse move 899 101\nmouse up 899.5 100.5\nwait 1.5\n";

    [Fact]
    public void BasketScoresAndAMissOnTheFloorCostsALife()
    {
        var host = new Host();
        // Pressing on the ball and dragging one unit shows the aim line, which must have exactly
        // 40 enabled trajectory clones.
        host.Run(Basket + "wait 0.3\nat BasketBallThrow 900 100\nmouse down 900 100\nmouse move 899 101");
        Assert.Equal(40, Engine.AllObjects().Count(g => g.name == "TrajectoryPointPrefeb(Clone)" && g.GetComponent<Renderer>().enabled));

        // The first throw touches BallHit and then Floor, the second only Floor. The basket
        // counter must show 1 while TopPanel gains 10, curLife must end at 1, and the ball must
        // stop simulating with its y back at 0.
        string output = host.Run("mouse up 899.5 100.5\nwait 1.5\ncontact BasketBallThrow BallHit\ncontact BasketBallThrow Floor\n" +
            Throw + "contact BasketBallThrow Floor\nshow TopPanel.curScore\nshow TopPanel.curLife");
        Assert.Equal("1", Play.Obj("score_txt").GetComponent<Text>().text);
        Assert.Contains("TopPanel.curScore = 10", output);
        Assert.Contains("TopPanel.curLife = 1", output);
        var ball = Play.Obj("BasketBallThrow");
        Assert.False(ball.GetComponent<Rigidbody2D>().simulated);
        Assert.Equal(0, ball.transform.position.y);
    }

    [Fact]
    public void RisingBallIgnoresTheFloorAndLaterMissesCostThree()
    {
        var host = new Host();
        // A press before the first ball is ready throws nothing.
        Assert.DoesNotContain("exception", host.Run(Basket + "wait 0.05\nmouse down 900 100\nmouse up 899.5 100.5\nwait 0.3"));
        // The body still does not simulate, so the early press launched nothing.
        Assert.False(Play.Obj("BasketBallThrow").GetComponent<Rigidbody2D>().simulated);
        // Still rising: the floor does not reset it, and a press while it flies throws nothing.
        host.Run("at BasketBallThrow 900 100\nmouse down 900 100\nmouse up 899.5 110\nwait 0.1\ncontact BasketBallThrow Floor\nmouse down 900 100\nmouse up 900 100");
        Assert.True(Play.Obj("BasketBallThrow").GetComponent<Rigidbody2D>().simulated);
        Assert.Equal(2, Play.Obj("TopPanel").GetComponent<TopPanelTailor>().curLife);

        // After 21 s, this floor contact and two more thrown misses must take curLife from 2 down
        // to -3, below zero, and show the game over panel.
        host.Run("wait 21\ncontact BasketBallThrow Floor\n" + Throw + "contact BasketBallThrow Floor\n" + Throw + "contact BasketBallThrow Floor");
        Assert.Equal(-3, Play.Obj("TopPanel").GetComponent<TopPanelTailor>().curLife);
        Assert.True(GameOver.Instance.panel.activeSelf);
    }

    [Fact]
    public void BalloonsRiseATapPopsAndScoresAndTheBombClearsThem()
    {
        var host = new Host();
        // Balloon scene: one balloon template with a hidden kinematic food child, top and bottom
        // borders taken from barders, and three blast effects. The TopPanel is named "Top Panel -
        // dummy", so show needs the quoted path. After 3 s, more than three balloons must have
        // spawned, all above y -10.
        host.Run("load BaloonBurst baloonObjs=1 barders=5 foodSpr=6 BalloonBlast=3\nadd \"Top Panel - dummy\" TopPanelTailor heart=3\n" +
            "add Paused GamePaused\nset Paused.tag GamePaused\ngive baloonObjs/0 Rigidbody2D BoxCollider2D balloonControl\n" +
            "add baloonObjs/0/food SpriteRenderer Rigidbody2D\nset baloonObjs/0/food.bodyType Kinematic\nset baloonObjs/0/food.active false\n" +
            "set baloonObjs/0.topBorder barders/2\nset baloonObjs/0.bottomBorder barders/0\nset baloonObjs/0.active false\nwait 3");
        var burst = Play.Obj("BaloonBurst").GetComponent<BaloonBurst>();
        Assert.True(burst.balloonList.Count > 3);
        Assert.All(burst.balloonList, b => Assert.True(b.transform.position.y > -10));

        // A plain balloon past the third: more balloons are alive than pop effects.
        var plain = burst.balloonList.Skip(3).First(b => b.name == "99");
        var p = plain.transform.position;
        // A tap is a press and release at the balloon's own position. It must give score 1 in both
        // the game and TopPanel and show "+1" text. The three blast effects are shared, so the one
        // at the balloon's list index modulo 3 must be playing.
        string output = host.Run($"mouse down {p.x} {p.y}\nmouse up {p.x} {p.y}\nshow \"Top Panel - dummy.curScore\"");
        Assert.Equal(1, burst.score);
        Assert.Contains("curScore = 1", output);
        Assert.Equal("+1", Play.Obj("animTxt").GetComponent<Text>().text);
        Assert.True(burst.BalloonBlast[burst.balloonList.IndexOf(plain) % 3].isPlaying);

        // Tapping the balloon named "4" must leave curLife at 1, empty balloonList and leave
        // balloonParent with no children.
        var bomb = burst.balloonList.First(b => b.name == "4").transform.position;
        host.Run($"mouse down {bomb.x} {bomb.y}\nmouse up {bomb.x} {bomb.y}");
        Assert.Equal(1, Play.Obj("Top Panel - dummy").GetComponent<TopPanelTailor>().curLife);
        Assert.Empty(burst.balloonList);
        Assert.Equal(0, Play.Obj("balloonParent").transform.childCount);
    }

    /// <summary>
    /// Galaxy scene: one asteroid prefab and an Enemy with five children, both laser_beam objects
    /// marked isLeft with LeftEdge as their end, and a laser marked with RightEdge. The 4.5 s wait
    /// gives both targets time to spawn under galaxy as ASTROIDS and ENEMY.
    /// </summary>
    const string Galaxy = "load GalaxyShooter astroidsPrefab=1\nname GalaxyShooter GalaxyManager\n" + Panels +
        "add starBG/0 Animator\nadd starBG/1 Animator\nadd starBG/2 Animator\nadd RightEdge\nat RightEdge 1400 0\nadd LeftEdge\nat LeftEdge -100 0\n" +
        "give astroidsPrefab/0 CircleCollider2D laser_beam\nadd astroidsPrefab/0/0\nadd astroidsPrefab/0/1\nset astroidsPrefab/0/0.active false\n" +
        "set astroidsPrefab/0/1.active false\nset astroidsPrefab/0.isRight false\nset astroidsPrefab/0.isLeft true\nset astroidsPrefab/0.leftEnd LeftEdge\n" +
        "set astroidsPrefab/0.active false\ngive Enemy Rigidbody2D laser_beam\nset Enemy.bodyType Kinematic\nset Enemy.isRight false\nset Enemy.isLeft true\n" +
        "set Enemy.leftEnd LeftEdge\nadd Enemy/0\nadd Enemy/1\nadd Enemy/2\nadd Enemy/3\nadd Enemy/4\nset Enemy.active false\n" +
        "give playerShip RocketShooter\nset playerShip.Galaxy galaxy\ngive laser laser_beam CapsuleCollider2D\nset laser.rightEnd RightEdge\nset laser.active false\nwait 4.5\n";

    [Fact]
    public void LasersPayForAsteroidsAndEnemiesAndShipHitsEndTheRun()
    {
        var host = new Host();
        host.Run(Galaxy);
        Assert.NotNull(Play.Obj("galaxy/ASTROIDS"));
        Assert.NotNull(Play.Obj("galaxy/ENEMY"));

        // With both targets moved to (300, 300) and (400, 300) and hit by the laser clone,
        // curScore must be 10 and TotalCoins 502.
        string output = host.Run("at ASTROIDS 300 300\ncontact laser(Clone) ASTROIDS\nat ENEMY 400 300\ncontact laser(Clone) ENEMY\n" +
            "show TopPanel.curScore\nshow TopPanel.TotalCoins");
        Assert.Contains("TopPanel.curScore = 10", output);
        Assert.Contains("TopPanel.TotalCoins = 502", output);

        // Two ship hits 0.6 s apart must bring health to 0.6, and the health bar's x scale must
        // follow it.
        host.Run("contact playerShip ASTROIDS\nwait 0.6\ncontact playerShip ASTROIDS\nwait 0.6");
        var galaxy = Play.Obj("GalaxyManager").GetComponent<GalaxyShooter>();
        Assert.Equal(0.6f, galaxy.health, 3);
        Assert.Equal(0.6f, Play.Obj("healthBar").transform.localScale.x, 2);
        // Three more hits in one step must end the run: "GameOver" is logged, curLife drops to -1,
        // no Invoke stays pending on GalaxyShooter and the panel shows.
        output = host.Run("contact playerShip ASTROIDS\ncontact playerShip ASTROIDS\ncontact playerShip ASTROIDS\nshow TopPanel.curLife");
        Assert.Contains("GameOver", output);
        Assert.Contains("TopPanel.curLife = -1", output);
        Assert.False(galaxy.IsInvoking());
        Assert.True(GameOver.Instance.panel.activeSelf);
    }

    [Fact]
    public void TargetsPayOnceAndOnlyOnceInReach()
    {
        var host = new Host();
        // Here the asteroid is hit where it spawned, and the Hit object is hit after the enemy.
        // Only one coin and no score may be paid, and Hit must become a dynamic body.
        string output = host.Run(Galaxy + "contact laser(Clone) ASTROIDS\nat ENEMY 400 300\ncontact laser(Clone) ENEMY\ncontact laser(Clone) Hit\n" +
            "show TopPanel.curScore\nshow TopPanel.TotalCoins");
        Assert.Contains("TopPanel.curScore = 0", output);
        Assert.Contains("TopPanel.TotalCoins = 501", output);
        Assert.Equal(RigidbodyType2D.Dynamic, Play.Obj("Hit").GetComponent<Rigidbody2D>().bodyType);
    }

    /// <summary>
    /// Slime scene: Awake is called on Computer after its ball is set, and the computer has no
    /// gravity. The player starts at (-5, -1.8), the computer at x 10, centerPos at (0, 3) and the
    /// ball at (-4, -1).
    /// </summary>
    const string Slimes = "load Ball\nadd Player Rigidbody2D PlayerOneSlime\nadd Computer Rigidbody2D PlayerTwoSlime\nset Computer.ball Ball\ncall Computer.Awake\n" +
        "set Player.forceSpeed 8\nset Computer.forceSpeed 8\nset Computer.gravityScale 0\nat Player -5 -1.8\nat Computer 10 -1.8\nat centerPos 0 3\nat Ball -4 -1\nwait 0.2\n";

    [Fact]
    public void PlayerMovesByKeysAndButtonsAndComputerChasesOnItsSide()
    {
        var host = new Host();
        // Holding RightArrow for 0.2 s must move the player past x -4, while the ball on the
        // player's side keeps the computer at x 10.
        host.Run(Slimes + "hold RightArrow\nwait 0.2\nrelease RightArrow");
        var player = Play.Obj("Player").transform;
        Assert.True(player.position.x > -4);
        Assert.Equal(10, Play.Obj("Computer").transform.position.x);

        float x = player.position.x;
        // moveLeft must move the player more than a unit in 0.2 s. After stopMove and 0.1 s to
        // settle, the player must stay still for the next 0.2 s.
        host.Run("call Player.moveLeft\nwait 0.2\ncall Player.stopMove\nwait 0.1");
        Assert.True(player.position.x < x - 1);
        x = player.position.x;
        host.Run("wait 0.2");
        Assert.Equal(x, player.position.x);

        // From standing with zero velocity, jumpHit must lift the player above y -1.2 within 0.2
        // s.
        host.Run("at Player -5 -1.8\nset Player.velocity 0,0\ncall Player.jumpHit\nwait 0.2");
        Assert.True(player.position.y > -1.2f);

        // With the ball at x 5 on the computer's side, Ball.isComp must turn on, and the computer
        // must move to x 6 and jump.
        host.Run("at Ball 5 -1\nwait 0.2");
        var computer = Play.Obj("Computer");
        Assert.True(Play.Obj("Ball").GetComponent<Ball>().isComp);
        Assert.Equal(6, computer.transform.position.x);
        Assert.True(computer.GetComponent<Rigidbody2D>().velocity.y > 0);
    }

    [Fact]
    public void NoJumpInTheAirAndNoChaseAboveTheCentre()
    {
        var host = new Host();
        // The first W from standing jumps. A second W 0.2 s later, in the air, must add nothing,
        // so the upward speed ends lower than the first reading.
        host.Run(Slimes + "at Player -5 -1.8\nset Player.velocity 0,0\nkey W\nwait 0.2");
        float vy = Play.Obj("Player").GetComponent<Rigidbody2D>().velocity.y;
        host.Run("key W");
        Assert.True(Play.Obj("Player").GetComponent<Rigidbody2D>().velocity.y < vy);

        // A ball at y 4, above centerPos at y 3, must leave the computer at x 10 even though the
        // ball is on its side.
        host.Run("at Ball 5 4\nwait 0.2");
        Assert.Equal(10, Play.Obj("Computer").transform.position.x);
    }

    /// <summary>
    /// The leading space lets this string follow a load command directly. It sets up two students,
    /// the first with three walk points at x 0, 10 and 20, hides BustedPopup and waits 1.2 s for
    /// the classroom to start.
    /// </summary>
    const string Classroom = " students=2 movepos=2 moveGirlSprs=3\nadd students/0/0\nadd students/0/1\nadd students/0/2\nat students/0/1 10 0\nat students/0/2 20 0\n" +
        "set BustedPopup.active false\nwait 1.2\n";

    [Fact]
    public void TutorialFillsFourBarsForTenCoins()
    {
        var host = new Host();
        // Holding student 0 must fill the level bar to 0.25 by 8 s. By 31 s the level must
        // complete exactly once, TotalCoins must be 510 and the student must no longer take taps.
        string output = host.Run("load ExamDummy" + Classroom + "add TopPanel TopPanelTailor heart=3\ncall ExamDummy.startupLevel\n" +
            "call ExamDummy.pointerdowm students/0\nwait 8\nshow LevelBar\nwait 23\nshow TopPanel.TotalCoins");
        Assert.Contains("LevelBar: active, pos (0, 0, 0), scale (0.25, 1, 1)", output);
        Assert.Equal(1, output.Split("ExamDummy.OnCompleteLevel fired").Length - 1);
        Assert.Contains("TopPanel.TotalCoins = 510", output);
        Assert.False(Play.Obj("students/0").GetComponent<CanvasGroup>().blocksRaycasts);
    }

    [Fact]
    public void ReleaseAtABackRowDeskWalksHerHomeFacingFront()
    {
        var host = new Host();
        // Four students, with the girl's home, GirlPosObj, at (3, 4). Releasing after 2 s on
        // student 3's path must bring her back there at scale 1.35.
        host.Run("load ExamDummy students=4 movepos=2 moveGirlSprs=3\nadd students/3/0\nadd students/3/1\nadd students/3/2\nat students/3/1 10 0\n" +
            "at students/3/2 20 0\nat GirlPosObj 3 4\nwait 1.2\ncall ExamDummy.startupLevel\n" +
            "call ExamDummy.pointerdowm students/3\nwait 2\ncall ExamDummy.pointerUp\nwait 3");
        var girl = Play.Obj("Girl").transform;
        Assert.Equal(new Vector3(3, 4, 0), girl.position);
        Assert.Equal(new Vector3(1.35f, 1.35f, 1), girl.localScale);
    }

    [Fact]
    public void HoldingFillsTheBarUntilTheTeacherWakesAndCatchesHer()
    {
        var host = new Host();
        // Held for 8.5 s, the girl must stand at the last point (20, 0) with the bar at 0.25 and
        // no bust. 4.5 s later the eyes are open, the popup shows and the bar drops by 0.1 to
        // 0.15.
        host.Run("load Exam1" + Classroom + "call Exam1.startLevel\ncall Exam1.pointerdowm students/0\nwait 8.5");
        Assert.Equal(new Vector3(20, 0, 0), Play.Obj("Girl").transform.position);
        Assert.Equal(0.25f, Play.Obj("LevelBar").transform.localScale.x);
        Assert.False(Play.Obj("BustedPopup").activeSelf);

        host.Run("wait 4.5");
        Assert.False(Play.Obj("EyeBlink").activeSelf);
        Assert.True(Play.Obj("BustedPopup").activeSelf);
        Assert.Equal(0.15f, Play.Obj("LevelBar").transform.localScale.x, 3);
    }

    // Steps frame by frame until the teacher's eyes open and returns the seconds that took.
    static float UntilEyesOpen(Host host)
    {
        float t = 0;
        // Returns 0 when EyeBlink is already inactive on entry.
        for (; Play.Obj("EyeBlink").activeSelf; t += 1f / 30) host.Run("wait 0.03");
        return t;
    }

    [Fact]
    public void PressAsTheEyesOpenIsCaughtAndResetStartsOneTeacherCycle()
    {
        // Exam1: the reset comes at once, before the eyes would have closed; one wake-up follows.
        var host = new Host();
        host.Run("load Exam1" + Classroom + "at GirlPosObj 3 4\ncall Exam1.startLevel");
        UntilEyesOpen(host);
        // A press just after the eyes open must not throw and must show the popup. resetpos then
        // puts the girl back under Canvas at GirlPosObj (3, 4), and AlarmTime is logged only once.
        string output = host.Run("call Exam1.pointerdowm students/0\ncall Exam1.resetpos\nwait 2");
        Assert.DoesNotContain("exception", output);
        Assert.True(Play.Obj("BustedPopup").activeSelf);
        var girl = Play.Obj("Girl");
        Assert.Equal("Canvas", girl.transform.parent.name);
        Assert.Equal(new Vector3(3, 4, 0), girl.transform.position);
        Assert.Equal(1, output.Split("AlarmTime---->").Length - 1);

        // Exam2: the popup stays until its button; after resetpos one teacher cycle runs, the
        // shortest being 6.5 s from wake-up to wake-up, and a press walks her again.
        host = new Host();
        host.Run("load Exam2" + Classroom + "set TimeUpPop.active false\ncall Exam2.startLevel");
        UntilEyesOpen(host);
        output = host.Run("call Exam2.pointerdowm students/0\nwait 2");
        Assert.Contains("EYEEEEEE", output);
        Assert.True(Play.Obj("BustedPopup").activeSelf);
        output = host.Run("call Exam2.pointerUp\nset BustedPopup.active false\ncall Exam2.resetpos\ncall Exam2.pointerdowm students/0\nwait 2");
        Assert.Equal(new Vector3(20, 0, 0), Play.Obj("Girl").transform.position);
        output += host.Run("call Exam2.pointerUp\nwait 60");
        // 60 / 6.5 is about 9.2, so the count must be between 1 and 10 over the 60 s.
        Assert.InRange(output.Split("AlarmTime---->").Length - 1, 1, 1 + 60 / 6.5);
    }

    [Fact]
    public void GirlBackAsTheEyesOpenLeavesOneTeacherCycle()
    {
        string start = "load Exam2" + Classroom + "set TimeUpPop.active false\ncall Exam2.startLevel\ncall Exam2.pointerdowm students/0\n";
        var host = new Host();
        host.Run(start);
        float open = UntilEyesOpen(host);
        // The same game again, let go so that she is walking back as the eyes open.
        host = new Host();
        // Releasing 0.3 s before the measured opening relies on the new Host replaying the same
        // script with the same timing.
        string output = host.Run(start + $"wait {open - 0.3f}\ncall Exam2.pointerUp\nwait 3");
        Assert.Contains("Last", output);
        // The first wake-up, then one chain after she is back.
        Assert.Equal(2, output.Split("AlarmTime---->").Length - 1);
    }

    [Fact]
    public void ClassClockRunsOutAndResetStartsItAgain()
    {
        var host = new Host();
        // With the clock set to 0 minutes and 3 seconds, it must run out within the 2 s wait, show
        // TimeUpPop and block taps on the student.
        string output = host.Run("load Exam2" + Classroom + "set TimeUpPop.active false\ncall Exam2.startLevel\nset Exam2.min 0\nset Exam2.sec 3\nwait 2");
        Assert.Contains("TimeUp", output);
        Assert.True(Play.Obj("TimeUpPop").activeSelf);
        Assert.False(Play.Obj("students/0").GetComponent<CanvasGroup>().blocksRaycasts);

        host.Run("set TimeUpPop.active false\ncall Exam2.resetTimer");
        // resetTimer must restart the clock, which reads 4:59 at once, and let the student take
        // taps again.
        Assert.Equal("4:59", Play.Obj("timeDispTxt").GetComponent<Text>().text);
        Assert.True(Play.Obj("students/0").GetComponent<CanvasGroup>().blocksRaycasts);
        host.Run("set Exam2.min 0\nset Exam2.sec 3\nwait 2");
        Assert.True(Play.Obj("TimeUpPop").activeSelf);
    }

    [Fact]
    public void WinStopsTheClockAndTheBar()
    {
        var host = new Host();
        // Four fills already made; the fifth wins, and holding on fills and busts nothing more.
        string output = host.Run("load Exam2" + Classroom + "set TimeUpPop.active false\ncall Exam2.startLevel\ncall Exam2.pointerdowm students/0\n" +
            "set Exam2.BarScaleVal 0.4\nwait 9\nshow timeDispTxt\nwait 20\nshow timeDispTxt");
        Assert.Equal(1, output.Split("Exam2.OnCompleteLevel fired").Length - 1);
        Assert.Equal(2, output.Split("text \"4:46\"").Length - 1);
        Assert.False(Play.Obj("BustedPopup").activeSelf);
        Assert.Equal(0.5f, Play.Obj("LevelBar").transform.localScale.x, 3);
    }
}
