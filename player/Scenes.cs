/*
 * Builds the start and main scenes in code for the player: Register hands one builder per scene
 * name to EngineHost. Each builder makes inactive roots with Root, nests children with O, fills
 * component fields directly or by field name through EngineHost.SetField, and activates the roots
 * last. BuildMain lays out a room of wall props, furniture, characters and small things, using the
 * helpers at the end (Surface, Seat, Hook, Limited, Character) for the repeated wiring.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Core.Systems;
using Core.Enitites;
using Core.Enitites.Character;
using PoliceStation;
using Restaurant;

namespace Player
{
    /// <summary>Builds the two scenes as their scene files would: objects, components, inspector values.</summary>
    public static class Scenes
    {
        /// <summary>
        /// The names are the ones Program and StartSceneController load, so renaming a scene here
        /// means renaming its loader too.
        /// </summary>
        public static void Register()
        {
            EngineHost.RegisterScene("StartScene", BuildStart);
            EngineHost.RegisterScene("MainScene", BuildMain);
        }

        /// <summary>
        /// Sprites and sounds come from Resources by name, so object names given to O double as
        /// sprite file names.
        /// </summary>
        static Sprite Spr(string n) => Resources.Load<Sprite>("Sprites/" + n);
        static AudioClip Snd(string n) => Resources.Load<AudioClip>("Audio/" + n);
        static void Set(Component c, string field, object value) => EngineHost.SetField(c, field, value);
        /// <summary>
        /// The object must already carry an IObject component; isStatic is written by field name.
        /// </summary>
        static void Static(GameObject g) => Set(g.GetComponent<IObject>(), "isStatic", true);

        /// <summary>A root, inactive until the scene is complete.</summary>
        static GameObject Root(string name, float x, float y, float z, params Type[] types)
        {
            var g = new GameObject(name);
            // Deactivated before any component is added, so components are wired before the root
            // is switched on at the end of its builder.
            g.SetActive(false);
            g.transform.position = new Vector3(x, y, z);
            foreach (var t in types) g.AddComponent(t);
            return g;
        }

        /// <summary>An object at a local position; with a size it gets a placeholder sprite and its collider that size.</summary>
        static GameObject O(string name, object parent, float x, float y, float z, float w = 0, float h = 0, params Type[] types)
        {
            var g = new GameObject(name);
            // The parent may be a GameObject or a Transform; false keeps the given values as local
            // ones.
            g.transform.SetParent(parent is GameObject pg ? pg.transform : (Transform)parent, false);
            g.transform.localPosition = new Vector3(x, y, z);
            if (w > 0) g.AddComponent<SpriteRenderer>().sprite = Spr(name);
            foreach (var t in types) g.AddComponent(t);
            var box = g.GetComponent<BoxCollider2D>();
            // The collider is sized only when one is present after the types are added and a size
            // was given; Touch passes no size and sets its collider itself.
            if (box && w > 0) box.size = new Vector2(w, h);
            return g;
        }

        static GameObject Off(GameObject g) { g.SetActive(false); return g; }

        /// <summary>A child "TouchCollider": the part of the thing that a finger picks or taps.</summary>
        static void Touch(GameObject g, float x, float y, float w, float h) =>
            O("TouchCollider", g, x, y, 0, 0, 0, typeof(BoxCollider2D)).GetComponent<BoxCollider2D>().size = new Vector2(w, h);

        static GameObject MainCamera()
        {
            var cam = Root("Main Camera", 0, 0, -10, typeof(Camera));
            // Orthographic size 5 shows 10 world units of height, which is the room collider's 10.
            cam.GetComponent<Camera>().orthographicSize = 5;
            return cam;
        }

        static void BuildStart()
        {
            var cam = MainCamera();
            var canvas = Root("Canvas", 0, 0, 0, typeof(Canvas));
            var play = O("Play", canvas, 0, 0, 0, 0, 0, typeof(Image), typeof(Button));
            play.GetComponent<Image>().sprite = Spr("Play");
            var loading = Off(O("Loading", canvas, 0, 0, 0, 0, 0, typeof(Image)));
            var ctl = Root("Controller", 0, 0, 0, typeof(AudioSource), typeof(StartSceneController));
            ctl.GetComponent<AudioSource>().clip = Snd("title music");
            var sc = ctl.GetComponent<StartSceneController>();
            sc.moreAppsCanvas = canvas.GetComponent<Canvas>();
            sc.playButton = play.GetComponent<Button>();
            sc.loading = loading;
            // The Play button's only listener is StartGame, added here rather than in the scene
            // data.
            sc.playButton.onClick.AddListener(sc.StartGame);
            // Activated last, after every reference above is set.
            cam.SetActive(true); canvas.SetActive(true); ctl.SetActive(true);
        }

        static void BuildMain()
        {
            var cam = MainCamera();
            var room = Root("Room", 0, 0, 0, typeof(BoxCollider2D), typeof(InteractiveSystem));
            // 10 high to match the camera, 17.78 wide for a 16:9 view: 10 × 16 / 9 ≈ 17.78.
            room.GetComponent<BoxCollider2D>().size = new Vector2(17.78f, 10f);
            var sys = room.GetComponent<InteractiveSystem>();
            sys.Camera = cam.GetComponent<Camera>();
            // The floor is 4 high at y -3, so it spans -5..-1 at z 5, the range the depth note
            // below describes.
            var floor = O("Floor", room, 0, -3, 5, 17.78f, 4, typeof(IEMainGround));
            sys.mainGround = floor.GetComponent<IEMainGround>();

            // Depth: the wall's furniture z 3 and its things z 2; what stands on the floor (y -5..-1) has
            // about the z that the floor gives a thing there (4 at the front edge .. 5 at the back).
            // Wall: shelf, hooks, holder, switches and props.
            var shelf = O("BookShelf", room, -7.4f, 3.4f, 3, 2.4f, 1.2f, typeof(IOBooks_Shelf));
            // Things set on the shelf rest 1.2 below its top edge and 0.3 in front of it.
            Surface(shelf, -1.2f, -0.3f);
            O("Books", shelf, -0.6f, -0.2f, -0.3f, 0.5f, 0.8f, typeof(IOBooks));
            var radio = O("Radio", shelf, 0.5f, -0.3f, -0.3f, 0.8f, 0.6f, typeof(IORadio));
            // A child Animator with no sprite, at a hundredth in front of the radio.
            O("Anim", radio, 0, 0, -0.01f, 0, 0, typeof(Animator));

            // Each hook holds one thing of its type; widths and heights are the thing's size, not
            // the hook's.
            Hook<IOHandler>("KeyHook", room, -5.5f, "Key", typeof(IOKeys), 0.3f, 0.6f);
            Hook<IOHandcuffHolder>("HandcuffHook", room, -4.5f, "Handcuffs", typeof(IOHandcuff), 0.6f, 0.5f);
            Hook<IOToolHandler>("ToolRack", room, -3.4f, "Tool", typeof(IOTool), 0.3f, 0.6f);
            O("Holder", room, -2.2f, 3.4f, 3, 0.8f, 2.2f, typeof(IOAnyThingHolder));
            O("Catcher1", room, -1.3f, 4.1f, 2, 0.5f, 0.5f, typeof(IOAnyThingCatcher));
            O("Catcher2", room, -1.3f, 3.3f, 2, 0.5f, 0.5f, typeof(IOAnyThingCatcher));

            var sw = O("LightSwitch", room, -0.4f, 3f, 3, 0.4f, 0.6f, typeof(IOIntermediate));
            Static(sw);
            // Two same-sized children, open and close, over the switch.
            O("open", sw, 0, 0, -0.01f, 0.4f, 0.6f); O("close", sw, 0, 0, -0.01f, 0.4f, 0.6f);
            O("Lamp", room, 0.6f, 4.2f, 3, 0.8f, 0.8f, typeof(IOSpriteChange))
                .GetComponent<IOSpriteChange>().sprites = new[] { Spr("Lamp Off"), Spr("Lamp On") };
            var fan = O("Fan", room, 1.9f, 4.2f, 3, 1f, 0.8f, typeof(IOOnTapAnimation));
            fan.GetComponent<IOOnTapAnimation>().tapSound = Snd("fan");
            var cup = O("Cupboard", room, 3.6f, 3.4f, 3, 1.6f, 2f, typeof(PoliceStation.IOSimpleTap));
            O("open", cup, 0, 0, -0.01f, 1.6f, 2f); O("close", cup, 0, 0, -0.01f, 1.6f, 2f);
            var cupT = cup.GetComponent<PoliceStation.IOSimpleTap>();
            cupT.openSound = Snd("cupboard open"); cupT.closeSound = Snd("cupboard close");
            var safe = O("Safe", room, 5.3f, 3f, 3, 1f, 1f, typeof(Animator), typeof(IOSimpleTap1));
            var safeT = safe.GetComponent<IOSimpleTap1>();
            // The safe gets no state objects, only a count of two.
            Static(safe); Set(safeT, "States", new GameObject[0]); Set(safeT, "totalStates", 2); Set(safeT, "tapSound", Snd("safe"));
            var door = O("FrontDoor", room, 7.6f, 2f, 3, 1.6f, 3.6f, typeof(Core.IODoor));
            var doorT = door.GetComponent<Core.IODoor>();
            Static(door);
            // The Closed and Open children become the door's States, in that order.
            Set(doorT, "States", new[] { O("Closed", door, 0, 0, -0.01f, 1.6f, 3.6f), O("Open", door, 0, 0, -0.01f, 1.6f, 3.6f) });
            Set(doorT, "openClip", Snd("door open")); Set(doorT, "closeClip", Snd("door close"));

            // The cell: its door (tapped at the bars on the right) and the cell inside.
            var cell = O("CellDoor", room, -6.9f, 0.4f, 4.9f, 3.4f, 3.2f, typeof(PoliceStation.IODoor));
            O("open", cell, 0, 0, -0.01f, 3.4f, 3.2f); O("close", cell, 0, 0, -0.01f, 3.4f, 3.2f);
            var cellT = cell.GetComponent<PoliceStation.IODoor>();
            cellT.openSound = Snd("jail door open"); cellT.closeSound = Snd("jail door close");
            // The touch area is 0.9 wide at the right edge of the 3.4-wide door: 1.25 + 0.45 =
            // 1.7, its half width.
            Touch(cell, 1.25f, 0, 0.9f, 3.2f);
            // The cell sits 0.5 in front of its door; its rest point is 1.4 below its centre.
            var jail = O("Cell", cell, -0.45f, 0, -0.5f, 2.4f, 3f, typeof(IOInsideJail));
            Static(jail);
            jail.GetComponent<IOInsideJail>().restPoint = new Vector3(0, -1.4f, -0.3f);

            // Desk and what is on it; the scanner beside it.
            Surface(O("Desk", room, -3.3f, 0.5f, 3, 2.8f, 1.2f, typeof(IEMidSurface)), -1.2f, -0.3f);
            O("Paper", room, -4.2f, 0.2f, 2, 0.5f, 0.6f, typeof(IOPaper));
            O("Folder", room, -3.6f, 0.25f, 2, 0.6f, 0.7f, typeof(IOFolder));
            O("Mug", room, -3f, 0.15f, 2, 0.4f, 0.5f, typeof(IOSimpleMid));
            var drawer = O("Drawer", room, -3.3f, -0.55f, 2.9f, 1f, 0.5f, typeof(Core.IOSimpleTap));
            var drawerT = drawer.GetComponent<Core.IOSimpleTap>();
            Static(drawer);
            // Index 0 is Closed and index 1 Open; the open drawer hangs 0.1 lower.
            Set(drawerT, "States", new[] { O("Closed", drawer, 0, 0, -0.01f, 1f, 0.5f), O("Open", drawer, 0, -0.1f, -0.01f, 1f, 0.5f) });
            Set(drawerT, "tapSound", Snd("drawer"));
            O("PC", room, -2.5f, 0.4f, 2, 0.8f, 1f, typeof(IOPC)).GetComponent<IOPC>().sprites = new[] { Spr("PC Off"), Spr("PC On") };
            var scan = O("Scanner", room, -1.1f, 0.3f, 2, 1f, 0.8f, typeof(Animator), typeof(IOScanningMachine));
            Static(scan);
            var scanT = scan.GetComponent<IOScanningMachine>();
            // An empty child marks where the scanner puts its paper.
            scanT.pos = O("PaperSlot", scan, 0, -0.2f, -0.3f).transform;
            scanT.scanning = Snd("scanner");
            var print = new GameObject("ScanPaper");
            // ScanPaper is made a prefab and given to the scanner rather than placed in the room;
            // its collider matches the desk Paper's 0.5 × 0.6.
            EngineHost.MakePrefab(print);
            print.AddComponent<SpriteRenderer>().sprite = Spr("ScanPaper");
            print.AddComponent<IOPaper>().GetComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.6f);
            scanT.paper = print;
            // A clip event on the scanner's "tap" clip at 0.5 calls "SwanPaper".
            EngineHost.AddClipEvent(scan.GetComponent<Animator>(), "tap", 0.5f, "SwanPaper");

            // Water purifier, glass and bottle.
            var pur = O("Purifier", room, 0.3f, 0.6f, 3, 0.8f, 2f, typeof(IOWaterPurifier));
            Static(pur);
            pur.GetComponent<IOWaterPurifier>().restPoint = new Vector3(0, -0.8f, -0.3f);
            // Colour as RGBA from 0 to 1: a light blue, fully opaque.
            Set(pur.GetComponent<IOWaterPurifier>(), "liquidColor", new Color(0.4f, 0.7f, 1f, 1f));
            // Each vessel gets a smaller "filler" child a little below its centre and just in
            // front.
            O("filler", O("Glass", room, 1.1f, -0.45f, 2, 0.4f, 0.5f, typeof(IOGlass)), 0, -0.05f, -0.01f, 0.3f, 0.35f);
            O("filler", O("Bottle", room, 1.6f, -0.3f, 2, 0.35f, 0.8f, typeof(IOBottle)), 0, -0.1f, -0.01f, 0.3f, 0.5f);

            // Table with its top; plate, bowl and food on it.
            var table = O("Table", room, 4f, -1.6f, 4.7f, 3.6f, 1.2f, typeof(IETable));
            // Things placed on the table go half a unit in front of it.
            table.GetComponent<IETable>().depth = 0.5f;
            O("TableTop", table, 0, 1f, -0.1f, 3.6f, 0.8f, typeof(IETableTop));
            var plate = O("Plate", room, 2.8f, -0.1f, 4.5f, 1f, 0.2f, typeof(IOPlate));
            plate.GetComponent<IOPlate>().baseLine = new Vector3(0, 0.1f, -0.1f);
            O("Cookie", plate, 0, 0.2f, -0.1f, 0.4f, 0.3f, typeof(IOCookies));
            var bowl = O("Bowl", room, 3.9f, 0f, 4.5f, 0.9f, 0.4f, typeof(IOBowl));
            bowl.GetComponent<IOBowl>().baseLine = new Vector3(0, 0.1f, -0.1f);
            O("Fruit", bowl, 0, 0.2f, -0.1f, 0.4f, 0.4f, typeof(IOFruits));
            O("Sandwich", room, 4.9f, -0.05f, 4.5f, 0.6f, 0.3f, typeof(IOFood));
            O("Pills", room, 5.5f, -0.05f, 4.5f, 0.3f, 0.3f, typeof(IOMedical_Eatable));

            // Bench with hat, spectacles and a badge; the step and the walkie-talkie below it.
            Surface(O("Bench", room, 7.4f, -0.6f, 4.9f, 2.4f, 0.8f, typeof(IEShortSurface)), -0.3f, -0.3f);
            O("Hat", room, 6.8f, -0.3f, 4.6f, 0.7f, 0.4f, typeof(IOHat));
            O("Spectacles", room, 7.6f, -0.4f, 4.6f, 0.5f, 0.2f, typeof(IOSpectacle));
            O("Badge", room, 8.3f, -0.35f, 4.6f, 0.3f, 0.3f, typeof(IOSimpleShort));
            // Whatever sits on the step rests 0.2 above its centre.
            Seat(O("Step", room, 7.2f, -2.2f, 4.6f, 0.8f, 0.4f, typeof(IOVeryShortSurface)), 0.2f);
            O("Anim", O("WalkieTalkie", room, 6.2f, -2.2f, 4.6f, 0.3f, 0.5f, typeof(IODragOnAnimate)), 0, 0, -0.01f, 0, 0, typeof(Animator));

            // Floor: the car, the stool, the characters, the chair and the photo camera, the
            // rolling chair and the trolley between their limits, the trash bin.
            var car = O("Car", room, -7f, -3.6f, 4.1f, 3.4f, 1.6f, typeof(IOCar));
            car.GetComponent<IOCar>().tapSound = Snd("car");
            // The car is tapped at its right end, 1.3 from its centre, on a 0.8 × 1.2 area.
            Touch(car, 1.3f, 0, 0.8f, 1.2f);
            var cabin = O("Cabin", car, 0, 0, -0.1f, 3.4f, 1.6f, typeof(IOMovingCar));
            // Both car seats are children of Cabin, so they move with it; their rest point is 0.5
            // below centre.
            Static(Seat(O("IOChair", cabin, -1.1f, 0.1f, -0.3f, 0.8f, 1f, typeof(IOChair)), -0.5f));
            Static(Seat(O("IOChair2", cabin, 0f, 0.1f, -0.2f, 0.8f, 1f, typeof(IOChair)), -0.5f));
            Seat(O("Stool", room, -4.7f, -4.3f, 4.1f, 0.8f, 0.8f, typeof(IOShortSurface)), 0.4f);
            Character("Officer", room, -3.5f);
            Character("Thief", room, -1.2f);
            // z 4.15 is the floor depth for its bottom: the 1.2-high box centred at -3.8 ends at
            // -4.4, and 5 - 1 + (-4.4 + 5) / 4 = 4.15.
            var chair = Seat(O("Chair", room, 0.2f, -3.8f, 4.15f, 1.2f, 1.2f, typeof(IOChair)), 0.1f);
            var camT = O("Camera", room, 2f, -3.3f, 4.3f, 0.8f, 1f, typeof(IOCamera)).GetComponent<IOCamera>();
            camT.chair = chair.GetComponent<IOChair>();
            camT.polaroidBorder = Spr("Polaroid");
            camT.tapSound = Snd("camera click");
            O("SpawnPoint", camT.gameObject, 0, 1f, -0.5f);
            // The rolling chair moves only between x 3 and 4.6, the trolley between 5.5 and 6.6.
            Seat(Limited(O("RollingChair", room, 3.3f, -3.9f, 4.1f, 1f, 1.2f, typeof(IOChair_Limited)), room, 3f, 4.6f), 0.1f);
            Limited(O("Trolley", room, 5.6f, -3.9f, 4.1f, 1f, 1f, typeof(IOMiscellaneousThing)), room, 5.5f, 6.6f);
            O("Trash", room, 8.1f, -3.9f, 4.1f, 0.9f, 1.1f, typeof(IETrash));

            // Small things.
            O("Baton", room, -4.7f, -2f, 4.7f, 0.2f, 0.6f, typeof(IOSimpleMidLen));
            O("Coin", room, -4.2f, -1.6f, 4.8f, 0.25f, 0.25f, typeof(IOSmallThings));
            O("Box", room, 5.3f, -2.6f, 4.5f, 0.5f, 0.5f, typeof(IOSimpleRes));
            O("Clipboard", room, 1.1f, -1.6f, 4.8f, 0.4f, 0.5f, typeof(IOSimpleTilt));

            // Camera and room are switched on only now that every field is set.
            cam.SetActive(true);
            room.SetActive(true);
        }

        /// <summary>
        /// The object must carry an IEGroundSurface; localY is added to its top and localZ is the
        /// depth of what it holds.
        /// </summary>
        static void Surface(GameObject g, float localY, float localZ)
        {
            var s = g.GetComponent<IEGroundSurface>();
            s.localY = localY; s.localZ = localZ;
        }

        /// <summary>A chair-like holder: what it takes sits with its bottom at restY, in front.</summary>
        static GameObject Seat(GameObject g, float restY)
        {
            // The rest point is local, 0.4 in front of the holder, so what it takes draws over it.
            g.GetComponent<IOChair>().restPoint = new Vector3(0, restY, -0.4f);
            return g;
        }

        /// <summary>A wall hook at y 3.8 holding its thing.</summary>
        static void Hook<T>(string name, GameObject room, float x, string thing, Type type, float w, float h) where T : IOChair
        {
            // Hooks share height 3.8, depth 3 and a 0.6 × 0.3 size; only x differs.
            var hook = O(name, room, x, 3.8f, 3, 0.6f, 0.3f, typeof(T));
            Static(hook);
            hook.GetComponent<T>().restPoint = new Vector3(0, -0.75f, -0.3f);
            // The thing is raised by half its height so its bottom meets the rest point, e.g. the
            // 0.6-high key sits at -0.45, bottom at -0.75, world y 3.05.
            O(thing, hook, 0, -0.75f + h / 2, -0.3f, w, h, type);
        }

        static GameObject Limited(GameObject g, GameObject room, float left, float right)
        {
            // The markers take g's world y as their local y, which is the same here because the
            // room stands at the origin.
            var l = O(g.name + "Left", room, left, g.transform.position.y, 0).transform;
            var r = O(g.name + "Right", room, right, g.transform.position.y, 0).transform;
            // Only the component the object actually has is given the two limits; an object with
            // neither keeps its markers unused.
            if (g.GetComponent<IOChair_Limited>() is IOChair_Limited c) { c.leftLimit = l; c.rightLimit = r; }
            if (g.GetComponent<IOMiscellaneousThing>() is IOMiscellaneousThing m) { m.leftLimit = l; m.rightLimit = r; }
            return g;
        }

        /// <summary>A character standing on the floor, with the parts that IOCharacter, Puppet and the IE parts look up.</summary>
        static void Character(string name, GameObject room, float x)
        {
            // Width 1.2 and height 3 at y -3.4 place the character's feet near the front of the
            // floor.
            var c = O(name, room, x, -3.4f, 4f, 1.2f, 3f, typeof(Puppet), typeof(IOCharacter));
            var puppet = c.GetComponent<Puppet>();
            Set(puppet, "IdleRotation", 10f); Set(puppet, "minRotation", 0f); Set(puppet, "maxRotation", 60f);
            var body = O("Body", c, 0, 0, 0);
            var torso = O("Torso", body, 0, -0.3f, 0);
            // Sitting starts off and standing on; the character switches between these two
            // children.
            Off(O("Sit State", torso, 0, -0.2f, 0, 1f, 1.2f));
            O("Stand State", torso, 0, 0, 0, 1f, 1.6f);
            var hands = O("Hands", body, 0, -0.2f, -0.1f);
            foreach (var side in new[] { "Left", "Right" })
            {
                // The hands sit 0.75 to either side of the body's centre.
                var hand = O(side, hands, side == "Left" ? -0.75f : 0.75f, 0, 0, 0.5f, 0.8f, typeof(IEHand));
                O("Palm", O("Empty State", hand, 0, -0.3f, 0, 0.3f, 0.6f), 0, -0.3f, -0.01f, 0.3f, 0.2f);
                // Holding State starts off with an empty Slot child where a held thing goes.
                O("Slot", Off(O("Holding State", hand, 0, -0.3f, 0, 0.3f, 0.6f)), 0, -0.2f, -0.1f);
            }
            var head = O("Head", body, 0, 1f, -0.1f, 1f, 0.9f, typeof(IEHead));
            head.GetComponent<IEHead>().hatRestPoint = new Vector3(0, 0.55f, -0.2f);
            var face = O("Face", head, 0, 0, -0.05f);
            var eyes = O("Eyes", face, 0, 0.12f, -0.05f, 0.6f, 0.22f, typeof(IEEyes));
            eyes.GetComponent<IEEyes>().spectRestPoint = new Vector3(0, 0, -0.1f);
            O("Open State", eyes, 0, 0, -0.01f, 0.6f, 0.2f);
            Off(O("Closed State", eyes, 0, 0, -0.01f, 0.6f, 0.2f));
            var mouth = O("Mouth", face, 0, -0.25f, -0.05f, 0.4f, 0.2f, typeof(IEMouth));
            Off(O("Open State", mouth, 0, 0, -0.01f, 0.4f, 0.2f));
            O("Closed State", mouth, 0, 0, -0.01f, 0.4f, 0.2f);
            // The eating animation sits just in front of both mouth states.
            O("Eating Animation", mouth, 0, 0, -0.02f, 0.4f, 0.3f, typeof(Animator));
        }
    }
}
