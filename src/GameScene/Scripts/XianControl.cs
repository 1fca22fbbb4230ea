using UnityEngine;

public class XianControl : MonoBehaviour
{
    public GameObject XianEffect;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Only hides XianEffect; this class never turns it back on.
    /// </summary>
    public void HideXian()
    {
        XianEffect.SetActive(false);
    }
}
