/*
 * A pooled obstacle unit. Info receives its movement parameters. Each activation re-enables the
 * trigger colliders in triigers, and HideCollider switches them off. OnUpdate copies the player's
 * death flag into isCutDown. PlaySound plays the "chuizi" effect only while the player is alive
 * and within 30 units. restore runs the base pool restore and then resets local scale to one.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using AndrewBox.Pool;

public class Obstem : Pooled_BehaviorUnit
{
    [Header("道具归属类型")]
    public _propType _prop;
    [HideInInspector]public float moveSpeed;
    [HideInInspector]public float moveDistance;
    [HideInInspector]public float Timer;
    [HideInInspector]public float moveDownSpeed;

    Animator animator;
    bool isCutDown;
    [Header("弹簧拳的Idle动画播放")]
    public Animation anima;
    [Header("弹簧拳上的触发器")]
    public List<Transform> triigers;
    /// <summary>
    /// Runs on every activation, including reuse from the pool, so colliders turned off by
    /// HideCollider are on again. Null entries are skipped, but the list itself must be assigned or
    /// Count throws.
    /// </summary>
    private void OnEnable()
    {
        if (anima != null)
            anima.Play("Idle");

        for (int i = 0; i < triigers.Count; i++)
        {
            if (triigers[i] != null)
                triigers[i].GetComponent<BoxCollider>().enabled = true;
        }
    }

    public void HideCollider()
    {
        for (int i = 0; i < triigers.Count; i++)
        {
            if (triigers[i] != null)
                triigers[i].GetComponent<BoxCollider>().enabled = false;
        }
    }

    protected override void OnInitFirst()
    {
        animator = GetComponent<Animator>();
    }

    protected override void OnInitSecond()
    {

    }

    /// <summary>
    /// isCutDown only changes when it differs from Player._instance.des, so after this runs it
    /// equals des. Nothing runs when there is no Animator or no player.
    /// </summary>
    protected override void OnUpdate()
    {
        if (animator == null || Player._instance == null)
            return;

        if(Player._instance.des && !isCutDown)
        {
            isCutDown = true;
        }
        else if(!Player._instance.des && isCutDown)
        {
            isCutDown = false;
        }
    }

    public override void restore()
    {
        base.restore();
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void Info(float speed,float distance,float timer,float downSpeed)
    {
        this.moveSpeed = speed;
        this.moveDistance = distance;
        this.Timer = timer;
        this.moveDownSpeed = downSpeed;
    }

    /// <summary>
    /// Dereferences Player._instance without a null check. The death check comes before the
    /// distance test, so no sound plays once des is true.
    /// </summary>
    public void PlaySound()
    {
        if (Player._instance.des)
            return;

        if(Vector3.Distance(transform.position,Player._instance.transform.position) <= 30)
            AudioManager._instance.PlayAudioEffect("chuizi", false);
    }
}
