/*
 * Runs a two-stage advert button. A tap on the first button slides it, swaps it for the second
 * button and opens a pop-up state. Tapping the second button plays a video, grants two return
 * steps and collapses back; pressing anywhere off an "ADButton"-tagged UI element also collapses
 * it. Each swap is a coroutine that slides the visible button's x, toggles which button is active,
 * then slides the now hidden one back to where it began. canClick is cleared for each animation,
 * so clicks and the outside-press check are ignored until it ends.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ADUIManager : MonoBehaviour
{
    public GameObject ADButtonOne;
    public GameObject ADButtonTwo;

    /// <summary>
    /// True from the end of the expand animation until the collapse animation completes; only then
    /// does Update watch for outside presses.
    /// </summary>
    private bool popUp;
    /// <summary>
    /// Cleared while an animation runs; it guards both click handlers and the outside-press check.
    /// </summary>
    private bool canClick = true;

    private void Update()
    {
        if (popUp && canClick)
        {
            if (Input.GetMouseButton(0))
            {
                PointerEventData eventData = new PointerEventData(EventSystem.current);
                eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                List<RaycastResult> results = new List<RaycastResult>();
                EventSystem.current.RaycastAll(eventData, results);
                // Only the topmost raycast hit is checked. A press that hits no UI, or whose first
                // hit lacks the "ADButton" tag, counts as outside and collapses the pop-up.
                if (results.Count == 0 || results[0].gameObject.tag != "ADButton")
                {
                    // Set before starting the coroutine because ShowADButtonOne never clears
                    // canClick itself; without it, each further frame of a held button would start
                    // another collapse.
                    canClick = false;
                    StartCoroutine(ShowADButtonOne());
                }
            }
        }
    }

    public void OnADButtonOneClick()
    {
        if (canClick)
        {
            // ShowADButtonTwo clears canClick on its first line, which runs inside StartCoroutine
            // before it returns, so a second click in the same frame is already blocked.
            StartCoroutine(ShowADButtonTwo());
        }
    }

    public void OnADButtonTwoClick()
    {
        if (canClick)
        {
            // Blocks repeat taps while the video call and the collapse animation run.
            canClick = false;
            SDK_Manager.instance.ShowVideoStatic();
            ScoreManager.Instance.IncreaseReturnStep(2);
            StartCoroutine(ShowADButtonOne());
            // Persists 0 through TimeManager and reports it to the SDK; TimeManager resets the
            // flag on the next calendar day.
            TimeManager.instance.SetIsShowADButton(0);
        }
    }

    IEnumerator ShowADButtonTwo()
    {
        canClick = false;

        RectTransform adRectTransform = ADButtonOne.GetComponent<RectTransform>();
        float targetX = 0;
        float smoothing = 5;
        float firstPosition = adRectTransform.anchoredPosition3D.x;

        // The loop exits only on exact equality, which the snap below guarantees. With t = 5 *
        // deltaTime at 60 fps (about 0.083), a gap of 100 shrinks to about 91.7 after one frame,
        // so the slide eases out.
        while (adRectTransform.anchoredPosition3D.x != targetX)
        {
            float positionX = Mathf.Lerp(adRectTransform.anchoredPosition3D.x, targetX, smoothing * Time.deltaTime);
            adRectTransform.anchoredPosition3D = new Vector3(positionX, adRectTransform.anchoredPosition3D.y, adRectTransform.anchoredPosition3D.z);
            if (Mathf.Abs(adRectTransform.anchoredPosition3D.x - targetX) < 0.01f)
            {
                adRectTransform.anchoredPosition3D = new Vector3(targetX, adRectTransform.anchoredPosition3D.y, adRectTransform.anchoredPosition3D.z);
            }
            yield return new WaitForSeconds(0.001f);
        }
        // The swap happens at the end of the slide. Button one is then inactive while it is moved
        // back, so it sits in its original spot the next time it is shown.
        ADButtonTwo.SetActive(true);
        ADButtonOne.SetActive(false);
        while (adRectTransform.anchoredPosition3D.x != firstPosition)
        {
            float positionX = Mathf.Lerp(adRectTransform.anchoredPosition3D.x, firstPosition, smoothing * Time.deltaTime);
            adRectTransform.anchoredPosition3D = new Vector3(positionX, adRectTransform.anchoredPosition3D.y, adRectTransform.anchoredPosition3D.z);
            // The return slide snaps within 1 unit rather than 0.01, so it ends sooner than the
            // outward slide.
            if (Mathf.Abs(adRectTransform.anchoredPosition3D.x - firstPosition) < 1)
            {
                adRectTransform.anchoredPosition3D = new Vector3(firstPosition, adRectTransform.anchoredPosition3D.y, adRectTransform.anchoredPosition3D.z);
            }
            yield return new WaitForSeconds(0.001f);
        }

        canClick = true;
        popUp = true;
        yield return null;
    }

    IEnumerator ShowADButtonOne()
    {
        RectTransform adRectTransform = ADButtonTwo.GetComponent<RectTransform>();
        // Button two slides to x = -260 before the swap, then is restored to its starting x while
        // hidden.
        float targetX = -260;
        float smoothing = 5;
        float firstPosition = adRectTransform.anchoredPosition3D.x;

        while (adRectTransform.anchoredPosition3D.x != targetX)
        {
            float positionX = Mathf.Lerp(adRectTransform.anchoredPosition3D.x, targetX, smoothing * Time.deltaTime);
            adRectTransform.anchoredPosition3D = new Vector3(positionX, adRectTransform.anchoredPosition3D.y, adRectTransform.anchoredPosition3D.z);
            if (Mathf.Abs(adRectTransform.anchoredPosition3D.x - targetX) < 0.01f)
            {
                adRectTransform.anchoredPosition3D = new Vector3(targetX, adRectTransform.anchoredPosition3D.y, adRectTransform.anchoredPosition3D.z);
            }
            yield return new WaitForSeconds(0.001f);
        }
        ADButtonOne.SetActive(true);
        ADButtonTwo.SetActive(false);
        while (adRectTransform.anchoredPosition3D.x != firstPosition)
        {
            float positionX = Mathf.Lerp(adRectTransform.anchoredPosition3D.x, firstPosition, smoothing * Time.deltaTime);
            adRectTransform.anchoredPosition3D = new Vector3(positionX, adRectTransform.anchoredPosition3D.y, adRectTransform.anchoredPosition3D.z);
            if (Mathf.Abs(adRectTransform.anchoredPosition3D.x - firstPosition) < 1)
            {
                adRectTransform.anchoredPosition3D = new Vector3(firstPosition, adRectTransform.anchoredPosition3D.y, adRectTransform.anchoredPosition3D.z);
            }
            yield return new WaitForSeconds(0.001f);
        }
        popUp = false;
        canClick = true;
        yield return null;
    }
}
