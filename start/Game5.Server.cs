// The server's part of scene Game5: the rankings' level slider, the redeem-code dialog NoticeTip (its buttons go
// to OnClickList(GameObject); its input field shows its text in a Text) and the cross-promotion strip on the main
// dialog, whose tiles open their game's page when pressed.
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class Game5
    {
        static partial void Server()
        {
            Scene.Add("Canvas_UI/RankingsDlg/ScrollbarHelper", "ScrollbarHelper");

            var notice = Single("NoticeTip");
            Input("Canvas_UI/NoticeTip/inputField");
            foreach (var name in new[] { "CloseBtn", "OKBtn" })
                ClickList(notice, "Canvas_UI/NoticeTip/" + name);

            Scene.Add("Canvas_UI/MainDlg/RecommendInfo", "RecommendInfo");
            Scene.Builders["RecItem"] = name =>
            {
                var tile = Scene.Prefab(name, "RecItem");
                tile.AddComponent<Button>().onClick.AddPersistentListener(tile.GetComponent<RecItem>(), "BtnClick");
                return tile;
            };
        }

        /// <summary>An input field whose typed text shows in its Text child, as the UI's input field is made.</summary>
        static InputField Input(string path)
        {
            var field = Scene.At(path).AddComponent<InputField>();
            field.textComponent = Scene.At(path + "/Text").AddComponent<Text>();
            return field;
        }

        /// <summary>A button that hands itself to the owner's OnClickList(GameObject).</summary>
        static void ClickList(Component owner, string path)
        {
            var button = Scene.At(path).AddComponent<Button>();
            button.onClick.AddPersistentListener(owner, "OnClickList", button.gameObject);
        }
    }
}
