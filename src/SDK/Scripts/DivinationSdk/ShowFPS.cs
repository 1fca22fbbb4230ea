/*
 * Shows frames per second, averaged over real-time windows of UpdateInterval seconds, so the time
 * scale does not affect it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowFPS : MonoBehaviour
{
    public  float UpdateInterval = 0.5f;

    private float _lastInterval;

    private int _frames;

    private float _fps;

    public Text FPS;

    void Start()
    {
        _frames = 0;
        _lastInterval = Time.realtimeSinceStartup;
    }

    void Update()
    {
        ++_frames;

        if (Time.realtimeSinceStartup > _lastInterval + UpdateInterval)
        {
            // E.g. 31 frames over 0.52 s gives 59.62; the label keeps showing this value with two
            // decimals until the next window closes.
            _fps = _frames / (Time.realtimeSinceStartup - _lastInterval);
            _frames = 0;
            _lastInterval = Time.realtimeSinceStartup;
        }
            
        FPS.text = _fps.ToString("f2");
    }
    
}
