using UnityEngine;
using UnityEngine.UI;

public class SkinTip : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void onBtnLisenter(Button button)
    {
        //播放按键声音
        AudioManager._instance.PlayAudioEffect("Btn");
        // The button is disabled while the handler runs and re-enabled before it returns, even
        // after the panel hides.
        button.enabled = false;
        switch (button.name)
        {
            case "CloseSkinBtn":
                this.gameObject.SetActive(false);
                break;
        }
        button.enabled = true;
    }
}
