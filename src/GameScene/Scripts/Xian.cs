using UnityEngine;

public class Xian : MonoBehaviour
{
    public GameObject xian2;
    /// <summary>
    /// Hides xian2 each time this object is enabled, so it stays off until Play2 runs.
    /// </summary>
    private void OnEnable()
    {
        xian2.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        
    }

    public void Play2()
    {
        xian2.SetActive(true);
    }
}
