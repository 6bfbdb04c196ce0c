/*
 * Collects the points passed to Show on a score board. Once no Show has come for a few seconds, it
 * flies the board to target, adds the points to the saved balance and hides the board.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisableScoreBoard : MonoBehaviour
{
    public GameObject scoreBoard;
    public Text scoreText;
    public GameObject target;
    private Vector3 Startposition;
    private bool move;
    /// <summary>
    /// Static, so every instance shares one countdown; Show resets it to 3 and Update lowers it
    /// each frame.
    /// </summary>
    private static float time = 4;
    private int score;
    // Use this for initialization
    void Start()
    {
        move = false;
    }
    // Update is called once per frame
    void Update()
    {        
        time -= Time.deltaTime;
        if (time <= 0)
        {
            DisableBoard();
        }
        if (move)
        {
            // Taken from each frame's deltaTime, so the board flies at the same speed at any frame
            // rate.
            float step = 150 * Time.deltaTime;
            // Moves at 10 × 150 = 1500 units per second toward target.
            scoreBoard.transform.position = Vector2.MoveTowards(scoreBoard.transform.position, target.transform.position, 10 * step);
            if (scoreBoard.transform.position == target.transform.position)
            {
                SingltonClass.Instance.data.balance += score;
                SaveLoadManager.SaveData(SingltonClass.Instance.data);
                SaveLoadManager.LoadData();
                GamePlay.instance.balanceText.text= SingltonClass.Instance.data.balance.ToString();
                // Clearing score and restoring Startposition ready the board for the next Show.
                score = 0;
                move = false;
                scoreBoard.SetActive(false);
                scoreBoard.transform.position = Startposition;
            }
        }
    }
    public void Show(int value)
    {
        time = 3;
        score = score + value;
        if (scoreBoard.activeSelf == false)
        {
            scoreBoard.SetActive(true);
            // Recorded only when the board goes from hidden to shown, so it returns to where it
            // was before flying.
            Startposition = scoreBoard.transform.position;
        }
        scoreText.text = score.ToString();
    }
    void DisableBoard()
    {
        if (scoreBoard.activeSelf == true)
        {
            move = true;
        }
    }
}
