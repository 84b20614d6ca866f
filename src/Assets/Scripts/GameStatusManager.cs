/*
 * Holds the global game state and switches between menu, play and game-over. Each switch sets the
 * state, swaps UI panels through UIManager, toggles the player and calls the SDK for banner and
 * interstitial adverts. It also loads the sound setting and applies the chosen cube skin texture
 * from PlayerPrefs. Other scripts request a skin reapply by setting isChangeSkin, which Update
 * honours only while in the menu. The Escape key returns to the menu from any non-menu state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameStatusManager : MonoBehaviour
{
    public static GameStatusManager Instance;

    public enum GameState
    {
        MENU,
        GAME,
        GAMEOVER,
        PAUSE
    }

    public GameState gameState;

    //声音
    public bool isCameraMobile;
    /// <summary>
    /// Loaded from PlayerPrefs at Start; SaveIsPlaySound writes it back.
    /// </summary>
    public bool isPlaySound;

    public GameObject player;

    //退回步数
    public int returnNumber;
    public bool isStart;
    public bool isChangeSkin;

    GameObject cubes;

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        LoadIsPlaySound();
        SetSkin();
        SetMenu();

    }

    // Update is called once per frame
    void Update()
    {
        // Skin changes made in the skin panel are applied here, deferred until the menu state so a
        // running game keeps its texture.
        if (isChangeSkin && gameState == GameState.MENU)
        {
            isChangeSkin = false;
            SetSkin();
        }
        if (gameState == GameState.GAME || gameState == GameState.GAMEOVER || gameState == GameState.PAUSE)
        {
            // 监听Back按键
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SDK_Manager.instance.CloseBanner();
                SetMenu();
            }
        }
    }

    private void SetSkin()
    {
        if (PlayerPrefs.HasKey("USESKIN"))
        {
            // "USESKIN" holds the selected skin ID. A value of 0 or a missing key means no
            // texture; any other ID loads Resources "Skin/<ID>", so ID 3 loads "Skin/3".
            int skinNumber = PlayerPrefs.GetInt("USESKIN");
            if (skinNumber != 0)
            {
                GameObject.FindGameObjectWithTag("CubeList").GetComponent<Renderer>().material.mainTexture = (Texture)Resources.Load("Skin/" + skinNumber);
            }
            else
            {
                GameObject.FindGameObjectWithTag("CubeList").GetComponent<Renderer>().material.mainTexture = null;
            }
        }
        else
        {
            GameObject.FindGameObjectWithTag("CubeList").GetComponent<Renderer>().material.mainTexture = null;
        }
    }

    public void SetGame()
    {
        // SetFade shows the fade overlay first, and StartFade then fades it out after the UI has
        // been switched behind it.
        UIManager.Instance.SetFade();
        // 切换为游戏状态
        gameState = GameState.GAME;
        // Every new game starts with returnNumber reset to 2.
        returnNumber = 2;
        isStart = true;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<CameraManager>().isMagnify = true;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().orthographicSize = 6;

        // 切换UI渲染
        UIManager.Instance.GameStatus();
        UIManager.Instance.StartFade();

        player.SetActive(true);

        SDK_Manager.instance.ShowBanner();
        // The player is activated before ResetPlayer is called on it.
        player.GetComponent<Player>().ResetPlayer();
    }

    public void SetMenu()
    {
        UIManager.Instance.SetFade();
        // 切换为菜单状态
        gameState = GameState.MENU;

        // 切换UI渲染
        UIManager.Instance.StartStatus();
        UIManager.Instance.StartFade();


        player.SetActive(false);
    }

    public void SetGameOver()
    {
        // 切换为结束状态
        gameState = GameState.GAMEOVER;

        // After the interstitial call, the high score is updated before GameOverStatus activates
        // GameOverUI, whose OnEnable reads both scores; swapping these steps would show the old
        // best.
        SDK_Manager.instance.ShowInsert();

        // 设置最高分
        ScoreManager.Instance.SetHighestScore();

        // 切换UI渲染
        UIManager.Instance.GameOverStatus();

        // 增加游戏次数
        ScoreManager.Instance.IncreaseGameNumber();
    }

    /// <summary>
    /// 加载声音是否开启
    /// </summary>
    private void LoadIsPlaySound()
    {
        // A missing key defaults to 1, so sound is on for a first run.
        if (PlayerPrefs.GetInt("IsPlaySound", 1) == 1)
        {
            isPlaySound = true;
        }
        else
        {
            isPlaySound = false;
        }
    }

    /// <summary>
    /// 保存声音是否开启
    /// </summary>
    public void SaveIsPlaySound()
    {
        if (isPlaySound)
        {
            PlayerPrefs.SetInt("IsPlaySound", 1);
        }
        else
        {
            PlayerPrefs.SetInt("IsPlaySound", 0);
        }
    }
}
