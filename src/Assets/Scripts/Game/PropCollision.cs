/*
 * Reacts to trigger contacts on the object this component sits on, handling two tags. A collider
 * tagged Item_Obs gets an effect spawned at its transform and is deactivated, together with its
 * grandparent when that grandparent is also tagged Item_Obs. A collider tagged jindan increments a
 * counter, vibrates, adds coins, plays a sound, resets its OtherItem and calls OtherPool.Create
 * with 6 at its transform. OnTriggerStay repeats the same handling for every physics step while
 * the contact lasts.
 */
using UnityEngine;

public class PropCollision : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Item_Obs")
        {
            Effecttem _EffectItem = EffectControl._instance.CreateOne(other.transform, 5);
            if (other.transform.parent.parent.tag == "Item_Obs")
            {
                other.transform.parent.parent.gameObject.SetActive(false);
            }
            other.gameObject.SetActive(false);

        }
        if (other.gameObject.tag == "jindan")
        {
            AppData.Instance.getGoldeggNum_100 += 1;
            SDKTool._instan.Vibrations(50, true);
            // Integer arithmetic runs left to right: with getSpeed 3.7 the cast gives 3, then 5 *
            // 3 = 15 and 15 / 2 = 7, so 7 coins are added.
            UserData._instance.getCoinNumOnce += 5 * ((int)AppData.Instance.getSpeed) / 2;
            AudioManager._instance.PlayAudioEffect("jindan", false);
            other.GetComponent<OtherItem>().restore();
            OtherPool._instance.Create(6, other.gameObject.transform, false);
        }

    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Item_Obs")
        {
            Effecttem _EffectItem = EffectControl._instance.CreateOne(other.transform, 5);
            if (other.transform.parent.parent.tag == "Item_Obs")
            {
                other.transform.parent.parent.gameObject.SetActive(false);
            }
            other.gameObject.SetActive(false);

        }
        if (other.gameObject.tag == "jindan")
        {
            AppData.Instance.getGoldeggNum_100 += 1;
            SDKTool._instan.Vibrations(50, true);
            UserData._instance.getCoinNumOnce += 5 * ((int)AppData.Instance.getSpeed) / 2;
            AudioManager._instance.PlayAudioEffect("jindan", false);
            other.GetComponent<OtherItem>().restore();
            OtherPool._instance.Create(6, other.gameObject.transform, false);
        }

    }
}
