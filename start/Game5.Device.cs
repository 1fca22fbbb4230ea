// The device's part of scene Game5: the main dialog's video buttons AdBtn1..AdBtn5, which unlock a mode after the ad.
// MainDlg handles them in BtnClickList(GameObject) while its other buttons go to onBtnLisenter(Button), so they are
// wired here, before the scene's wiring would point them at onBtnLisenter.
using UnityEngine.UI;

namespace Start
{
    public static partial class Game5
    {
        static partial void Device()
        {
            var main = Single("MainDlg");
            for (int i = 1; i <= 5; i++)
            {
                var button = Scene.At("Canvas_UI/MainDlg/AdBtn" + i).AddComponent<Button>();
                button.onClick.AddPersistentListener(main, "BtnClickList", button.gameObject);
            }
        }
    }
}
