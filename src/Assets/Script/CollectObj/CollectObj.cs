/*
 * Sets up a group of collectable balls and obstacles that sit as children of this object. On each
 * enable it sorts the children by tag into same-ball and obstacle lists and reactivates them. It
 * then gives every same-ball the player's current ball texture from UserData and tints every
 * obstacle with one randomly chosen color. Info hides the same-balls by turning off their collider
 * and renderer, and spawns an OtherPool effect at each one.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectObj : MonoBehaviour
{
    [Header("障碍物的球的预置")]
    public GameObject ObstaclePlayerObj;
    [Header("相同的球的预置")]
    public GameObject samePlayerObj;
    /// <summary>
    /// Rebuilt from scratch in every OnEnable, as is samePlayer.
    /// </summary>
    [Header("障碍物的球")]
    List<GameObject> ObstaclePlayer;
    [Header("相同的球")]
    List<GameObject> samePlayer;
    [Header("当前跑动的球的皮肤ID")]
    private int nowMaterialID;
    List<int> objListId = new List<int>();
    void OnEnable()
    {
        // One color index, 0 to 2, is picked per enable, so all obstacles in this group share a
        // color. UserData.ObsPlayerColor needs at least three entries.
        int randomF = Random.Range(0, 3);
        ObstaclePlayer = new List<GameObject>();
        samePlayer = new List<GameObject>();
        if (transform.childCount != 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                // A child with neither tag is left as it is, including its active state.
                if (transform.GetChild(i).gameObject.tag == "SamePlayerObj")
                {
                    samePlayer.Add(transform.GetChild(i).gameObject);
                    transform.GetChild(i).gameObject.SetActive(true);
                }
                if (transform.GetChild(i).gameObject.tag == "Item_Obs")
                {
                    ObstaclePlayer.Add(transform.GetChild(i).gameObject);
                    transform.GetChild(i).gameObject.SetActive(true);
                }
            }
        }
        if (samePlayer.Count != 0)
        {

            for (int i = 0; i < samePlayer.Count; i++)
            {

                // Reading Renderer.material gives each ball its own material instance, so the
                // shared material asset stays unchanged.
                samePlayer[i].GetComponent<Renderer>().material.mainTexture = UserData._instance.ballTexture[UserData._instance.reallyBallID];
            }
        } 
        if (ObstaclePlayer.Count != 0)
        {
            for (int i = 0; i < ObstaclePlayer.Count; i++)
            {
                ObstaclePlayer[i].GetComponent<Renderer>().material.color = UserData._instance.ObsPlayerColor[randomF];
            }
        }
    }

    void Start()
    {
        
    }


    void Update()
    {
        
    }

    /// <summary>
    /// Hides the same-balls while keeping them active, appends them to samePlayer and spawns
    /// OtherPool effect 0 at each ball's transform. OnEnable reactivates the objects but does not
    /// turn their collider or renderer back on.
    /// </summary>
    public void Info()
    {
        if (transform.childCount != 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.tag == "SamePlayerObj")
                {
                    transform.GetChild(i).gameObject.GetComponent<SphereCollider>().enabled = false;
                    transform.GetChild(i).gameObject.GetComponent<MeshRenderer>().enabled = false;
                    samePlayer.Add(transform.GetChild(i).gameObject);
                    OtherPool._instance.Create(0, transform.GetChild(i).transform, false);
                }
            }
        }
    }
}
