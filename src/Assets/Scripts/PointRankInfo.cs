using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds the UI references for one ranking row; it has no behaviour of its own.
/// </summary>
public class PointRankInfo : MonoBehaviour
{
    public Text rankT;
    public Image rankTouxiang;
    public Text rankName;
    public Text rankScore;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
