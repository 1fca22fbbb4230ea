/*
 * When a collider on the player layer enters its trigger, it plays the "zuanshi" sound and fires
 * the animator's "move" trigger.
 */
using UnityEngine;

public class DiamondControl : MonoBehaviour
{
    public Animator diamondAnima;

    void Start()
    {

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == Layer.player)
        {
            AudioManager._instance.PlayAudioEffect("zuanshi");
            diamondAnima.SetTrigger("move");
        }
    }

    void Update()
    {

    }
}
