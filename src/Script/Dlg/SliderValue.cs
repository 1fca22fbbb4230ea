/*
 * Each frame, copies sliderValue to the slider, clamped to 0–1.
 */
using UnityEngine;
using UnityEngine.UI;

//对战进度条：RunDlg 每帧写入 sliderValue（0-1），这里把它显示到进度条上
public class SliderValue : MonoBehaviour
{
    [Header("显示进度的进度条")]
    public Slider slider;
    [Header("当前进度 0-1")]
    public float sliderValue;

    void Update()
    {
        // Out-of-range values are pinned, e.g. 1.3 shows as 1 and -0.2 as 0.
        slider.value = Mathf.Clamp01(sliderValue);
    }
}
