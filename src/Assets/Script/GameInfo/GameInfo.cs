/*
 * Switches the scene's visuals to match the current game mode. ShowGameTypeInfn runs once from
 * Start. It first hides every optional background, effect object and start-road piece. It then
 * turns back on only what UIControl._instance.gameMode needs and sets the skybox, fog and camera
 * far clip to suit. Checkpoint and WarMode use player, and every other mode uses player2. ChangeBg
 * picks one random index and applies it to three parallel lists, so the pillar colour, background
 * sprite and fog colour always belong to the same entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameInfo : MonoBehaviour
{
    public static GameInfo _instance;
    [Header("前面两种玩法")]
    public GameObject player;
    [Header("后续玩法")]
    public GameObject player2;
    [Header("天空的材质球")]
    public List<Material> skyList;
    [Header("摄像机")]
    public Camera mainCamera;
    [Header("颜色")]
    public List<Color> colorList;
    [Header("跳跃模式的柱子颜色1")]
    public List<Color> jumpColor1;
    [Header("跳跃模式的雾效的颜色")]
    public List<Color> fogColorList;
    [Header("跳跃模式的背景颜色id")]
    public int jumpColorID;
    [Header("跳跃模式中的柱子的材质球")]
    public Material jumpMaterial;
    [Header("跳跃模式中的背景")]
    public UnityEngine.UI.Image jumpBg;
    [Header("跳跃模式中的背景图片")]
    public List<Sprite> jumpBgSprite;
    [Header("单词模式的背景图片")]
    public GameObject wordBg;
    [Header("地面的材质球")]
    public Material materialGround;
    [Header("地面的图片")]
    public List<Texture> groundSprite;
    [Header("无尽模式的背景")]
    public GameObject endlessBeiJing;
    [Header("无尽模式竹叶特效显示")]
    public GameObject Zhuye;
    [Header("其他模式雪花特效显示")]
    public GameObject Xuehua;
    private void Awake()
    {
        _instance = this;
    }
    // Use this for initialization
    void Start()
    {
        ShowGameTypeInfn();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowGameTypeInfn()
    {
        // Hiding everything first means each branch below only has to enable what its own mode
        // uses, and nothing left on by an earlier call carries over.
        Xuehua.SetActive(false);
        Zhuye.SetActive(false);
        Road.Instance.wordStartRoad.SetActive(false);
        Road.Instance.thermeStartRoad.SetActive(false);
        Road.Instance.startRoad.SetActive(false);
        wordBg.SetActive(false);
        endlessBeiJing.SetActive(false);
        jumpBg.gameObject.SetActive(false);
        if (UIControl._instance.gameMode == GameMode.Checkpoint || UIControl._instance.gameMode == GameMode.WarMode)
        {
            player.SetActive(true);
            player2.SetActive(false);
            // PlayerControl may not exist yet. When it does, its jump start point and jump ball
            // are hidden because these two modes play with player.
            if (PlayerControl._instance != null)
            {
                PlayerControl._instance.Hide();
                PlayerControl._instance.jumpStartPoint.SetActive(false);
                PlayerControl._instance.jumpBall.SetActive(false);
            }
        }
        else
        {
            player.SetActive(false);
            player2.SetActive(true);
            if (UIControl._instance.gameMode == GameMode.JumpGame)
            {
                Xuehua.SetActive(true);
                jumpBg.gameObject.SetActive(true);
                RenderSettings.skybox = skyList[0];
                mainCamera.clearFlags = CameraClearFlags.Skybox;
                // Jump mode clips at 100 units; every other player2 mode uses 1000.
                mainCamera.farClipPlane = 100;
            }
            else
            {
                mainCamera.farClipPlane = 1000;
                if (UIControl._instance.gameMode == GameMode.WordGame)
                {
                    Xuehua.SetActive(true);
                    // groundSprite needs at least two entries and fogColorList at least seven,
                    // since indices 1 and 6 are read here.
                    materialGround.mainTexture = groundSprite[1];
                    RenderSettings.fogDensity = 0.015f;
                    wordBg.SetActive(true);
                    RenderSettings.fogColor = fogColorList[6];
                    Road.Instance.wordStartRoad.SetActive(true);
                }
                else
                {
                    // Any mode other than Checkpoint, WarMode, JumpGame and WordGame reaches this
                    // branch. Only EndlessGame gets thermeStartRoad and Zhuye; the rest get
                    // startRoad and Xuehua.
                    materialGround.mainTexture = groundSprite[0];
                    mainCamera.clearFlags = CameraClearFlags.Skybox;
                    RenderSettings.fogColor = colorList[0];
                    if (UIControl._instance.gameMode == GameMode.EndlessGame)
                    {
                        Zhuye.SetActive(true);
                        endlessBeiJing.SetActive(true);
                        Road.Instance.thermeStartRoad.SetActive(true);
                    }
                    else
                    {
                        Xuehua.SetActive(true);
                        endlessBeiJing.SetActive(true);
                        Road.Instance.startRoad.SetActive(true);
                    }
                }
            }
        }
    }

    public void ChangeBg()
    {
        jumpBg.gameObject.SetActive(true);
        // The int overload of Random.Range excludes the top bound, so the index runs from 0 to
        // Count-1. jumpColor1 must not be empty, and jumpBgSprite and fogColorList need at least
        // as many entries. Example: with 4 colours, an id of 2 applies jumpColor1[2],
        // jumpBgSprite[2] and fogColorList[2].
        jumpColorID = Random.Range(0, jumpColor1.Count);
        jumpMaterial.color = jumpColor1[jumpColorID];
        jumpBg.sprite = jumpBgSprite[jumpColorID];
        RenderSettings.fogColor = fogColorList[jumpColorID];
    }
}
