/*
 * Two field holders: one with rpc, type and gameId 1001, and one serializable with a URL, an image
 * path and a time.
 */
using UnityEngine;

public class TJGamge
{
    public int rpc;
    public string type;
    public int gameId = 1001;
}
[System.Serializable]
public class TJGame 
{
    [Header("url")]
    public string gemeURL;
    [Header("图片地址")]
    public string smallimages;
    [Header("时间")]
    public int showTime;

}
