using UnityEngine;

public class WallTest : MonoBehaviour
{
    public Transform ori;
    public Transform des;
    private float y;
    private void OnEnable()
    {
        Debug.LogError(transform.position.y);
    }
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(transform.position.y);
        // Start height is cached once; the bounce is added to it, not to the current y.
        y = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        // Rises from y to y plus the ori-des distance and back at 5 units per second of scaled
        // time; ori and des must be assigned.
        float pingpong = Mathf.PingPong(Time.time * 5f, Vector3.Distance(ori.position, des.position));
        transform.position = new Vector3(transform.position.x, y+ pingpong, transform.position.z);
    }
}
