using UnityEngine;

public class LevelSelection : MonoBehaviour
{
    public static LevelSelection instance;
    // Counted from 1.
    public int CurrentLevel = 1;

    void Awake()
    {
        instance = this;
    }
    public void SelectLevel(int level)
    {
        // A locked level is refused and CurrentLevel stays.
        if (level <= SingltonClass.Instance.data.levelsUnlocked)
        {
            CurrentLevel = level;
        }
    }
}
