using UnityEngine;

public class GameData
{
    /// <summary>
    /// 这次游戏是第几次进入(0开始)
    /// </summary>
    public static int ThisGameTimes;
    /// <summary>
    /// 判断是否不需要主页可以立刻开始游戏(场景重载后)
    /// </summary>
    public static bool StartGameImmediately = false;
    /// <summary>
    /// 当次游戏的成绩
    /// </summary>
    public static int nowScore;
    /// <summary>
    /// 历史最高分
    /// </summary>
    public static int bestScore
    {
        get
        {
            // GetInt returns 0 when the key is absent, so the best score reads 0 until one is
            // saved.
            return PlayerPrefs.GetInt("BestScore");
        }
        set { PlayerPrefs.SetInt("BestScore", value); }
    }
}
