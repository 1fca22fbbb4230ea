/*
 * Implements one draggable ball in a merge grid of parks, and the ball also earns coins on a
 * timer. In Update it adds coins to the shared UserData total at an interval that shrinks as id
 * grows. OnBeginDrag stores the origin slot and park index, leaves a translucent clone in that
 * slot and lifts the ball above the UI. OnEndDrag uses that stored state, so it relies on
 * OnBeginDrag having run first. On drop, it moves the ball to an empty park, swaps it with a
 * different ball, merges it with an equal one (with animation, experience and possibly a
 * level-up), sells it on a "des" target, or selects it on "AirportMain". After a drop it keeps
 * AppData.Instance.ballLv in step with the hierarchy, runs the MergeDlg refresh chain and saves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Expects to sit two levels below a Park (Park → ballParent → ball), because several methods read
/// transform.parent.parent.GetComponent&lt;Park&gt;().
/// </summary>
public class DragOnPic : BaseImage, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerExitHandler, IPointerClickHandler
{
    #region 挂件部分

    /// <summary>
    /// Guard for the merge follow-up sequences: set true when a sequence starts and false in its
    /// callback, so a completion that fires while one is running skips the exp/scale part.
    /// </summary>
    bool isScale;
    [Header("每一次增加金币数量")]
    public double addCoinNum;
    [Header("增加的金币数量显示")]
    public Text addCoinNumT;
    [Header("金币增加动画")]
    public Animator addCoin;

    /// <summary>
    /// Unscaled seconds since the last payout; Update resets it to 0 on every payout, so any time
    /// past the interval is dropped.
    /// </summary>
    public float getTime;
    /// <summary>
    /// -1 means none; when an id -1 item is clicked and this is set, the spawned prefab takes this
    /// value as its id.
    /// </summary>
    public int giftId = -1;

    [Header("球球皮肤")]
    public Image ballImage;
    #endregion

    #region 球球状态部分
    [SerializeField]
    private Text _id;             //球球的编号
    /// <summary>
    /// Read-only access to the serialized id label; Refresh only fills the label and coin fields
    /// when it is assigned.
    /// </summary>
    public Text _Id
    {
        get
        {
            return _id;
        }
    }
    /// <summary>
    /// Park.index of the park holding this ball when the drag starts; OnEndDrag uses it to clear or
    /// rewrite the origin entry in ballLv.
    /// </summary>
    private int index;
    /// <summary>
    /// Slot the ball came from; a failed or rejected drop returns the ball here, and the swap
    /// branch moves the other ball here.
    /// </summary>
    private Transform myParent;  //开始拖动物体的父物体
    private Transform tempParent;//用于设置一个空节点   (由于开始拖动时需要更改父物体，拖动时，父物体使用，保证越级)
    private CanvasGroup cg;      //用于实现拖动物体的射线遮挡 (保证射线可以通过父物体)
    private RectTransform rt;    //用于实现拖动物体的移动
    private Vector3 newPosition; //移动物体的世界坐标
    /// <summary>
    /// Clone left in the origin slot while dragging; OnEndDrag destroys it together with any other
    /// children of myParent.
    /// </summary>
    DragOnPic go;                //拖动时克隆的一个物体
    /// <summary>
    /// Last ball tinted during the drag, kept so its color can be reset to white when the pointer
    /// moves onto another ball.
    /// </summary>
    private GameObject targetObj;//射线碰撞稳定的物体 
    #endregion

    bool achieveValue;           //判断是否达成成就1

    /// <summary>
    /// This object's own Image (separate from ballImage); its alpha is set to 0 during a drag and
    /// back to 1 on drop and on enable.
    /// </summary>
    private Image touYing;
    private void Awake()
    {
        // Adds a CanvasGroup if none exists, so blocksRaycasts can always be toggled during drags.
        if (gameObject.GetComponent<CanvasGroup>() == null)
        {
            cg = gameObject.AddComponent(typeof(CanvasGroup)) as CanvasGroup;
        }
        else
        {
            cg = gameObject.GetComponent<CanvasGroup>();
        }
        rt = GetComponent<RectTransform>();
        // Looked up by name, so an object called "Canvas_UI" must exist when Awake runs or
        // .transform throws a NullReferenceException.
        tempParent = GameObject.Find("Canvas_UI").transform;
        touYing = GetComponent<Image>();
        animator = GetComponent<Animator>();
    }

    Animator animator;
    /// <summary>
    /// Makes a ball that is reactivated after a drag visible again.
    /// </summary>
    public override void OnEnable()
    {
        touYing.color = new Color(1, 1, 1, 1f);

    }
    public override void Update()
    {
        getTime += Time.unscaledDeltaTime;

        // Payout interval in seconds = 50.4 / (id + 8.6) + 1; id 1 gives 50.4 / 9.6 + 1 = 6.25 s,
        // and id 30 gives about 1.31 + 1 = 2.31 s.
        float getData = 50.4f / (id + 8.6f)+1;
        if (UserData._instance.isDoubleSpeed)
        {
            // Double speed halves the interval, so id 1 pays every 3.125 s.
            getData /= 2f;
        }
            
        if (getTime > getData)
        {
            
            getTime = 0;
            // Deactivating and then reactivating the coin animation object restarts its Animator
            // from the default state, so the popup replays on every payout.
            addCoin.gameObject.SetActive(false);
            addCoin.gameObject.SetActive(true);
            var coinNumData = 0d;
            // Five-coin mode multiplies each payout by 5; Refresh applies the same rule to the
            // label, so the displayed amount matches what is paid.
            if (UserData._instance.isFiveCoin)
            {
                coinNumData = addCoinNum * 5;
            }
            else
            {
                coinNumData = addCoinNum;
            }
            UserData._instance.CoinNum += coinNumData;
            animator.SetTrigger("isAdd");
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // The pay button stays disabled until OnEndDrag resolves the drop; for merges it is
        // re-enabled only in the last animation callback.
        MergeDlg._instance.PayBtn.enabled = false;
        touYing.color = new Color(1, 1, 1, 0f);
        // Read before the id check, so even an id -1 item must sit under a Park.
        index = transform.parent.parent.GetComponent<Park>().index;
        // Items with id -1 are not lifted; they only lose their shadow tint until OnEndDrag
        // restores it.
        if (id == -1)
        {
            return;
        }

        myParent = this.transform.parent;

        // With raycasts passing through the dragged ball, eventData.pointerEnter reports the
        // object underneath it rather than the ball itself.
        cg.blocksRaycasts = false;                  //初始 此物体不能阻止射线穿过
        // Reparenting under Canvas_UI draws the ball above the other parks while it follows the
        // pointer.
        transform.SetParent(tempParent);            //暂时用于拖动的节点

        // Instantiate(this, ...) clones the whole object and returns its DragOnPic; the clone is
        // centered in the slot, drawn at 70% alpha, and its coin popup is hidden.
        go = Instantiate(this, myParent);          //克隆体        
        go.transform.localPosition = Vector3.zero;  //调整位置
        go.ballImage.GetComponent<Image>().color = new Color(1, 1, 1, 0.7f);
        go.GetComponent<DragOnPic>().addCoin.gameObject.SetActive(false);
        MergeDlg._instance.onScaleDes();

        // Marks every shown park whose ball has the same id as a merge candidate; id 30 and above
        // never marks, matching the id 30 rule in OnEndDrag.
        MergeDlg._instance.ShowballParks();
        for (int i = 0; i < MergeDlg._instance.showParks.Count; i++)
        {
            if (MergeDlg._instance.showParks[i].ballParent.GetComponentInChildren<DragOnPic>() != null)
            {
                if (MergeDlg._instance.showParks[i].ballParent.GetComponentInChildren<DragOnPic>().id == id && id < 30)
                {
                    MergeDlg._instance.showParks[i].isMerge.SetActive(true);
                }
                else
                {
                    MergeDlg._instance.showParks[i].isMerge.SetActive(false);
                }
            }
        }
        // Tints MergeDlg.left or MergeDlg.right gray when the origin park has index 0 or 1;
        // OnEndDrag restores both to white.
        if (go.transform.parent.parent.gameObject.GetComponent<Park>().index == 0)
        {
            MergeDlg._instance.left.color = new Color(0.54f, 0.54f, 0.54f, 1);
        }
        if (go.transform.parent.parent.gameObject.GetComponent<Park>().index == 1)
        {
            MergeDlg._instance.right.color = new Color(0.54f, 0.54f, 0.54f, 1);
        }

    }
    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        MergeDlg._instance.PayBtn.enabled = false;
        touYing.color = new Color(1, 1, 1, 0f);
        // This local shadows the targetObj field; the field is reached through this.targetObj
        // below.
        GameObject targetObj = eventData.pointerEnter;//停留的物体
        if (id == -1)
        {
            return;
        }
        // Only objects tagged "ball" change the highlight; passing over anything else keeps the
        // last tint until OnPointerExit or a new ball resets it.
        if (targetObj && targetObj.tag == "ball")
        {
            
            if (this.targetObj != null && this.targetObj != targetObj)
            {
                this.targetObj.GetComponent<Image>().color = Color.white;
            }
            targetObj.transform.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1);
            this.targetObj = targetObj;
        }
        // Projects the mouse position onto the plane of this RectTransform, so the ball tracks the
        // pointer in world space whatever the canvas camera is.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, Input.mousePosition, eventData.enterEventCamera, out newPosition);
        transform.position = newPosition;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // Undoes all drag visuals first, whatever the drop result: side tints, shadow alpha, merge
        // markers and the onScaleDes state.
        MergeDlg._instance.left.color = new Color(1, 1, 1, 1);
        MergeDlg._instance.right.color = new Color(1, 1, 1, 1);
        touYing.color = new Color(1, 1, 1, 1);
        for (int i = 0; i < MergeDlg._instance.showParks.Count; i++)
        {
            MergeDlg._instance.showParks[i].isMerge.SetActive(false);
        }
        MergeDlg._instance.offScaleDes();
        if (id == -1)
        {
            MergeDlg._instance.PayBtn.enabled = true;
            return;
        }
        
        // Removes the clone from the origin slot; Destroy is deferred to the end of the frame, so
        // childCount does not shrink while this loop runs.
        if (myParent.childCount > 0)
        {
            for (int i = 0; i < myParent.childCount; i++)
            {
                Destroy(myParent.GetChild(i).gameObject);
            }
        }

        // Because raycasts were disabled on this ball, this is whatever lies under the pointer at
        // release.
        GameObject target = eventData.pointerEnter;
        // Dropped on nothing: the ball goes back to its slot and becomes hit-testable again.
        if (target == null)
        {
            transform.SetParent(myParent);
            transform.localPosition = Vector3.zero;
            cg.blocksRaycasts = true;
            MergeDlg._instance.PayBtn.enabled = true;
            return;
        }
        if (target && target.tag == "park" || target.tag == "ball")
        {
            if (target.tag == "park")       //放置的位置在空位上
            {
                // Empty park: moves the ball and writes ballLv using the Park.index values
                // directly as positions (target gets id, origin gets 0).
                if (target.GetComponent<Park>().ballParent.childCount == 0 && target.tag == "park")       //空位上没有物体
                {
                    AppData.Instance.ballLv[target.GetComponent<Park>().index] = id;
                    AppData.Instance.ballLv[index] = 0;
                    transform.SetParent(target.GetComponent<Park>().ballParent);
                    transform.localPosition = Vector3.zero;
                }
                else                        //空位上有物体
                {
                    // The pointer hit a park that already holds a ball, so the drop is rejected
                    // and the ball goes back.
                    transform.SetParent(myParent);
                    transform.localPosition = Vector3.zero;
                }
                MergeDlg._instance.PayBtn.enabled = true;
            }
            else if (target.tag == "ball")               //放置的位置在挂件上
            {
                // Same id on both balls means a merge.
                if (target.GetComponent<BaseImage>() && target.GetComponent<BaseImage>().id == this.id)       //相同编号的挂件
                {
                    // 30 is the top level, so two level-30 balls are not merged and the dragged
                    // one returns.
                    if (id == 30)
                    {
                        transform.SetParent(myParent);
                        transform.localPosition = Vector3.zero;
                        MergeDlg._instance.PayBtn.enabled = true;
                        MergeDlg._instance.PayBtn.enabled = true;
                    }
                    else
                    {
                        // The target ball is hidden and this ball takes its slot; the origin slot
                        // is now empty since its clone was destroyed above.
                        target.SetActive(false);
                        transform.SetParent(target.transform.parent);
                        transform.localPosition = Vector3.zero;
                        MergeDlg._instance.TeachMerge.SetActive(false);


                        // A merge whose result would exceed the highest level reached so far runs
                        // the full new-ball presentation; for example MaxBallLv 5 and two id 5
                        // balls give 6 > 5.
                        if (id + 1 > AppData.Instance.MaxBallLv)
                        {
                            for (int i = 0; i < ShowBallInfo._instance.allBalls.Count; i++)
                            {
                                ShowBallInfo._instance.allBalls[i].SetActive(false);
                            }
                            // The sliders and texts are filled here with the current id, then
                            // filled again after UpdateId in the completion callback.
                            MergeDlg._instance.mergeSpeedSlider.value = id / 30f;
                            MergeDlg._instance.mergeGetSlider.value = id / 30f;
                            MergeDlg._instance.mergeName.text = UserData._instance.ballInfoNames[id - 1];
                            MergeDlg._instance.mergeWord.text = UserData._instance.balllInfoWords[id - 1];
                            MergeDlg._instance.MergeUI.SetActive(true);
                            for (int i = 0; i < ShowBallInfo._instance.allBalls.Count; i++)
                            {
                                ShowBallInfo._instance.allBalls[i].SetActive(false);
                            }
                            AudioManager._instance.PlayAudioEffect("getNewBall", false);
                            MergeDlg._instance.CloseMergeBtn.gameObject.SetActive(false);
                            // image3 and image4 both show this ball's sprite; subtracting
                            // (-1.5,0,0) puts image3 1.5 units right of mergePos, and image4 sits
                            // 1.5 units left.
                            MergeDlg._instance.image3.sprite = MergeDlg._instance.image4.sprite = ballImage.sprite;
                            MergeDlg._instance.image3.gameObject.SetActive(true);
                            MergeDlg._instance.image4.gameObject.SetActive(true);
                            MergeDlg._instance.image3.transform.position = MergeDlg._instance.image4.transform.position = MergeDlg._instance.mergePos.position;
                            MergeDlg._instance.image3.transform.position = MergeDlg._instance.image3.transform.position - new Vector3(-1.5f, 0, 0);
                            MergeDlg._instance.image4.transform.position = MergeDlg._instance.image4.transform.position - new Vector3(1.5f, 0, 0);
                            MergeDlg._instance.image3.GetComponent<Animation>().Play("imageMerge");
                            MergeDlg._instance.image4.GetComponent<Animation>().Play("imageMerge");
                            MergeDlg._instance.mergingEffect.SetActive(true);
                            // The follow-up lambda is handed to UserData's AnimListener coroutine
                            // along with image3's Animation and the "imageMerge" clip name.
                            StartCoroutine(UserData._instance.AnimListener(MergeDlg._instance.image3.GetComponent<Animation>(), "imageMerge", () =>
                            {
                                // Each image bumps 1 unit outward and back over 0.2 s on a
                                // CatmullRom path; image3 goes right (minus -1) and image4 goes
                                // left.
                                Vector3[] waypoints1 = new Vector3[3];
                                waypoints1[0] = MergeDlg._instance.image3.transform.position;
                                waypoints1[1] = MergeDlg._instance.image3.transform.position - new Vector3(-1f, 0, 0);
                                waypoints1[2] = MergeDlg._instance.image3.transform.position;
                                Tween myTween = MergeDlg._instance.image3.transform.DOPath(waypoints1, 0.2f, PathType.CatmullRom, PathMode.Full3D, 10, null).SetEase(Ease.InQuad);
                                waypoints1[0] = MergeDlg._instance.image4.transform.position;
                                waypoints1[1] = MergeDlg._instance.image4.transform.position - new Vector3(1f, 0, 0);
                                waypoints1[2] = MergeDlg._instance.image4.transform.position;
                                Tween myTween2 = MergeDlg._instance.image4.transform.DOPath(waypoints1, 0.2f, PathType.CatmullRom, PathMode.Full3D, 10, null);
                                // Only image4's tween completion drives the rest of the merge, so
                                // both paths share the same 0.2 s length.
                                myTween2.onComplete = () =>
                                {
                                    MergeDlg._instance.mergingEffect.SetActive(false);
                                    foreach (var item in MergeDlg._instance.overMergeEffects)
                                    {
                                        item.SetActive(true);
                                    }
                                    GetComponent<BaseImage>().UpdateId();

                                    // The merged ball becomes both the current tank and the new
                                    // highest level, using the id as it stands after UpdateId.
                                    AppData.Instance.curTank = id;
                                    AppData.Instance.MaxBallLv = id;
                                    MergeDlg._instance.mergeSpeedSlider.value = id / 30f;
                                    MergeDlg._instance.mergeGetSlider.value = id / 30f;
                                    MergeDlg._instance.mergeName.text = UserData._instance.ballInfoNames[id - 1];
                                    MergeDlg._instance.mergeWord.text = UserData._instance.balllInfoWords[id - 1];
                                    // Tip is shown when MaxBallLv reaches 5, 8, 11, 12 or 13 and
                                    // the matching JiesuoN key is still 0 (0 also when the key is
                                    // missing); several checks can pass at once, all setting the
                                    // same flag.
                                    if ((AppData.Instance.MaxBallLv >= 5)&&GameData._instance.GetInt("Jiesuo1",0)==0)
                                    {
                                        MergeDlg._instance.Tip.SetActive(true);
                                    }
                                    if ((AppData.Instance.MaxBallLv >= 8)&&GameData._instance.GetInt("Jiesuo2",0)==0)
                                    {
                                        MergeDlg._instance.Tip.SetActive(true);
                                    }
                                    if ((AppData.Instance.MaxBallLv >= 11)&&GameData._instance.GetInt("Jiesuo3",0)==0)
                                    {
                                        MergeDlg._instance.Tip.SetActive(true);
                                    }
                                    if ((AppData.Instance.MaxBallLv >= 12)&&GameData._instance.GetInt("Jiesuo4",0)==0)
                                    {
                                        MergeDlg._instance.Tip.SetActive(true);
                                    }
                                    if ((AppData.Instance.MaxBallLv >= 13)&&GameData._instance.GetInt("Jiesuo5",0)==0)
                                    {
                                        MergeDlg._instance.Tip.SetActive(true);
                                    }
                                    // Shows only the allBalls entry at curTank - 1; for example
                                    // curTank 6 activates index 5 and hides the rest.
                                    for (int i = 0; i < ShowBallInfo._instance.allBalls.Count; i++)
                                    {
                                        if (i + 1 == AppData.Instance.curTank)
                                        {
                                            ShowBallInfo._instance.allBalls[i].SetActive(true);
                                        }
                                        else
                                        {
                                            ShowBallInfo._instance.allBalls[i].SetActive(false);
                                        }
                                    }
                                    // Turning mergeEffect off and then on restarts it each time.
                                    ShowBallInfo._instance.animator.SetTrigger("up");
                                    ShowBallInfo._instance.mergeEffect.SetActive(false);
                                    ShowBallInfo._instance.mergeEffect.SetActive(true);
                                    AudioManager._instance.PlayAudioEffect("Merge", false);

                                    // The effect is parented to mergePos, placed 10 units above it
                                    // and at z -500, then started.
                                    Effecttem go = EffectControl._instance.CreateOne((MergeDlg._instance.mergePos), 4);
                                    go.transform.parent = MergeDlg._instance.mergePos;
                                    go.transform.localPosition = new Vector3(MergeDlg._instance.mergePos.localPosition.x, MergeDlg._instance.mergePos.localPosition.y + 10, -500);
                                    go.GetComponent<ParticleSystem>().Play();
                                    
                                    MergeDlg._instance.image3.gameObject.SetActive(false);
                                    MergeDlg._instance.image4.gameObject.SetActive(false);
                                    // An exp orb flies from mergePos to endPos over 0.3 s, and the
                                    // experience is credited when it arrives.
                                    if (!isScale)
                                    {
                                        isScale = true;
                                        MergeDlg._instance.expEffect.transform.position = new Vector3(MergeDlg._instance.mergePos.position.x, MergeDlg._instance.mergePos.position.y, MergeDlg._instance.expEffect.transform.position.z);
                                        MergeDlg._instance.expEffect.SetActive(true);
                                        Sequence s = DOTween.Sequence();
                                        s.Append(MergeDlg._instance.expEffect.transform.DOMove(new Vector3(MergeDlg._instance.endPos.position.x, MergeDlg._instance.endPos.position.y, MergeDlg._instance.expEffect.transform.position.z), 0.3f));
                                        s.AppendCallback(() =>
                                        {
                                            isScale = false;
                                            MergeDlg._instance.expEffect.SetActive(false);
                                            // Experience gained is 2^(id-2): id 6 gives 16, id 2
                                            // gives 1, id 1 gives 0.5.
                                            UserData._instance.currentExp+=Mathf.Pow(2, id -2);
                                            // On this path, reaching upExp only sets
                                            // MergeDlg.isUp; the level arithmetic done in the
                                            // other merge path is not done here.
                                            if (UserData._instance.currentExp >= UserData._instance.upExp)
                                            {
                                                MergeDlg._instance.isUp = true;
                                            }
                                            else
                                            {
                                                MergeDlg._instance.myLevel.text = UserData._instance.MyLevel.ToString();
                                                MergeDlg._instance.GashaponLv.text = UserData._instance.MyLevel.ToString();
                                                // Bar fill is currentExp / upExp; for example 12 /
                                                // 24 gives 0.5.
                                                MergeDlg._instance.exp.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                MergeDlg._instance.GashaponSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                            }
                                            // Finds list positions by matching Park.index: the
                                            // origin park's entry becomes 0 and the target park's
                                            // entry becomes the merged id.
                                            for (int i = 0; i < LayoutPark._instance.parks.Count; i++)
                                            {
                                                if (LayoutPark._instance.parks[i].index == index)
                                                {
                                                    AppData.Instance.ballLv[i] = 0;
                                                }
                                                // target is inactive but still parented, so its Park
                                                // can still be reached here; it is destroyed only
                                                // after this loop.
                                                if (LayoutPark._instance.parks[i].index == target.transform.parent.parent.gameObject.GetComponent<Park>().index)
                                                {
                                                    AppData.Instance.ballLv[i] = id;
                                                }
                                            }
                                            // The close button, hidden when the popup opened,
                                            // comes back only after the experience is credited.
                                            MergeDlg._instance.CloseMergeBtn.gameObject.SetActive(true);
                                            MergeDlg._instance.ShowballParks();
                                            MergeDlg._instance.CreateGift();
                                            MergeDlg._instance.ShowballParks();
                                            MergeDlg._instance.RefreshGetSpeed();
                                            MergeDlg._instance.CreateOrRefresh();
                                            MergeDlg._instance.PayBtn.enabled = true;
                                            Destroy(target);
                                        });
                                    }   
                                };
                                myTween2.SetEase(Ease.InQuad);
                            }));

                        }
                        else
                        {
                            // Merge to an already-known level: image1 and image2 start at this
                            // ball's position and bump 1.5 units right and left over 0.2 s.
                            MergeDlg._instance.image1.sprite = MergeDlg._instance.image2.sprite = ballImage.sprite;
                            MergeDlg._instance.image1.gameObject.SetActive(true);
                            MergeDlg._instance.image2.gameObject.SetActive(true);
                            MergeDlg._instance.image1.transform.position = MergeDlg._instance.image2.transform.position = transform.position;
                            Vector3[] waypoints1 = new Vector3[3];
                            waypoints1[0] = MergeDlg._instance.image1.transform.position;
                            waypoints1[1] = MergeDlg._instance.image1.transform.position - new Vector3(-1.5f, 0, 0);
                            waypoints1[2] = MergeDlg._instance.image1.transform.position;
                            Tween myTween = MergeDlg._instance.image1.transform.DOPath(waypoints1, 0.2f, PathType.CatmullRom, PathMode.Full3D, 10, null).SetEase(Ease.InQuad);
                            waypoints1[0] = MergeDlg._instance.image2.transform.position;
                            waypoints1[1] = MergeDlg._instance.image2.transform.position - new Vector3(1.5f, 0, 0);
                            waypoints1[2] = MergeDlg._instance.image2.transform.position;
                            Tween myTween2 = MergeDlg._instance.image2.transform.DOPath(waypoints1, 0.2f, PathType.CatmullRom, PathMode.Full3D, 10, null);
                            myTween2.onComplete = () =>
                            {

                                AudioManager._instance.PlayAudioEffect("Merge", false);

                                // The effect is attached to this ball this time, 10 units above
                                // its local position.
                                Effecttem go = EffectControl._instance.CreateOne((transform), 4);
                                go.transform.parent = transform;
                                go.transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + 10, -500);
                                go.GetComponent<ParticleSystem>().Play();
                                MergeDlg._instance.image1.gameObject.SetActive(false);
                                MergeDlg._instance.image2.gameObject.SetActive(false);
                                if (!isScale)
                                {
                                    isScale = true;
                                    // UpdateId runs before the pop (scale 1.5 then back to 1, 0.2
                                    // s each), and the exp orb launches after the pop.
                                    GetComponent<BaseImage>().UpdateId();
                                    Sequence s = DOTween.Sequence();             //每合成一次
                                    s.Append(transform.DOScale(1.5f, 0.2f));
                                    s.Append(transform.DOScale(1, 0.2f));
                                    s.AppendCallback(() =>
                                    {
                                        isScale = false;
                                        MergeDlg._instance.expEffect.transform.position = new Vector3(transform.position.x, transform.position.y, MergeDlg._instance.expEffect.transform.position.z);
                                        MergeDlg._instance.expEffect.SetActive(true);
                                        Sequence s1 = DOTween.Sequence();
                                        s1.Append(MergeDlg._instance.expEffect.transform.DOMove(new Vector3(MergeDlg._instance.endPos.position.x, MergeDlg._instance.endPos.position.y, MergeDlg._instance.expEffect.transform.position.z), 0.3f));
                                        s1.AppendCallback(() =>
                                        {
                                            MergeDlg._instance.expEffect.SetActive(false);
                                            // Same 2^(id-2) gain as the new-level path, but here
                                            // using the id after UpdateId has already run.
                                            UserData._instance.currentExp +=Mathf.Pow(2,id -2);
                                            if (UserData._instance.currentExp >= UserData._instance.upExp)
                                            {
                                                // Levels up once and carries the remainder:
                                                // currentExp 30 and upExp 24 give one new level with
                                                // 6 left over, even if 6 already meets the new
                                                // threshold.
                                                UserData._instance.MyLevel += 1;
                                                double a = UserData._instance.currentExp - UserData._instance.upExp;

                                                // New threshold = 6 * 2.2^(MyLevel-1), truncated to
                                                // long: level 2 gives 13 (from 13.2) and level 3
                                                // gives 29 (from 29.04).
                                                UserData._instance.upExp = (long)((6) * Mathf.Pow(2.2f, UserData._instance.MyLevel - 1));
                                                UserData._instance.currentExp = a;
                                                MergeDlg._instance.myLevel.text = UserData._instance.MyLevel.ToString();
                                                MergeDlg._instance.GashaponLv.text = UserData._instance.MyLevel.ToString();
                                                MergeDlg._instance.exp.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                MergeDlg._instance.GashaponSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                // With fewer than 12 ballLv entries a level-up adds
                                                // a park and gives no coins; otherwise it gives
                                                // coins instead.
                                                if (AppData.Instance.ballLv.Count < 12)                                             //第九个后
                                                {
                                                    MergeDlg._instance.CreatePark();                                                //第九个后增加球坪
                                                    MergeDlg._instance.upPark.text = "球坪+1";
                                                    MergeDlg._instance.getCoin = 0;
                                                    MergeDlg._instance.upCoin.text = "金币+0";                                        //第九个后无金币增加
                                                    MergeDlg._instance.upCoin.gameObject.SetActive(false);
                                                    MergeDlg._instance.upPark.gameObject.SetActive(true);
                                                }
                                                else                                                                                  //第九个前
                                                {
                                                    MergeDlg._instance.upPark.text = "球坪+0";
                                                    // Coin reward = 400000 * 3.3^(MyLevel-10): level 10
                                                    // gives 400000 and level 11 gives 1,320,000.
                                                    MergeDlg._instance.getCoin = (long)(400000 * Mathf.Pow(3.3f, UserData._instance.MyLevel - 10));
                                                    MergeDlg._instance.upCoin.text = "金币+" + UserData._instance.SetNumGUI(MergeDlg._instance.getCoin);
                                                    MergeDlg._instance.upCoin.gameObject.SetActive(true);
                                                    MergeDlg._instance.upPark.gameObject.SetActive(false);
                                                }
                                                MergeDlg._instance.upLv.text = UserData._instance.MyLevel.ToString();
                                                MergeDlg._instance.upDiamond.gameObject.SetActive(true);
                                                // Diamond reward is Ceil(MyLevel / 4) + 1; for
                                                // example level 8 gives 2 + 1 = 3.
                                                MergeDlg._instance.getDiamond = (int)(Mathf.Ceil(UserData._instance.MyLevel / 4))+1;
                                                MergeDlg._instance.upDiamond.text = "钻石+" + UserData._instance.SetNumGUI(MergeDlg._instance.getDiamond);
                                                MergeDlg._instance.LvUpUI.SetActive(true);
                                                AudioManager._instance.PlayAudioEffect("upLv", false);
                                            }
                                            else
                                            {
                                                MergeDlg._instance.myLevel.text = UserData._instance.MyLevel.ToString();
                                                MergeDlg._instance.GashaponLv.text = UserData._instance.MyLevel.ToString();
                                                MergeDlg._instance.exp.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                                MergeDlg._instance.GashaponSlider.fillAmount = (float)(UserData._instance.currentExp / UserData._instance.upExp);
                                            }
                                            // Same ballLv rewrite as in the new-level path: origin
                                            // entry 0, target park entry the merged id.
                                            for (int i = 0; i < LayoutPark._instance.parks.Count; i++)
                                            {
                                                if (LayoutPark._instance.parks[i].index == index)
                                                {
                                                    AppData.Instance.ballLv[i] = 0;
                                                }
                                                if (LayoutPark._instance.parks[i].index == target.transform.parent.parent.gameObject.GetComponent<Park>().index)
                                                {
                                                    AppData.Instance.ballLv[i] = id;
                                                }
                                            }
                                            MergeDlg._instance.ShowballParks();
                                            MergeDlg._instance.CreateGift();
                                            MergeDlg._instance.ShowballParks();
                                            MergeDlg._instance.RefreshGetSpeed();
                                            MergeDlg._instance.CreateOrRefresh();
                                            MergeDlg._instance.PayBtn.enabled = true;
                                            Destroy(target);
                                        });
                                    }

                                    );
                                }
                            };                              
                            myTween2.SetEase(Ease.InQuad);
                        }
                        // Counters and daily and achievement displays are updated at drop time,
                        // before the animations finish, for every merge below id 30.
                        AppData.Instance.mergeTimes_20++;
                        MergeDlg._instance.RefreshDailyMaskNum();
                        MergeDlg._instance.RefreshAchieveNum();
                        AppData.Instance._MergeTimes++;
                    }
                }
                else if (target.GetComponent<BaseImage>() && target.GetComponent<BaseImage>().id < 1)                 //放置位置在空位无需合成挂件上
                {
                    transform.SetParent(myParent);
                    transform.localPosition = Vector3.zero;
                    MergeDlg._instance.PayBtn.enabled = true;
                }
                else                                           //放置编号不相同的挂件不需合成
                {
                    // Different ids: the balls swap. The origin park records the target's id and
                    // the target park records this id, so target must carry a DragOnPic.
                    for (int i = 0; i < LayoutPark._instance.parks.Count; i++)
                    {
                        if (LayoutPark._instance.parks[i].index == index)             //储存位置不为0
                        {
                            AppData.Instance.ballLv[i] = (target.GetComponent<DragOnPic>().id);
                        }
                        if (LayoutPark._instance.parks[i].index == target.transform.parent.parent.gameObject.GetComponent<Park>().index)
                        {
                            AppData.Instance.ballLv[i] = id;
                        }
                    }
                    // The swap in the hierarchy matches the swap just written to ballLv.
                    transform.SetParent(target.transform.parent);
                    transform.localPosition = Vector3.zero;
                    target.transform.SetParent(myParent);
                    target.transform.localPosition = Vector3.zero;
                    MergeDlg._instance.PayBtn.enabled = true;
                    
                }
            }
        }
        else if (target.tag == "des")
        {
            // "des" sells the ball: its origin entry is cleared and it is hidden under the target
            // before being destroyed.
            for (int i = 0; i < LayoutPark._instance.parks.Count; i++)
            {
                if (LayoutPark._instance.parks[i].index == index)             //储存位置不为0
                {
                    AppData.Instance.ballLv[i] = 0;
                }
            }

            transform.SetParent(target.transform);
            transform.localPosition = Vector3.zero;
            gameObject.SetActive(false);
            // Sale value: id 1 gives 100 * 1.07^rate; other ids give 3.1^(id-2) * 1600 *
            // 1.175^rate, where rate is coinRatesDic[id]. For example id 3 with rate 0 gives 4960.
            double collectCoinNum = id==1?100f * Mathf.Pow(1.07f,AppData.Instance.coinRatesDic[id]): Mathf.Pow(3.1f, id - 2) * 1600f*Mathf.Pow(1.175f, (AppData.Instance.coinRatesDic[id])); //获得的金币数量
            UIControl._instance.CollectCoin(target.transform, UIControl._instance.coinEnd, 10, collectCoinNum, 0);
            MergeDlg._instance.PayBtn.enabled = true;
            cg.blocksRaycasts = true;
            MergeDlg._instance.ShowballParks();
            MergeDlg._instance.CreateGift();
            MergeDlg._instance.ShowballParks();
            MergeDlg._instance.RefreshGetSpeed();
            MergeDlg._instance.CreateOrRefresh();
            AppData.Instance.SaveData();
            // Destroy is deferred, so the shared refresh and save below still run for this drop.
            Destroy(gameObject);
        }
        else if (target.tag == "AirportMain")
        {
            // "AirportMain" selects this ball's level as the current tank without moving it; the
            // ball returns to its slot.
            AudioManager._instance.PlayAudioEffect("SwithTank", false);
            transform.SetParent(myParent);
            transform.localPosition = Vector3.zero;
            AppData.Instance.curTank = id;
            // Same display rule as after a new-level merge: only entry curTank - 1 is active.
            for (int i = 0; i < ShowBallInfo._instance.allBalls.Count; i++)
            {
                if (i + 1 == AppData.Instance.curTank)
                {
                    ShowBallInfo._instance.allBalls[i].SetActive(true);
                }
                else
                {
                    ShowBallInfo._instance.allBalls[i].SetActive(false);
                }
            }
            ShowBallInfo._instance.animator.SetTrigger("up");
            ShowBallInfo._instance.mergeEffect.SetActive(false);
            ShowBallInfo._instance.mergeEffect.SetActive(true);
            MergeDlg._instance.PayBtn.enabled = true;
        }
        else                                             //将其放置在非合成区
        {
            transform.SetParent(myParent);
            transform.localPosition = Vector3.zero;
            MergeDlg._instance.PayBtn.enabled = true;
        }
        // Restores hit-testing so the ball can be picked up again, which is needed after every
        // path that reaches this point.
        cg.blocksRaycasts = true;                       //最后放下物体的属性应为可遮挡应射线

        // Shared refresh chain for every path that did not return early, followed by saving ballLv
        // and the counters.
        MergeDlg._instance.ShowballParks();
        MergeDlg._instance.CreateGift();
        MergeDlg._instance.ShowballParks();
        MergeDlg._instance.RefreshGetSpeed();
        MergeDlg._instance.CreateOrRefresh();
        AppData.Instance.SaveData();

    }

    /// <summary>
    /// Clears the gray drag tint from a ball the pointer leaves, then reloads this ball's display
    /// through Refresh.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        GameObject exit = eventData.pointerEnter;
        if (exit.tag == "ball")
        {
            exit.transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        Refresh();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicking an id -1 item replaces it with a new prefab in the same slot; target must carry
        // DragOnPic for the giftId lookup.
        GameObject target = eventData.pointerEnter;
        if (target.GetComponent<BaseImage>() && target.GetComponent<BaseImage>().id == -1)
        {
            // Loaded from Resources at "TankUIPrefabs/Tank", so that prefab must exist under a
            // Resources folder.
            GameObject Tank = Instantiate(Resources.Load<GameObject>("TankUIPrefabs/Tank"), target.transform.parent);
            DragOnPic go = Tank.GetComponent<DragOnPic>();
            if (target.GetComponent<DragOnPic>().giftId != -1)
            {
                go.id = target.GetComponent<DragOnPic>().giftId;
            }
            // Sprite path is built from the id: id 4 loads "TankSprites/4"; this happens after
            // giftId has been applied.
            go.GetComponent<Image>().sprite = Resources.Load<Sprite>(string.Format("TankSprites/{0}", go.id));
            Tank.transform.localPosition = Vector3.zero;
            target.gameObject.SetActive(false);
            Destroy(target.gameObject);
        }

    }
    /// <summary>
    /// Recomputes the label, skin and per-tick coin amount from id after BaseImage's own refresh.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        if (_id != null)
        {
            _id.text = id.ToString();
            // Sprites are indexed by id - 1, so id 1 uses the first entry.
            ballImage.sprite = UserData._instance.ballInfoSprites[id - 1];
            // Coin amount doubles with each level: 25 * 2^(id-1), so id 1 gives 25 and id 4 gives
            // 200.
            addCoinNum = Mathf.Pow(2, id - 1)*25;
            var coinNum = 0d; 
            if (UserData._instance.isFiveCoin)
            {
                coinNum = addCoinNum * 5;
            }
            else
            {
                coinNum = addCoinNum;
            }
            // The label shows the amount each tick actually pays, including the five-coin
            // multiplier, formatted by SetNumGUI.
            addCoinNumT.text = "+" + UserData._instance.SetNumGUI(coinNum);
        }
    }

   
}
