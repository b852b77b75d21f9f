/*
 * Runs the real Game1 through GameRun scripts to check what the pad does in a round. Start pauses
 * it and Back leaves it, and pulling the virtual pad's cable pauses it until the pad is plugged
 * back in. The sticks and triggers move the camera, and opening the menu eases the camera back.
 * Each script first starts a round, then compares Game1's fields, read by reflection, before and
 * after a number of frames.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace NinjaChop.Tests
{
    public class PadTests
    {
        [Fact]
        public void StartPausesTheRoundAndBackReturnsToTheTitle()
        {
            GameRun.Play(PauseScript);
        }

        static IEnumerable<object> PauseScript(GameRun run)
        {
            foreach (object o in run.StartRound()) yield return o;
            // The pause is checked by GameCount standing still over 20 frames; after the second
            // Start, the Tap's 8 frames are enough for it to move on.
            foreach (object o in run.Tap(Buttons.Start)) yield return o;
            Assert.True(run.Get<bool>("Pause"));
            int count = run.Get<int>("GameCount");
            foreach (object o in run.Wait(20)) yield return o;
            Assert.Equal(count, run.Get<int>("GameCount"));
            foreach (object o in run.Tap(Buttons.Start)) yield return o;
            Assert.False(run.Get<bool>("Pause"));
            Assert.True(run.Get<int>("GameCount") > count);

            // Back from within the round returns to the title, with GameMode at 0.
            foreach (object o in run.Tap(Buttons.Back)) yield return o;
            Assert.True(run.Get<bool>("TitleMode"));
            Assert.Equal(0, run.Get<int>("GameMode"));
        }

        [Fact]
        public void UnpluggedPadPausesUntilItIsBack()
        {
            GameRun.Play(DisconnectScript);
        }

        static IEnumerable<object> DisconnectScript(GameRun run)
        {
            foreach (object o in run.StartRound()) yield return o;
            // The game sees the pad gone only a frame after Unplug, so a few frames pass before
            // the state is checked.
            run.Pad.Unplug();
            foreach (object o in run.Wait(5)) yield return o;
            Assert.Equal(GameState.Disconnected, run.Get<GameState>("gameState"));
            Assert.True(run.Get<bool>("Pause"));
            int count = run.Get<int>("GameCount");
            foreach (object o in run.Wait(20)) yield return o;
            Assert.Equal(count, run.Get<int>("GameCount"));
            // Attach plugs the same kind of pad back in, reusing the mapping from the first
            // Attach; the round resumes with no button pressed.
            run.Pad.Attach();
            foreach (object o in run.Wait(5)) yield return o;
            Assert.Equal(GameState.Game, run.Get<GameState>("gameState"));
            Assert.False(run.Get<bool>("Pause"));
            Assert.True(run.Get<int>("GameCount") > count);
        }

        [Fact]
        public void SticksMoveTheCameraAndAResetEasesItBack()
        {
            GameRun.Play(CameraScript);
        }

        static IEnumerable<object> CameraScript(GameRun run)
        {
            foreach (object o in run.StartRound()) yield return o;
            Matrix view = run.Get<Matrix>("View");
            // The left stick pushed right, the right stick diagonal and the right trigger fully
            // pulled are held for 30 frames; 30 is the rotation that the reset later restores.
            run.Pad.SetThumbSticks(new Vector2(0.8f, 0), new Vector2(0.8f, 0.8f));
            run.Pad.SetTriggers(0, 1);
            foreach (object o in run.Wait(30)) yield return o;
            Assert.True(run.Get<bool>("PadCamera"));
            Assert.NotEqual(30f, run.Get<float>("cameraRotation"));
            Assert.NotEqual(view, run.Get<Matrix>("View"));

            // The sticks are centred and the triggers released before B, so that no input works
            // against the camera reset.
            run.Pad.SetThumbSticks(Vector2.Zero, Vector2.Zero);
            run.Pad.SetTriggers(0, 0);
            // B opens the menu, which resets the camera.
            foreach (object o in run.Tap(Buttons.B)) yield return o;
            // The reset may ease for up to 600 frames; the exact equality checks that follow need
            // it to land on 30, -5 and 40 and on the first View exactly, not merely close to them.
            foreach (object o in run.Until(() => !run.Get<bool>("cameraReset"), 600, "camera eased back")) yield return o;
            Assert.Equal(30f, run.Get<float>("cameraRotation"));
            Assert.Equal(-5f, run.Get<float>("cameraArc"));
            Assert.Equal(40f, run.Get<float>("cameraDistance"));
            Assert.Equal(view, run.Get<Matrix>("View"));
        }
    }
}
