/*
 * Input panel for a redeem code. Enabling it clears the input and hides the tip. OK sends the
 * typed text through Net. Empty input instead shows a tip, which Update hides after 120 frames. A
 * static _instance holds the most recently awakened panel, so other code can call ShowTip.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeTip : MonoBehaviour
{
    public static NoticeTip _instance;

    public InputField inputField;

    [Header("提示框")]
    public GameObject tip;
    private bool showTip = false;
    /// <summary>
    /// Counts frames rather than seconds while the tip is visible, so the 120-frame limit lasts
    /// about two seconds at 60 fps.
    /// </summary>
    private int time = 0;

    public Text text2;

    void Awake()
    {
        _instance = this;
    }

    void OnEnable()
    {
        tip.SetActive(false);
        time = 0;
        showTip = false;
        // Both the displayed text component and the field's value are cleared, because Send reads
        // the text component.
        inputField.textComponent.text = string.Empty;
        inputField.text = string.Empty;
        text2.text = string.Empty;
    }

    void Update()
    {
        if (showTip)
        {
            time++;
            if (time >= 120)
            {
                time = 0;
                tip.SetActive(false);
                showTip = false;
            }

        }
    }
    // 按钮监听
    public void OnClickList(GameObject obj)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (obj.name)
        {
            case "CloseBtn":
                this.gameObject.SetActive(false);
                break;
            case "OKBtn":
                Send();
                break;
        }
    }
    // 发送
    public void Send()
    {
        // The empty check and the sent value both come from the text component's displayed string,
        // not from inputField.text.
        if (inputField.textComponent.text == string.Empty)
        {
            Debug.Log("输入为空...");
            time = 0;
            ShowTip("请输入兑换码!");
            return;
        }
        Net._Instance.RCInfo(inputField.textComponent.text);
    }


    // 显示提示
    public void ShowTip(string str)
    {
        text2.text = str;
        showTip = true;
        tip.SetActive(true);
    }
}
