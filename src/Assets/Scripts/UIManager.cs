/*
 * Switches between the start, game and game-over panels, keeping exactly one active. It also runs
 * a full-screen fade overlay that SetFade shows and StartFade fades out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    [Header("UIobject")]
    public GameObject StartUI;
    public GameObject GameUI;
    public GameObject GameOverUI;
    public Image fade;
    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartStatus()
    {
        EnableUI(StartUI);
        DisableUI(GameUI);
        DisableUI(GameOverUI);
    }

    public void GameStatus()
    {
        DisableUI(StartUI);
        EnableUI(GameUI);
        DisableUI(GameOverUI);
    }

    public void GameOverStatus()
    {
        DisableUI(StartUI);
        DisableUI(GameUI);
        EnableUI(GameOverUI);
    }

    public void DisableUI(GameObject ui)
    {
        ui.SetActive(false);
    }
    public void EnableUI(GameObject ui)
    {
        ui.SetActive(true);
    }

    public void StartFade()
    {
        StartCoroutine(Fade());
    }

    /// <summary>
    /// Lowers alpha by 0.01 per wait of at least 0.01 s, so starting from 1 it takes about 100
    /// steps, roughly 1.7 s at 60 fps since each wait lasts at least a frame.
    /// </summary>
    IEnumerator Fade()
    {
        float step = 0.01f;
        float timeStep = 0.01f;
        while (fade.color.a > 0)
        {
            var color = fade.color;
            color.a -= step;
            fade.color = color;
            yield return new WaitForSeconds(timeStep);
        }
        // After hiding the overlay, alpha is reset to 1 so the next SetFade shows it opaque again.
        fade.transform.gameObject.SetActive(false);
        var color1 = fade.color;
        color1.a = 1;
        fade.color = color1;
        yield return null;
    }

    /// <summary>
    /// Reactivates the overlay; if StartFade does not follow, it stays opaque.
    /// </summary>
    public void SetFade()
    {
        fade.transform.gameObject.SetActive(true);
    }
}
