/*
 * Runs the chosen level: Start shows the objects of levels[CurrentLevel - 1], so levels needs an
 * entry for that level, starts its countdown and shows the saved balance. Each Update counts down
 * until the level ends. Once man reaches the level's count, Success unlocks and saves the next
 * level and shows its panel; otherwise, when the time reaches zero, the fail panel shows. Either
 * way, over stops every later check.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    public static GamePlay instance;
    // People knocked down in this level.
    public int man;
    public Text manText;
    public Text balanceText;
    public Levels[] levels;
    public GameObject successPanel;
    public GameObject failPanel;
    private Levels level;
    private float timeLeft;
    private bool over;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        level = levels[LevelSelection.instance.CurrentLevel - 1];
        level.LevelData.SetActive(true);
        timeLeft = level.Time;
        balanceText.text = SingltonClass.Instance.data.balance.ToString();
    }
    void Update()
    {
        if (over)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        // The count is checked before the time, so reaching it on the frame the time runs out
        // still wins.
        if (man >= level.man)
        {
            Success();
        }
        else if (timeLeft <= 0)
        {
            over = true;
            failPanel.SetActive(true);
        }
    }
    public void Success()
    {
        over = true;
        // Unlocks the next level unless it already is.
        int next = LevelSelection.instance.CurrentLevel + 1;
        if (SingltonClass.Instance.data.levelsUnlocked < next)
        {
            SingltonClass.Instance.data.levelsUnlocked = next;
        }
        SaveLoadManager.SaveData(SingltonClass.Instance.data);
        successPanel.SetActive(true);
    }
}
