/*
 * Shows one letter: "I" switches to a dedicated object, any other string shows the checkpoint
 * sprite whose name matches it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WordItem : MonoBehaviour
{
    [Header("本身的Image")]
    public Image Img;

    [Header("I字母时候的图片")]
    public GameObject i_Obj;

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void info(string str)
    {
        int index = 0;
        if (str == "I")
        {
            Img.enabled = false;
            i_Obj.SetActive(true);
        }
        else
        {
            var RunIngCheckpointInfo = RunIngDlg2._instance.RunIngCheckpointInfo;
            for (int i = 0; i < RunIngCheckpointInfo.wordsImg.Count;i ++)
            {
                if (RunIngCheckpointInfo.wordsImg[i].name == str)
                {
                    index = i;
                    break;
                }
            }

            // With no name match, index stays 0 and the first sprite is shown; an empty sprite
            // list would throw.
            Img.sprite = RunIngCheckpointInfo.wordsImg[index];
            Img.enabled = true;
            i_Obj.SetActive(false);
        }

      




    }
}
