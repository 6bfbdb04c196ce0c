public class SingltonClass
{
    static SingltonClass instance;
    public GameData data;

    public static SingltonClass Instance
    {
        get
        {
            if (instance == null)
            {
                // Set before loading, since LoadData reads the data back into this instance.
                instance = new SingltonClass();
                instance.data = new GameData();
                SaveLoadManager.LoadData();
            }
            return instance;
        }
    }
}
