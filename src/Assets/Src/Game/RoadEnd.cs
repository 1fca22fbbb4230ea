/*
 * When the player's ball gets within 50 units of this piece along z, LateUpdate calls
 * Road.Instance.desObj() once; OnEnable and OnDisable rearm that trigger.
 */
using UnityEngine;

public class RoadEnd : MonoBehaviour
{
    public bool      createBool; 

    void OnEnable() {
        createBool = true;
    }

    void OnDisable() {
        createBool = true;
    }

	void Start () {

    }

    void LateUpdate()
    {
        Check();
    }

    private void Check() {
        if (PlayerControl._instance != null && createBool) {
            float landPiecePosZ = transform.position.z;
            float playerPosZ = PlayerControl._instance.Ball.transform.position.z;
            float differenceZ = landPiecePosZ - playerPosZ;
            if (Mathf.Abs(differenceZ) <= 50) {
                Road.Instance.desObj();
                // Clearing the flag stops repeat calls while the ball stays in range.
                createBool = false;
            }
        }
    }
    
}
