/*
 * Drives the in-game HUD. While the game state is GAME, each frame copies the current score and
 * stored undo count from ScoreManager into the text fields, and shows or hides the undo button's
 * container based on GameStatusManager flags. A click on the undo button spends a stored undo on
 * Player.ReturnStep; with none stored, it pauses and opens an ad prompt, whose buttons resume
 * GAME. GameStatusManager.returnNumber is a per-game counter that every undo path decrements.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour
{
    public GameObject scoreText;
    public GameObject ADReturnStepPanel;
    public Text returnStepNumberText;
    private GameObject player, cubes;

    /// <summary>
    /// Set by the click handlers once returnNumber reaches zero or below; Update then hides the
    /// undo container once and clears it.
    /// </summary>
    private bool returnNumberIsOverInThisGame;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnEnable()
    {
        // Hides the ad prompt on every enable, so a prompt left open earlier is not shown again.
        ADReturnStepPanel.SetActive(false);
    }


    // Update is called once per frame
    void Update()
    {
        // Texts refresh only in GAME, so while paused for the ad prompt the shown values stay
        // frozen.
        if (GameStatusManager.Instance.gameState == GameStatusManager.GameState.GAME)
        {
            scoreText.GetComponent<Text>().text = ScoreManager.Instance.score.ToString();
            returnStepNumberText.text = ScoreManager.Instance.GetReturnStep().ToString();
        }

        //点击开始游戏按钮后，显示悔棋按钮
        if(GameStatusManager.Instance.isStart == true && GameStatusManager.Instance.returnNumber == 2)
        {
            // Clearing isStart makes the show happen once per start, and only when returnNumber is
            // exactly 2 at that moment.
            GameStatusManager.Instance.isStart = false;
            // The container two levels above the count text is toggled as the undo button.
            returnStepNumberText.transform.parent.parent.gameObject.SetActive(true);
        }

        //当本次游戏广告悔棋次数用完时进行下列操作
        if (returnNumberIsOverInThisGame && GameStatusManager.Instance.returnNumber <= 0)
        {
            returnNumberIsOverInThisGame = false;
            returnStepNumberText.transform.parent.parent.gameObject.SetActive(false);
        }
    }

    //悔棋按钮点击事件
    public void OnReturnStepButtonClick()
    {
        cubes = GameObject.FindGameObjectWithTag("CubeList");
        // With no children under the CubeList object there is nothing to undo, so the click does
        // nothing.
        if (cubes.transform.childCount > 0)
        {
            if (ScoreManager.Instance.GetReturnStep() > 0)
            {
                //如果当前悔棋次数大于0，则执行悔棋操作，消耗一次悔棋次数
                GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ReturnStep();
                ScoreManager.Instance.ReduceReturnStep(1);
                // Both counters drop by one: e.g. returnNumber 1 becomes 0, the flag is set and
                // the next Update hides the button.
                GameStatusManager.Instance.returnNumber--;
                if(GameStatusManager.Instance.returnNumber <= 0)
                {
                    returnNumberIsOverInThisGame = true;
                }
            }
            else
            {
                //判断当前悔棋次数，小于1则弹出广告观看提示框
                ADReturnStepPanel.SetActive(true);
                //同时游戏暂停
                GameStatusManager.Instance.gameState = GameStatusManager.GameState.PAUSE;
            }
        }
    }

    //广告悔棋 点击
    public void OnADReturnClick()
    {
        SDK_Manager.instance.ShowVideoStatic();
        // Undo runs right after the video call and uses no stored undo; only returnNumber
        // decreases.
        GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().ReturnStep();
        //执行悔棋操作
        GameStatusManager.Instance.returnNumber--;
        if (GameStatusManager.Instance.returnNumber <= 0)
        {
            returnNumberIsOverInThisGame = true;
        }
        GameStatusManager.Instance.gameState = GameStatusManager.GameState.GAME;
        ADReturnStepPanel.SetActive(false);
    }

    //广告悔棋关闭按钮 点击
    public void OnADCloseClick()
    {
        // Closing resumes play with no undo performed.
        GameStatusManager.Instance.gameState = GameStatusManager.GameState.GAME;
        ADReturnStepPanel.SetActive(false);
    }
}
