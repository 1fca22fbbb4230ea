/*
 * When enabled, plays a shine animation and sound and shows the best stored score for the current
 * point, or for the previous point once the player has finished; the close button hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewRewardTip : MonoBehaviour
{
    public Animation shanAnima;
    public Text currentPointScore;

    void OnEnable()
    {
        shanAnima.Play("lihe_shanguang");
        AudioManager._instance.PlayAudioEffect("xinjilu", false);
        int pointID = GameData._instance.GetInt("currentPointID", 0);
        if (Player._instance.player.isFnish)
        {
            // After finishing, the ID is one below the stored currentPointID; for example, a
            // stored 5 reads the key point_4.
            pointID = GameData._instance.GetInt("currentPointID", 0) - 1;
        }
        string pointKey = "point_" + pointID;
        // 获取最大得分
        float max_point = GameData._instance.GetFloat(pointKey, 10000);
        currentPointScore.text = max_point.ToString() + "`S";
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    // 按钮监听
    public void onBtnLisenter(Button button)
    {
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (button.name)
        {
            case "CloseBtn":
                gameObject.SetActive(false);
                break;
        }
    }
}
