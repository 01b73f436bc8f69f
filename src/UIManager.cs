/*
 * Switches between four panels on GameManager's events and shows scores from GameData. Each
 * handler activates exactly one of ready, start, pause and over. GameStart also decides the hand
 * hint, counts the start and resets the current score. AddScore lifts the stored best whenever the
 * current score passes it, and DisplayScore writes both the in-game and game-over texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    public GameObject ready, start, pause, over, handHint;
    public Text ingameScoreText, ingameBestText, overScoreText, overBestText;

    void OnEnable()
    {
        // GameManager.Instance must already be set by its Awake when this runs.
        GameManager.Instance.ReadyEvent += GameReady;
        GameManager.Instance.StartEvent += GameStart;
        GameManager.Instance.PauseEvent += GamePause;
        GameManager.Instance.OverEvent += GameOver;
    }

    void OnDisable()
    {
        GameManager.Instance.ReadyEvent -= GameReady;
        GameManager.Instance.StartEvent -= GameStart;
        GameManager.Instance.PauseEvent -= GamePause;
        GameManager.Instance.OverEvent -= GameOver;
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        DisplayScore();

    }

    void GameReady()
    {
        ready.SetActive(true);
        start.SetActive(false);
        pause.SetActive(false);
        over.SetActive(false);
    }
    void GameStart()
    {
        // ThisGameTimes is static and survives scene reloads, so the hint shows only on the first
        // start after launch.
        if (GameData.ThisGameTimes == 0)
        {
            handHint.SetActive(true);
        }
        else
        {
            handHint.SetActive(false);
        }
        GameData.ThisGameTimes++;

        RestScore();

        ready.SetActive(false);
        start.SetActive(true);
        pause.SetActive(false);
        over.SetActive(false);
    }
    void GamePause()
    {
        ready.SetActive(false);
        start.SetActive(false);
        pause.SetActive(true);
        over.SetActive(false);
    }
    void GameOver()
    {
        ready.SetActive(false);
        start.SetActive(false);
        pause.SetActive(false);
        over.SetActive(true);
    }

    #region Score
    /// <summary>
    /// 增加成绩
    /// </summary>
    /// <param name="score"> 2:爆头;1:击中</param>
    public void AddScore(int score)
    {
        GameData.nowScore += score;

        // bestScore reads and writes PlayerPrefs directly; for example, nowScore 5 against best 4
        // stores 5 at once.
        if (GameData.nowScore > GameData.bestScore)
        {
            GameData.bestScore = GameData.nowScore;
        }
        DisplayScore();

    }
    /// <summary>
    /// 重置成绩
    /// </summary>
    public void RestScore()
    {
        GameData.nowScore = 0;
        DisplayScore();
    }
    /// <summary>
    /// 更新Score
    /// </summary>
    public void DisplayScore()
    {
        ingameScoreText.text = "Score:" + GameData.nowScore;
        ingameBestText.text = "Best:" + GameData.bestScore;
        overScoreText.text = "Score:" + GameData.nowScore;
        overBestText.text = "Best:" + GameData.bestScore;
        // Hides the in-game best text when the stored best is 0, as on a run with no saved score.
        if (GameData.bestScore == 0)
        {
            ingameBestText.gameObject.SetActive(false);
        }
    }
    #endregion
}
