/*
 * One entry in the skin list. On enable it ticks its toggle when its ID matches the saved
 * "USESKIN" value. On click it fills the shared SkinUnlockPanel with its picture and
 * unlock-condition image, decides whether the Use button is enabled, and swaps the list view for
 * the panel. Unlock state is read from "SKIN<ID>" in PlayerPrefs, falling back to
 * SkinManager.JudgeIsUnlock and persisting the result once the condition is met.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SkinItem : MonoBehaviour, IPointerClickHandler
{
    public enum SkinConditionType
    {
        SCORE,
        OTHER
    }

    /// <summary>
    /// CanvasGroup of the skin list; it is hidden when this item opens the panel.
    /// </summary>
    public CanvasGroup skinBG;
    /// <summary>
    /// CanvasGroup of the unlock panel, separate from the skinUnlockPanel component below, which
    /// holds the panel's widgets.
    /// </summary>
    public CanvasGroup SkinUnlockPanel;
    public SkinUnlockPanel skinUnlockPanel;
    public SkinConditionType conditionType;
    public int ID;
    public Sprite skinImage;
    public Sprite unlockCondition;
    public Sprite ID2UnlockCondition;
    public Toggle t_Toggle;
    public Texture acSkin;
    public int condition;
    private bool isUnlock;
    private int useSkinID;
    private string skinPlayerPrefsKey = "USESKIN";

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        GetUseSkin();
        JudgeIsUseSkin();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 获取当前正在使用的皮肤ID
    /// </summary>
    private void GetUseSkin()
    {
        //获取当前皮肤的ID
        if (PlayerPrefs.HasKey(skinPlayerPrefsKey))
        {
            // A missing key means skin 0, so item 0 is ticked on first run.
            useSkinID = PlayerPrefs.GetInt(skinPlayerPrefsKey);
        }
        else
        {
            useSkinID = 0;
        }
    }

    /// <summary>
    /// 判定 Toggle 是否勾选
    /// </summary>
    private void JudgeIsUseSkin()
    {
        // Re-reads the key, so the check stays current even when called on its own.
        GetUseSkin();
        if (ID == useSkinID)
        {
            t_Toggle.isOn = true;
        }
        else
        {
            t_Toggle.isOn = false;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // 把自己赋值过去
        skinUnlockPanel.t_SkinItem = this;

        // 初始化面板上的条件状态
        skinUnlockPanel.skinImage.sprite = skinImage;
        if (unlockCondition == null)
        {
            // With no condition sprite, the condition image is made fully transparent. Otherwise
            // the Vector4 converts to a Color with components far above 1, which shows the image
            // opaque.
            skinUnlockPanel.condition.color = new Vector4(0f, 0f, 0f, 0f);
        }
        else
        {
            skinUnlockPanel.condition.color = new Vector4(255f, 255f, 255f, 255f);
        }

        //根据不同类型的皮肤，调节不同的大小
        if (conditionType == SkinConditionType.SCORE)
        {
            skinUnlockPanel.condition.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(625, 42);
        }
        else
        {
            skinUnlockPanel.condition.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(450, 50);
        }
        Debug.Log("SkinitmenID: " + ID);
        skinUnlockPanel.condition.sprite = unlockCondition;
        // For ID 2 only, a different condition image is used when KeyWord.instance.isShowOrNot is
        // "2".
        if (ID == 2 && KeyWord.instance.isShowOrNot == "2")
        {
            skinUnlockPanel.condition.sprite = ID2UnlockCondition;
        }
        LoadIsUnlock();                                     //选中后，从数据库中读取当前皮肤是否被解锁

        // ID 2 is usable regardless of unlock state whenever the flag is not "2";
        // SkinUnlockPanel.OnUseClick then handles it.
        if ((isUnlock || (ID == 2 && KeyWord.instance.isShowOrNot != "2")))
        {
            skinUnlockPanel.UseButton.interactable = true;
        }
        else
        {
            skinUnlockPanel.UseButton.interactable = false;
        }

        // 切换面板
        SkinManager.DisableUI(skinBG);
        SkinManager.EnableUI(SkinUnlockPanel);

    }

    private void LoadIsUnlock()
    {
        // A stored value wins: 1 means unlocked, and any other stored value means locked even if
        // the condition is met.
        if (PlayerPrefs.HasKey("SKIN" + ID))
        {
            if (PlayerPrefs.GetInt("SKIN" + ID) == 1)
            {
                isUnlock = true;
            }
            else
            {
                isUnlock = false;
            }
        }
        else
        {
            // Once the condition holds, 1 is saved, so the skin stays unlocked even if the
            // condition later fails.
            if (SkinManager.JudgeIsUnlock(ID))
            {
                isUnlock = true;
                SaveIsUnlock(1);
            }
            else
            {
                isUnlock = false;
            }
        }
    }

    private void SaveIsUnlock(int value)
    {
        PlayerPrefs.SetInt("SKIN" + ID, value);
    }
}
