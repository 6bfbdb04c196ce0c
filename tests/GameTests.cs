/*
 * Unit tests, run with xUnit, that build each scene from code, drive Engine.Frame, Input.held and
 * SendMessage by hand, and check the game's scripts by what they change: positions, active flags,
 * UI texts, pending routines and the save file. Each test gets a fresh instance. Its constructor
 * resets the engine's shared static state and points saves at the instance's own temporary folder,
 * which Dispose deletes. Helpers build the usual object setups, and times given in seconds turn
 * into whole 0.25 s frames.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

// Each test builds its scene as a scene file would, then runs the stand-in's frames and delivers
// collisions and input as Unity would.
public class GameTests : System.IDisposable
{
    /// <summary>
    /// 0.25 s is exact in binary, so Run(s) makes exactly s / 0.25 frames, rounded up: Run(4.75f)
    /// is 19 frames.
    /// </summary>
    const float Frame = 0.25f;
    /// <summary>
    /// A temporary folder per test instance for the save file; Dispose deletes it with its
    /// contents.
    /// </summary>
    readonly string saves = Directory.CreateTempSubdirectory().FullName;

    public GameTests()
    {
        // xUnit makes a new instance for each test, so this reset runs before every test; the
        // scene, clock and held buttons are static in Engine, Time and Input.
        Engine.Clear();
        // Set before the next line, since the first read of SingltonClass.Instance loads from this
        // path; in later tests the existing instance just gets new default data.
        Application.persistentDataPath = saves;
        SingltonClass.Instance.data = new GameData();
        // A static flag shared by every AnimalController, so a run started in one test would
        // otherwise carry into the next.
        AnimalController.isRun = false;
        // A fixed seed makes the game's Random.Range choices repeat on every run of a test.
        Random.InitState(7);
    }

    public void Dispose()
    {
        Directory.Delete(saves, true);
    }

    static GameObject Make(string name, float x = 0, float z = 0, string tag = "Untagged")
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, 0, z);
        return gameObject;
    }

    static GameObject Hidden()
    {
        GameObject gameObject = new GameObject("Hidden");
        gameObject.SetActive(false);
        return gameObject;
    }

    static void Run(float seconds)
    {
        for (float time = 0; time < seconds; time += Frame)
        {
            Engine.Frame(Frame);
        }
    }

    /// <summary>
    /// Trigger handlers receive the other object's Collider; one is added if missing, so the
    /// handler can reach the other object through its gameObject.
    /// </summary>
    static void Touch(GameObject trigger, GameObject other, string message = "OnTriggerEnter")
    {
        trigger.SendMessage(message, other.GetComponent<Collider>() ?? other.AddComponent<Collider>());
    }

    static LevelSelection Level(int level)
    {
        // Sets CurrentLevel directly, so no unlock check applies; LevelSelection.instance is set
        // only by Awake on the next frame.
        LevelSelection selection = Make("LevelSelection").AddComponent<LevelSelection>();
        selection.CurrentLevel = level;
        return selection;
    }

    static GamePlay Play(int man, float time = 60)
    {
        GamePlay gamePlay = Make("GamePlay").AddComponent<GamePlay>();
        // Two equal levels, so level 1 and level 2 both find an entry at CurrentLevel - 1 with the
        // same count and time; each LevelData starts hidden so a test can see which one Start
        // shows.
        gamePlay.levels = new[] { new Levels { Time = time, LevelData = Hidden(), man = man }, new Levels { Time = time, LevelData = Hidden(), man = man } };
        gamePlay.manText = Make("ManText").AddComponent<Text>();
        gamePlay.balanceText = Make("BalanceText").AddComponent<Text>();
        gamePlay.successPanel = Hidden();
        gamePlay.failPanel = Hidden();
        return gamePlay;
    }

    static BreakGate Gate()
    {
        BreakGate gate = Make("Gate").AddComponent<BreakGate>();
        gate.arrow = Hidden();
        gate.wall = Make("Wall");
        gate.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        return gate;
    }

    static BullHit Person(GameObject gameObject, int reward = 0)
    {
        gameObject.tag = "opponentman";
        gameObject.AddComponent<Animator>();
        gameObject.AddComponent<NavMeshAgent>().speed = 4;
        gameObject.AddComponent<myreward>().reward = reward;
        return gameObject.AddComponent<BullHit>();
    }

    static GameData Saved()
    {
        // Fresh defaults, then whatever the save file holds; with no file yet the defaults come
        // back, such as levelsUnlocked 1.
        SingltonClass.Instance.data = new GameData();
        SaveLoadManager.LoadData();
        return SingltonClass.Instance.data;
    }

    [Fact]
    public void ChoosingALevelTakesAnUnlockedOneAndRefusesALockedOne()
    {
        LevelSelection selection = Level(1);
        SingltonClass.Instance.data.levelsUnlocked = 2;
        // With levelsUnlocked 2, level 2 gets through; level 3 is above it and leaves CurrentLevel
        // at 2.
        selection.SelectLevel(2);
        Assert.Equal(2, selection.CurrentLevel);
        selection.SelectLevel(3);
        Assert.Equal(2, selection.CurrentLevel);
    }

    [Fact]
    public void WhatIsSavedLoadsBackAndWithNoSaveTheDataStays()
    {
        GameData fresh = SingltonClass.Instance.data;
        SaveLoadManager.LoadData();
        // The new folder holds no save file, so LoadData keeps the same GameData object.
        Assert.Same(fresh, SingltonClass.Instance.data);
        Assert.Equal(100, fresh.balance);
        // The defaults have only car 0 unlocked, as the expected array shows once car 2 is
        // unlocked here.
        fresh.carData[2].unlocked = true;
        SaveLoadManager.SaveData(fresh);
        GameData loaded = Saved();
        Assert.Equal((100, 1), (loaded.balance, loaded.levelsUnlocked));
        Assert.Equal(new[] { true, false, true, false, false }, loaded.carData.Select(c => c.unlocked));
    }

    [Fact]
    public void TheBriefingShowsTheLevelsStoryForFiveSecondsOrUntilOk()
    {
        MissionTextTyping Briefing()
        {
            MissionTextTyping briefing = Make("Mission").AddComponent<MissionTextTyping>();
            briefing.txt = briefing.gameObject.AddComponent<Text>();
            briefing.story = new[] { "one", "two" };
            // One frame runs Awake and Start on the new briefing, at 0.25 s game time for the
            // first one.
            Engine.Frame(Frame);
            return briefing;
        }
        // With level 2, the expected text is the second story entry.
        Level(2);
        MissionTextTyping mission = Briefing();
        // 19 more frames bring the clock to 5.0 s and the briefing is still there; the frame to
        // 5.25 s, five seconds after its Start, removes it.
        Run(4.75f);
        Assert.Equal("two", mission.txt.text);
        Assert.NotNull(Object.FindObjectOfType<MissionTextTyping>());
        Engine.Frame(Frame);
        Assert.Null(Object.FindObjectOfType<MissionTextTyping>());

        // Calling ok ends the briefing early: it is gone after the next frame, when Engine.Frame
        // drops destroyed objects.
        Briefing().ok();
        Engine.Frame(Frame);
        Assert.Null(Object.FindObjectOfType<MissionTextTyping>());
    }

    [Fact]
    public void ReachingTheLevelsManCountWinsItAndSavesTheNextLevel()
    {
        Level(1);
        GamePlay gamePlay = Play(man: 2);
        // The first frame runs Start, which shows levels[0] for level 1 and the default balance of
        // 100.
        Engine.Frame(Frame);
        Assert.True(gamePlay.levels[0].LevelData.activeSelf);
        Assert.False(gamePlay.levels[1].LevelData.activeSelf);
        Assert.Equal("100", gamePlay.balanceText.text);
        // One of the two needed is not enough; the second reaches the count, and Update then calls
        // Success.
        gamePlay.man = 1;
        Engine.Frame(Frame);
        Assert.False(gamePlay.successPanel.activeSelf);
        gamePlay.man = 2;
        Engine.Frame(Frame);
        Assert.True(gamePlay.successPanel.activeSelf);
        Assert.Equal(2, Saved().levelsUnlocked);
    }

    [Fact]
    public void RunningOutOfTimeFailsTheLevel()
    {
        Level(1);
        // A one-second limit. The first frame runs Start and then Update, so timeLeft is 0.75
        // after it and 0.25 after three frames; the fourth frame brings it to 0, which fails the
        // level.
        GamePlay gamePlay = Play(man: 1, time: 1);
        Run(0.75f);
        Assert.False(gamePlay.failPanel.activeSelf);
        Engine.Frame(Frame);
        Assert.True(gamePlay.failPanel.activeSelf);
        // over is already set, so reaching the count now neither wins nor saves, and the saved
        // unlock stays at 1.
        gamePlay.man = 1;
        Engine.Frame(Frame);
        Assert.False(gamePlay.successPanel.activeSelf);
        Assert.Equal(1, Saved().levelsUnlocked);
    }

    [Fact]
    public void TheThirdAttackingHitBreaksTheGateAndTheLevelIsWonTenSecondsLater()
    {
        Level(1);
        // A count of 9 is never reached, so the win checked below comes from the gate.
        GamePlay gamePlay = Play(man: 9);
        GameObject player = Make("Bull", tag: "Player");
        player.AddComponent<MoveBehaviour>();
        BreakGate gate = Gate();
        Engine.Frame(Frame);
        Assert.True(gate.arrow.activeSelf);
        // No button is held, so MoveBehaviour.attack is false and these three hits leave the wall
        // standing.
        for (int hit = 0; hit < 3; hit++)
        {
            gate.gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        }
        Assert.True(gate.wall.activeSelf);

        // The frame copies the held button into MoveBehaviour.attack before the next hits.
        Input.held.Add("Fire1");
        Engine.Frame(Frame);
        gate.gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        gate.gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.True(gate.wall.activeSelf);
        // The third attacking hit, at 0.5 s game time, breaks the gate, frees the body to fall and
        // sets the animals running.
        gate.gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        Rigidbody body = gate.GetComponent<Rigidbody>();
        Assert.False(gate.wall.activeSelf || gate.arrow.activeSelf || body.isKinematic);
        Assert.True(body.useGravity && AnimalController.isRun);
        gate.gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.Equal(new Vector3(500, 0, 0), body.force);
        // 39 frames bring the clock to 10.25 s with no win; the frame to 10.5 s, ten seconds after
        // the break, shows the success panel.
        Run(9.75f);
        Assert.False(gamePlay.successPanel.activeSelf);
        Engine.Frame(Frame);
        Assert.True(gamePlay.successPanel.activeSelf);
    }

    [Fact]
    public void TheArrowShowsOnLevelOneOnly()
    {
        Level(2);
        BreakGate gate = Gate();
        Engine.Frame(Frame);
        Assert.False(gate.arrow.activeSelf);
    }

    [Fact]
    public void AnimalsWanderTurnAtWallsAndRunToTheirTargetOnceTheGateBreaks()
    {
        AnimalController animal = Make("Cow").AddComponent<AnimalController>();
        animal.target = Make("Pasture", x: 10);
        animal.gameObject.AddComponent<NavMeshAgent>().speed = 5;
        animal.gameObject.AddComponent<Animation>();
        Run(5.25f);
        Assert.True(animal.isIdle ^ animal.isWalk);
        Assert.True(animal.anim.IsPlaying(animal.isIdle ? "Idle" : "Walk"));
        // Clearing both flags and running 5 more seconds checks that a new choice gets made.
        animal.isIdle = animal.isWalk = false;
        Run(5);
        Assert.True(animal.isIdle ^ animal.isWalk);

        Touch(animal.gameObject, Make("Fence", tag: "walls"));
        Assert.Equal(180, animal.transform.rotation.eulerAngles.y);
        AnimalController.isRun = true;
        // At speed 5 the agent moves 1.25 units a frame, so the 9 frames cover up to 11.25 units
        // toward the pasture.
        Run(2.25f);
        Assert.Equal(animal.target.transform.position, animal.transform.position);
        Assert.True(animal.anim.IsPlaying("Run"));
    }

    [Fact]
    public void TheAIBullWaitsFourSecondsThenRunsToItsTargetAndIsRemovedThere()
    {
        Make("Goal", x: 20, tag: "targetforAIbull");
        AnimalController1 bull = Make("AIBull").AddComponent<AnimalController1>();
        bull.gameObject.AddComponent<NavMeshAgent>().speed = 10;
        bull.gameObject.AddComponent<Animation>();
        Run(4.25f);
        Assert.Same(bull, Object.FindObjectOfType<AnimalController1>());
        Assert.Equal(new Vector3(0, 0, 0), bull.transform.position);
        Assert.True(bull.anim.IsPlaying("Run"));
        // Speed 10 moves 2.5 units a frame, so 4 frames cover 10 of the 20 units to the goal.
        Run(1);
        Assert.Equal(new Vector3(10, 0, 0), bull.transform.position);
        // Four more frames reach the goal at x 20, where the bull is removed.
        Run(1);
        Assert.Null(Object.FindObjectOfType<AnimalController1>());
    }

    [Fact]
    public void TheWildAnimalAttacksANearPlayerWithOneCoroutineAndWandersWhenItLeaves()
    {
        GameObject player = Make("Bull", z: 100, tag: "Player");
        AnimalController2 animal = Make("Wolf").AddComponent<AnimalController2>();
        animal.gameObject.AddComponent<Rigidbody>();
        animal.gameObject.AddComponent<NavMeshAgent>().stoppingDistance = 12;
        animal.gameObject.AddComponent<Animator>();
        animal.position1 = animal.position2 = Make("Strike");
        Run(5.25f);
        Assert.True(animal.isIdle || animal.isWalkFront || animal.isWalkBack);

        // At 10 units the wolf attacks, with exactly one Attack routine and no wandering one, so
        // the attack is not started twice.
        player.transform.position = new Vector3(0, 0, 10);
        Run(3);
        Assert.True(animal.isAttacking);
        Assert.Single(animal.routines, r => r.name == "Attack");
        Assert.DoesNotContain(animal.routines, r => r.name == "MoveRandomly");
        Assert.Single(animal.routines, r => r.name == "AttackFalse" || r.name == "HitFalse");

        player.transform.position = new Vector3(0, 0, 100);
        Run(1.25f);
        Assert.False(animal.isAttacking);
        Assert.True(animal.isWalkFront);
        Assert.DoesNotContain(animal.routines, r => r.name == "Attack");
        Assert.Contains(animal.routines, r => r.name == "MoveRandomly");

        // A one-frame visit followed by leaving checks that wandering is not started a second
        // time: just one MoveRandomly routine remains.
        player.transform.position = new Vector3(0, 0, 10);
        Engine.Frame(Frame);
        player.transform.position = new Vector3(0, 0, 100);
        Run(1.25f);
        Assert.Single(animal.routines, r => r.name == "MoveRandomly");
        player.transform.position = new Vector3(0, 0, 10);
        Run(1.25f);
        Assert.True(animal.isAttacking);
    }

    [Fact]
    public void TheRivalBullStartsAfterFourSecondsChasesAndAttacksThenHeadsForItsGoal()
    {
        GameObject player = Make("Bull", z: 20, tag: "Player");
        GameObject goal = Make("Goal", x: -30, tag: "targetforAIbull");
        OpponentBull rival = Make("Rival").AddComponent<OpponentBull>();
        rival.gameObject.AddComponent<NavMeshAgent>().speed = 8;
        rival.gameObject.AddComponent<Animation>();
        Run(4.25f);
        Assert.Equal(new Vector3(0, 0, 0), rival.transform.position);
        Assert.True(rival.anim.IsPlaying("Run"));
        // Speed 8 moves 2 units a frame, so 10 frames cover the 20 units to the player.
        Run(2.5f);
        Assert.Equal(player.transform.position, rival.transform.position);
        Assert.True(rival.anim.IsPlaying("Attack"));

        rival.gameObject.SendMessage("OnCollisionEnter", new Collision(player));
        // From the player at (0, 0, 20), the goal at (-30, 0, 0) is about 36 units away, within
        // the 40 units that 20 frames cover.
        Run(5);
        Assert.Equal(goal.transform.position, rival.transform.position);
        Touch(rival.gameObject, goal);
        Engine.Frame(Frame);
        Assert.Null(Object.FindObjectOfType<OpponentBull>());
    }

    [Fact]
    public void PeopleSpawnEveryFewSecondsRunToTheirTargetAndAreRemovedThereOrFarAway()
    {
        Level(1);
        GameObject player = Make("Bull", tag: "Player");
        GameObject exit = Make("Exit", z: 40, tag: "targetforpeople");
        GameObject spot = Make("Spot", x: 10);
        People people = Make("People").AddComponent<People>();
        // A hidden prefab gets no frames itself; Instantiate gives an active copy with its
        // components' public fields, such as the agent's speed of 4 and the reward.
        GameObject prefab = Hidden();
        Person(prefab);
        // Both entries are the same, so whichever index the spawner picks, the person starts at
        // spot.
        people.man = new[] { prefab, prefab };
        people.positions = new[] { spot, spot };
        people.time = 2;
        // Eight frames, 2 s, reach the spawn time of 2.
        Run(2);
        BullHit person = Object.FindObjectOfType<BullHit>();
        Assert.Equal(spot.transform.position, person.transform.position);
        // Speed 4 moves 1 unit a frame, so four frames carry the person 4 units toward the exit.
        Run(1);
        Assert.True(person.anim.GetBool("run"));
        Assert.Equal(Vector3.MoveTowards(spot.transform.position, exit.transform.position, 4), person.transform.position);
        Touch(person.gameObject, exit);
        Engine.Frame(Frame);
        Assert.Null(Object.FindObjectOfType<BullHit>());

        Run(1);
        Assert.NotNull(Object.FindObjectOfType<BullHit>());
        // The next person appears one spawn interval later; moving the player to z -60 leaves that
        // person far away.
        player.transform.position = new Vector3(0, 0, -60);
        Engine.Frame(Frame);
        Assert.Null(Object.FindObjectOfType<BullHit>());
    }

    [Fact]
    public void PeopleEvadeANearPlayerOnEvenLevelsOnly()
    {
        foreach (int level in new[] { 1, 2 })
        {
            // Cleared on each pass so the first level's scene, clock and buttons do not carry into
            // the second.
            Engine.Clear();
            Level(level);
            Make("Bull", z: 3, tag: "Player");
            Make("Exit", z: -40, tag: "targetforpeople");
            BullHit person = Person(Make("Man"));
            Engine.Frame(Frame);
            Assert.Equal(level == 2, person.anim.GetBool("evade"));
        }
    }

    [Fact]
    public void KnockingPeopleDownCountsThemAndPaysTheirRewardsIntoTheBalance()
    {
        Level(1);
        GamePlay gamePlay = Play(man: 9);
        DisableScoreBoard board = Make("ScoreBoardManager").AddComponent<DisableScoreBoard>();
        board.scoreBoard = Hidden();
        board.scoreText = board.scoreBoard.AddComponent<Text>();
        board.target = Make("Balance", x: 100);
        GameObject player = Make("Bull", tag: "Player");
        player.AddComponent<AudioSource>();
        player.AddComponent<SetAttack>();
        Make("Exit", z: 40, tag: "targetforpeople");
        BullHit first = Person(Make("Man"), 30);
        BullHit second = Person(Make("Man"), 20);
        // The first frame runs Start on every script before any collision is sent.
        Engine.Frame(Frame);
        // Both men are hit before another frame, and the first is hit again after it; the board's
        // 50 is 30 + 20, so the repeated hit pays nothing more.
        player.SendMessage("OnCollisionEnter", new Collision(first.gameObject));
        player.SendMessage("OnCollisionEnter", new Collision(second.gameObject));
        Engine.Frame(Frame);
        player.SendMessage("OnCollisionEnter", new Collision(first.gameObject));
        Assert.True(player.GetComponent<AudioSource>().isPlaying);
        Assert.True(first.anim.GetBool("death"));
        Assert.Equal("50", board.scoreText.text);
        Assert.True(board.scoreBoard.activeSelf);

        // After 1.5 s the men are counted and gone while the balance waits; after 3 s it shows
        // 150, the default 100 plus the board's 50, and that balance is saved.
        Run(1.5f);
        Assert.Equal("2", gamePlay.manText.text);
        Assert.Null(Object.FindObjectOfType<BullHit>());
        Assert.Equal("100", gamePlay.balanceText.text);
        Run(1.5f);
        Assert.Equal("150", gamePlay.balanceText.text);
        Assert.False(board.scoreBoard.activeSelf);
        Assert.Equal(150, Saved().balance);
    }

    [Fact]
    public void TheAudienceShowsWhileThePlayerIsInsideItsTrigger()
    {
        AudienceActive audience = Make("Stand").AddComponent<AudienceActive>();
        audience.Data = new[] { Hidden(), Hidden() };
        GameObject player = Make("Bull", tag: "Player");
        Touch(audience.gameObject, player);
        Assert.All(audience.Data, crowd => Assert.True(crowd.activeSelf));
        Touch(audience.gameObject, player, "OnTriggerExit");
        Assert.All(audience.Data, crowd => Assert.False(crowd.activeSelf));
    }

    [Fact]
    public void TheDoorSlidesToItsTargetOnceItsTriggerOpensIt()
    {
        DoorOpen door = Make("Door").AddComponent<DoorOpen>();
        door.target = Make("DoorStop", x: 2);
        Run(1);
        Assert.Equal(new Vector3(0, 0, 0), door.transform.position);
        Assert.False(door.open);
        Touch(door.gameObject, Make("Sensor", tag: "triggerfordoor"));
        Assert.True(door.open);
        // Four frames after opening, the door is 1 unit along, halfway to the stop at x 2.
        Run(1);
        Assert.Equal(new Vector3(1, 0, 0), door.transform.position);
    }

    [Fact]
    public void TheTruckSwapsTheBullsOnceAndIsRemovedAtItsTarget()
    {
        MoveTruck truck = Make("Truck").AddComponent<MoveTruck>();
        truck.target = Make("Depot", z: 10);
        truck.position = Hidden();
        truck.bullToTransform = Hidden();
        truck.bullToDisable = Make("Bull");
        truck.disableCamera = Make("Camera");
        GameObject trigger = Make("Ramp", tag: "trigger");
        Touch(truck.gameObject, trigger);
        Assert.True(truck.position.activeSelf && truck.bullToTransform.activeSelf);
        Assert.False(truck.bullToDisable.activeSelf || truck.disableCamera.activeSelf);
        truck.disableCamera.SetActive(true);
        // A second touch after the camera is turned back on leaves it on, so the swap happens only
        // once.
        Touch(truck.gameObject, trigger);
        Assert.True(truck.disableCamera.activeSelf);

        // Seven frames, 1.75 s, leave the truck in the scene; the eighth, at 2 s, removes it at
        // its target 10 units away.
        Run(1.75f);
        Assert.NotNull(Object.FindObjectOfType<MoveTruck>());
        Engine.Frame(Frame);
        Assert.Null(Object.FindObjectOfType<MoveTruck>());
    }
}
