/*
 * Makes a track segment collapse or rise when a racer comes near. Once the player or an AI player
 * is within 65 units along z, a timer starts. A collapsing segment flashes its material red twice
 * over the first second, plays a sound once, then sinks to local y -10. A rising segment waits out
 * that second, then climbs to local y 0. OnEnable captures the start position and colour and
 * OnDisable restores them.
 */
using UnityEngine;

public class RoadMove : MonoBehaviour
{
    [Header("初始位置坐标点")]
    private Vector3 startPos;

    [Header("道路是否为塌陷道路，塌陷为true，上升为false")]
    public bool isDown;
    private bool isPlayed;

    [Header("检测距离")]
    private float distance = 65;

    private float _time;
    [Header("该段跑道材质")]
    public Material dimianMaterial;
    private Color startColor ;
    private Color endColor ;

    void OnEnable()
    {
        // Captured on each enable; OnDisable writes both back, so each activation starts from the
        // same position and colour.
        startPos = transform.localPosition;
        _time = 0;
        isPlayed = false;
        startColor = dimianMaterial.color;
        endColor = Color.red;
    }

	void Update ()
    {
        // The loop only runs when AIPlayers has entries, so with an empty list the segment never
        // reacts, not even to the player; the player distance is rechecked for every AI index.
        for (int i = 0; i < UIControl._instance.AIPlayers.Count; i++)
        {
            if (Mathf.Abs(transform.position.z - Player._instance.transform.position.z) <= distance || Mathf.Abs(transform.position.z - UIControl._instance.AIPlayers[i].transform.position.z) <= distance)
            {
                // The break at the end of the matching branch makes _time grow at most once per
                // frame, however many racers are in range.
                _time += Time.deltaTime;
                // Flash schedule for a collapsing segment: red up to 0.2 s, original colour to 0.5
                // s, red to 0.75 s, original to 1 s; a rising segment just returns during this
                // second.
                if (_time <= 0.2f)
                {
                    if (isDown == false)
                    {
                        return;
                    }
                    else
                    {
                        dimianMaterial.color = endColor;
                    }
                }
                else if (_time <= 0.5f)
                {
                    if (isDown == false)
                    {
                        return;
                    }
                    else
                    {
                        dimianMaterial.color = startColor;
                    }
                    
                }
                else if (_time <= 0.75f)
                {
                    if (isDown == false)
                    {
                        return;
                    }
                    else
                    {
                        dimianMaterial.color = endColor;
                    }
                }
                else if (_time <= 1)
                {
                    if (isDown == false)
                    {
                        return;
                    }
                    else
                    {
                        dimianMaterial.color = startColor;
                    }
                    
                }
                else
                {
                    if (isDown && !isPlayed)
                    {
                        AudioManager._instance.PlayAudioEffect("taxian", false);
                        isPlayed = true;
                    }
                    if (isDown)
                    {
                        // Sinking at 20 units per second, a segment starting at y 0 reaches the
                        // -10 floor after 0.5 s and is then clamped there.
                        if( transform.localPosition.y <= -10)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, -10, transform.localPosition.z);
                            return;
                        }
                        transform.Translate(Vector3.down * 20 * Time.deltaTime);
                    }
                    else
                    {
                        if (transform.localPosition.y >= 0)
                        {
                            transform.localPosition = new Vector3(transform.localPosition.x, 0, transform.localPosition.z);
                            return;
                        }
                        transform.Translate(Vector3.up * 20 * Time.deltaTime);
                    }
                    
                }
                break;
            }
        }
	}

    void OnDisable()
    {
        transform.localPosition = startPos;
        dimianMaterial.color = startColor;
        _time = 0;
        isPlayed = false;
    }
}
