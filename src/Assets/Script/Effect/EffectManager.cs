/*
 * Shows a child effect with a sound when ShowEffect is called, unless Player.des is set. Switching
 * the effect off and on again restarts it. On the jiguangdeng layer, it waits 2 s, plays "jiguang"
 * if Player.isPlayAudio is set, and hides the effect after 1 more second. On any other layer it
 * plays "jinqiu" and leaves the effect on. Disabling the object hides the effect and stops the
 * timer.
 */
using AndrewBox.Comp;
using System.Collections;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    public CameraMove cameraMove;
    public GameObject Effect;

    void Start()
    {

    }

    void OnEnable()
    {
        Effect.SetActive(false);
    }


    public void ShowEffect()
    {
        if (Player._instance.des)
        {
            return;
        }

        // Switching off before on restarts the effect's enable logic even if it is already
        // showing.
        Effect.SetActive(false);
        Effect.SetActive(true);

        if (gameObject.layer == Layer.jiguangdeng)
        {
            StartCoroutine(LoadSound());
        }
        else
        {
            AudioManager._instance.PlayAudioEffect("jinqiu");
        }

    }

    IEnumerator LoadSound()
    {
        yield return new WaitForSeconds(2f);
        if (Player._instance.isPlayAudio)
        {
            AudioManager._instance.PlayAudioEffect("jiguang");
        }
        yield return new WaitForSeconds(1f);
        Effect.SetActive(false);
    }

    void Update()
    {

    }
    void OnDisable()
    {
        Effect.SetActive(false);
        StopAllCoroutines();
    }

}
