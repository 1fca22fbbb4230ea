/*
 * Fades the road materials and the scene backdrop from one colour set to another over many frames.
 * RandomColor picks one index and takes the matching entries of colorList, emissionList and
 * sceneColorList as targets, then sets isChangeColor. While that flag is set and the mode is
 * Checkpoint, Update calls ChangeColor each frame. ChangeColor steps each red, green and blue
 * channel toward its target by at most changeValue. It applies the scene colour to the camera, the
 * background image and the fog. It applies the base colour to all three materials and the emission
 * colour to their _EmissionColor. InitColor, and Start doing the same steps, snaps everything back
 * to the defaults and clears both flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MaterialControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts can call RandomColor or InitColor.
    /// </summary>
    public static MaterialControl _instance;
    [Header("需要修改颜色的道路材质球")]
    public Material roadMaterial;
    [Header("需要修改颜色的片材质球")]
    public Material pianMaterial;
    [Header("在塌陷路段需要改变颜色的材质球")]
    public Material taxianMaterial;
    [Header("材质球初始的颜色值")]
    public Color defaultColor;
    [Header("材质球初始的自发光值")]
    public Color emissionColor;
    /// <summary>
    /// colorList, emissionList and sceneColorList are read with the same index, so the other two
    /// need at least as many entries as this one.
    /// </summary>
    [Header("材质球需要修改为的颜色值数组")]
    public List<Color> colorList;
    [Header("材质球需要修改为的自发光值数组")]
    public List<Color> emissionList;
    [Header("需要进行颜色改变的摄像机")]
    public Camera mainCamera;
    [Header("需要进行颜色改变的BG")]
    public Image Bg_color;
    [Header("场景初始颜色值")]
    public Color sceneDefaultColor;
    [Header("场景颜色变化的颜色值数组")]
    public List<Color> sceneColorList;
    /// <summary>
    /// Cleared when a fade completes and by InitColor or Start; this class never sets it to true.
    /// </summary>
    [Header("是否进行了颜色转换")]
    public bool toChangeColor;
    [Header("是否正在进行颜色变换")]
    public bool isChangeColor;
    /// <summary>
    /// Colours as currently shown. ChangeColor steps these toward the change* targets.
    /// </summary>
    private Color currentSceneColor;
    private Color changeSceneColor;
    /// <summary>
    /// One value tracks all three materials, since they always receive the same colour.
    /// </summary>
    private Color currentColor;
    private Color changeColor;
    private Color currentEmission;
    private Color changeEmission;
    /// <summary>
    /// Step per call on each channel in 0–1 units. A channel going from 0 to 1 takes 50 calls.
    /// </summary>
    private float changeValue = 0.02f;
    // Use this for initialization
    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        toChangeColor = false;
        isChangeColor = false;
        mainCamera.backgroundColor = sceneDefaultColor;
        Bg_color.color = sceneDefaultColor;
        RenderSettings.fogColor = sceneDefaultColor;
        currentSceneColor = sceneDefaultColor;

        roadMaterial.color = defaultColor;
        // Reading the colour back gives the starting point for the next fade.
        currentColor = roadMaterial.color;
        roadMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;

        pianMaterial.color = defaultColor;
        currentColor = pianMaterial.color;
        pianMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;

        taxianMaterial.color = defaultColor;
        currentColor = taxianMaterial.color;
        taxianMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;
    }

    /// <summary>
    /// Snaps the colours back to their defaults and ends any fade in progress, since isChangeColor
    /// is cleared.
    /// </summary>
    public void InitColor()
    {
        toChangeColor = false;
        isChangeColor = false;
        mainCamera.backgroundColor = sceneDefaultColor;
        Bg_color.color = sceneDefaultColor;
        RenderSettings.fogColor = sceneDefaultColor;
        currentSceneColor = sceneDefaultColor;

        roadMaterial.color = defaultColor;
        currentColor = roadMaterial.color;
        roadMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;

        pianMaterial.color = defaultColor;
        currentColor = pianMaterial.color;
        pianMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;

        taxianMaterial.color = defaultColor;
        currentColor = taxianMaterial.color;
        taxianMaterial.SetColor("_EmissionColor", emissionColor);
        currentEmission = emissionColor;
    }
    public void RandomColor()
    {
        // The int overload excludes the top bound, so the index runs from 0 to Count-1; colorList
        // must not be empty.
        int index = Random.Range(0, colorList.Count);
        changeColor = colorList[index];
        changeEmission = emissionList[index];
        changeSceneColor = sceneColorList[index];
        // Calling this again mid-fade retargets from the colours currently shown, so the fade
        // continues without a jump.
        isChangeColor = true;
    }
    public void ChangeColor()
    {
        if (isChangeColor)
        {

            // Channels are compared by exact equality. The Min and Max clamps land exactly on the
            // target, so equality is reached rather than overshot.
            if (currentSceneColor != changeSceneColor)
            {
                if (currentSceneColor.r < changeSceneColor.r)
                {
                    // Example: r going from 0.30 toward 0.35 becomes 0.32, then 0.34, then
                    // Min(0.36, 0.35) = 0.35.
                    currentSceneColor.r = Mathf.Min(currentSceneColor.r + changeValue, changeSceneColor.r);
                }
                else if (currentSceneColor.r > changeSceneColor.r)
                {
                    currentSceneColor.r = Mathf.Max(currentSceneColor.r - changeValue, changeSceneColor.r);
                }
                else
                {
                    currentSceneColor.r = changeSceneColor.r;
                }

                if (currentSceneColor.g < changeSceneColor.g)
                {
                    currentSceneColor.g = Mathf.Min(currentSceneColor.g + changeValue, changeSceneColor.g);
                }
                else if (currentSceneColor.g > changeSceneColor.g)
                {
                    currentSceneColor.g = Mathf.Max(currentSceneColor.g - changeValue, changeSceneColor.g);
                }
                else
                {
                    currentSceneColor.g = changeSceneColor.g;
                }

                if (currentSceneColor.b < changeSceneColor.b)
                {
                    currentSceneColor.b = Mathf.Min(currentSceneColor.b + changeValue, changeSceneColor.b);
                }
                else if (currentSceneColor.b > changeSceneColor.b)
                {
                    currentSceneColor.b = Mathf.Max(currentSceneColor.b - changeValue, changeSceneColor.b);
                }
                else
                {
                    currentSceneColor.b = changeSceneColor.b;
                }
                // The camera background, the background image and the fog all share the scene
                // colour.
                mainCamera.backgroundColor = currentSceneColor;
                Bg_color.color = currentSceneColor;
                RenderSettings.fogColor = currentSceneColor;
            }


            // Alpha is not stepped, so a fade completes only when each target's alpha already
            // matches the current one.
            if (currentColor != changeColor)
            {
                if (currentColor.r < changeColor.r)
                {
                    currentColor.r = Mathf.Min(currentColor.r + changeValue, changeColor.r);
                }
                else if (currentColor.r > changeColor.r)
                {
                    currentColor.r = Mathf.Max(currentColor.r - changeValue, changeColor.r);
                }
                else
                {
                    currentColor.r = changeColor.r;
                }

                if (currentColor.g < changeColor.g)
                {
                    currentColor.g = Mathf.Min(currentColor.g + changeValue, changeColor.g);
                }
                else if (currentColor.g > changeColor.g)
                {
                    currentColor.g = Mathf.Max(currentColor.g - changeValue, changeColor.g);
                }
                else
                {
                    currentColor.g = changeColor.g;
                }

                if (currentColor.b < changeColor.b)
                {
                    currentColor.b = Mathf.Min(currentColor.b + changeValue, changeColor.b);
                }
                else if (currentColor.b > changeColor.b)
                {
                    currentColor.b = Mathf.Max(currentColor.b - changeValue, changeColor.b);
                }
                else
                {
                    currentColor.b = changeColor.b;
                }
                // All three materials receive the same colour on each step.
                roadMaterial.color = currentColor;
                pianMaterial.color = currentColor;
                taxianMaterial.color = currentColor;
            }


            if (currentEmission != changeEmission)
            {
                if (currentEmission.r < changeEmission.r)
                {
                    currentEmission.r = Mathf.Min(currentEmission.r + changeValue, changeEmission.r);
                }
                else if (currentEmission.r > changeEmission.r)
                {
                    currentEmission.r = Mathf.Max(currentEmission.r - changeValue, changeEmission.r);
                }
                else
                {
                    currentEmission.r = changeEmission.r;
                }

                if (currentEmission.g < changeEmission.g)
                {
                    currentEmission.g = Mathf.Min(currentEmission.g + changeValue, changeEmission.g);
                }
                else if (currentEmission.g > changeEmission.g)
                {
                    currentEmission.g = Mathf.Max(currentEmission.g - changeValue, changeEmission.g);
                }
                else
                {
                    currentEmission.g = changeEmission.g;
                }

                if (currentEmission.b < changeEmission.b)
                {
                    currentEmission.b = Mathf.Min(currentEmission.b + changeValue, changeEmission.b);
                }
                else if (currentEmission.b > changeEmission.b)
                {
                    currentEmission.b = Mathf.Max(currentEmission.b - changeValue, changeEmission.b);
                }
                else
                {
                    currentEmission.b = changeEmission.b;
                }
                // Emission goes through the _EmissionColor shader property rather than the main
                // colour.
                roadMaterial.SetColor("_EmissionColor", currentEmission);
                pianMaterial.SetColor("_EmissionColor", currentEmission);
                taxianMaterial.SetColor("_EmissionColor", currentEmission);
            }

            // The fade stops only when the scene, base and emission colours have all arrived. Each
            // advances on its own, so the channel with the largest gap sets the length of the
            // fade.
            if (currentSceneColor == changeSceneColor && currentColor == changeColor && currentEmission == changeEmission)
            {
                isChangeColor = false;
                toChangeColor = false;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Fades advance only in Checkpoint mode. In other modes the flag stays set, so the fade
        // picks up again if the mode returns to Checkpoint.
        if (isChangeColor && UIControl._instance.gameMode == GameMode.Checkpoint)
        {
            ChangeColor();
        }
    }
}
