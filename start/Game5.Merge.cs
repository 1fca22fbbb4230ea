// The merge board's part of scene Game5: the slots under LayoutPark, the run-ball slot "AirportMain" with the chosen
// ball's showcase, the showcase of a new best ball and the level-up panel with their buttons, and the gift box prefab.
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class Game5
    {
        static partial void Merge()
        {
            const string dlg = "Canvas_UI/MergeDlg/";
            Scene.Add(dlg + "LayoutPark", "LayoutPark");
            var airport = Scene.At(dlg + "AirportMain");
            airport.tag = "AirportMain";
            airport.AddComponent<Image>();
            Scene.Add(airport, "ShowBallInfo");

            // the texts and buttons sit in the panels that show them
            Scene.At(dlg + "PayBtn/payPrice");
            foreach (var c in new[] { "CloseMergeBtn", "mergeName", "mergeWord", "mergeSpeedSlider", "mergeGetSlider", "image3", "image4", "mergePos" })
                Scene.At(dlg + "MergeUI/" + c);
            Scene.Add(dlg + "MergeUI", "MergeUIUM", false);
            foreach (var c in new[] { "LvUpBtn", "upPark", "upCoin", "upLv", "upDiamond" })
                Scene.At(dlg + "LvUpUI/" + c);
            Scene.At(dlg + "LvUpUI", false);

            // a gift box opens when pressed (or by itself after 5 s); its closed lid shows a label
            Scene.Builders["GiftBox"] = name =>
            {
                var g = Scene.Prefab(name, "GiftBox", "Image");
                g.AddComponent<Button>().onClick.AddPersistentListener(g.GetComponent<GiftBox>(), "CreateBall");
                Scene.Child(g.transform.Find("ballImage"), "label").AddComponent<Text>().text = "礼物";
                return g;
            };
        }
    }
}
