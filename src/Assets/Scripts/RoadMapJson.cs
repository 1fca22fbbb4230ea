/*
 * Serializable data containers: each road type holds a list of levels, each level is a list of
 * strings, and MaxScore pairs a scene object with its TextMesh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]
public class MaxScore
{
    public GameObject MaxScoreObj;
    public TextMesh MaxScoreText;
}
[System.Serializable]
public class CheckpointInfo
{
    public List<string> Checkpoint;
}

[System.Serializable]
public class CollectRoad
{
    [Header("关卡")]
    public List<CheckpointInfo> CheckpointInfo;
}
[System.Serializable]
public class WordRoad
{
    [Header("关卡")]
    public List<CheckpointInfo> CheckpointInfo;
}
[System.Serializable]
public class JumpRoad
{
    [Header("关卡")]
    public List<CheckpointInfo> CheckpointInfo;
}
