/*
 * When enabled, picks a hint that tells the player either to clear the tutorial level or to choose
 * a level to view rankings, based on whether MaxPointID is still 0; the return button hides the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoRankTip : MonoBehaviour {
    public Text norankT;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        int MaxPointID = GameData._instance.GetInt("MaxPointID", 0);
        if (MaxPointID == 0)
        {
            norankT.text = "通过教学关即可\\n查看排行";
        }
        else
        {
            norankT.text = "选择对应关卡即可\\n查看排行";
        }
        // Both messages contain a literal backslash-n, which is replaced here with a real line
        // break so the Text shows two lines.
        norankT.text = norankT.text.Replace("\\n","\n");
    }

    // Update is called once per frame
    void Update()
    {

    }
    // 按钮监听
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (btn.name)
        {
            case "ReturnBtn":
                AudioManager._instance.PlayAudioEffect("Btn", false);
                gameObject.SetActive(false);
                break;
        }
    }
}
