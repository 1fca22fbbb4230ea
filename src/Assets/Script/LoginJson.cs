/*
 * Holds device, avatar, nickname, type and rpc fields; gameID starts at 12.
 */
using UnityEngine;

public class LoginJson
{
    public int rpc;
    public string deviceID;
    public int avatarID;
    public string nickName;
    public int type;
    public int gameID = 12;
}
