/*
 * Moves the object up and down on a cosine wave about its local height from Start, stepping the
 * phase by speed / 100 each frame and pausing unless Time.timeScale equals 1. With distance 10 the
 * swing is ±1; speed above zero begins at the top, otherwise at the bottom.
 */
using UnityEngine;
/// <summary>
///障碍物控制脚本 
/// </summary>
public class WallSecond : MonoBehaviour
{
    [Header("上下运动的速度,正数开始时候向上，负数开始时候向下")]
    public float speed;
    [Header("上下运动的距离")]
    public float distance=10f;


    private float radian;
    private Vector3 oldPos;
    // Start is called before the first frame update
    void Start()
    {
        oldPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.timeScale == 1)
        {
            Move();
        }
    }
    private void Move()
    {
        radian += speed / 100f;
        float dy = Mathf.Cos(radian) * (distance*0.1f);
        if (speed <= 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, oldPos.y - dy, transform.localPosition.z);
        }
        else
        {
            transform.localPosition = new Vector3(transform.localPosition.x, oldPos.y + dy, transform.localPosition.z);
        }
    }
}
