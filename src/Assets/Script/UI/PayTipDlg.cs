/*
 * Status popup with one text line. Each activation shows a processing message, and ShowInfo with
 * the hide flag set makes Update count frames and deactivate the popup after 120.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BuyTip : MonoBehaviour
{
    public static BuyTip _instance;

    public Text mText;

    /// <summary>
    /// 是否延迟关闭
    /// </summary>
    bool hide = false;
    /// <summary>
    /// 时间
    /// </summary>
    int time =0;


    void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {

        ShowInfo("处理中...");
       hide = false;
    }

    private void Update()
    {
        if (hide)
        {
            // This counts frames, not seconds, so at 60 fps the popup closes after two seconds.
            time++;
            if (time>=120)
            {
                hide = false;
                time = 0;
                gameObject.SetActive(false);
            }
        }
    }

    public void ShowInfo(string str, bool _hide = false)
    {
        mText.text = str;
        hide = _hide;
    }
}
