using UnityEngine;

public class DianchiRotate : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Turns 100 degrees per second about local -Y, independent of frame rate.
        transform.Rotate(new Vector3(0, -1f, 0) * (100 * Time.deltaTime));
    }
}
