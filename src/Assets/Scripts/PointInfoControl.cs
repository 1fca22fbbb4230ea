/*
 * Each frame, shows this level's highlighted look when the scroll control's current index equals
 * myPoint, and shows a lock when myPoint is above the highest unlocked id.
 */
using UnityEngine;
using UnityEngine.UI;


public class PointInfoControl : MonoBehaviour
{
    public int myPoint;
    public ScrollRectPointControl currentPoint;
    public GameObject toShow;
    public GameObject toHide;
    public GameObject toLock;
    private int MaxPointID;
    void Start()
    {
        toShow.SetActive(false);
    }
    private void OnEnable()
    {
         // Read once per enable from GameData with a default of 0, so with no saved value only
         // level 0 is unlocked.
         MaxPointID = GameData._instance.GetInt("MaxPointID", 0);
    }
    // Update is called once per frame
    void Update()
    {
        if(currentPoint.nowindex == myPoint)
        {
            toShow.SetActive(true);
            toHide.SetActive(false);
        }
        else
        {
            toShow.SetActive(false);
            toHide.SetActive(true);
        }

        if (myPoint > MaxPointID)
        {
            toLock.SetActive(true);
        }
        else
        {
            toLock.SetActive(false);
        }
    }
}
