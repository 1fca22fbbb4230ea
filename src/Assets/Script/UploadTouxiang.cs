/*
 * Holds an rpc number with a device id and an avatar id.
 */
using UnityEngine;

public class UploadTouxiang
{
    public int rpc;
    public string deviceID;
    public int avatarID;
}
