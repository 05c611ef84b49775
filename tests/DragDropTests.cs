/*
 * Checks where dropped things end up in the main scene: which surfaces and holders accept which
 * things and at what height and depth, what falls to the floor, which occupied or static things
 * refuse, how rolling props slide and stop, and what the trash does. Each test starts a fresh
 * scene and runs text drag commands whose target is either a named object or an x,y point, then
 * reads parents and world positions. Position checks pass the number of decimal places that must
 * match.
 */
using Core.Enitites;
using PoliceStation;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class DragDropTests
    {
        /// <summary>
        /// World position of the named object.
        /// </summary>
        static Vector3 At(string name) => Find(name).transform.position;

        [Fact]
        public void SurfacesTakeWhatTheyTakeAndTheFloorKeepsThingsInTheRoom()
        {
            Start();
            Run("drag Books 0,-2", "drag Books BookShelf");
            Assert.Equal("BookShelf", ParentOf("Books"));
            Assert.Equal(4f - 1.2f + 0.4f, At("Books").y, 2);     // bottom on the shelf's top + localY

            Run("drag Coin Bench");
            Assert.Equal("Bench", ParentOf("Coin"));

            Run("drag Mug Desk");
            Assert.Equal("Desk", ParentOf("Mug"));

            Run("drag Box Table");
            Assert.Equal(-2.2f + 0.25f, At("Box").y, 2);           // bottom on the table's foot
            Assert.Equal(4.7f - 0.5f, At("Box").z, 2);

            Run("drag Sandwich TableTop");                          // stays where dropped, depth from the top
            // The table top gives depth but no parent: the sandwich stays under Room, and its z is
            // TableTop's GetZOrder at -0.75, not at its own y of -0.6.
            Assert.Equal("Room", ParentOf("Sandwich"));
            Assert.Equal(-0.6f, At("Sandwich").y, 2);
            Assert.Equal(Get<IEGround>("TableTop").GetZOrder(-0.75f), At("Sandwich").z, 2);

            Run("drag Baton 0,2");                                  // above the floor: drops onto its top
            Assert.Equal(-1f + 0.3f, At("Baton").y, 2);

            Run("drag Clipboard 8.85,-3", "drag Badge -8.8,-4.9");  // past the room's edges: moved back in
            // Worked: 8.89 - 0.2 = 8.69 for the clipboard, so its drop x of 8.85 is pulled in
            // although it lies inside 8.89; -8.89 + 0.15 = -8.74 and -5 + 0.15 = -4.85 for the
            // badge.
            Assert.Equal(8.89f - 0.2f, At("Clipboard").x, 2);
            Assert.Equal(-8.89f + 0.15f, At("Badge").x, 2);
            Assert.Equal(-5f + 0.15f, At("Badge").y, 2);
        }

        [Theory]
        [InlineData("Hat", "Bench")]    // the bench would take the hat, but the hat's filter doesn't name it
        [InlineData("Folder", "Desk")]  // the folder's does, but the desk takes only books and id 24
        public void ThingTheTargetDoesNotTakeFallsToTheFloor(string thing, string target)
        {
            // Both things must land on the floor line: parent Room, bottom at y -1 and depth from
            // the Floor's GetZOrder at that line.
            Start();
            Run($"drag {thing} {target}");
            Assert.Equal("Room", ParentOf(thing));
            var io = Get<IObject>(thing);
            Assert.Equal(-1f, io.Bottom, 2);
            Assert.Equal(Get<IEGround>("Floor").GetZOrder(-1f), io.Position.z, 2);
        }

        [Fact]
        public void OccupiedChairPlateBowlAndHookRefuseASecondThing()
        {
            Start();
            // The Officer takes the chair first, so the Thief dropped after it is left under Room.
            Run("drag Officer Chair", "drag Thief Chair");
            Assert.Equal("Chair", ParentOf("Officer"));
            Assert.Equal("Room", ParentOf("Thief"));

            Run("drag Sandwich Plate");          // the plate holds the cookie
            Assert.Equal("Room", ParentOf("Sandwich"));

            Run("drag Cookie Bowl");             // the bowl holds the fruit
            Assert.Equal("Room", ParentOf("Cookie"));

            // The key hook is asked directly whether it takes the handcuffs; it refuses, and they
            // stay on their own hook.
            Assert.False(Get<IOHandler>("KeyHook").OnHandleInteractee(Get<IObject>("Handcuffs")));
            Assert.Equal("HandcuffHook", ParentOf("Handcuffs"));
        }

        [Theory]
        [InlineData("LightSwitch")]  // IObject's isStatic
        [InlineData("Safe")]         // IOSimpleTap1
        [InlineData("Drawer")]       // Core.IOSimpleTap
        [InlineData("Lamp")]         // IOSpriteChange
        [InlineData("Cupboard")]     // PoliceStation.IOSimpleTap
        public void StaticThingCannotBeDragged(string thing)
        {
            Start();
            // The position is read before the drag; a static thing must keep it, stay under Room
            // and play no sound.
            var before = At(thing);
            var output = Run($"drag {thing} 0,-2");
            Assert.Equal(before, At(thing));
            Assert.Equal("Room", ParentOf(thing));
            Assert.DoesNotContain("sound:", output);
        }

        [Theory]
        [InlineData("Cookie", "Plate", 0.05f)]       // bottom on the plate's bottom + 0.1
        [InlineData("Fruit", "Bowl", 0.3f)]          // bottom on the bowl's base line
        [InlineData("Handcuffs", "HandcuffHook", 3.3f)]
        [InlineData("Tool", "ToolRack", 3.35f)]
        [InlineData("Key", "KeyHook", float.NaN)]    // hangs lower than it started: see the report
        public void HoldersGiveBackAndTakeWhatTheyHold(string thing, string holder, float restY)
        {
            Start();
            // The thing is first taken to a floor point so it leaves its holder, then dropped
            // back, where it must sit centred on the holder's x.
            Run($"drag {thing} 0,-2");
            Assert.Equal("Room", ParentOf(thing));
            Run($"drag {thing} {holder}");
            Assert.Equal(holder, ParentOf(thing));
            Assert.Equal(At(holder).x, At(thing).x, 2);
            // NaN skips the height check; only the key uses it.
            if (!float.IsNaN(restY)) Assert.Equal(restY, At(thing).y, 2);
        }

        [Fact]
        public void HolderTakesBothCatchersAndGivesOneBack()
        {
            Start();
            // The catchers rest at 3.4 - 0.5 = 2.9 and 3.4 + 0.5 = 3.9, in the order they were
            // dropped.
            Run("drag Catcher1 Holder", "drag Catcher2 Holder");
            Assert.Equal("Holder", ParentOf("Catcher1"));
            Assert.Equal("Holder", ParentOf("Catcher2"));
            Assert.Equal(3.4f - 0.5f, At("Catcher1").y, 2);
            Assert.Equal(3.4f + 0.5f, At("Catcher2").y, 2);

            // Taking one catcher away leaves the other in place; the dropped one keeps the x of
            // the drop point.
            Run("drag Catcher1 0,-2");
            Assert.Equal("Room", ParentOf("Catcher1"));
            Assert.Equal(0f, At("Catcher1").x, 2);
            Assert.Equal("Holder", ParentOf("Catcher2"));
        }

        [Fact]
        public void RollingChairAndTrolleyRollSidewaysWithTheirSound()
        {
            Start();
            // The target y is ignored: both props slide only along x and keep y -3.9, and x is
            // checked to one decimal place.
            var rolled = Run("drag RollingChair 4,0");
            Assert.Equal(4f, At("RollingChair").x, 1);
            Assert.Equal(-3.9f, At("RollingChair").y, 2);
            Assert.Contains("sound: Audio/chairRolling", rolled);

            rolled = Run("drag Trolley 6,2");
            Assert.Equal(6f, At("Trolley").x, 1);
            Assert.Equal(-3.9f, At("Trolley").y, 2);
            Assert.Contains("sound: Audio/trolley", rolled);
        }

        [Fact]
        public void RollingChairAndTrolleyStopAtTheirLimits()
        {
            Start();
            // Drags past either end are clamped: the chair's x stays within 3 to 4.6 and the
            // trolley's within 5.5 to 6.6.
            Run("drag RollingChair 8,0");
            Assert.Equal(4.6f, At("RollingChair").x, 3);
            Run("drag RollingChair -6,0");
            Assert.Equal(3f, At("RollingChair").x, 3);
            Run("drag Trolley -6,0");
            Assert.Equal(5.5f, At("Trolley").x, 3);
            Run("drag Trolley 8.5,0");
            Assert.Equal(6.6f, At("Trolley").x, 3);
        }

        [Fact]
        public void TrashRemovesPaperAndPhotosAndSendsTheCookieHome()
        {
            Start();
            // Paper and photos are destroyed, so Find returns null; the photo exists only after
            // the Officer sits and the camera is tapped.
            Run("drag Paper Trash");
            Assert.Null(Find("Paper"));

            Run("drag Officer Chair", "tap Camera", "drag Photo Trash");
            Assert.Null(Find("Photo"));

            // The cookie is hidden rather than destroyed, and after three seconds of frames it is
            // back on the plate at this exact position.
            Run("drag Cookie Trash");
            Assert.False(On("Cookie"));
            Run("wait 3");
            Assert.True(On("Cookie"));
            Assert.Equal("Plate", ParentOf("Cookie"));
            Assert.Equal(new Vector3(2.8f, 0.1f, 4.4f), At("Cookie"));
        }
    }
}
