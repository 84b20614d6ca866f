/*
 * Keeps the current score and step count in memory, plus three persistent counters: best score,
 * games played and return steps. Each counter is backed by its own PlayerPrefs key. The class is a
 * lazily created plain singleton rather than a component, so scene changes do not affect it, and
 * it loads all three counters on first access. Every change to a persistent counter is written to
 * PlayerPrefs immediately.
 */
using UnityEngine;

public class ScoreManager
{
    private static ScoreManager instance;
    public static ScoreManager Instance
    {
        get
        {
            // First access creates the instance and loads all saved counters; later accesses reuse
            // it.
            if (instance == null)
            {
                instance = new ScoreManager();
                instance.LoadHighestScore();
                instance.LoadGameNumber();
                instance.LoadReturnStep();
            }
            return instance;
        }
    }

    /// <summary>
    /// score and stepNumber are not persisted by this class.
    /// </summary>
    public int score;
    public int stepNumber;

    private int gameNumber;
    private int highestScore;
    private int returnStep;
    private string gameNumberKeys = "GAMENUMBER";
    private string highestScoreKeys = "HIGHESTSCORE";
    private string returnStepKeys = "RETURNSTEP";

    /// <summary>
    /// 加载历史最高得分
    /// </summary>
    private void LoadHighestScore()
    {
        // A missing key yields 0 for each counter, and the Load methods do not write that default
        // back.
        if (PlayerPrefs.HasKey(highestScoreKeys))
        {
            highestScore = PlayerPrefs.GetInt(highestScoreKeys);
        }
        else
        {
            highestScore = 0;
        }
    }

    /// <summary>
    /// 保存历史最高得分
    /// </summary>
    private void SaveHighestScore()
    {
        PlayerPrefs.SetInt(highestScoreKeys, highestScore);
    }

    /// <summary>
    /// 设置历史最高得分
    /// </summary>
    public void SetHighestScore()
    {
        // Equal or lower scores leave the stored best untouched, so nothing is written unless a
        // score is strictly higher.
        if (score <= highestScore)
        {
            return;
        }
        highestScore = score;
        SaveHighestScore();
    }

    /// <summary>
    /// 获得历史最高得分
    /// </summary>
    public int GetHighestScore()
    {
        return highestScore;
    }

    //--------------------------------------------------

    /// <summary>
    /// 加载游戏玩的次数
    /// </summary>
    private void LoadGameNumber()
    {
        if (PlayerPrefs.HasKey(gameNumberKeys))
        {
            gameNumber = PlayerPrefs.GetInt(gameNumberKeys);
        }
        else
        {
            gameNumber = 0;
        }
    }

    /// <summary>
    /// 保存玩游戏的次数
    /// </summary>
    private void SaveGameNumber()
    {
        PlayerPrefs.SetInt(gameNumberKeys, gameNumber);
    }

    /// <summary>
    /// 增加游戏次数
    /// </summary>
    public void IncreaseGameNumber()
    {
        // GameStatusManager.SetGameOver calls this once per game over.
        gameNumber++;
        SaveGameNumber();
    }

    /// <summary>
    /// 获取游戏玩的次数
    /// </summary>
    public int GetGameNumber()
    {
        return gameNumber;
    }

    //---------------------------------------------------

    /// <summary>
    /// 读取步数
    /// </summary>
    private void LoadReturnStep()
    {
        if (PlayerPrefs.HasKey(returnStepKeys))
        {
            returnStep = PlayerPrefs.GetInt(returnStepKeys);
        }
        else
        {
            returnStep = 0;
        }
    }

    /// <summary>
    /// 保存步数
    /// </summary>
    private void SaveReturnStep()
    {
        PlayerPrefs.SetInt(returnStepKeys, returnStep);
    }

    /// <summary>
    /// 增加步数
    /// </summary>
    public void IncreaseReturnStep(int value = 1)
    {
        // Callers add 2 after the reward video and 3 on each new calendar day.
        returnStep += value;
        SaveReturnStep();
    }

    /// <summary>
    /// 减少步数
    /// </summary>
    public void ReduceReturnStep(int value = 1)
    {
        // No floor is applied; reducing by more than the stored amount saves a negative value.
        returnStep -= value;
        SaveReturnStep();
    }

    /// <summary>
    /// 获取金币数量
    /// </summary>
    public int GetReturnStep()
    {
        // Returns the stored return-step counter.
        return returnStep;
    }
}
