/*
 * Holds level, star count, score and type for a device; gameID starts at 12.
 */
using UnityEngine;

public class UploadScoreJson
{
    public int rpc;
    public string deviceID;
    public int level;
    public int startsNum;
    public double score;
    public int type; 
    public int gameID = 12;
}
