/*
 * Opens a gift box into a merge ball, either when tapped via CreateBall or automatically five
 * seconds after the box is enabled. Both paths run the same steps. They hide the box image, play
 * the open sound and particle effect, and spawn a ball at the box's spot under the same parent.
 * They then store the ball's level in AppData.Instance.ballLv at _index, refresh MergeDlg's get
 * speed, pulse the ball's scale and retire the box. OnEnable resets the flags so a reused box
 * counts again, and isCreate stops the two paths from both spawning.
 */
using DG.Tweening;
using UnityEngine;

public class GiftBox : MonoBehaviour
{
    /// <summary>
    /// Slot in AppData.Instance.ballLv that receives the spawned ball's level.
    /// </summary>
    public int _index;
    bool isCreate;
    float getTimer;  //点击的时间戳
    bool isScale;    //生成方块时是否正在放大

    public GameObject ballImage;

    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnEnable()
    {
        ballImage.SetActive(true);
        isCreate = false;
        isScale = false;
        getTimer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        getTimer += Time.deltaTime;

        //点击时间大于5秒 自动生成
        if (getTimer >= 5f)
        {
            // Once a ball exists, from a tap or an earlier timeout, the timer keeps running but
            // nothing else happens.
            if (isCreate) return;

            ballImage.SetActive(false);
            AudioManager._instance.PlayAudioEffect("openBox", false);

            //  生成效果
            Effecttem collect_effecttem = EffectControl._instance.CreateOne(this.transform, 4);
            collect_effecttem.transform.parent = this.transform;
            // The negative z places the effect in front of the box.
            collect_effecttem.transform.localPosition = new Vector3(0, 10, -500f);
            collect_effecttem.GetComponent<ParticleSystem>().Play();

            isCreate = true;
            //生成方块 
            DragOnPic temPic = Instantiate(MergeDlg._instance.ball, this.transform.parent).GetComponent<DragOnPic>();
            temPic.transform.localPosition = Vector3.zero;
            // Ball level is half the highest level reached, rounded down, but never 0: MaxBallLv 7
            // gives 3, MaxBallLv 1 gives 0 and so 1.
            temPic.id = AppData.Instance.MaxBallLv/2 == 0 ? 1 : AppData.Instance.MaxBallLv/2;
            temPic.Refresh();
            AppData.Instance.ballLv[_index] = temPic.id;
            MergeDlg._instance.RefreshGetSpeed();
            //生成方块动画
            if (!isScale)
            {
                isScale = true;
                Sequence sequence = DOTween.Sequence();
                sequence.Append(temPic.transform.DOScale(1.5f, 0.2f));
                sequence.Append(temPic.transform.DOScale(1, 0.2f));
                // After the 0.4 s pulse the box hides itself and removes only this component, so
                // neither path can spawn again.
                sequence.AppendCallback(() =>
                {
                    isScale = false;
                    getTimer = 0;
                    gameObject.SetActive(false);
                    Destroy(this);
                });
            }
        }
    }

    //点击
    public void CreateBall()
    {
        //是否已经生成过奖品 是则返回
        if (isCreate) return;

        AudioManager._instance.PlayAudioEffect("openBox", false);
        //遮罩箱子 开
        ballImage.SetActive(false);

        //  生成效果
        Effecttem collect_effecttem = EffectControl._instance.CreateOne(this.transform, 4);
        collect_effecttem.transform.parent = this.transform;
        collect_effecttem.transform.localPosition = new Vector3(0, 10, -500f);
        collect_effecttem.GetComponent<ParticleSystem>().Play();

        isCreate = true;
        //生成方块 
        DragOnPic temPic = Instantiate(MergeDlg._instance.ball, this.transform.parent).GetComponent<DragOnPic>();
        temPic.transform.localPosition = Vector3.zero;
        // Same level rule as the timed path: MaxBallLv 7 gives 3, and 0 becomes 1.
        temPic.id = AppData.Instance.MaxBallLv / 2 == 0 ? 1 : AppData.Instance.MaxBallLv / 2;
        temPic.Refresh();
        AppData.Instance.ballLv[_index] = temPic.id;
        MergeDlg._instance.RefreshGetSpeed();
        //生成方块动画
        if (!isScale)
        {
            isScale = true;
            Sequence sequence = DOTween.Sequence();
            sequence.Append(temPic.transform.DOScale(1.5f, 0.2f));
            sequence.Append(temPic.transform.DOScale(1, 0.2f));
            sequence.AppendCallback(() =>
            {
                isScale = false;
                getTimer = 0;
                gameObject.SetActive(false);
                Destroy(this);
            });
        }
    }
}
