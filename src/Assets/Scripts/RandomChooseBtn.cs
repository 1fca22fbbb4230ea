/*
 * Keeps the random-ball indicators in step with whether the selected ball id is 47, the id that
 * RandomChoose assigns.
 */
using UnityEngine;

public class RandomChooseBtn : MonoBehaviour
{

    [Header("当前预览随机小球显示")]
    public GameObject currentRandom;
    [Header("当前选择随机小球显示")]
    public GameObject chooseRandom;
    // Start is called before the first frame update
    void Start()
    {
        // Start also syncs TypeDlg's randomBall, while Update only keeps the two local indicators
        // in step each frame.
        if (UserData._instance.currentBallID == 47)
        {
            currentRandom.SetActive(true);
            chooseRandom.SetActive(true);
            TypeDlg._instance.randomBall.SetActive(true);

        }
        else
        {
            currentRandom.SetActive(false);
            chooseRandom.SetActive(false);
            TypeDlg._instance.randomBall.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (UserData._instance.currentBallID == 47)
        {
            currentRandom.SetActive(true);
            chooseRandom.SetActive(true);

        }
        else
        {
            currentRandom.SetActive(false);
            chooseRandom.SetActive(false);
        }
    }

    public void RandomChoose()
    {
        // Marks the random choice in UserData and shows the random ball preview through TypeDlg.
        // It sets both the current and the chosen ball ids to 47 before UserData.RandomType runs.
        AudioManager._instance.PlayAudioEffect("Btn", false);

        UserData._instance.isRandom = true;

        TypeDlg._instance.randomBall.SetActive(true);

        TypeDlg._instance.PlayAnim2(47,true);

        UserData._instance.currentBallID = 47;
        UserData._instance.chooseBallID = 47;
        currentRandom.SetActive(true);
        chooseRandom.SetActive(true);
    
        UserData._instance.RandomType();
    }
}
