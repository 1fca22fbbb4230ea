/*
 * Holds a coin object and a target transform; its Update does nothing.
 */
using UnityEngine;
using DG.Tweening;

public class CoinMove : MonoBehaviour
{
    public GameObject coinObj;
    public Transform coinTarget;

    void Update()
    {
        
    }
}
