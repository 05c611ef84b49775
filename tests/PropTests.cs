/*
 * Checks the props that respond to taps and to dropped keys: the cell door and its key, props
 * whose tap plays a sound and changes what the show command prints, the camera's photo of whoever
 * sits on the chair, and the car that seats and drives two characters. Each test starts a fresh
 * scene, runs text commands and reads the printed "sound:" lines, parents, active children and
 * positions.
 */
using Core.Enitites.Character;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class PropTests
    {
        [Fact]
        public void KeyOpensTheCellTapClosesItAndTheJailedCharacterStays()
        {
            Start();
            // The Thief holds the baton before being jailed, so the later check can see that
            // entering the cell leaves the baton under Room.
            Run("drag Baton Thief/Body/Hands/Left");
            // A key dropped on the closed door opens it, plays the open sound and stays hidden
            // under the door.
            Assert.Contains("sound: Audio/jail door open", Run("drag Key CellDoor"));
            Assert.True(On("CellDoor/open"));
            Assert.False(On("CellDoor/close"));
            Assert.Equal("CellDoor", ParentOf("Key"));
            Assert.False(On("Key"));

            Run("drag Thief Cell");
            Assert.Equal("Cell", ParentOf("Thief"));
            Assert.Equal("Room", ParentOf("Baton"));

            // Tapping the open door closes it and sends the key back, shown, onto the key hook at
            // this fixed position.
            Assert.Contains("sound: Audio/jail door close", Run("tap CellDoor"));
            Assert.True(On("CellDoor/close"));
            Assert.Equal("KeyHook", ParentOf("Key"));
            Assert.True(On("Key"));
            Assert.Equal(new Vector3(-5.5f, 3.35f, 2.7f), Find("Key").transform.position);

            // A jailed character can't be dragged out: parent and position stay as they were.
            var at = Find("Thief").transform.position;
            Run("drag Thief -3,-2");
            Assert.Equal("Cell", ParentOf("Thief"));
            Assert.Equal(at, Find("Thief").transform.position);
        }

        [Fact]
        public void OpenCellDoorRefusesTheKey()
        {
            Start();
            // The door is opened by tapping first, so the key has nothing to open and is left
            // shown under Room.
            Run("tap CellDoor");
            Assert.True(On("CellDoor/open"));
            Run("drag Key CellDoor");
            Assert.Equal("Room", ParentOf("Key"));
            Assert.True(On("Key"));
            Assert.True(On("CellDoor/open"));
        }

        [Theory]
        [InlineData("Cupboard", "cupboard open", "open (3.60")]
        [InlineData("Drawer", "drawer", "Open (-3.30")]
        [InlineData("FrontDoor", "door open", "Open (7.60")]
        [InlineData("Safe", "safe", "anim=anim1")]
        [InlineData("LightSwitch", "light tap", "open (-0.40")]
        [InlineData("Lamp", "light tap", "sprite=Sprites/Lamp On")]
        [InlineData("PC", "pc on and off", "sprite=Sprites/PC On")]
        [InlineData("Fan", "fan", "anim=isClicked")]
        [InlineData("WalkieTalkie", "walkie talkie sound", "anim=tap1")]
        [InlineData("Radio", "walkie talkie sound", "anim=tap1")]
        [InlineData("Scanner", "scanner", "ScanPaper(Clone)")]
        public void TapPropsChangeStateAnimateAndSound(string prop, string sound, string shows)
        {
            // The third argument is text that the show command must print only after the tap, such
            // as a sprite name, an anim= entry or a spawned clone.
            Start();
            Assert.DoesNotContain(shows, Run("show " + prop));
            Assert.Contains("sound: Audio/" + sound, Run("tap " + prop));
            Assert.Contains(shows, Run("show " + prop));
        }

        [Fact]
        public void CameraPhotographsTheCharacterOnItsChair()
        {
            Start();
            // The photo is spawned under the camera at its SpawnPoint, with the sitting
            // character's picture as a child sprite.
            Run("drag Officer Chair");
            Assert.Contains("sound: Audio/camera click", Run("tap Camera"));
            Assert.Equal("Camera", ParentOf("Photo"));
            Assert.Equal("Sprites/Polaroid", Get<SpriteRenderer>("Photo").sprite.name);
            Assert.Equal("Sprites/Officer Photo", Get<SpriteRenderer>("Photo/pic").sprite.name);
            Assert.Equal(Find("Camera/SpawnPoint").transform.position, Find("Photo").transform.position);
        }

        [Fact]
        public void CameraMakesNoPhotoOfAnEmptyChair()
        {
            Start();
            // The Officer is moved off the chair before the tap, and a second of frames passes, so
            // a late photo would also be caught.
            Run("drag Officer -3,-2", "tap Camera", "wait 1");
            Assert.Null(Find("Photo"));
        }

        [Fact]
        public void CarSeatsCharactersDrivesThemFrozenAndFreesThemWhenItStops()
        {
            Start();
            // The baton is put in the Officer's hand before seating, so the drive can be seen to
            // drop it under Room.
            Run("drag Baton Officer/Body/Hands/Left", "drag Officer IOChair", "drag Thief IOChair2");
            Assert.Equal("IOChair", ParentOf("Officer"));
            Assert.Equal("IOChair2", ParentOf("Thief"));
            Assert.Equal("Slot", ParentOf("Baton"));

            // Driving sets the car animator's state to tap and disables the seated Officer's hand
            // collider.
            Assert.Contains("sound: Audio/car", Run("tap Car"));
            Assert.Equal("tap", Get<Animator>("Car").state);
            Assert.Equal("Room", ParentOf("Baton"));
            Assert.False(Get<IEHand>("Officer/Body/Hands/Left").MainCollider.enabled);

            // The first drag while driving only stops the car, printing "car stopped" and
            // re-enabling the collider; the Officer stays seated until a second drag.
            Assert.Contains("car stopped", Run("drag Officer -3,-2"));
            Assert.Equal("IOChair", ParentOf("Officer"));
            Assert.True(Get<IEHand>("Officer/Body/Hands/Left").MainCollider.enabled);

            Run("drag Officer -3,-2", "drag Thief -1,-2");
            Assert.Equal("Room", ParentOf("Officer"));
            Assert.Equal("Room", ParentOf("Thief"));
        }

        [Fact]
        public void CarDoesNotDriveWithNobodyInTheFirstSeat()
        {
            Start();
            Run("drag Thief IOChair2");
            Assert.Equal("IOChair2", ParentOf("Thief"));
            // With only the second seat filled, a tap does nothing: no car sound, and the animator
            // state stays null.
            Assert.DoesNotContain("sound: Audio/car", Run("tap Car"));
            Assert.Null(Get<Animator>("Car").state);
            Run("drag Thief -1,-2");
            Assert.Equal("Room", ParentOf("Thief"));
        }
    }
}
