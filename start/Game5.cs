// The scenes, in their plainest working form (the engine's part): scene Loading, and scene Game5 built from the
// game's real classes — the managers, every dialog and tip under "Canvas_UI" in dlgList order, and the run rigs —
// with just the children, components, tags, layers and colliders that the code looks up. Art is left blank.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class Game5
    {
        public static bool Built { get; private set; }

        /// <summary>The dialogs, in the order of DlgId (UIControl.dlgList).</summary>
        public static readonly string[] Dialogs =
        {
            "ChoosePointDlg", "MainDlg", "MergeDlg", "ReadyDlg", "MatchDlg", "RunDlg", "MatchResultDlg", "RankingsDlg",
            "CheckpointRunDlg", "ReliveDlg", "ResultDlg", "ResultDlg2", "InSituReviveDlg", "RunIngDlg2",
        };
        /// <summary>The tips, in the order of TipsId (UIControl.tipsList).</summary>
        public static readonly string[] Tips = { "OpenBoxTip", "CoinTip", "ExitTip", "LevelUpTip", "RuleTip", "ScoreTip", "SetTip", "SkinTip" };
        /// <summary>The pages the bottom toggles open (UIControl.Toggles / pages).</summary>
        public static readonly string[] Pages = { "TypeDlg", "SetDlg", "TableTip" };
        /// <summary>Other panels of Canvas_UI, hidden until the code opens them.</summary>
        public static readonly string[] Panels =
        {
            "RewardTip", "NoMatchTip", "NoRankTip", "NoRandomTip", "NoticeTip", "RedeemCodeTip", "NewRewardTip", "BuyTip",
            "Tips2", "AdvancedDlg",
        };
        /// <summary>What `show` prints: the top bar, then the dialogs, tips and panels.</summary>
        public static readonly string[] Screens = new[] { "CoinObj" }.Concat(Dialogs).Concat(Tips).Concat(Pages).Concat(Panels).ToArray();
        /// <summary>The main dialog's buttons, handled by UIControl.</summary>
        static readonly string[] ModeButtons = { "CheckpointBtn", "JumpBtn", "WarBtn", "SameBallBtn", "WordBtn", "EndlessBtn", "RankBtn" };
        /// <summary>The bottom bar's buttons between the two home screens, handled by UIControl.</summary>
        static readonly string[] HomeButtons = { "MainBtn", "MergeBtn" };

        public static void BuildLoading()
        {
            Built = false;
            Engine.BeginLoad();
            Scene.Add("Canvas", "Loading");
            Scene.WireAll();
            Engine.EndLoad();
        }

        public static void Build()
        {
            Built = false;
            Scene.Reset();
            Engine.BeginLoad();

            // managers: the tables first, the player's data next, as their Awake reads them
            foreach (var m in new[] { "ConfigList", "UserData", "LocalData", "SDKTool", "AudioManager", "Net", "EffectControl",
                                      "AudioManagerPool", "OtherPool", "WordAnimPool", "GroundPool", "ThemeWallPool" })
                Scene.Add(m, m);
            Scene.At("AudioManager").AddComponent<AudioSource>();

            // the screen, awake before the world, whose scripts read UIControl as they wake
            var canvas = Scene.At("Canvas_UI");
            canvas.AddComponent<Canvas>();
            var ui = Scene.Add(canvas, "UIControl");
            var dialogs = Dialogs.Select(d => Scene.At("Canvas_UI/" + d, false)).ToList();
            foreach (var d in Dialogs) Scene.Add("Canvas_UI/" + d, d, false);
            var tips = Tips.Select(t => Scene.At("Canvas_UI/" + t, false)).ToList();
            foreach (var t in Tips) Scene.Add("Canvas_UI/" + t, t, false);
            var pages = Pages.Select(p => Scene.At("Canvas_UI/" + p, false)).ToList();
            foreach (var p in Pages) Scene.Add("Canvas_UI/" + p, p, false);
            foreach (var p in Panels) Scene.Add("Canvas_UI/" + p, p, false);

            if (ui != null)
            {
                Set(ui, "dlgList", dialogs);
                Set(ui, "tipsList", tips);
                Set(ui, "pages", pages);
                var toggles = new List<Toggle>();
                foreach (var p in Pages)
                {
                    var toggle = Scene.At("Canvas_UI/Info/" + p + "Toggle").AddComponent<Toggle>();
                    toggle.onValueChanged.AddPersistentListener(ui, "ChangeToggle", toggle);
                    toggles.Add(toggle);
                }
                Set(ui, "Toggles", toggles);
                foreach (var b in ModeButtons) Scene.Handle(ui, Scene.At("Canvas_UI/MainDlg/" + b).AddComponent<Button>());
                foreach (var b in HomeButtons) Scene.Handle(ui, Scene.At("Canvas_UI/Info/" + b).AddComponent<Button>());
            }

            // the world: camera, the run rigs, the roads
            var camera = Scene.At("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            Scene.Add(camera, "CameraMove");
            foreach (var r in new[] { "GameInfo", "MaterialControl", "RoadControl", "ObstacleControl", "Road", "Player", "PlayerControl" })
                Scene.Add(r, r);
            foreach (var ai in new[] { "AIPlayer1", "AIPlayer2" })
                Scene.Add(ai, "AIPlayer");

            // the level chooser's buttons call its public methods
            Scene.Method(Single("ChoosePointDlg"), "Return");
            Scene.Method(Single("ChoosePointDlg"), "Close");
            Merge(); Checkpoint(); War(); Modes(); Server(); Device(); Shops(); Rewards();
            Scene.WireAll();
            Engine.EndLoad();
            // LocalData keeps the same level table that ConfigList holds
            var local = Single("LocalData");
            var configs = Single("ConfigList");
            if (local != null && configs != null) Set(local, "_levelConfig", Field(configs, "LevelConfig"));
            Built = true;
        }

        // each part of the game adds what its jobs look up (Game5.<Part>.cs)
        static partial void Merge();
        static partial void Checkpoint();
        static partial void War();
        static partial void Modes();
        static partial void Server();
        static partial void Device();
        static partial void Shops();
        static partial void Rewards();

        /// <summary>The scene's one object of that game class (null while the class is not in the build).</summary>
        public static Component Single(string className) =>
            Scene.Class(className) is System.Type t && Scene.Singletons.TryGetValue(t, out var c) ? c : null;

        public static object Field(object o, string name) => o.GetType().GetField(name).GetValue(o);

        /// <summary>Sets a field of a game component by name (the inspector's part).</summary>
        public static void Set(Component c, string field, object value)
        {
            var f = c.GetType().GetField(field);
            if (f == null) return;
            if (value is System.Collections.IEnumerable list && !(value is string) && f.FieldType.IsGenericType)
            {
                var l = (System.Collections.IList)System.Activator.CreateInstance(f.FieldType);
                foreach (var x in list) l.Add(x);
                value = l;
            }
            f.SetValue(c, value);
        }
    }
}
