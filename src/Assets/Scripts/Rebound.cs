/*
 * Pushes an obstacle along its local Z axis after a hit and slows it to a stop. change starts the
 * main push. change2 is called when another Item_Obs object with Rebound enters this object's
 * trigger, and it starts a second push with its own speed and decay. ballObj flips the direction
 * of each push, and the starting speeds and position are restored whenever the object is enabled
 * again.
 */
using UnityEngine;

public class Rebound : MonoBehaviour
{

    [Header("反弹的速度")]
    public float speed = 10;
    [Header("是否反弹")]
    public bool reboundBool = false;
    [Header("碰撞后设置为true")]
    private bool reboundBool2 = false;
    [Header("每针减少的值,值越大，物体的速度减的越快")]
    public float reduce = 0.2f;
    [Header("用于复位用的速度")]
    private float speed2;
    [Header("物体复位用,第一次不赋值")]
    private int time = 0;

    [Header("障碍物是球的时候勾选上")]
    public bool ballObj = false;
    private Vector3 startV3 = Vector3.zero;
    private bool reboundBool3 = false;
    [Header("另外一个障碍物碰撞到自己，然后自己反弹的速度")]
    public float speed3 = 5;
    [Header("每针减少的值,用于被障碍物碰到")]
    public float reduce2 = 0.1f;
    [Header("用于复位用的速度")]
    private float speed4;

    private void OnEnable()
    {
        reboundBool3 = false;
        reboundBool2 = false;
        // The first OnEnable runs before Start has saved the speeds and position, so the restore
        // is skipped then and applied only on later enables.
        if (time != 0)
        {
            speed = speed2;
            speed3 = speed4;
            this.transform.localPosition = startV3;
        }
        time++;
    }
    // Start is called before the first frame update
    void Start()
    {
        speed2 = speed;
        speed4 = speed3;
        startV3 = this.transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        // Speed drops by reduce each frame before the move, so a speed of 10 with reduce 0.2 moves
        // for 50 frames. Once a second push has started, this push's direction is reversed.
        if (reboundBool && reboundBool2 && speed > 0)
        {
            speed -= reduce;//逐渐减少
            if (reboundBool3 == false)
            {
                if (ballObj)
                {
                    if (speed != 0)
                    {
                        this.transform.Translate((Vector3.forward * speed) * Time.deltaTime);
                    }

                }
                else
                {
                    if (speed != 0)
                    {
                        this.transform.Translate((-Vector3.forward * speed) * Time.deltaTime);
                    }

                }
            }
            else
            {
                //障碍物反弹
                if (ballObj)
                {
                    if (speed != 0)
                    {
                        this.transform.Translate((new Vector3(0, 0, -1) * speed) * Time.deltaTime);
                    }

                }
                else
                {
                    if (speed != 0)
                    {
                        this.transform.Translate((Vector3.forward * speed) * Time.deltaTime);
                    }

                }
            }

        }

        // The second push decays by reduce2 each frame, so speed3 5 with reduce2 0.1 lasts 50
        // frames.
        if (speed3 > 0 && reboundBool3 == true)//另外一个物体碰到障碍物
        {
            speed3 -= reduce2;//逐渐减少
            if (ballObj)
            {
                if (speed3 != 0)
                {
                    this.transform.Translate((Vector3.forward * speed3) * Time.deltaTime);
                }
            }
            else
            {
                if (speed3 != 0)
                {
                    this.transform.Translate((-Vector3.forward * speed3) * Time.deltaTime);
                }
            }

        }

    }
    public void change()//球碰到障碍物
    {
        reboundBool2 = true;
    }
    public void change2()
    {
        reboundBool3 = true;
    }
    /// <summary>
    /// Flags the other obstacle so that its second push starts; this object's own state does not
    /// change.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Item_Obs")
        {
            if (other.gameObject.GetComponent<Rebound>() != null)
            {
                other.gameObject.GetComponent<Rebound>().change2();
            }
        }
    }
}
