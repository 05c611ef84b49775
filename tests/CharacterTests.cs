/*
 * Checks how the scene's characters react when things are dragged onto them: sitting and standing
 * on the chair, a hand holding the baton, hat and spectacles worn on head and eyes, food and drink
 * taken by the mouth, eyes blinking over time, and a copied Thief rebuilding a missing hand slot.
 * Each test starts a fresh scene, drives it with text commands through Run and reads the active
 * flags of named child states. Watch probes count, frame by frame, conditions that only hold while
 * a command is running.
 */
using System;
using Core.Enitites.Character;
using Core.StateManagement;
using PoliceStation;
using UnityEngine;
using Xunit;
using static Tests.Game;

namespace Tests
{
    public class CharacterTests
    {
        /// <summary>
        /// Officer ends in a slash so child paths can be appended straight to it; Mouth is a full
        /// path used both alone and as a prefix.
        /// </summary>
        const string Officer = "Officer/Body/", Mouth = "Officer/Body/Head/Face/Mouth";

        /// <summary>
        /// Name of the state a character's StateManager is currently in, such as Sitting or
        /// Default.
        /// </summary>
        static string State(string character) => Get<StateManager>(character).currentState.name;
        /// <summary>
        /// Distance in degrees between a hand's current z rotation and its idle angle, folded into
        /// 0 to 180: a z of 355 against idle 10 gives |(355 - 10 + 540) % 360 - 180| = |165 - 180|
        /// = 15. The +540 keeps the left operand positive, so % never yields a negative value.
        /// </summary>
        static float Turn(string hand, float idle) => Math.Abs((Find(Officer + "Hands/" + hand + "/Empty State").transform.rotation.eulerAngles.z - idle + 540) % 360 - 180);

        [Fact]
        public void CharactersStandSitHoldWearSwingBlinkAndOpenTheirMouth()
        {
            Start();
            // swing counts frames where the left hand has turned more than 3 degrees from idle;
            // flung counts frames where either hand is more than 30 degrees off.
            var swing = Watch(() => Turn("Left", 10) > 3);
            var flung = Watch(() => Turn("Left", 10) > 30 || Turn("Right", 350) > 30);
            var blink = Watch(() => On(Officer + "Head/Face/Eyes/Closed State"));
            var open = Watch(() => On(Mouth + "/Open State"));

            // Dropping the Officer on the chair must switch its state and torso pose and swing the
            // left hand during the drag.
            Run("drag Officer Chair");
            Assert.Equal("Sitting", State("Officer"));
            Assert.True(On(Officer + "Torso/Sit State"));
            Assert.False(On(Officer + "Torso/Stand State"));
            Assert.True(swing.yes > 0);
            Assert.Equal(0, flung.yes);             // they follow the drag, not jump to a limit

            // Dropping at a floor point instead stands the Officer back up.
            Run("drag Officer -3,-2");
            Assert.Equal("Default", State("Officer"));
            Assert.True(On(Officer + "Torso/Stand State"));
            Assert.False(On(Officer + "Torso/Sit State"));

            // A thing dropped on a hand goes under a Slot child, and the hand swaps its empty pose
            // for its holding pose.
            Run("drag Baton Officer/Body/Hands/Left");
            Assert.Equal("Slot", ParentOf("Baton"));
            Assert.True(On(Officer + "Hands/Left/Holding State"));
            Assert.False(On(Officer + "Hands/Left/Empty State"));

            Run("drag Hat Officer/Body/Head", "drag Spectacles Officer/Body/Head/Face/Eyes");
            Assert.Equal("Head", ParentOf("Hat"));
            // The hat's sorting order is one above the spectacles', so it draws over them.
            Assert.Equal(50, Get<SpriteRenderer>("Hat").sortingOrder);
            Assert.Equal("Eyes", ParentOf("Spectacles"));
            Assert.Equal(49, Get<SpriteRenderer>("Spectacles").sortingOrder);

            // The mouth must not open before food arrives, must open at some frame during the
            // drop, and must be closed again once the command returns.
            Assert.Equal(0, open.yes);
            Run("drag Cookie " + Mouth);
            Assert.True(open.yes > 0);
            Assert.False(On(Mouth + "/Open State"));

            // Two seconds of frames must include some with the eyes closed and some without.
            Run("wait 2");
            Assert.True(blink.yes > 0 && blink.no > 0);

            // A hand without a slot makes one at its holding pose; a character without a mouth still registers.
            UnityEngine.Object.Destroy(Find("Thief/Body/Hands/Left/Holding State/Slot"));
            // Frames run here so the destroyed slot is gone before the Thief is copied.
            Run("wait 0.1");
            // The copy, placed under Room, must build a new Slot at exactly its holding pose's
            // position.
            var pose = UnityEngine.Object.Instantiate(Find("Thief"), new Vector3(3, -3.4f, 4), Quaternion.identity, Find("Room").transform)
                .transform.Find("Body/Hands/Left/Holding State");
            Assert.Equal(pose.position, pose.Find("Slot").position);
            UnityEngine.Object.Destroy(Find("Thief/Body/Head/Face/Mouth"));
            // Toggling the mouthless Thief off and on reruns its disable and enable handlers; an
            // "Exception" in the captured output fails the test.
            Run("wait 0.1");
            var thief = Find("Thief");
            Assert.DoesNotContain("Exception", Capture(() => { thief.SetActive(false); thief.SetActive(true); }));
        }

