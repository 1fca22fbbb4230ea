/*
 * Serializable holder of an rpc number, device id and code; gameId starts at 1001.
 */
using UnityEngine;

[System.Serializable]
public class RedeemCodeInfo 
{
    [Header("rpc: ")]
    public int rpc;
    [Header("设备号")]
    public string deviceId;
    [Header("兑换码")]
    public string code;
    public int gameId = 1001;
}
