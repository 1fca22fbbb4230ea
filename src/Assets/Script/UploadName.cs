/*
 * Holds an rpc number with a device id and a nickname.
 */
using UnityEngine;

public class UploadName
{
    public int rpc;
    public string deviceID;
    public string nickName;
}
