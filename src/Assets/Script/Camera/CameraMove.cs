/*
 * Shakes the camera by jittering its local position. SetShake starts a shake. Update then takes at
 * most one step per _shakeCD seconds, offsetting the stored base position by the same random
 * amount on all three axes, for a random 50 to 59 steps. Whenever no shake is running, the camera
 * is pinned to the local origin each frame. Init recenters the camera and rolls a new step count.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public static CameraMove _instance;
    private Vector3 _currentPosition;
    private float _shakeTime;
    private float _shakeCD = 0.002f;
    private int _shakeCount = -1;
    private bool _isShake;

    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        _isShake = false;
        _currentPosition = transform.localPosition;
        // The integer form of Random.Range gives 50 to 59 steps.
        _shakeCount = Random.Range(50, 60);
    }
    public void Init()
    {
        _isShake = false;
        transform.localPosition = new Vector3(0,0,0);
        _currentPosition = transform.localPosition;
        _shakeCount = Random.Range(50, 60);
    }
    public void SetShake()
    {
        _isShake = true;
    }

    void Update()
    {
        if (!_isShake)
        {
            transform.localPosition = new Vector3(0, 0, 0);
            return;
        }
        // 0.002 s is shorter than a typical frame, so in practice this takes one step per frame.
        if (_shakeTime + _shakeCD < Time.time && _shakeCount > 0)
        {
            _shakeCount--;
            float randomF = Random.Range(-0.1f, 0.1f);
            // The step that brings the count to 1 puts the camera exactly back at the base
            // position and ends the shake; Init rolls a new count for the next shake.
            if (_shakeCount == 1)
            {
                randomF = 0;
                _isShake = false;
            }
            _shakeTime = Time.time;
            transform.localPosition = _currentPosition + Vector3.one * randomF;
        }
    }
}
