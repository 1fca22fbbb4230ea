using UnityEngine;
using UnityEngine.UI;

public class NoMatchTip : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    // 按钮监听
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        // The clicked button is matched by its GameObject name, so renaming ReturnBtn in the scene
        // stops the tip from closing.
        switch (btn.name)
        {
            case "ReturnBtn":
                AudioManager._instance.PlayAudioEffect("Btn", false);
                gameObject.SetActive(false);
                break;
        }
    }
}
