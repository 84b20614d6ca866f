/*
 * Handles the buttons of the shared unlock panel for whichever SkinItem last opened it. It saves
 * the chosen skin ID under "USESKIN" and flags GameStatusManager to reapply the texture.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkinUnlockPanel : MonoBehaviour
{
    /// <summary>
    /// Set by SkinItem.OnPointerClick; it must be assigned before either button handler runs.
    /// </summary>
    public SkinItem t_SkinItem;
    public Image condition;
    public Image skinImage;
    public Button UseButton;
    public GameObject Cubes;
    private string skinKeys = "USESKIN"; //计算使用的是第几块皮肤


    public void OnOKClick()
    {
        SkinManager.DisableUI(t_SkinItem.SkinUnlockPanel);
        SkinManager.EnableUI(t_SkinItem.skinBG);
    }

    public void OnUseClick()
    {
        // Other IDs are saved directly, since the Use button is only interactable for them when
        // they are unlocked.
        if (t_SkinItem.ID != 2)
        {
            SaveUseSkin();
            t_SkinItem.t_Toggle.isOn = true;
            GameStatusManager.Instance.isChangeSkin = true;
        }
        else
        {
            // A stored value other than 1 leaves the selection unchanged, but the panel still
            // closes.
            if (PlayerPrefs.HasKey("SKIN" + t_SkinItem.ID))
            {
                if (PlayerPrefs.GetInt("SKIN" + t_SkinItem.ID) == 1)
                {
                    SaveUseSkin();
                    t_SkinItem.t_Toggle.isOn = true;
                    GameStatusManager.Instance.isChangeSkin = true;
                }
            }
            else
            {
                // First use of skin 2 shows a native advert, marks the skin unlocked and asks
                // SkinManager to recount.
                SDK_Manager.instance.ShowNativeHall();
                PlayerPrefs.SetInt("SKIN" + t_SkinItem.ID, 1);
                SkinManager.unlockSkinNumberChange = true;
                SaveUseSkin();
                t_SkinItem.t_Toggle.isOn = true;
                GameStatusManager.Instance.isChangeSkin = true;
            }
        }

        SkinManager.DisableUI(t_SkinItem.SkinUnlockPanel);
        SkinManager.EnableUI(t_SkinItem.skinBG);
    }

    private void SaveUseSkin()
    {
        PlayerPrefs.SetInt(skinKeys, t_SkinItem.ID);
    }
}
