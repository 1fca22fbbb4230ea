using UnityEngine;
using UnityEngine.UI;

public class ScoreTip : MonoBehaviour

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
    /// Every button plays the click sound; only a GameObject named "CloseBtn" also hides this
    /// panel.
    /// </summary>
    public void onBtnLisenter(Button btn)

    {

        AudioManager._instance.PlayAudioEffect("Btn");

        switch (btn.name)

        {
            case "CloseBtn":

                gameObject.SetActive(false);

                break;

        }

    }

}
