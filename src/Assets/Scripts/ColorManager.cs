/*
 * Colours the player and the cube container with one random colour at start, then offers two
 * effects. ChangeColor steps the player's colour through RGB space, bouncing each channel.
 * ChangeBackGroundColor sets the camera background from the colours of the last cubes. rgb holds
 * the current channels on a 0–255 scale, and the sign fields hold each channel's direction.
 */
using UnityEngine;

public class ColorManager : MonoBehaviour
{
    public static ColorManager Instance;

    public GameObject player;
    public GameObject cubes;
    private Camera mainCamera;

    private Color playerColor;
    private float[] rgb;
    int rSign;
    int gSign;
    int bSign;

    private void Awake()
    {
        Instance = this;
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
    }

    // Use this for initialization
    void Start()
    {
        InitColor();
        rSign = 1;
        gSign = 1;
        bSign = 1;
    }

    /// <summary>
    /// 初始化角色颜色
    /// </summary>
    public void InitColor()
    {
        // Random.Range with integer bounds excludes the upper limit, giving r in 0.01–0.49, g in
        // 0.25–0.74 and b in 0.01–0.99.
        playerColor = new Color(Random.Range(1, 50) * 0.01f, Random.Range(25, 75) * 0.01f, Random.Range(1, 100) * 0.01f);

        player.GetComponent<Renderer>().material.color = playerColor;
        cubes.GetComponent<Renderer>().material.color = playerColor;
        // Kept on a 0–255 scale so ChangeColor can add whole steps.
        rgb = new float[] { playerColor.r * 255, playerColor.g * 255, playerColor.b * 255 };
    }

    /// <summary>
    /// 颜色渐变（随机）
    /// </summary>
    public void ChangeColor()
    {
        // The bounds test runs before the step, so a channel overshoots once before reversing: r
        // at 240 becomes 260, then on the next call flips sign and returns to 240.
        if (rgb[0] < 0 || rgb[0] > 255)
        {
            rSign = -rSign;
        }
        if (rgb[1] < 0 || rgb[1] > 255)
        {
            gSign = -gSign;
        }
        if (rgb[2] < 0 || rgb[2] > 255)
        {
            bSign = -bSign;
        }
        // Channels move at different speeds, 20, 5 and 10 per call, so the hue drifts rather than
        // only brightening.
        rgb[0] += 20 * rSign;
        rgb[1] += 5 * gSign;
        rgb[2] += 10 * bSign;

        player.GetComponent<Renderer>().material.color = new Color(rgb[0] / 255, rgb[1] / 255, rgb[2] / 255);
    }

    /// <summary>
    /// 颜色渐变，（经典）
    /// </summary>
    public void ChangeBackGroundColor()
    {
        // The three child-count cases are exclusive. Lerp's t is Time.deltaTime, so the result
        // sits close to the first colour, about 1.6% of the way toward the second at 60 fps; it
        // does not accumulate into a fade.
        if (cubes.transform.childCount == 0)
        {
            mainCamera.backgroundColor = Color.Lerp(cubes.GetComponent<Renderer>().material.color, mainCamera.backgroundColor, Time.deltaTime);
        }

        if (cubes.transform.childCount == 1)
        {
            mainCamera.backgroundColor = Color.Lerp(cubes.transform.GetChild(cubes.transform.childCount - 1).GetComponent<Renderer>().material.color, player.GetComponent<Renderer>().material.color, Time.deltaTime);
        }
        if (cubes.transform.childCount > 1)
        {
            mainCamera.backgroundColor = Color.Lerp(cubes.transform.GetChild(cubes.transform.childCount - 2).GetComponent<Renderer>().material.color, cubes.transform.GetChild(cubes.transform.childCount - 1).GetComponent<Renderer>().material.color, Time.deltaTime);
        }

    }
}
