/*
 * Runs a name-and-avatar popup. On each enable it shows the stored name and avatar and marks the
 * chosen avatar; picking an avatar saves it, updates the main screen and uploads it. Name changes
 * go out as the same request 107 that the settings panel sends, and the reply handler saves the
 * name and reports the outcome through tipMsg and Tip. onBtnLisenter chooses its action by the
 * clicked button's GameObject name: SureBtn uploads and closes the popup, while UploadNameBtn
 * uploads and keeps it open.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SetTip : MonoBehaviour
{
    [Header("输入框")]
    public InputField InputField;        //名字输入框

    [Header("修改提示框")]
    public GameObject Tip;
    [Header("修改成功或者失败的提示")]
    public Text tipMsg;

    [Header("昵称显示")]
    public Text playerID;
    [Header("头像显示")]
    public Image touxiang;
    [Header("头像选择下标")]
    public int touxiangIndex = 0;
    [Header("选中的头像显示勾选图标")]
    public List<GameObject> checkImage;

    //上传后的名字
    string newName = string.Empty;
    /// <summary>
    /// Hides Tip and reloads the stored name and avatar index each time the popup opens; the stored
    /// index has to be a valid position in _touxiangSprites.
    /// </summary>
    void OnEnable()
    {
        Tip.SetActive(false);
        playerID.text = GameData._instance.GetString("PlayerID", string.Empty);
        touxiangIndex = GameData._instance.GetInt("TouxiangID", 0);
        touxiang.sprite = UserData._instance._touxiangSprites[touxiangIndex];

        for (int i = 0; i < checkImage.Count; i++)
        {
            if (i == touxiangIndex)
            {
                checkImage[i].SetActive(true);
            }
            else
            {
                checkImage[i].SetActive(false);
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        
    }
    /// <summary>
    /// 选中头像
    /// </summary>
    public void CheckTouxiang(int index)
    {
        //播放按键声音
        AudioManager._instance.PlayAudioEffect("Btn");
        //保存本地
        GameData._instance.SetInt("TouxiangID", index);
        //设置头像
        touxiang.sprite = UserData._instance._touxiangSprites[index];
        //读取本地保存的头像下标（让基础界面同步）
        int newIndex = GameData._instance.GetInt("TouxiangID", 0);
        // The main screen's avatar is set from the index read back out of storage, which keeps it
        // in step with what was saved.
        UIControl._instance.MyTouxiang.sprite = UserData._instance._touxiangSprites[newIndex];

        for (int i = 0; i < checkImage.Count; i++)
        {
            if (i == index)
            {
                checkImage[i].SetActive(true);
            }
            else
            {
                checkImage[i].SetActive(false);
            }
        }

        //将选择的头像下标存储到服务器
        Net._Instance.UploadTouxiang();
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// 上传昵称到服务器
    /// </summary>
    public void UploadName(string _nickName)
    {

        UploadName UpLoadInfo = new UploadName();
        UpLoadInfo.rpc = 107;
        UpLoadInfo.deviceID = GameData._instance.GetString("deviceID", string.Empty);
        UpLoadInfo.nickName = _nickName;

        Dictionary<string, UploadName> _DataDic = new Dictionary<string, UploadName>();
        _DataDic.Add("data", UpLoadInfo);
        var reqJson = JsonMapper.ToJson(_DataDic);
        // The coroutine is started on Net._Instance rather than on this component because SureBtn
        // deactivates this object right after calling UploadName, and Unity stops coroutines owned
        // by an inactive object.
        Net._Instance.StartCoroutine(Net._Instance.Send(reqJson, UpLoadNameReciver));
    }
    public void UpLoadNameReciver(string str)
    {
        Debug.LogError("上传头像后返回来的数据.." + str);
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
        }
        else
        {
            // On a result of "1" the name held in newName is saved as PlayerID and shown on the
            // main screen; a server error message replaces tipMsg; a reply of "error" is only
            // logged and shows nothing.
            JsonData msgdata = JsonMapper.ToObject(str);
            JsonData msgs = msgdata["msgs"];
            JsonData result = msgs.ContainsKey("result") ? msgs["result"] : null;
            JsonData jsonerror = msgs.ContainsKey("error") ? msgs["error"] : null;
            if (msgs != null)
            {
                if (result != null)
                {
                    if (result.ToString() == "1" )
                    {
                        tipMsg.text = "修改成功！";

                        GameData._instance.SetString("PlayerID", newName);
                        UIControl._instance.MyName.text = newName;
                        Debug.Log("名字修改成功...");
                    }
                    else
                    {
                        Debug.Log("名字修改失败...");
                    }
                }
                if (jsonerror != null)
                {
                    Debug.LogError(jsonerror.ToString());
                    tipMsg.text = jsonerror.ToString();
                }
                // Tip is activated after every parsed reply, including replies that arrive after
                // SureBtn has closed the popup.
                Tip.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Plays the button sound, then dispatches on the clicked button's GameObject name.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        //播放按键声音
        AudioManager._instance.PlayAudioEffect("Btn");
        switch (btn.name)
        {
            case "UploadNameBtn":
                newName = InputField.text;
                // Accepts names of 1 to 9 characters; longer or empty input only shows a message
                // in Tip, and the popup stays open.
                if (newName.Length >= 10)
                {
                    Debug.LogError("名字过长...");
                    tipMsg.text = "昵称过长!";
                    Tip.SetActive(true);
                }
                else
                {
                    if (newName.Length <= 0)
                    {
                        Debug.LogError("名字为空...");
                        tipMsg.text = "昵称不能为空!";
                        Tip.SetActive(true);
                    }
                    else
                    {
                        this.UploadName(newName);
                    }
                }
                break;
            case "CloseTipBtn":
                Tip.SetActive(false);
                break;
            // Same length checks as UploadNameBtn, but once a valid name is sent the popup closes
            // at once, before the reply comes back.
            case "SureBtn":
                {
                    newName = InputField.text;
                    if (newName.Length >= 10)
                    {
                        Debug.LogError("名字过长...");
                        tipMsg.text = "昵称过长!";
                        Tip.SetActive(true);
                    }
                    else
                    {
                        if (newName.Length <= 0)
                        {
                            Debug.LogError("名字为空...");
                            tipMsg.text = "昵称不能为空!";
                            Tip.SetActive(true);
                        }
                        else
                        {
                            this.UploadName(newName);
                            gameObject.SetActive(false);
                        }
                    }
                }
                break;
            // Closes the popup without uploading anything.
            case "CloseBtn":
                {
                    gameObject.SetActive(false);
                }
                break;
        }
    }
}
