/*
 * On enable, compares today's date with the date saved in PlayerPrefs. On a change it counts a
 * login day, grants three return steps and resets the advert-button flag, then reports that flag
 * to the SDK. The flag is forced to 2 whenever KeyWord.instance.isShowOrNot is "2". Other scripts
 * read the login-day count for skin unlocks and set the flag after a reward video.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    public static TimeManager instance;

    /// <summary>
    /// Stored as Y*10000 + M*100 + D, so month 3 day 5 ends in 0305 and two different days never
    /// share a value.
    /// </summary>
    private int dateTimeData; //获得日期信息
    private int continueLoginDays; //连续登录天数
    private int isShowADButton; //是否显示广告按钮

    private string dateTimeDataPlayerPrefsKey = "DATETIMEDATA"; //用于储存日期信息
    private string continueLoginDaysPlayerPrefsKey = "CONTINUELOGINDAYS"; //用作储存连续登录天数
    private string isShowADButtonPlayerPrefsKey = "ISSHOWADBUTTON"; //用于储存是否显示广告按钮

    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {
        TimeOperation();
        // TimeOperation runs first so isShowADButton holds the loaded or reset value before it is
        // sent.
        if (KeyWord.instance.isShowOrNot != "2")
        {
            SDK_Manager.instance.IsShowADButton(isShowADButton.ToString());
        }
        else
        {
            SDK_Manager.instance.IsShowADButton(KeyWord.instance.isShowOrNot);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void SaveDateTimeData()
    {
        PlayerPrefs.SetInt(dateTimeDataPlayerPrefsKey, dateTimeData);
    }

    private void LoadDateTimeData()
    {
        if (PlayerPrefs.HasKey(dateTimeDataPlayerPrefsKey))
        {
            dateTimeData = PlayerPrefs.GetInt(dateTimeDataPlayerPrefsKey);
        }
        else
        {
            dateTimeData = 0;
            SaveDateTimeData();
        }
    }

    private void SaveContinueLoginDays()
    {
        PlayerPrefs.SetInt(continueLoginDaysPlayerPrefsKey, continueLoginDays);
    }

    private void LoadContinueLoginDays()
    {
        if (PlayerPrefs.HasKey(continueLoginDaysPlayerPrefsKey))
        {
            continueLoginDays = PlayerPrefs.GetInt(continueLoginDaysPlayerPrefsKey);
        }
        else
        {
            continueLoginDays = 0;
            SaveContinueLoginDays();
        }
    }

    private void LoadADButtonIsShow()
    {
        if (PlayerPrefs.HasKey(isShowADButtonPlayerPrefsKey))
        {
            isShowADButton = PlayerPrefs.GetInt(isShowADButtonPlayerPrefsKey);
        }
        else
        {
            // Defaults to 1 when the key is missing, without saving it.
            isShowADButton = 1;
        }
    }

    private void SaveADButtonIsShow()
    {
        PlayerPrefs.SetInt(isShowADButtonPlayerPrefsKey, isShowADButton);
    }

    /// <summary>
    /// Persists the value and sends it to the SDK as a string; ADUIManager passes 0 once the reward
    /// is used.
    /// </summary>
    public void SetIsShowADButton(int value)
    {
        isShowADButton = value;
        SaveADButtonIsShow();
        SDK_Manager.instance.IsShowADButton(value.ToString());
    }

    /// <summary>
    /// 获得连续登录天数
    /// </summary>
    public int GetContinueLoginDays()
    {
        return continueLoginDays;
    }

    /// <summary>
    /// 时间操作
    /// </summary>
    private void TimeOperation()
    {
        int newDateTimeData = System.DateTime.Now.Year * 10000 + System.DateTime.Now.Month * 100 + System.DateTime.Now.Day;
        LoadDateTimeData();
        LoadContinueLoginDays();
        if (KeyWord.instance.isShowOrNot != "2")
        {
            LoadADButtonIsShow();
        }
        else
        {
            isShowADButton = 2;
        }

        // Any change of date counts, so the counter grows by one for each distinct day the object
        // is enabled, whether or not the days are adjacent. Enabling twice on the same day adds
        // nothing the second time.
        if (dateTimeData != newDateTimeData || dateTimeData == 0)
        {
            continueLoginDays++;
            if (KeyWord.instance.isShowOrNot != "2")
            {
                isShowADButton = 1;
                SaveADButtonIsShow();
            }
            else
            {
                isShowADButton = 2;
                SaveADButtonIsShow();
            }

            // The daily grant is three return steps; the new date and day count are saved after
            // it.
            ScoreManager.Instance.IncreaseReturnStep(3);
            dateTimeData = newDateTimeData;

            SaveDateTimeData();
            SaveContinueLoginDays();
        }
    }
}
