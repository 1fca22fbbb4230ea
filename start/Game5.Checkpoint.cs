// The checkpoint run's part of scene Game5 (the engine's part): the player's rig (Player -> Slide -> Ball -> RotateBall),
// the 3-2-1 countdown, the level cards of ChoosePointDlg, and the road pieces and obstacles the run builds from pools.
// Lanes are x = -4, 0, 4; roads lie at y = -0.85, so a collider centred 0.85 above its road point meets the ball.
// Every checkpoint piece keeps its left lane free of obstacles (coins and batteries there) and blocks the middle lane.
using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class Game5
    {
        /// <summary>Length of a road piece by its prefab name (the start, end and tutorial pieces differ).</summary>
        static float RoadLength(string name) =>
            name.StartsWith("roadtemStart") ? 40f : name == "roadtemEnd" ? 60f : name == "teachRoadtem" ? 200f : 100f;

        static partial void Checkpoint()
        {
            // the player's rig: the slide object carries the lanes, the ball jumps inside it, the inner ball rolls
            var player = Scene.At("Player");
            var slide = Scene.Child(player.transform, "Slide");
            var ball = Scene.Child(slide.transform, "Ball");
            ball.layer = Layer.player;
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<SphereCollider>();
            Clip(ball.AddComponent<Animation>(), "FlattenBall", 0.5f);
            var trigger = ball.AddComponent<PlayerTrigger>();
            trigger._slideControlObj = slide.transform;
            trigger._rotateControlBall = Scene.Child(ball.transform, "RotateBall").transform;
            if (Single("Player") is Player rig) rig.player = trigger;

            // the countdown shared by the checkpoint and war runs: 3, 2, Go, then the run starts
            var countdown = Scene.At("Canvas_UI/Daojishi", false);
            var anim = countdown.AddComponent<Animation>();
            Clip(anim, "daojishi", 3f, (0f, "PlayThreeSound"), (1f, "PlayTwoSound"), (2f, "PlayGoSound"));
            var daojishi = (DaojishiControl)Scene.Add(countdown, "DaojishiControl");
            daojishi.daojishiAnima = anim;
            Scene.Add("Canvas_UI/Hud/lastTime", "LastTimeControl", false);

            // the pass condition panel starts the countdown when pressed; the pause panel holds its buttons
            if (Single("CheckpointRunDlg") is Component run)
            {
                Scene.Method(run, "CloseCondition", "Canvas_UI/CheckpointRunDlg/passCondition");
                foreach (var b in new[] { "GoOnBtn", "ReturnBtn", "BackBtn", "BgmBtnOff", "BgmBtnOn", "SoundBtnOff", "SoundBtnOn", "ShockBtnOff", "ShockBtnOn" })
                    Scene.At("Canvas_UI/CheckpointRunDlg/PauseUI/" + b);
            }

            // the level cards, made from the card prefab once, named by their place in the list
            if (Single("ChoosePointDlg") is ChoosePointDlg choose)
            {
                var card = Scene.Prefab("PointInfo", "PointInfo", "Image");
                card.AddComponent<Button>().onClick.AddPersistentListener(card.GetComponent<PointInfo>(), "ChoosePoint");
                Clip(card.GetComponent<PointInfo>().suo, "JiesuoPointAnima", 1f);
                var all = Scene.At("Canvas_UI/ChoosePointDlg/AllTrans");
                choose.AllTrans = all.transform;
                choose.PointInfo = card;
                choose.pointList = new List<GameObject>();
                for (int i = 0; i < 50; i++)
                {
                    var c = Object.Instantiate(card, all.transform);
                    c.name = "Point" + i;
                    choose.pointList.Add(c);
                }
                // the older carousel of levels (21 pages and its two ends), dragged a page at a time
                var scroll = Scene.At("Canvas_UI/ChoosePointDlg/PointScroll");
                var pages = (RectTransform)Scene.Child(scroll.transform, "listItem").transform;
                pages.sizeDelta = new Vector2(2300f, 100f);
                scroll.AddComponent<ScrollRect>().content = pages;
                var carousel = scroll.AddComponent<ScrollRectPointControl>();
                carousel.listItem = pages.gameObject;
                for (int i = 0; i < 23; i++)
                {
                    var page = Scene.Child(pages, "Page" + i).AddComponent<PointInfoControl>();
                    page.transform.localPosition = new Vector3(i * 100f - 1100f, 0f, 0f);
                    page.myPoint = i;
                    page.currentPoint = carousel;
                }
            }

            Scene.Builders["Road"] = Road;
            Scene.Builders["Obstacle"] = Obstacle;
        }

        static void Clip(Animation anim, string name, float length, params (float time, string function)[] events)
        {
            var list = new List<AnimationEvent>();
            foreach (var e in events) list.Add(new AnimationEvent { time = e.time, functionName = e.function });
            anim.AddClip(new AnimationClip(name, length, list.ToArray()), name);
        }

        static GameObject Part(GameObject parent, string name, float x, float z)
        {
            var g = Scene.Child(parent.transform, name);
            g.transform.localPosition = new Vector3(x, 0f, z);
            return g;
        }

        /// <summary>A trigger box standing on its road point, `width` wide across the lanes.</summary>
        static GameObject Box(GameObject g, int layer, float width = 2.5f, float height = 2f, float depth = 1.5f, string tag = null)
        {
            g.layer = layer;
            if (tag != null) g.tag = tag;
            var box = g.AddComponent<BoxCollider>();
            box.size = new Vector3(width, height, depth);
            box.center = new Vector3(0f, 0.85f, 0f);
            return g;
        }

        /// <summary>A road piece (Roadtem): child 0 its end point, child 1 its relive points, obsT the points where
        /// ObstacleControl puts each obstacle (ObsTypeChoose), and the triggers that belong to the road itself.</summary>
        static GameObject Road(string name)
        {
            var road = Engine.MakeAsset(new GameObject(name));
            var roadtem = road.AddComponent<Roadtem>();
            float length = RoadLength(name);
            Part(road, "EndPos", 0f, length);
            var relive = Part(road, "RelivePos", 0f, 0f);
            for (float z = 0f; z < length; z += 30f) Part(relive, "Relive", 0f, z);
            var obsT = Part(road, "obsT", 0f, 0f);
            roadtem.obsT = obsT.transform;
            var ground = Part(road, "Ground", 0f, 0f);
            void Obs(ObstacleType type, float x, float z) => Part(obsT, type.ToString(), x, z).AddComponent<ObsTypeChoose>().mType = type;
            void Across(string tag, int layer, float z) => Box(Part(road, tag, 0f, z), layer, 12f, 4f, 1f, tag);

            if (name == "roadtemEnd")
            {
                Box(Part(road, "EndJump", 0f, 5f), Layer.endJump, 12f, 4f, 1f);
                Across("endPos", Layer.prop, 10f);
                Box(Part(road, "Target", 0f, 40f), Layer.end, 12f, 4f, 2f).AddComponent<Animator>();
            }
            else if (name == "teachRoadtem")
            {
                // the tutorial: swipe left past a block, swipe right past another, a speed belt, then the pass mark
                Across("leftTeach", Layer.prop, 30f);
                Obs(ObstacleType.obstacle1, 0f, 50f);
                foreach (var z in new[] { 55f, 65f, 75f }) Obs(ObstacleType.coin, -4f, z);
                Across("rightTeach", Layer.prop, 90f);
                Obs(ObstacleType.obstacle1, -4f, 110f);
                Across("jiasudaiTeach", Layer.prop, 140f);
                Box(Part(road, "Jiasudai", 0f, 150f), Layer.jiasudai, 12f, 4f, 4f);
                Across("passTeach", Layer.prop, 180f);
            }
            else if (name.StartsWith("road_pvp"))
            {
                // war roads: 03, 07, 18 and 19 hold a jump board (RoadControl lets one into a race)
                int n = int.Parse(name.Substring(8));
                if (n == 3 || n == 7 || n == 18 || n == 19)
                {
                    Across("off", Layer.prop, 30f);
                    Box(Part(road, "Tiaoban", 0f, 40f), Layer.autojump, 12f, 2f, 1f).AddComponent<Animator>();
                    Across("open", Layer.prop, 80f);
                }
                else Obs(n % 2 == 0 ? ObstacleType.obstacle1 : ObstacleType.obstacle3, 0f, 50f);
                Obs(ObstacleType.prop, -4f, 30f);
                Obs(ObstacleType.dianchi, 4f, 20f);
                Obs(ObstacleType.coin, -4f, 60f);
            }
            else if (name.StartsWith("road_"))
            {
                // checkpoint pieces road_<difficulty>_<variant>
                int difficulty = name[5] - '0', variant = name[7] - '0';
                var middle = new[] { ObstacleType.obstacle1, ObstacleType.obstacle2, ObstacleType.obstacle3 };
                Obs(middle[variant % 3], 0f, 50f);
                foreach (var z in new[] { 15f, 25f, 35f }) Obs(ObstacleType.coin, -4f, z);
                Obs(ObstacleType.dianchi, -4f, 60f);
                if (difficulty >= 2) { Obs(ObstacleType.chuizi, 4f, 75f); Obs(ObstacleType.diamond, -4f, 80f); }
                if (difficulty >= 3)
                {
                    Obs(ObstacleType.gaoqiao_1, 0f, 85f);
                    var sink = ground.AddComponent<RoadMove>();
                    sink.isDown = true;
                    Scene.Wire(sink);
                }
                if (difficulty >= 4) { Obs(ObstacleType.gaoqiao_2, 4f, 30f); Obs(ObstacleType.jiguangdeng, 0f, 20f); }
            }
            Scene.Wire(roadtem);
            return road;
        }

        /// <summary>An obstacle or pickup (Obstem) of ObstacleControl.obsPrefabList, by its ObstacleType name.</summary>
        static GameObject Obstacle(string name)
        {
            var root = Engine.MakeAsset(new GameObject(name));
            var obstem = root.AddComponent<Obstem>();
            var body = Scene.Child(root.transform, "Body");
            switch (name)
            {
                case "obstacle2":   // spikes that shoot up now and then
                    var spines = root.AddComponent<SpinesControl>();
                    spines.Obj = Scene.Child(root.transform, "Flash");
                    spines.moveObs = Box(body, Layer.obstacle).transform;
                    break;
                case "obstacle3":   // a roller going back and forth along its lane
                    var roller = root.AddComponent<SpinesobsControl>();
                    roller.moveObs = Box(body, Layer.obstacle).transform;
                    roller.rotateObs = Scene.Child(body.transform, "Roller").transform;
                    break;
                case "chuizi": case "chuizi_2":   // hammers bobbing up and down
                    Box(body, Layer.obstacle).AddComponent<WallFirst>().speed = 3f;
                    break;
                case "gaoqiao_1":   // a bar swinging across its lane
                    var swing = root.AddComponent<Obstacles>();
                    swing.obj = Box(body, Layer.obstacle);
                    swing.moveLeftOrRight = true;
                    break;
                case "gaoqiao_2":
                    var mover = Box(body, Layer.obstacle).AddComponent<MoveLeftOrRight>();
                    mover.moveInfo = new MoveInfo { obj = body, move = true, distance = 0f };
                    body.AddComponent<WallSecond>().speed = -2f;
                    break;
                case "diamond":
                    var diamonds = root.AddComponent<Diamonds>();
                    diamonds.Obj = body;
                    Box(body, Layer.diamond, 1f, 1f, 1f).AddComponent<DiamondControl>().diamondAnima = body.AddComponent<Animator>();
                    break;
                case "basketball": case "football":
                    root.AddComponent<Animator>();
                    Box(body, name == "basketball" ? Layer.basketball : Layer.football, 1.5f, 1.5f, 1.5f);
                    break;
                case "jiguangdeng":
                    Box(body, Layer.jiguangdeng, 12f, 4f, 1f).AddComponent<Animator>();
                    break;
                case "coin":
                    Box(root, Layer.coin, 1f, 1f, 1f);
                    break;
                case "dianchi":
                    Box(root, Layer.prop, 1f, 1f, 1f, "dianchi");
                    body.AddComponent<DianchiRotate>();
                    break;
                case "prop":
                    Box(root, Layer.prop, 1.5f, 1.5f, 1.5f, "prop").AddComponent<PropControl>().prop = body;
                    break;
                case "greenBall": case "redBall": case "yellowBall":
                    Box(root, name == "greenBall" ? Layer.greenBall : name == "redBall" ? Layer.redBall : Layer.yellowBall, 1f, 1f, 1f);
                    break;
                case "jiasudai":
                    Box(body, Layer.jiasudai, 2.5f, 1f, 4f);
                    break;
                case "niba":
                    Box(body, Layer.niba, 2.5f, 1f, 2f);
                    break;
                case "qipao":
                    Box(body, Layer.prop, 12f, 4f, 1f, "qipao");
                    break;
                case "dangong":     // the slingshot: a near trigger that swings it, a far one that knocks the ball back
                    var sling = root.AddComponent<DangongControl>();
                    var arm = body.AddComponent<Animation>();
                    Clip(arm, "Idle", 1f);
                    Clip(arm, "attack1", 0.5f);
                    Clip(arm, "attack2", 0.5f);
                    sling.attackAnima = obstem.anima = arm;
                    sling.attackTrans = Box(Part(body, "Attack", 0f, -6f), Layer.prop, 2.5f, 2f, 1f, "playAnima").transform;
                    sling.ballBackTrans = Box(Part(body, "BallBack", 0f, 0f), Layer.prop, 2.5f, 2f, 1f, "dangong").transform;
                    obstem.triigers = new List<Transform> { sling.attackTrans, sling.ballBackTrans };
                    break;
                case "percent20": case "percent40": case "percent60": case "percent80":
                    break;      // distance marks beside the road, nothing to touch
                default:        // obstacle1 and the other plain blocks
                    Box(body, Layer.obstacle);
                    break;
            }
            foreach (var c in root.GetComponentsInChildren<Component>(true)) Scene.Wire(c);
            return root;
        }
    }
}
