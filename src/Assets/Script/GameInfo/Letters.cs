using UnityEngine;

public class Letters : MonoBehaviour
{
    /// <summary>
    /// Each time this object is enabled, every child is reactivated, which undoes any child hidden
    /// earlier.
    /// </summary>
    private void OnEnable()
    {
        if (transform.childCount != 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
        }
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
