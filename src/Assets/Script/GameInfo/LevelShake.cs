/*
 * Makes an image pulse in and out at random spots. T rises by 0.01 per frame to 1, driving both
 * the image's alpha and its scale, then falls back to 0. When T reaches 0, isRandom is set. On the
 * next frame the object jumps to a new random local position inside [x1,x2] × [y1,y2] and grows
 * again. OnEnable starts at a random T and position, so copies enabled together begin at different
 * phases.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelShake : MonoBehaviour
{
    public Image shake;
    public float x1, x2, y1, y2;
    private bool isRandom = false;
    private bool isChange = false;
    private float X;
    private float Y;
    private float T;
    // Use this for initialization
    void Start()
    {

    }
    void OnEnable()
    {
        isRandom = false;
        isChange = true;
        // Starts growing from a random phase. The scale is zeroed here, and the next Update sets
        // it from T.
        T = Random.Range(0f, 1f);
        X = Random.Range(x1, x2);
        Y = Random.Range(y1, y2);
        this.transform.localPosition = new Vector3(X, Y, this.transform.localPosition.z);
        shake.color = new Color(1, 1, 1, T);
        shake.transform.localScale = new Vector3(0, 0, 1);
    }
    // Update is called once per frame
    void Update()
    {
        if (isRandom)
        {
            // Runs on the frame after T reached 0, so T is at most 0 here and the scale set next
            // is near zero.
            isRandom = false;
            X = Random.Range(x1, x2);
            Y = Random.Range(y1, y2);
            this.transform.localPosition = new Vector3(X, Y, this.transform.localPosition.z);
            shake.transform.localScale = new Vector3(T, T, 1);
        }
        if (isChange == true)
        {
            // At 0.01 per frame a full rise takes about 100 frames, so the pulse speed follows the
            // frame rate.
            T += 0.01f;
            if (T >= 1)
            {
                shake.color = new Color(1, 1, 1, 1);
                shake.transform.localScale = new Vector3(1, 1, 1);
                isChange = false;
            }
            else
            {
                shake.color = new Color(1, 1, 1, T);
                shake.transform.localScale = new Vector3(T, T, 1);
            }

        }
        else
        {
            T -= 0.01f;
            if (T <= 0)
            {
                shake.color = new Color(1, 1, 1, 0);
                shake.transform.localScale = new Vector3(0, 0, 1);
                isChange = true;
                isRandom = true;
            }
            else
            {
                shake.color = new Color(1, 1, 1, T);
                shake.transform.localScale = new Vector3(T, T, 1);
            }
        }
    }
}
