/*
 * Closes its own panel when the CloseBtn button is pressed, after playing a click sound.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RuleTip : MonoBehaviour
{

    void Start()
    {
        
    }

    
    void Update()
    {
        
    }

    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        // Dispatches on the GameObject name of the button that was pressed.
        switch (btn.name)
        {
            case "CloseBtn":
                gameObject.SetActive(false);
                break;
        }
    }
}
