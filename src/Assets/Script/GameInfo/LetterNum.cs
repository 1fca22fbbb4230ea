using UnityEngine;

public class LetterNum : MonoBehaviour
{
    /// <summary>
    /// Kept as a string and defaults to "1" unless it is set in the Inspector.
    /// </summary>
    public string letterNum = "1";
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
