/*
 * Shows a rank-up popup with a sound and two animations each time it is enabled. Closing it grants
 * a skin fragment through the shared reward tip, except on the first close ever recorded, which
 * only increments the stored counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpTip : MonoBehaviour
{
    public static LevelUpTip _instance;
    public Animation lightAnima;
    public Animation levelUpAnima;
    public Image levelImage;
    public Text levelName;

    private void Awake()
    {
        _instance = this;
    }

    private void OnEnable()
    {
        AudioManager._instance.PlayAudioEffect("shengduan", false);
        lightAnima.Play("lihe_shanguang");
        levelUpAnima.Play("duanwei");
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// 按钮监听方法
    /// </summary>
    /// <param name="button">按钮</param>
    public void onBtnLisenter(Button button)
    {
        //播放按钮音效
        AudioManager._instance.PlayAudioEffect("Btn", false);
        switch (button.name)
        {
            case "CloseBtn":
                this.gameObject.SetActive(false);
                // wargameTimes goes from 0 to 1 on the first close, and this code never raises it
                // further, so every later close shows the one-fragment reward.
                int wargameTimes = GameData._instance.GetInt("wargameTimes", 0);
                if (wargameTimes == 0)
                {
                    wargameTimes++;
                    GameData._instance.SetInt("wargameTimes", wargameTimes);
                }
                else
                {
                    UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                    OpenBoxTip._instance.getButtonShow.text = "领取";
                    OpenBoxTip._instance.addNum = 1;
                    OpenBoxTip._instance.RewardT.text = "皮肤碎片1";
                    OpenBoxTip._instance.Skin.SetActive(true);
                    OpenBoxTip._instance.Prop_Feidie.SetActive(false);
                    OpenBoxTip._instance.Prop_Hudun.SetActive(false);
                    OpenBoxTip._instance.Ball.SetActive(false);
                    OpenBoxTip._instance.Coin.SetActive(false);
                    OpenBoxTip._instance.Xin.SetActive(false);
                    OpenBoxTip._instance.R_prop.SetActive(false);
                }
                
                break;
        }
    }
}
