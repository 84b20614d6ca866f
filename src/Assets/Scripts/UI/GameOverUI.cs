/*
 * Game-over panel that fills the score texts from ScoreManager when shown and sends Retry or Back
 * to GameStatusManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour
{
    [Header("UI Text")]
    public GameObject scoreText;
    public GameObject highestScoreText;

    /// <summary>
    /// Runs on each activation, so the scores must be final before the panel is enabled.
    /// </summary>
    private void OnEnable()
    {
        scoreText.GetComponent<Text>().text = ScoreManager.Instance.score.ToString();
        highestScoreText.GetComponent<Text>().text = ScoreManager.Instance.GetHighestScore().ToString();
    }
    public void OnRetryClick()
    {
        GameStatusManager.Instance.SetGame();
    }

    public void OnBackClick()
    {
        // The banner is closed here because SetMenu does not close it.
        SDK_Manager.instance.CloseBanner();
        GameStatusManager.Instance.SetMenu();
    }
}
