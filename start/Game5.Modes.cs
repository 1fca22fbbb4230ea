// The scene's part for the endless, jump, same-ball and word modes: the PlayerControl rig and the jump ball, the run
// screen's layout (RunIngDlg2), the pooled pickups and effects, and the road pieces each mode loads by name, with the
// children, tags and trigger colliders the code looks up. The lanes: the ball runs at x = 0 unless swiped; pickups lie
// on that line, obstacles beside it (x = ±1.6), so a run that is never steered is never stopped.
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    public static partial class Game5
    {
        /// <summary>
        /// Game5's Modes part does nothing itself and hands all of its work to ModesScene.Build.
        /// </summary>
        static partial void Modes() => ModesScene.Build();
    }

    static class ModesScene
    {
        /// <summary>
        /// Fifteen letters; each one gets its own LettersRoad piece in Roads, so only these letters
        /// have a registered letter road.
        /// </summary>
        static readonly string[] LetterNames = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "L", "O", "P", "S", "T", "Y" };

        /// <summary>
        /// PlayerRig has to run before JumpRig, because JumpRig sets jumpBall on the PlayerControl
        /// that PlayerRig returns.
        /// </summary>
        public static void Build()
        {
            var player = PlayerRig();
            JumpRig(player);
            RunScreen();
            Pools();
            Roads();
        }

        /// <summary>
        /// Builds the rolling ball's rig and its theme colours, then hands the ball's
        /// PlayerCollision to InSituReviveDlg so that dialog works on the same collision component.
        /// </summary>
        static PlayerControl PlayerRig()
        {
            var rig = Scene.At("PlayerControl");
            var player = rig.GetComponent<PlayerControl>();
            rig.AddComponent<Rigidbody>(); // the ball and the ultimate's sweep are one body
            var ball = Scene.At("PlayerControl/Ball");
            ball.AddComponent<MeshRenderer>();
            ball.AddComponent<SphereCollider>();
            ball.AddComponent<PlayerCollision>();
            var anim = Scene.At("PlayerControl/Ball/BallAnin").AddComponent<Animation>();
            AddClip(anim, "BallJump", 0.5f);
            // speed runs 20, 22 … 44, which adds 13 clips from BallJump20 to BallJump44; with the
            // plain BallJump that makes 14 clips on one Animation.
            for (int speed = 20; speed <= 44; speed += 2) AddClip(anim, "BallJump" + speed, 0.5f);
            player.BallAnin = anim;
            var sweep = Scene.At("PlayerControl/PropCollision", false);
            sweep.AddComponent<PropCollision>();
            // The box is 6 wide and centred on the rig, so it spans x = -3 to 3 and reaches the
            // obstacles at ±1.6 on both sides of the line.
            sweep.AddComponent<BoxCollider>().size = new Vector3(6, 4, 10);
            // Sets the camera 3 up and 6 behind the rig in the rig's local space, so it follows
            // the rig's moves.
            Scene.At("PlayerControl/mCamera").transform.localPosition = new Vector3(0, 3, -6);
            // Grey gives an opaque colour whose three channels share one value, e.g. Grey(0.5f) =
            // (0.5, 0.5, 0.5, 1).
            Color Grey(float v) => new Color(v, v, v, 1);
            // Each colour list holds four entries; the two materials have no shader and differ
            // only by their names.
            player.changeColour = new ChangeColour
            {
                MaterialTwo = new List<Material> { new Material((Shader)null) { name = "wall" }, new Material((Shader)null) { name = "obstacle" } },
                ColorNum1 = new List<Color> { Grey(0.9f), Grey(0.8f), Grey(0.7f), Grey(0.6f) },
                ColorNum2 = new List<Color> { Color.red, Color.blue, Color.yellow, Color.green },
                themeColorNum = new List<Color> { Grey(1f), Grey(0.5f), Color.white, Grey(0.3f) },
                color3 = Color.red,
            };
            ((InSituReviveDlg)Game5.Single("InSituReviveDlg")).playerCollision = ball.GetComponent<PlayerCollision>();
            // Returns the component rather than its GameObject so JumpRig can set jumpBall on it
            // directly.
            return player;
        }

        /// <summary>The jump mode's ball: JumpBallInfo flies it from board to board; its "player" child lands on them.</summary>
        static void JumpRig(PlayerControl player)
        {
            var jump = Scene.At("JumpBall");
            // The cast assumes Scene.Add returns the component it added; any other type throws an
            // InvalidCastException here.
            var info = (JumpBallInfo)Scene.Add(jump, "JumpBallInfo");
            var ball = Scene.At("JumpBall/player");
            ball.AddComponent<SphereCollider>();
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<JumpTrigger>();
            // JumpBallInfo gets the child that carries the trigger, while PlayerControl gets the
            // root that holds JumpBallInfo.
            info.player = ball;
            player.jumpBall = jump;
        }

        static void RunScreen()
        {
            var dlg = (RunIngDlg2)Game5.Single("RunIngDlg2");
            const string root = "Canvas_UI/RunIngDlg2/";
            Scene.At(root + "PauseUI/GoOnBtn");
            Scene.At(root + "PauseUI/ReturnBtn");
            Scene.At(root + "endlessInfo/R_propBtn");
            // wordsImg holds 26 sprites named in order, so index i is the letter 'A' + i; e.g.
            // index 2 gives "C".
            var info = new RunIngCheckpointInfo
            {
                teachInfo = Scene.At(root + "teachInfo"),
                endlessInfo = Scene.At(root + "endlessInfo"),
                sameBallInfo = Scene.At(root + "sameBallInfo"),
                collectHaveNum = Counter(root + "sameBallInfo/collectHaveNum"),
                collectAllNum = Scene.At(root + "sameBallInfo/collectAllNum").AddComponent<Text>(),
                JumpInfo = Scene.At(root + "JumpInfo"),
                jumpNumT = Counter(root + "JumpInfo/jumpNumT"),
                jumpAllNumT = Scene.At(root + "JumpInfo/jumpAllNumT").AddComponent<Text>(),
                wordInfo = Scene.At(root + "wordInfo"),
                wordsParent = Scene.At(root + "wordInfo/wordsParent").transform,
                successObj = Scene.At(root + "successObj", false),
                wordItem = WordItemPrefab("wordItem"),
                wordsImg = Enumerable.Range(0, 26).Select(i => new Sprite { name = ((char)('A' + i)).ToString() }).ToList(),
            };
            // These components go on after the initializer, which only stores the GameObjects.
            info.teachInfo.AddComponent<Image>();
            info.teachInfo.AddComponent<OnButtonPressed>();
            // The info is handed over only after all of its fields and components are in place.
            dlg.RunIngCheckpointInfo = info;
        }

        /// <summary>
        /// Gives the counter a 0.3 s "numChange" clip on an Animation, then returns the Text that
        /// goes into the info.
        /// </summary>
        static Text Counter(string path)
        {
            var g = Scene.At(path);
            AddClip(g.AddComponent<Animation>(), "numChange", 0.3f);
            return g.AddComponent<Text>();
        }

        /// <summary>
        /// Runs twice with the same name, once for the run screen and once inside WordsMove, so
        /// each call builds a separate object.
        /// </summary>
        static GameObject WordItemPrefab(string name)
        {
            var g = Asset(name);
            var item = g.AddComponent<WordItem>();
            item.Img = g.AddComponent<Image>();
            item.i_Obj = Node(g, "i_Obj");
            return g;
        }

        /// <summary>OtherPool's prefabs by id (pickups and their effects) and the flying letter of WordAnimPool.</summary>
        static void Pools()
        {
            var sameBall = Other("SameBall", "SamePlayerObj");             // 0: a ball of the player's colour to collect
            sameBall.AddComponent<SphereCollider>();
            Node(sameBall, "sameBall").AddComponent<MeshRenderer>();
            var egg = Other("GoldenEgg", "jindan");                        // 7: a golden egg on the road
            egg.AddComponent<BoxCollider>();
            // The position in this list is the pool id: SameBall is 0, GoldenEgg is 7, and there
            // are nine prefabs in all. Inserting an entry shifts every id after it.
            var prefabs = new List<GameObject>
            {
                sameBall, Other("Other1"), Other("GroundDownEffect"), Other("SameHitEffect"), Other("LetterEffect"),
                Other("Other5"), Other("EggEffect"), egg, Other("JumpEggEffect"),
            };
            // Every prefab is wired before the pool receives the list.
            foreach (var p in prefabs) WireTree(p);
            // Set assigns the list to the pool's field by its name as a string.
            Game5.Set(Game5.Single("OtherPool"), "otherPrefabList", prefabs);

            var words = Asset("WordsMove");
            var move = words.AddComponent<WordsMove>();
            var item = WordItemPrefab("wordItem");
            // The item is parented before WireTree, so the WordItem on this child is wired
            // together with WordsMove.
            item.transform.SetParent(words.transform, false);
            move.wordItem = item.GetComponent<WordItem>();
            WireTree(words);
            Game5.Set(Game5.Single("WordAnimPool"), "wordsMove", words);

        }

        /// <summary>
        /// The tag is set only when one is given; every pool prefab gets an OtherItem either way.
        /// </summary>
        static GameObject Other(string name, string tag = null)
        {
            var g = Asset(name);
            if (tag != null) g.tag = tag;
            g.AddComponent<OtherItem>();
            return g;
        }

        // ---------- the road pieces, Resources.Load'ed by name ----------

        static void Roads()
        {
            var road = (Road)Game5.Single("Road");
            // The road gets its single jump board template first, before any piece is registered.
            road.jumpObj = JumpObjPrefab();

            // endless: five start pieces of 50 m, then pieces of 100 m; a big-jump piece every 600 m, then a reward piece
            var start = Piece("RoadStart", 50, end: false);
            // The start piece has eggs at z = -10 and z = 10. It was built with end: false, so it
            // has no RoadEnd.
            Eggs(start, -10, 10);
            Done(start);
            // Range(2, 10) yields 2 to 11, so the ten paths RoadStart02 to RoadStart11 all point
            // to the same start prefab.
            foreach (var n in Enumerable.Range(2, 10)) Register("Prefab/Road/RoadStart/RoadStart" + n.ToString("00"), start);
            var ordinary = new[] { Ordinary(0), Ordinary(1), Ordinary(2) };
            // There are 31 numbers, and i % 3 deals them out in turn: RoadPerfad3 → variant 0,
            // RoadPerfad29 → variant 1, RoadPerfad32 → variant 2, RoadPerfad34 → variant 0. The
            // numbers are not zero-padded, so RoadPerfad3 is a different path from RoadPerfad03.
            var names = new[] { 3, 29, 32, 34, 35, 36, 101, 102, 103, 104, 105, 106, 107, 201, 202, 203, 204,
                                301, 302, 303, 304, 305, 306, 307, 308, 309, 310, 311, 312, 313, 314 };
            for (int i = 0; i < names.Length; i++) Register("Prefab/Road/RoadPerfad" + names[i], ordinary[i % 3]);
            // Each big-jump name is paired with the decline its RoadPerfad carries: 0, -5, -8, 3
            // or 5.
            foreach (var (name, decline) in new[] { ("RoadJump0", 0f), ("RoadJumpDown0", -5f), ("RoadJumpDown1", -8f), ("RoadJumpUp0", 3f), ("RoadJumpUp1", 5f) })
                Register("Prefab/Road/" + name, BigJump(name, decline));
            // Only RoadPerfad03 carries the Prop_R pickup; RoadPerfad04 has the same eggs without
            // it.
            Register("Prefab/Road/RoadPerfad03", Reward("RoadPerfad03", true));
            Register("Prefab/Road/RoadPerfad04", Reward("RoadPerfad04", false));

            // same-ball: balls of the player's colour on the line, balls of other colours beside it
            for (int n = 1; n <= 4; n++) Register("Prefab/CheckpointRoad/CollectRoad/CollectRoad" + n, Collect("CollectRoad" + n, n));
            // word: one letter on the line
            foreach (var letter in LetterNames) Register("Prefab/CheckpointRoad/LettersRoad/LettersRoad" + letter, Letter(letter));
        }

        static void Register(string path, GameObject prefab) => Resources.Register(path, prefab);

        /// <summary>
        /// The RoadEnd sits at z = length / 2, which is 50 for the 100 m pieces. Obstacles and
        /// coin_F are the containers that Eggs and Obstacle fill.
        /// </summary>
        static GameObject Piece(string name, float length, float decline = 0, bool end = true)
        {
            var g = Asset(name);
            var road = g.AddComponent<RoadPerfad>();
            road.decline = decline;
            road.Obstacles = Node(g, "Obstacles").transform;
            road.coin_F = Node(g, "coin_F").transform;
            // the next piece is made when the ball is within 50 m of this end (the first one is skipped)
            if (end) Node(g, "RoadEnd", 0, 0, length / 2).AddComponent<RoadEnd>();
            return g;
        }

        /// <summary>
        /// Wires every MonoBehaviour in the piece and returns the same piece, so a builder can end
        /// with return Done(g).
        /// </summary>
        static GameObject Done(GameObject piece)
        {
            WireTree(piece);
            return piece;
        }

        /// <summary>
        /// Needs a piece made by Piece, because coin_F must already be set. Eggs are empty children
        /// named "egg" at height 0.5.
        /// </summary>
        static void Eggs(GameObject piece, params float[] zs)
        {
            var road = piece.GetComponent<RoadPerfad>();
            foreach (var z in zs) Node(road.coin_F.gameObject, "egg", 0, 0.5f, z);
        }

        /// <summary>
        /// The obstacle is named after its tag. Its box is width wide along x and 1 m high and
        /// deep.
        /// </summary>
        static GameObject Obstacle(GameObject piece, float x, float z, string tag = "Item_Obs", float width = 1)
        {
            var g = Node(piece.GetComponent<RoadPerfad>().Obstacles.gameObject, tag, x, 0.5f, z, tag);
            g.AddComponent<BoxCollider>().size = new Vector3(width, 1, 1);
            return g;
        }

        /// <summary>
        /// Variant 1 puts the outer obstacles on the left and the others on the right; e.g. variant
        /// 0 has +1.6 at z = -30, -1.6 at z = 0 and +1.6 at z = 30. Variant 0 adds nothing on the
        /// line.
        /// </summary>
        static GameObject Ordinary(int variant)
        {
            var g = Piece("RoadPerfad" + variant, 100);
            float side = variant == 1 ? -1.6f : 1.6f;
            Obstacle(g, side, -30);
            Obstacle(g, -side, 0);
            Obstacle(g, side, 30);
            if (variant == 1) Obstacle(g, 0, -45, "IncreaseSpeed", 2);
            if (variant == 2) AddClip(Obstacle(g, 0, -45, "Item_Jump", 2).AddComponent<Animation>(), "Item_JumpAnim", 0.3f);
            Eggs(g, -20, 10, 40);
            return Done(g);
        }

        static GameObject Reward(string name, bool ultimate)
        {
            var g = Piece(name, 100);
            // Nine eggs, one every 10 m from z = -40 to z = 40.
            Eggs(g, -40, -30, -20, -10, 0, 10, 20, 30, 40);
            if (ultimate) Obstacle(g, 0, -45, "Prop_R");
            return Done(g);
        }

        /// <summary>A big-jump board across the road; the pieces after it lie `decline` metres lower or higher.</summary>
        static GameObject BigJump(string name, float decline)
        {
            var g = Piece(name, 100, decline);
            var board = Node(Node(g, "jump"), "DaTiaoBan", 0, 0.5f, -40, "DaTiaoBan");
            // The board is 6 wide, spanning x = -3 to 3, so it covers the line and both obstacle
            // sides at z = -40.
            board.AddComponent<BoxCollider>().size = new Vector3(6, 1, 2);
            return Done(g);
        }

        static GameObject Collect(string name, int variant)
        {
            var g = Piece(name, 100);
            var collect = Node(g, "collectObj");
            collect.AddComponent<CollectObj>();
            g.GetComponent<RoadPerfad>().collectObj = collect.transform;
            // Five balls of the player's colour lie on the line every 20 m, and the four others
            // lie between them at the odd tens. Each ball gets its own new material.
            foreach (var z in new[] { -40f, -20f, 0f, 20f, 40f })
            {
                var same = Node(collect, "same", 0, 0.5f, z, "SamePlayerObj");
                same.AddComponent<SphereCollider>();
                same.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "sameBall" };
            }
            foreach (var z in new[] { -30f, -10f, 10f, 30f })
            {
                var other = Node(collect, "other", variant % 2 == 0 ? -1.6f : 1.6f, 0.5f, z, "Item_Obs");
                other.AddComponent<SphereCollider>();
                other.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = "otherBall" };
            }
            return Done(g);
        }

        static GameObject Letter(string letter)
        {
            var g = Piece("LettersRoad" + letter, 100);
            var letters = Node(g, "letters");
            letters.AddComponent<Letters>();
            g.GetComponent<RoadPerfad>().letters = letters.transform;
            // The letter sits at the centre of the piece, named and identified by its string, and
            // the two obstacles lie off the line at z = -30 and 30.
            var l = Node(letters, letter, 0, 0.5f, 0, "LvSe");
            l.AddComponent<BoxCollider>();
            l.AddComponent<LetterNum>().letterNum = letter;
            Obstacle(g, 1.6f, -30);
            Obstacle(g, -1.6f, 30);
            return Done(g);
        }

        /// <summary>A board of the jump mode: the board (moved sideways by the road), its centre, a golden egg, pillars.</summary>
        static GameObject JumpObjPrefab()
        {
            var g = Asset("JumpObj");
            var jump = g.AddComponent<JumpObj>();
            jump.tiaoBanObj = Node(g, "tiaoBanObj");
            // TiaoBan, xin and jindan are all children of tiaoBanObj.
            Node(jump.tiaoBanObj, "TiaoBan", 0, 0, 0, "TiaoBan").AddComponent<BoxCollider>().size = new Vector3(5, 2, 4);
            jump.xin = Node(jump.tiaoBanObj, "xin", 0, 1, 0, "jump_xin");
            jump.xin.AddComponent<BoxCollider>().size = new Vector3(1, 0.4f, 1);
            AddClip(jump.xin.AddComponent<Animation>(), "guangboAnima", 0.5f);
            jump.jindan = Node(jump.tiaoBanObj, "jindan", 0, 1.5f, 0, "jindan");
            jump.jindan.AddComponent<BoxCollider>();
            // The three pillars hang under the asset root at y = -5, not under tiaoBanObj.
            jump.objList = Enumerable.Range(0, 3).Select(i => Node(g, "pillar" + i, 0, -5, 0)).ToList();
            // moveInfo moves tiaoBanObj, so the board, its centre and the egg move together while
            // the pillars stay where they are.
            jump.moveInfo = new MoveInfo { obj = jump.tiaoBanObj };
            WireTree(g);
            return g;
        }

        // ---------- helpers ----------

        static GameObject Asset(string name) => Engine.MakeAsset(new GameObject(name));

        /// <summary>
        /// Makes a child through Scene.Child at a local position and tags it only when a tag is
        /// given.
        /// </summary>
        static GameObject Node(GameObject parent, string name, float x = 0, float y = 0, float z = 0, string tag = null)
        {
            var g = Scene.Child(parent.transform, name);
            g.transform.localPosition = new Vector3(x, y, z);
            if (tag != null) g.tag = tag;
            return g;
        }

        static void WireTree(GameObject g)
        {
            // Passing true includes inactive children, so disabled parts of a prefab are wired
            // too.
            foreach (var c in g.GetComponentsInChildren<MonoBehaviour>(true)) Scene.Wire(c);
        }

        /// <summary>
        /// The clip's name doubles as its key in the Animation, so clips are looked up by the name
        /// they were built with.
        /// </summary>
        static void AddClip(Animation anim, string name, float length) => anim.AddClip(new AnimationClip(name, length), name);
    }
}
