/*
 * On each enable it reactivates the fan effect, Obj and Obj's direct children, and every frame it
 * spins Obj about the Y axis at 100 degrees per second.
 */
using UnityEngine;

public class Diamonds : MonoBehaviour
{
    public GameObject Obj;
    public GameObject effect_electric_fan;
    // Use this for initialization
    void OnEnable()
    {
        if(effect_electric_fan != null)
        {
            effect_electric_fan.SetActive(true);
        }
        if (Obj != null)
        {
            Obj.gameObject.SetActive(true);
            // Only direct children are reactivated; deeper descendants keep their own active
            // state.
            for (int i = 0; i < Obj.transform.childCount; i++)
            {
                Obj.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The speed is scaled by deltaTime, so the rotation is 100 degrees per second of game
        // time, turning in the negative Y direction.
        Obj.transform.Rotate(new Vector3(0, -1, 0) * (100 * Time.deltaTime));
    }
}
