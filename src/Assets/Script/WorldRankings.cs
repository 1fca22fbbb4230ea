/*
 * Holds a rank range and a type; deviceID is read from GameData on construction, and is empty if
 * unset.
 */
using UnityEngine;

public class WorldRankings
{
    public int rpc;
    public int rankStart;
    public int rankCount;
    public int type;
    public int gameID = 12;
    public string deviceID = GameData._instance.GetString("deviceID",string.Empty);
}
