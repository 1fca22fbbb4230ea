using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Plain popup that only closes itself.
/// </summary>
public class Tips2 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void onBtnLisenter(Button btn)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        // Only a button named "CloseBtn" hides the popup. Any other button just plays the click
        // sound.
        switch (btn.name)
        {
            case "CloseBtn":
                gameObject.SetActive(false);
                break;
        }
    }
}
