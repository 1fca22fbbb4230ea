// Des：游戏中用到的枚举

/// 游戏模式
public enum GameMode
{
    Checkpoint = 0,     //球球向前冲（关卡）
    WarMode,            //球球休闲对战
    EndlessGame,        //疯狂左右滑球（无尽）
    JumpGame,           //高空弹球
    SameBallGame,       //撞击保龄球（收集相同球）
    WordGame,           //滑球记单词
    Practice,           //练习
    FreeMode,           //自由模式（无AI）
}

/// 界面ID，对应UIControl.dlgList的下标
public enum DlgId
{
    ChoosePointDlg = 0,     //选择关卡
    mainDlg,                //选择玩法
    MergeDlg,               //合成
    readyDlg,               //对战准备
    matchDlg,               //匹配
    runDlg,                 //对战中
    matchResultDlg,         //对战结算
    rankingsDlg,            //排行榜
    checkpointRunDlg,       //关卡中
    reliveDlg,              //关卡复活
    resultDlg,              //关卡结算（旧）
    ResultDlg2,             //结算
    /// <summary>
    /// The explicit 12 equals the implicit next value; every member's position must match the order
    /// of dlgList, because ShowDlg indexes it by this value.
    /// </summary>
    InSituReviveDlg = 12,   //原地复活
    RunIngDlg2,             //无尽、弹球、相同球、单词游戏中
}

/// 提示框ID
public enum TipsId
{
    /// <summary>
    /// The order must match tipsList, because ShowTips indexes it by this value.
    /// </summary>
    OpenBoxTip,     //奖励
    CoinTip,        //金币不足
    ExitTip,        //退出
    LevelUpTip,     //段位升级
    RuleTip,        //规则
    ScoreTip,       //积分说明
    SetTip,         //个人信息
    SkinTip,        //拖尾
}

/// 广告类型，名字以文本传给SDK
public enum AdType
{
    /// <summary>
    /// Renaming a member changes the text sent to the SDK.
    /// </summary>
    Banner,
    Interstitial,
    Video,
}

/// 对战道具，下标对应RunDlg.propSprites
public enum PropType
{
    /// <summary>
    /// Values double as sprite indices, so inserting a member shifts every later one.
    /// </summary>
    NO = 0,     //没有道具
    Qipao,      //气泡
    Moshui,     //墨水
    Niba,       //泥巴
    Huzhao,     //护罩
    Dangong,    //弹弓
}

/// 道具的放置者
public enum _propType
{
    My,     //玩家
    AI,     //AI
}

/// 友盟统计ID
public enum UmengId
{
    /// <summary>
    /// These numbers are fixed values, not positions, so keep them when reordering.
    /// </summary>
    Umeng_分享界面免广告解锁皮肤 = 67,
    UmengId_商店界面广告解锁皮肤 = 68,
}
