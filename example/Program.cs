// Plays Unity's part for one level-1 scene: builds the objects, tags and fields that a scene file
// would hold, holds the attack button, delivers the collisions that physics would, runs the frames
// and prints what the scripts did.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

// Seconds per simulated frame; 0.125 is exact in binary, so Run's sums stay exact and Run(2) is 16
// frames, Run(1.5f) 12 and Run(3.5f) 28.
const float frame = 0.125f;

// The GameObject constructor puts the object in Engine.scene, so it takes part in frames as soon
// as it is made.
GameObject Make(string name, float x = 0, float z = 0, string tag = "Untagged")
{
    GameObject gameObject = new GameObject(name) { tag = tag };
    gameObject.transform.position = new Vector3(x, 0, z);
    return gameObject;
}
T Add<T>(string name, float x = 0, float z = 0, string tag = "Untagged") where T : Component
{
    return Make(name, x, z, tag).AddComponent<T>();
}
// Inactive objects are skipped by Engine.Frame, FindObjectOfType and FindGameObjectWithTag until a
// script calls SetActive(true) on them.
GameObject Hidden(string name)
{
    GameObject gameObject = new GameObject(name);
    gameObject.SetActive(false);
    return gameObject;
}
// Runs whole frames until the summed time reaches seconds, so a length that is not a multiple of
// frame rounds up to the next frame.
void Run(float seconds)
{
    for (float time = 0; time < seconds; time += frame)
    {
        Engine.Frame(frame);
    }
}
void Say(string line)
{
    System.Console.WriteLine(line);
}

// CurrentLevel starts at 1, so GamePlay plays levels[0] below.
Add<LevelSelection>("LevelSelection");
GamePlay gamePlay = Add<GamePlay>("GamePlay");
gamePlay.levels = new[]
{
    new Levels { Time = 60, LevelData = Hidden("Level 1"), man = 1 },
    new Levels { Time = 90, LevelData = Hidden("Level 2"), man = 3 },
};
gamePlay.manText = Add<Text>("ManText");
gamePlay.balanceText = Add<Text>("BalanceText");
gamePlay.successPanel = Hidden("SuccessPanel");
gamePlay.failPanel = Hidden("FailPanel");

DisableScoreBoard scoreBoard = Add<DisableScoreBoard>("ScoreBoardManager");
scoreBoard.scoreBoard = Hidden("ScoreBoard");
scoreBoard.scoreText = scoreBoard.scoreBoard.AddComponent<Text>();
scoreBoard.target = Make("BalanceIcon", 300);

MoveBehaviour bull = Add<MoveBehaviour>("Bull", tag: "Player");
bull.gameObject.AddComponent<SetAttack>();
bull.gameObject.AddComponent<AudioSource>();

BreakGate gate = Add<BreakGate>("Gate", z: 5);
gate.arrow = Hidden("Arrow");
gate.wall = new GameObject("Wall");
Rigidbody gateBody = gate.gameObject.AddComponent<Rigidbody>();
gateBody.isKinematic = true;

AnimalController cow = Add<AnimalController>("Cow", 10);
cow.target = Make("Pasture", 40);
cow.gameObject.AddComponent<NavMeshAgent>().speed = 8;
cow.gameObject.AddComponent<Animation>();

BullHit man = Add<BullHit>("Man", z: 20, tag: "opponentman");
man.gameObject.AddComponent<myreward>().reward = 50;
man.gameObject.AddComponent<Animator>();
man.gameObject.AddComponent<NavMeshAgent>().speed = 1;
Make("PeopleExit", z: 50, tag: "targetforpeople");

MissionTextTyping mission = Add<MissionTextTyping>("Mission");
mission.txt = mission.gameObject.AddComponent<Text>();
mission.story = new[] { "Break the gate, then knock a man down.", "Knock three men down." };

// Engine.Frame runs every new script's Awake before any Start, so GamePlay.Start already finds
// LevelSelection.instance; the balance it shows comes from any save an earlier run left in
// Application.persistentDataPath.
Engine.Frame(frame);
Say($"Mission after one frame: {mission.txt.text}");
Run((mission.story[0].Length - 1) * frame);
Say($"Mission, typed a letter a frame: {mission.txt.text}");
Say($"Balance {gamePlay.balanceText.text}; level 1 shown: {gamePlay.levels[0].LevelData.activeSelf}; arrow shown: {gate.arrow.activeSelf}");

// No button is held yet, so MoveBehaviour.attack is false for this hit.
gate.gameObject.SendMessage("OnCollisionEnter", new Collision(bull.gameObject));
Say($"Hit without the attack button: wall standing {gate.wall.activeSelf}");
Input.held.Add("Fire1");
for (int hit = 1; hit <= 3; hit++)
{
    // The frame runs MoveBehaviour.Update, which copies the held Fire1 into attack before the
    // collision is sent.
    Engine.Frame(frame);
    gate.gameObject.SendMessage("OnCollisionEnter", new Collision(bull.gameObject));
    Say($"Attacking hit {hit}: wall standing {gate.wall.activeSelf}, gate held {gateBody.isKinematic}");
}
// The cow's agent moves at most 8 × 0.125 = 1 unit a frame, so 16 frames bring it at most 16 units
// nearer the pasture, which starts 30 units away.
Run(2);
Say($"The cow runs: playing Run {cow.anim.IsPlaying("Run")}, now at {cow.transform.position} on its way to {cow.target.transform.position}");

// The collision goes to every script on the bull, with the man as the other object.
bull.gameObject.SendMessage("OnCollisionEnter", new Collision(man.gameObject));
Say($"The bull knocks the man down: reward shown {scoreBoard.scoreText.text}, death played {man.anim.GetBool("death")}");
Run(1.5f);
Say($"Men knocked down: {gamePlay.manText.text}; man removed: {Object.FindObjectOfType<BullHit>() == null}");
Run(3.5f);
Say($"The scoreboard flew to the balance and paid in: balance {gamePlay.balanceText.text}, scoreboard shown {scoreBoard.scoreBoard.activeSelf}; level won: {gamePlay.successPanel.activeSelf}");

// Fresh data followed by LoadData shows what the file now holds; with no file, the fresh defaults
// would print instead.
SingltonClass.Instance.data = new GameData();
SaveLoadManager.LoadData();
Say($"Saved in {Application.persistentDataPath}: balance {SingltonClass.Instance.data.balance}, levels unlocked {SingltonClass.Instance.data.levelsUnlocked}");
