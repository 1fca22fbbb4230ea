/*
 * Spins a pickup and hides it for three seconds after the player touches it, disabling the
 * BoxCollider in the meantime so it cannot be collected again.
 */
using UnityEngine;

public class PropControl : MonoBehaviour
{
    public GameObject prop;

    private float timer = 0;

    private bool isHide;
    void Start()
    {
        
    }

    private void OnEnable()
    {
        prop.gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 100 degrees per second about the Y axis, scaled by frame time so the speed does
        // not depend on frame rate.
        this.transform.Rotate(new Vector3(0, 1, 0) * 100 * Time.deltaTime);

        if (isHide)
        {
            timer += Time.deltaTime;
            // After 3 seconds the prop and the collider come back and the timer restarts from 0.
            if (timer >= 3)
            {
                timer = 0;
                isHide = false;
                prop.gameObject.SetActive(true);
                this.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }

    }
    private void OnTriggerEnter(Collider other)
    {
        if (isHide)
        {
            return;
        }

        if (other.gameObject.layer == Layer.player)
        {
            prop.gameObject.SetActive(false);
            isHide = true;
            this.gameObject.GetComponent<BoxCollider>().enabled = false;

        }
    }
    private void OnDisable()
    {
        prop.gameObject.SetActive(true);
    }
}
