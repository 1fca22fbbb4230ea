/*
 * Drives the settings panel. On each enable it reads stored values from GameData to set the on/off
 * button pairs for music, sound and vibration, the shown name and the chosen avatar. Avatar picks
 * are saved locally, copied to the main UI and uploaded. Name changes and feedback are sent as
 * JSON wrapped under a "data" key through the Net.Send coroutine, and their reply handlers write
 * the outcome into tipMsg and show Tip. Feedback is throttled by a send timestamp stored under
 * "LastProposal", and every button routes through onBtnLisenter, which chooses the action by the
 * button's GameObject name.
 */
using LitJson;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SetDlg : MonoBehaviour
{

    //背景音乐开关配置
    public GameObject BgmBtnOff;
    /// <summary>
    /// Each On/Off pair in this panel shows one object at a time to match the stored flag: the Off
    /// object is visible when the flag is 0, the On object otherwise.
    /// </summary>
    public GameObject BgmBtnOn;

    //音效开关配置
    public GameObject SoundBtnOff;
    public GameObject SoundBtnOn;

    //震动开关配置
    public GameObject ShockBtnOff;
    public GameObject ShockBtnOn;

    //去广告按钮
    public GameObject RemoveADBtn;

    [Header("名字修改输入框")]
    public InputField InputField;

    [Header("名字修改设置界面不显示提示修改，直接显示当前昵称")]
    public Text currentName;

    //上传后的名字
    string newName = string.Empty;
    //上传的玩家建议
    string proposal = string.Empty;


    [Header("玩家建议输入框")]
    public InputField proposalInput;
    [Header("修改提示框")]
    public GameObject Tip;
    [Header("修改成功或者失败的提示")]
    public Text tipMsg;

    #region 音频开关
    /// <summary>
    /// Cached copies of the stored Music, Sound and Shock flags, refreshed by InitAudio; 0 means
    /// off and any other value means on.
    /// </summary>
    int _Music;
    int _Sound;
    int _Shock;

    [Header("昵称显示")]
    public Text playerID;
    [Header("头像显示")]
    public Image touxiang;
    [Header("头像选择下标")]
    public int touxiangIndex = 0;
    [Header("选中的头像显示勾选图标")]
    public List<GameObject> checkImage;
    #endregion
    /// <summary>
    /// Runs every time the panel is shown: hides the remove-ads button and Tip, refreshes the
    /// toggles, clears both input fields and reloads the name and avatar from storage.
    /// </summary>
    void OnEnable()
    {
        RemoveADBtn.SetActive(false);
        Tip.SetActive(false);
        InitAudio();
        //重置提示输入框
        InputField.text = string.Empty;
        proposalInput.text = string.Empty;

        playerID.text = GameData._instance.GetString("PlayerID", string.Empty);
        touxiangIndex = GameData._instance.GetInt("TouxiangID", 0);
        // The stored TouxiangID is used directly as an index into _touxiangSprites, so it has to
        // stay within that list's range.
        touxiang.sprite = UserData._instance._touxiangSprites[touxiangIndex];

        // Turns on only the check mark whose position equals the stored index; if the index is
        // past the end of checkImage, every mark is hidden.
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
        // Unity calls OnEnable before Start on the first activation, so on that frame the toggles
        // are set up twice from the same stored values.
        InitAudio();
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
        // Reads the index back out of storage rather than using the argument, so the main screen's
        // avatar matches what was actually saved.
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

    //开启音频的显示
    void InitAudio()
    {
        // A missing key yields 0, so toggles show as off until the player first turns them on.
        _Music = GameData._instance.GetInt("Music", 0);
        _Sound = GameData._instance.GetInt("Sound", 0);
        _Shock = GameData._instance.GetInt("Shock", 0);

        if (_Music == 0)
        {
            BgmBtnOn.SetActive(false);
            BgmBtnOff.SetActive(true);
        }
        else
        {
            BgmBtnOn.SetActive(true);
            BgmBtnOff.SetActive(false);
        }
        if (_Sound == 0)
        {
            SoundBtnOn.SetActive(false);
            SoundBtnOff.SetActive(true);
        }
        else
        {
            SoundBtnOn.SetActive(true);
            SoundBtnOff.SetActive(false);
        }

        if (_Shock == 0)
        {
            ShockBtnOn.SetActive(false);
            ShockBtnOff.SetActive(true);
        }
        else
        {
            ShockBtnOn.SetActive(true);
            ShockBtnOff.SetActive(false);
        }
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
        // 107 is the request code sent with a name change; the request also carries the stored
        // deviceID and the new name.
        UpLoadInfo.rpc = 107;
        UpLoadInfo.deviceID = GameData._instance.GetString("deviceID", string.Empty);
        UpLoadInfo.nickName = _nickName;
        
        Dictionary<string, UploadName> _DataDic = new Dictionary<string, UploadName>();
        _DataDic.Add("data", UpLoadInfo);
        // Wrapping the payload in a dictionary makes the serialized JSON an object with the
        // request under a single "data" key.
        var reqJson = JsonMapper.ToJson(_DataDic);
        // The coroutine runs on this component and hands the server's reply string to
        // UpLoadNameReciver.
        StartCoroutine(Net._Instance.Send(reqJson, UpLoadNameReciver));
    }
    public void UpLoadNameReciver(string str)
    {
        Debug.LogError("上传头像后返回来的数据.." + str);
        // A reply of exactly "error" is treated as a network failure: it is only logged and Tip is
        // not shown.
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
        }
        else
        {
            JsonData msgdata = JsonMapper.ToObject(str);
            JsonData msgs = msgdata["msgs"];
            // Either key may be absent from the reply; an absent one stays null so the checks
            // below skip it.
            JsonData result = msgs.ContainsKey("result") ? msgs["result"] : null;
            JsonData jsonerror = msgs.ContainsKey("error") ? msgs["error"] : null;
            if (msgs != null)
            {
                if (result != null)
                {
                    // Only a result of "1" counts as success; then newName is saved as PlayerID
                    // and pushed to the main screen's name label. Any other result is only logged,
                    // and tipMsg keeps whatever text it held before.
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
                // A server error message replaces tipMsg, so it wins over the success text when
                // both keys are present.
                if (jsonerror != null)
                {
                    Debug.LogError(jsonerror.ToString());
                    tipMsg.text = jsonerror.ToString();
                }
                // Tip is shown once for every parsed reply, whatever the outcome.
                Tip.SetActive(true);
            }
        }
    }


    /// <summary>
    /// 上传玩家建议到服务器
    /// </summary>
    public void UploadProposal(string content)
    {
        UploadProposal UpLoadInfo = new UploadProposal();

        UpLoadInfo.rpc = 108;
        UpLoadInfo.deviceID = GameData._instance.GetString("deviceID", string.Empty);
        // 108 is the request code for feedback; the sender's name comes from the stored PlayerID,
        // not from the name input field.
        UpLoadInfo.nickName = GameData._instance.GetString("PlayerID", string.Empty);
        UpLoadInfo.content = content;
        Dictionary<string, UploadProposal> _DataDic = new Dictionary<string, UploadProposal>();
        _DataDic.Add("data", UpLoadInfo);
        var reqJson = JsonMapper.ToJson(_DataDic);
        StartCoroutine(Net._Instance.Send(reqJson, UploadProposalReciver));
    }
    public void UploadProposalReciver(string str)
    {
        Debug.LogError("上传玩家建议后返回来的数据.." + str);
        if (str == "error")
        {
            Debug.Log("连接网络出错,读取本地数据...");
        }
        else
        {
            JsonData msgdata = JsonMapper.ToObject(str);
            JsonData msgs = msgdata["msgs"];
            JsonData result = msgs.ContainsKey("result") ? msgs["result"] : null;
            if (msgs != null)
            {
                if (result != null)
                {
                    if (result.ToString() == "1" )
                    {
                        Debug.LogError("反馈成功...");
                        tipMsg.text = "反馈成功！";
                        // Records the send time as a 14-digit string: four year digits, then two
                        // digits each for month, day, hour, minute and second, the layout that
                        // CheckLastProposal parses back. It is written only after a successful
                        // reply, so failed sends do not start the wait.
                        GameData._instance.SetString(lastProposal, DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss").Replace("-", string.Empty));
                    }
                    else
                    {
                        Debug.LogError("反馈失败...");
                        tipMsg.text = "反馈失败！";
                    }
                }
                Tip.SetActive(true);
            }
        }
    }
    string lastProposal = "LastProposal";
    /// <summary>
    /// Returns true when no feedback send has been recorded yet, or when at least three hours have
    /// passed since the recorded one.
    /// </summary>
    public bool CheckLastProposal()
    {
        string str = GameData._instance.GetString(lastProposal, string.Empty);
        bool canSend = false;
        if (str.CompareTo(string.Empty) == 0)
        {
            canSend = true;
        }
        else
        {
            // Each Remove pair cuts one fixed-width field out of the stamp: characters 0-3 give
            // the year, 4-5 the month, 6-7 the day, 8-9 the hour, 10-11 the minute and everything
            // from 12 on the second.
            int YearFinal = int.Parse(str.Remove(4));
            int MonthFinal = int.Parse(str.Remove(0, 4).Remove(2));
            int DayFinal = int.Parse(str.Remove(0, 6).Remove(2));
            int HourFinal = int.Parse(str.Remove(0, 8).Remove(2));
            int MinuteFinal = int.Parse(str.Remove(0, 10).Remove(2));
            int SecondFinal = int.Parse(str.Remove(0, 12));
            //万一几号可能因为机器时间而变
            DateTime dateStart = new DateTime(YearFinal, MonthFinal, DayFinal, HourFinal, MinuteFinal, SecondFinal);
            DateTime CurrentDateTime = System.DateTime.Now;
            // TimeSpan.Days and Hours are truncated parts of the gap. After 2 h 59 min, Days is 0
            // and Hours is 2, so sending is blocked. After 3 h 10 min, Hours is 3 and sending is
            // allowed. After 26 h, Days is 1 and sending is allowed whatever Hours is.
            if ((CurrentDateTime - dateStart).Days == 0)
            {
                // If the device clock reads earlier than the stamp by less than a day, Days is 0
                // and Hours is zero or negative, so sending stays blocked.
                if ((CurrentDateTime - dateStart).Hours < 3)
                {
                    canSend = false;
                }
                else
                {
                    canSend = true;
                }
            }
            else
            {
                canSend = true;
            }
        }
        return canSend;
    }

    //判断是否点中输入框
    bool IsFocusOnInputText()
    {
        // Reports whether the UI object currently selected by the event system carries an
        // InputField component.
        if (EventSystem.current.currentSelectedGameObject == null)
        {
            return false;
        }

        if (EventSystem.current.currentSelectedGameObject.GetComponent<InputField>() != null)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Every click first plays the button sound, then the action is chosen by the clicked button's
    /// GameObject name, so renaming a button in the scene detaches it from its case without any
    /// error.
    /// </summary>
    public void onBtnLisenter(Button btn)
    {
        //播放按键声音
        AudioManager._instance.PlayAudioEffect("Btn");
        switch (btn.name)
        {
            case "ReturnBtn":
                // Resets the main screen's toggles before switching back to the merge dialog.
                UIControl._instance.ResetToggles();
                UIControl._instance.ShowDlg(DlgId.MergeDlg);
                break;
            case "UploadNameBtn":
                newName = InputField.text;
                // Names of 1 to 9 characters are uploaded; a name of 10 or more characters, or an
                // empty field, only shows a message in Tip.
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
            case "UploadProposalBtn":
                proposal = proposalInput.text;
                // Feedback must be 1 to 99 characters long and pass the three-hour check in
                // CheckLastProposal before it is sent.
                if (proposal.Length >= 100)
                {
                    Debug.LogError("字数过长...");
                    tipMsg.text = "字数过多!";
                    Tip.SetActive(true);
                }
                else
                {
                    if (proposal.Length <= 0)
                    {
                        Debug.LogError("输入为空...");
                        tipMsg.text = "输入不能为空!";
                        Tip.SetActive(true);
                    }
                    else
                    {
                        if (CheckLastProposal() == false)
                        {
                            tipMsg.text = "请不要频繁发送！";
                            Tip.SetActive(true);
                        }
                        else
                        {
                            this.UploadProposal(proposal);
                        }
                    }
                }
                break;
            case "CloseBtn":
                Tip.SetActive(false);
                break;

            // Each toggle button hides itself, shows its partner and stores 1 or 0 under the same
            // key that InitAudio reads, so the choice holds the next time the panel opens.
            case "BgmBtnOff":
                BgmBtnOff.SetActive(false);
                BgmBtnOn.SetActive(true);
                GameData._instance.SetInt("Music", 1);
                break;
            case "BgmBtnOn":
                BgmBtnOff.SetActive(true);
                BgmBtnOn.SetActive(false);
                GameData._instance.SetInt("Music", 0);
                break;

            case "SoundBtnOff":
                SoundBtnOff.SetActive(false);
                SoundBtnOn.SetActive(true);
                GameData._instance.SetInt("Sound", 1);
                break;
            case "SoundBtnOn":
                SoundBtnOff.SetActive(true);
                SoundBtnOn.SetActive(false);
                GameData._instance.SetInt("Sound", 0);
                break;

            case "ShockBtnOff":
                ShockBtnOff.SetActive(false);
                ShockBtnOn.SetActive(true);
                GameData._instance.SetInt("Shock", 1);
                break;
            case "ShockBtnOn":
                ShockBtnOff.SetActive(true);
                ShockBtnOn.SetActive(false);
                GameData._instance.SetInt("Shock", 0);
                break;
            case "RemoveAD":
                {
                    // Once ads are removed, this button does nothing.
                    if (UserData._instance.isRemoveAD)
                    {
                        return;
                    }

                    // Shows the purchase tip before calling Pay; the callback passed to Pay hides
                    // it again through BuyTip._instance when that instance exists.
                    UIControl._instance.buyTip.SetActive(true);

                    SDKTool._instan.Pay("ANDROID", 18, () =>
                    {
                        if (BuyTip._instance != null)
                        {
                            BuyTip._instance.gameObject.SetActive(false);
                        }

                        Debug.Log("解锁所有道具...");
                        // Sets the flags Patch1 to Patch4 and Player0 to Player46 to true.
                        for (int i = 1; i < 5; i++)
                        {
                            GameData._instance.SetBool("Patch" + i, true);
                        }
                        Debug.Log("解锁所有皮肤...");
                        for (int i = 0; i < 47; i++)
                        {
                            GameData._instance.SetBool("Player" + i, true);
                        }

                        //除掉所有得去广告按钮
                        foreach (var item in UserData._instance.removeADbtns)
                        {
                            item.SetActive(false);
                        }
                        //去掉广告
                        foreach (var item in UserData._instance.hideList)
                        {
                            item.SetActive(false);
                        }
                        foreach (var item in UserData._instance.showList)
                        {
                            item.SetActive(true);
                        }
                        // The in-memory flag makes the check above skip any later purchase attempt
                        // on this run, and the same flag is also stored under isRemoveAD.
                        UserData._instance.isRemoveAD = true;
                        GameData._instance.SetBool("isRemoveAD", true);
                        RemoveADBtn.SetActive(false);
                    });
                }
                break;
            case "NoticeBtn":
                UIControl._instance.noticeTip.SetActive(true);
                break;
        }
    }
}
