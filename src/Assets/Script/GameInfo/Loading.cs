/*
 * Shows a loading screen while the "Game5" scene loads in the background. StartLoading1 shows a
 * random starting figure of 10–29 percent. After 0.05 s StartLoading begins the load with
 * activation held back. It moves the shown figure up one point per frame toward the real progress,
 * and once Unity reports 0.9 it counts on to 100 before letting the scene activate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
/// <summary>
/// 异步加载类
/// </summary> 
public class Loading : MonoBehaviour
{
    [Header("进度条")]
    public Slider slider;

    [Header("百分比")]
    public Text percent;

    [Header("加载背景")]
    public Image BG;

    [Header("加载背景图列表")]
    public List<Sprite> sprites;

    /// <summary>
    /// Shown percentage. It only ever rises, and at first it can sit above the real progress.
    /// </summary>
    private int displayProgress;//显示的加载进度 
    // Use this for initialization
    void Start()
    {

        StartCoroutine(StartLoading1());
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator StartLoading1()
    {
        // The int overload excludes the top bound, giving 10 to 29.
        int random = Random.Range(10, 30);
        displayProgress = random;

        //进度赋值让他动起来 
        percent.text = "玩命加载中" + displayProgress + "%...";
        slider.value = displayProgress / 100f;

        yield return new WaitForSeconds(0.05f);
        StartCoroutine(StartLoading());
    }
    IEnumerator StartLoading()
    {
        int toProgress = 0;
        //异步场景资源
        AsyncOperation op = SceneManager.LoadSceneAsync("Game5");
        // With activation held, Unity stops progress at 0.9, so this loop ends at that value.
        op.allowSceneActivation = false;
        while (op.progress < 0.9f)
        {
            toProgress = (int)(op.progress * 100);
            while (displayProgress < toProgress)
            {
                ++displayProgress;
                if (displayProgress >= 100)
                {
                    // The label is capped at 99, so 100 is never shown.
                    percent.text = "玩命加载中" + (99) + "%...";
                }
                else
                {
                    percent.text = "玩命加载中" + displayProgress + "%...";
                }
                slider.value = displayProgress / 100f;
                yield return new WaitForEndOfFrame();
            }
            yield return null;
        }
        toProgress = 100;
        while (displayProgress < toProgress)
        {
            ++displayProgress;
            if (displayProgress >= 100)
            {
                // Activation is allowed on the step that reaches 100, and the scene switches once
                // loading has finished.
                op.allowSceneActivation = true;
                percent.text = "玩命加载中" + (99) + "%...";
            }
            else
            {
                percent.text = "玩命加载中" + displayProgress + "%...";
            }
            slider.value = displayProgress / 100f;
            yield return new WaitForEndOfFrame();
        }
        op.allowSceneActivation = true;
    }

}
