/*
 * Holds an rpc number with device id, nickname and text content.
 */
using UnityEngine;

public class UploadProposal
{
    public int rpc;
    public string deviceID;
    public string nickName;
    public string content;
}
