using UnityEngine;
using UnityEngine.UI;

public class ExitTip : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 按钮监听方法
    /// </summary>
    /// <param name="btn">按钮</param>
    public void onBtnLisenter(Button btn)
    {
        //播放按钮音效
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            case "ReturnBtn":
                this.gameObject.SetActive(false);
                break;
            case "ExitBtn":
                Debug.LogError(UIControl._instance._time);
                // Saved before quitting so the online time is kept. ToShortTimeString holds only
                // the time of day in the current culture, with no date.
                GameData._instance.SetString("LastTableTimer", System.DateTime.Now.ToShortTimeString());
                GameData._instance.SetFloat("OnlineTime", UIControl._instance._time);
                Application.Quit();
                SDKTool._instan.Exit();
                break;
        }
    }
}
