// The shops: the skin and prop page TypeDlg (a pager of four pages of ball cells, the random ball first,
// and a props page; the shared buy buttons; the roulette), the lucky wheel TableTip, and the trail shop
// NewRewardShow inside SkinTip.
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class Game5
    {
        /// <summary>
        /// Every page, the pager's view and each page rectangle share this size; the content is
        /// five pages wide.
        /// </summary>
        const float PageWidth = 600f, PageHeight = 800f;

        static partial void Shops()
        {
            var dlg = (TypeDlg)Single("TypeDlg");
            // Without a TypeDlg nothing below is built, including the lucky wheel and the trail
            // shop.
            if (dlg == null) return;
            const string root = "Canvas_UI/TypeDlg/";

            // the pager: its content holds the five pages side by side, the first one in view
            var scroll = Scene.At(root + "Scroll");
            ((RectTransform)scroll.transform).sizeDelta = new Vector2(PageWidth, PageHeight);
            var content = (RectTransform)Scene.At(root + "Scroll/Content").transform;
            content.sizeDelta = new Vector2(PageWidth * 5, PageHeight);
            content.pivot = new Vector2(0f, 0.5f);
            // The content is anchored at its left edge and set half a page left. With the view
            // centred on its origin, page 0 spans -300 to 300 and fills the view, and the other
            // pages lie to its right.
            content.localPosition = new Vector3(-PageWidth / 2, 0f, 0f);
            var rect = scroll.AddComponent<ScrollRect>();
            rect.content = content;
            rect.vertical = false;
            for (int i = 0; i < 5; i++)
            {
                var page = Scene.At(root + "Scroll/Content/Page" + i);
                ((RectTransform)page.transform).sizeDelta = new Vector2(PageWidth, PageHeight);
                // This is the centre of page i measured from the content's left edge: page 0 sits
                // at 300 and page 4 at 2700.
                page.transform.localPosition = new Vector3(PageWidth * (i + 0.5f), 0f, 0f);
                // Page 4 is the props page, and its buttons are placed without a grid.
                if (i == 4) continue;
                var grid = page.AddComponent<GridLayoutGroup>();
                // Three 180-pixel cells (540) fit across a 600-wide page and four rows (720) fit
                // down an 800-high one, giving twelve cells a page.
                grid.cellSize = new Vector2(180f, 180f);
                grid.constraintCount = 3;
            }
            var helper = (ScrollRectHelper)Scene.Add(scroll, "ScrollRectHelper");
            // Unity's script execution order wakes the pager before TypeDlg, whose OnEnable asks for it;
            // the engine stand-in wakes a parent before its children, so the pager's singleton is set here
            ScrollRectHelper._instance = helper;

            // the random ball is the first cell of page 0; the props page picks the UFO or the shield
            var random = Scene.Add(root + "Scroll/Content/Page0/RandomBtn", "RandomChooseBtn");
            Scene.Method(random, "RandomChoose", root + "Scroll/Content/Page0/RandomBtn");
            Scene.Method(dlg, "GetFeidie", root + "Scroll/Content/Page4/FeidieBtn");
            Scene.Method(dlg, "GetHuzhao", root + "Scroll/Content/Page4/HuzhaoBtn");
            Scene.Method(dlg, "PayFeidie", root + "PayFeidieBtn");
            Scene.Method(dlg, "PayHuzhao", root + "PayHuzhaoBtn");
            Scene.Method(dlg, "WatchForFeidie", root + "WatchFeidieBtn");
            Scene.Method(dlg, "WatchForHuzhao", root + "WatchHuzhaoBtn");
            Scene.At(root + "ShowPlayer").AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));

            // the roulette runs its marquee over the cells of the page in view and lands where it stops;
            // the pager shows it on the ball pages only, so its singleton is set here as the pager's is
            var rotary = (RotaryTable)Scene.Add(root + "Roulette", "RotaryTable");
            RotaryTable.Instance = rotary;
            var spin = Scene.Method(helper, "AddPos", root + "Roulette/RouletteBtn");
            // With ints, Random.Range leaves out the top value, so the stop is 0 to 11: one of the
            // twelve cells a ball page holds.
            spin.onClick.AddListener(() => rotary.Move_Marquee(Random.Range(0, 12)));

            // a ball cell: a template the page instantiates once per ball
            Scene.Builders["BallCell"] = name =>
            {
                var cell = Scene.Prefab(name);
                // The template is kept inactive so it never shows or wakes its TypeBallBtn; copies
                // made from it start inactive too.
                cell.SetActive(false);
                Scene.Child(cell.transform, "showBall").AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
                var bar = Scene.Child(cell.transform, "WatchBar").transform;
                Scene.Child(bar, "slider");
                Scene.Child(bar, "times");
                var ball = cell.AddComponent<TypeBallBtn>();
                cell.AddComponent<Button>().onClick.AddPersistentListener(ball, "BtnClick");
                // Wiring comes last, once every child and component of the cell exists.
                Scene.Wire(ball);
                return cell;
            };

            // the lucky wheel's two spin buttons, labelled as the designer names them
            Scene.At("Canvas_UI/TableTip/LuckBtn/Text").AddComponent<Text>().text = "立即抽奖";
            Scene.At("Canvas_UI/TableTip/WatchBtn/Text").AddComponent<Text>().text = "免费抽奖";

            // the trail shop, with its no-diamond panel
            Scene.Add("Canvas_UI/SkinTip/NewRewardShow", "NewRewardShow");
            // These buttons are only looked up; nothing is wired to them here.
            foreach (var b in new[] { "CloseDiamondUIBtn", "FreeDiamondBtn" })
                Scene.At("Canvas_UI/SkinTip/NewRewardShow/NoDiamondUI/" + b);
        }
    }
}
