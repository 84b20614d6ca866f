/*
 * Controls the main menu. On enable it hides the skin and undo panels through UIManager, fills the
 * high score and undo count texts, and sets the sound icon. Update keeps the high score and button
 * count current every frame and forwards Escape to SDK_Manager.OnPressBack. The sound button flips
 * GameStatusManager.isPlaySound, saves it with SaveIsPlaySound and swaps the icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuUI : MonoBehaviour
{
    public Text historyScoreText;
    public GameObject SkinPanel;//皮肤面板
    public GameObject ReturnStepSkillPanel;//悔棋面板
    public Text returnStepNumber;
    /// <summary>
    /// Set only in OnEnable, so it keeps the count from when the menu was enabled.
    /// </summary>
    public Text returnStepNumberPropmtText;

    public Image soundButtonImage;
    /// <summary>
    /// Needs at least two sprites: index 0 is shown with sound on, index 1 with sound off.
    /// </summary>
    public Sprite[] soundImageList;

    private void OnEnable()
    {
        UIManager.Instance.DisableUI(SkinPanel);
        UIManager.Instance.DisableUI(ReturnStepSkillPanel);
        historyScoreText.text = ScoreManager.Instance.GetHighestScore().ToString();
        //初始化悔棋按钮纸上的悔棋次数
        returnStepNumber.text = ScoreManager.Instance.GetReturnStep().ToString();
        //初始化悔棋界面上的悔棋次数
        returnStepNumberPropmtText.text = ScoreManager.Instance.GetReturnStep().ToString();
        LoadSoundButtonImage();
    }


    private void Update()
    {
        historyScoreText.text = ScoreManager.Instance.GetHighestScore().ToString();
        // Only the button count is refreshed per frame, not the prompt text.
        returnStepNumber.text = ScoreManager.Instance.GetReturnStep().ToString();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SDK_Manager.instance.OnPressBack();
        }
    }


    //点击皮肤按钮
    public void OnSkinClick()
    {
        UIManager.Instance.EnableUI(SkinPanel);
    }

    //点击悔棋按钮
    public void OnReturnSkillClick()
    {
        UIManager.Instance.EnableUI(ReturnStepSkillPanel);
    }
    //点击悔棋界面的关闭按钮
    public void OnReturnCloseClick()
    {
        UIManager.Instance.DisableUI(ReturnStepSkillPanel);
    }

    //皮肤面板关闭按钮的事件
    public void OnCloseSkinClick()
    {
        UIManager.Instance.DisableUI(SkinPanel);
    }

    //音效按钮
    public void OnSoundButtonClick()
    {
        // The two branches cover both values, so each click flips the setting exactly once and
        // saves it immediately.
        if (GameStatusManager.Instance.isPlaySound)
        {
            //关闭音效
            GameStatusManager.Instance.isPlaySound = false;
            //保存状态到本地
            GameStatusManager.Instance.SaveIsPlaySound();

            //更新按钮信息
            soundButtonImage.sprite = soundImageList[1];
        }
        else if (!GameStatusManager.Instance.isPlaySound)
        {
            //播放音效
            GameStatusManager.Instance.isPlaySound = true;
            //保存状态到本地
            GameStatusManager.Instance.SaveIsPlaySound();
            //更新按钮信息
            soundButtonImage.sprite = soundImageList[0];
        }
    }

    //初始化声音按钮
    private void LoadSoundButtonImage()
    {
        // Uses the same index mapping as the toggle, so the icon matches the saved setting when
        // the menu opens.
        if (GameStatusManager.Instance.isPlaySound)
        {
            soundButtonImage.sprite = soundImageList[0];
        }
        else
        {
            soundButtonImage.sprite = soundImageList[1];
        }
    }
}