        [Theory]
        [InlineData("Cookie")]
        [InlineData("Fruit")]
        [InlineData("Sandwich")]
        [InlineData("Pills")]
        public void FoodDroppedOnAMouthIsEatenAndComesBack(string food)
        {
            Start();
            // Parent and position are recorded before the drag so the food's return can be checked
            // against them.
            var home = Find(food).transform.parent;
            var at = Find(food).transform.position;

            // Run returns the printed output, where played sounds appear as "sound:" lines.
            var ate = Run($"drag {food} {Mouth}");
            Assert.Contains("sound: Audio/eating", ate);
            Assert.False(On(food));
            Assert.Equal("EatingAnimation", Get<Animator>(Mouth + "/Eating Animation").state);

            Run("wait 3");
            Assert.True(On(food));
            Assert.Same(home, Find(food).transform.parent);
            Assert.Equal(at, Find(food).transform.position);
        }

        [Fact]
        public void GlassFilledAtThePurifierAndTheBottleAreDrunk()
        {
            Start();
            var glass = Get<SpriteRenderer>("Glass/filler");
            var bottle = Get<SpriteRenderer>("Bottle/filler");
            // A color of all zeros, fully transparent, stands for an empty filler; the glass
            // starts empty and the bottle full.
            var empty = new Color(0, 0, 0, 0);
            Assert.Equal(empty, glass.color);
            Assert.NotEqual(empty, bottle.color);

            // One second on the purifier fills the glass and leaves it parented there.
            Run("drag Glass Purifier", "wait 1");
            Assert.Equal("Purifier", ParentOf("Glass"));
            Assert.Equal(new Color(0.4f, 0.7f, 1f, 1f), glass.color);

            // Drinking from the glass at the Officer's mouth plays the drink sound and empties its
            // filler again.
            Assert.Contains("sound: Audio/drinking", Run($"drag Glass {Mouth} 2"));
            Assert.Equal(empty, glass.color);

            // The bottle is drunk by the Thief's mouth, not the Officer's.
            Assert.Contains("sound: Audio/drinking", Run("drag Bottle Thief/Body/Head/Face/Mouth 2"));
            Assert.Equal(empty, bottle.color);
        }

        [Fact]
        public void MouthRefusesAnEatableThatDidNotHoverOverIt()
        {
            Start();
            // OnHandleInteractee is called directly here, bypassing the drag, so the cookie never
            // hovered over the mouth and must be refused.
            var mouth = Get<IEMouth>(Mouth);
            var cookie = Get<IOCookies>("Cookie");
            Assert.False(mouth.OnHandleInteractee(cookie));

            Run($"drag Fruit {Mouth}");             // the fruit hovered last, and was eaten
            Assert.False(mouth.OnHandleInteractee(cookie));
            // After a second of frames the cookie is still shown on its plate, so the refused call
            // left it untouched.
            Run("wait 1");
            Assert.True(On("Cookie"));
            Assert.Equal("Plate", ParentOf("Cookie"));
        }
    }
}
