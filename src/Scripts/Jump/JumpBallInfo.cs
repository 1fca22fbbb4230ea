/*
 * Drives the ball in the jump mode: it shows the selected skin, fits a launch velocity that
 * carries the ball to endPoint in a set time under constant gravity, and steps that flight each
 * frame. Info sets up a flight from this object's current position and resets the flight clock.
 * Update then moves the ball by velocity plus gravity while jumpIng is set and keeps
 * PlayerControl's z in line with it. When the ball falls to y <= -1, Update starts the death
 * sequence once, and 0.2 s later DowmMove sinks the ball model. While the ball is not jumping,
 * Move bobs the model up and down, and Revive resets positions and the bob before calling Info for
 * a new jump.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JumpBallInfo : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one other scripts reach,
    /// including InSituReviveDlg during a revive.
    /// </summary>
    public static JumpBallInfo _instance;
    [Header("球球皮肤组")]
    public List<GameObject> _players;
	[Header("起始点")]
	public Transform StartPoint;
	[Header("终点")]
	public Transform endPoint;
	[Header("初速度向量")]
	Vector3 speed;
	[Header("重力向量")]
	Vector3 Gravity;
	[Header("从起始点到终点的时间")]
	public float time = 3f;
	[Header("重力加速度")]
	public float g = -10;
	[Header("起始点")]
	public Vector3 startV3 = Vector3.zero;
	[Header("移动到的点")]
	public Vector3 endV3 = Vector3.zero;
	[Header("速度")]
	public float playerSpeed = 30;
	[Header("停止跳")]
	public bool jumpIng;
	[Header("死亡")]
	public bool die;
	[Header("球")]
	public GameObject player;
	/// <summary>
	/// Absolute z gap between StartPoint and endPoint, used to pick the flight time and gravity.
	/// </summary>
	private float dis;
	[Header("结束后开始向前移动一段距离")]
	public bool moveDes;
	[Header("球的拖尾特效")]
	public GameObject qiutexiao;
	[Header("跳跃模式的起始点的跳板")]
	public GameObject tiaoBanObj;
	[Header("球时是否上下运动")]
	public bool moveUpDown;
	public float upDownSpeed = 0.2f;
	public bool up;
	public bool down;
	/// <summary>
	/// Sign of the bob step: +1 while rising, -1 while falling.
	/// </summary>
	private int fangXiang = 1;
	[Header("死亡后往下掉")]
	public bool moveDowm;
	private float y;
	private float y1;
	/// <summary>
	/// Per-frame sinking distance in DowmMove; it grows by 0.01 each frame, so the fall speeds up.
	/// </summary>
	private float step;
	private float speedDowm = 10f;
	/// <summary>
	/// Seconds since Info started the current flight; it drives Gravity.y.
	/// </summary>
	private float dTime = 0;

	[Header("保存碰撞的时候Player2的Z值")]
	public float player2_Z = -16f;

	//存储于起始点距离
	private Vector3 v3Start = Vector3.zero;
    /// <summary>
    /// X axis used for the spin; Rotate(v3 * 10) turns the model 10 degrees about x each frame.
    /// </summary>
    private Vector3 v3 = new Vector3(1, 0, 0);

    private void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {
        // Same skin selection as Start and Info1, repeated on every enable so a skin change made
        // while this object was inactive is shown.
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == (AppData.Instance.curTank - 1))
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }
    }

    void Start ()
    {
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == (AppData.Instance.curTank-1))
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the ball to its idle pre-jump state: skin shown, springboard back at its local
    /// origin, sinking stopped and the bob restarted from its rising phase.
    /// </summary>
    public void Info1()
    {
        for (int i = 0; i < _players.Count; i++)
        {
            if (i == (AppData.Instance.curTank - 1))
            {
                _players[i].SetActive(true);
            }
            else
            {
                _players[i].SetActive(false);
            }
        }
        player2_Z = -16f;
        tiaoBanObj.transform.localPosition = Vector3.zero;
		moveDowm = false;
		step = 0;
		moveUpDown = true;
		up = true;
		down = false;
    }

	/// <summary>
	/// 根据时间获取初速度和重力
	/// </summary>
	public void Info()
	{
		tiaoBanObj.SetActive(true);
		qiutexiao.SetActive(true);
		// The flight starts from this object's world position, not from StartPoint.
		v3Start = transform.position;
		// With no endPoint, Info returns before computing anything, so speed keeps the value from
		// the previous jump.
		if (endPoint == null)
		{
			return;
		}
		if (StartPoint != null)
		{
			dis = Mathf.Abs(StartPoint.localPosition.z - endPoint.localPosition.z);
			// Jumps of 10 or more units get a slower, lighter arc (0.8 s, g -20); shorter jumps
			// get 0.55 s and g -30.
			if (dis >= 10)
			{
				time = 0.8f;
				g = -20;
			}
			else
			{
				time = 0.55f;
				g = -30;
			}
			dTime = 0;
			// Projectile fit: each horizontal component is displacement / time, and the vertical
			// component adds -0.5*g*time so the arc lands back at the target height. Example: dy =
			// 0, time 0.8, g -20 gives vy = 8, and 8*0.8 + 0.5*(-20)*0.64 = 0. The per-frame
			// stepping in Update only approximates this.
			speed = new Vector3((endPoint.position.x - v3Start.x) / time,
				(endPoint.position.y - v3Start.y) / time - 0.5f * g * time, (endPoint.position.z - v3Start.z) / time);
			Gravity = Vector3.zero;

        }
	}

	private void Update()
	{
		DowmMove();
		Move();
		// The flight advances only when timeScale is exactly 1, so the ball stays frozen while the
		// game is paused.
		if (jumpIng && Time.timeScale == 1)
		{
			//关闭跳跃球上下运动
			moveUpDown = false;
			//node中的Z值始终对应plane Z值
			PlayerControl._instance.transform.position = new Vector3(PlayerControl._instance.transform.position.x,
				PlayerControl._instance.transform.position.y, transform.position.z);
			player.transform.Rotate(v3 * 10);
			// dTime is incremented before the multiply, so the gravity velocity equals g times the
			// elapsed time. Example: g -20 after 0.5 s gives Gravity.y = -10.
			Gravity.y = g * (dTime += Time.deltaTime);
			// Translate defaults to this object's own axes, so the world-space velocity from Info
			// matches only while the object is unrotated.
			transform.Translate(speed * Time.deltaTime);
			transform.Translate(Gravity * Time.deltaTime);
		}
		// The die flag makes the death coroutine and PlayerControl.Death fire only on the first
		// frame the ball is at or below -1.
		if (transform.position.y <= -1)
		{
			if (!die)
			{
				StartCoroutine(GoDowm());
                PlayerControl._instance.Death();
            }
            die = true;
			jumpIng = false;
		}
        
		if (transform.position.y <= -8)
		{
			jumpIng = false;
		}
		if (moveDes && !jumpIng)
		{
		}
	}

	/// <summary>
	/// 移动往上下移动
	/// </summary>
	public void Move()
	{
		// Bob cycle: the rising phase lowers upDownSpeed by 0.01 per frame from 0.2 to 0, which
		// lifts the model about 0.19+0.18+...+0.01, roughly 1.9 units. The falling phase then
		// speeds up by 0.01 per frame until the model's local y was below 0 at the start of a
		// frame.
		if (moveUpDown)
		{
			y = player.transform.localPosition.y;
			if (up)
			{
				fangXiang = 1;
				upDownSpeed -= 0.01f;
				if (upDownSpeed <= 0)
				{
					upDownSpeed = 0;
					up = false;
					down = true;
				}
				y1 = player.transform.localPosition.y + upDownSpeed * fangXiang;
				player.transform.localPosition = new Vector3(player.transform.localPosition.x, y1, player.transform.localPosition.z);
			}
			if (down)
			{
				fangXiang = -1;
				upDownSpeed += 0.01f;
				// y holds the height read before this frame's moves, so the bounce sound and phase
				// reset happen one frame after the model crosses 0.
				if (y < 0)
				{
					AudioManager._instance.PlayAudioEffect("Down", false);
					upDownSpeed = 0.2f;
					up = true;
					down = false;
				}
				y1 = player.transform.localPosition.y + upDownSpeed * fangXiang;
				player.transform.localPosition = new Vector3(player.transform.localPosition.x, y1, player.transform.localPosition.z);
			}
		}
	}

	IEnumerator GoDowm()
	{
		// WaitForSeconds uses scaled time, so the sink start is delayed while timeScale is 0.
		yield return new WaitForSeconds(0.2f);
		moveDowm = true;
	}


	private void DowmMove()
	{
		if (moveDowm)
		{
			// After n frames the model has dropped 0.01*(1+2+...+n). Sinking stops once its local
			// y reaches -10.
			step += 0.01f;
			player.transform.localPosition = new Vector3(player.transform.localPosition.x, player.transform.localPosition.y - step,
				player.transform.localPosition.z);
			if (player.transform.localPosition.y <= -10)
			{
				moveDowm = false;
			}
		}
	}

	/// <summary>
	/// Revive depends on the order of its steps. The springboard is placed using the old StartPoint
	/// before StartPoint is replaced, and the ball and model are reset before this object reads
	/// Ball's z. Info runs last so the new flight is computed from the reset position.
	/// </summary>
	public void Revive()
	{
		tiaoBanObj.transform.position = new Vector3(0, -0.5f, StartPoint.position.z);
		StartPoint = PlayerControl._instance.jumpStartPoint.transform;
		//node中的Z值始终对应plane Z值
		PlayerControl._instance.transform.position = new Vector3(PlayerControl._instance.transform.position.x,
			PlayerControl._instance.transform.position.y, transform.position.z);
		player.transform.Rotate(v3 * 10);
		PlayerControl._instance.transform.position = new Vector3(0, 0, player2_Z);
		PlayerControl._instance.Ball.transform.localPosition = Vector3.zero;
        player.transform.localPosition = Vector3.zero;
		// This reads Ball's world z after its local position was zeroed above.
		transform.position = new Vector3(0, 0, PlayerControl._instance.Ball.transform.position.z);
		moveDowm = false;
		step = 0;
		moveUpDown = true;
		up = true;
		down = false;
		RunIngDlg2._instance.daojishi.gameObject.SetActive(true);
		Info();
	}
}
