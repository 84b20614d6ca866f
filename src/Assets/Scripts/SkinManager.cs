/*
 * Drives the skin screen. On enable it shows the item list, hides the unlock panel, gathers every
 * SkinItem under itemsContent and shows how many are unlocked. Panels are switched through
 * CanvasGroups rather than deactivation, so items keep running while hidden. JudgeIsUnlock holds
 * the unlock rule for each skin ID and is shared with SkinItem.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinManager : MonoBehaviour
{
    public GameObject itemsContent;
    public CanvasGroup SkinItemsPanel;
    public CanvasGroup SkinUnlockPanel;
    public Text UnlockSkinNumber;

    private SkinItem[] skinList;
    /// <summary>
    /// Static so SkinUnlockPanel can request a recount; Update clears it and refreshes the text.
    /// </summary>
    public static bool unlockSkinNumberChange;

    private void OnEnable()
    {
        DisableUI(SkinUnlockPanel);
        EnableUI(SkinItemsPanel);
        // Gathered on each enable. GetUnlockSkinNumber depends on it, so Update's recount needs
        // OnEnable to have run first.
        skinList = itemsContent.GetComponentsInChildren<SkinItem>();
        UnlockSkinNumber.text = GetUnlockSkinNumber().ToString();
    }

    void Update()
    {
        if (unlockSkinNumberChange)
        {
            unlockSkinNumberChange = false;
            UnlockSkinNumber.text = GetUnlockSkinNumber().ToString();
        }
    }

    /// <summary>
    /// Hides the panel visually and stops input and raycasts while leaving the object active.
    /// </summary>
    public static void DisableUI(CanvasGroup tCanvasGroup)
    {
        tCanvasGroup.alpha = 0;
        tCanvasGroup.interactable = false;
        tCanvasGroup.blocksRaycasts = false;
    }

    public static void EnableUI(CanvasGroup tCanvasGroup)
    {
        tCanvasGroup.alpha = 1;
        tCanvasGroup.interactable = true;
        tCanvasGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// 获取一共解锁了几套皮肤
    /// </summary>
    private int GetUnlockSkinNumber()
    {
        int i = 0;
        // Counts by JudgeIsUnlock, which covers both a stored 1 under "SKIN<ID>" and a currently
        // met condition.
        for (int j = 0; j < skinList.Length; j++)
        {
            if (JudgeIsUnlock(skinList[j].ID))
            {
                i++;
            }
        }
        return i;
    }

    /// <summary>
    /// 判断某套皮肤是否解锁
    /// </summary>
    public static bool JudgeIsUnlock(int ID)
    {
        // A stored 1 unlocks any ID before the per-ID rules run.
        if (PlayerPrefs.HasKey("SKIN" + ID) && PlayerPrefs.GetInt("SKIN" + ID) == 1)
        {
            return true;
        }
        switch (ID)
        {
            // ID 0 is always unlocked. With a best score of 120, ID 1 (needs 100) passes while IDs
            // 7 (150) and 8 (200) fail.
            case 0:
                return true;
            case 1:
                if (ScoreManager.Instance.GetHighestScore() >= 100)
                {
                    return true;
                }
                break;
            case 2:
                // ID 2 unlocks at 15 games only when isShowOrNot is "2"; otherwise it falls
                // through to false.
                if (KeyWord.instance.isShowOrNot == "2")
                {
                    if (ScoreManager.Instance.GetGameNumber() >= 15)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                break;
            case 3:
                if (ScoreManager.Instance.GetGameNumber() >= 20)
                {
                    return true;
                }
                break;
            case 4:
                if (ScoreManager.Instance.GetGameNumber() >= 50)
                {
                    return true;
                }
                break;
            case 5:
                // IDs 5 and 6 use TimeManager's login-day count and need 3 and 5 days.
                if (TimeManager.instance.GetContinueLoginDays() >= 3)
                {
                    return true;
                }
                break;
            case 6:
                if (TimeManager.instance.GetContinueLoginDays() >= 5)
                {
                    return true;
                }
                break;
            case 7:
                if (ScoreManager.Instance.GetHighestScore() >= 150)
                {
                    return true;
                }
                break;
            case 8:
                if (ScoreManager.Instance.GetHighestScore() >= 200)
                {
                    return true;
                }
                break;
            // Unknown IDs are locked.
            default:
                break;
        }
        return false;
    }
}
