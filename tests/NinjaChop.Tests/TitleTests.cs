/*
 * Checks the title's controls: the shoulders set the gauge speed, and once TitleButtonWait reaches
 * 0 a first X press jumps TitleCount past its intro while staying on the title. Start then enters
 * the game.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace NinjaChop.Tests
{
    public class TitleTests
    {
        [Fact]
        public void ShouldersSetTheGaugeSpeedAndTheFirstPressOnlySkipsTheIntro()
        {
            GameRun.Play(Script);
        }

        static IEnumerable<object> Script(GameRun run)
        {
            for (int i = 0; i < 7; i++)
            {
                foreach (object o in run.Tap(Buttons.RightShoulder)) yield return o;
            }
            // Seven right presses reach 0.1, and twelve left presses bring it down to 0.01.
            Assert.Equal(0.1f, run.Get<float>("GaugeSPEED"));
            for (int i = 0; i < 12; i++)
            {
                foreach (object o in run.Tap(Buttons.LeftShoulder)) yield return o;
            }
            Assert.Equal(0.01f, run.Get<float>("GaugeSPEED"));

            foreach (object o in run.Until(() => run.Get<int>("TitleButtonWait") == 0, 100, "title ready")) yield return o;
            foreach (object o in run.Tap(Buttons.X)) yield return o;
            // X moves TitleCount to about 500, yet TitleMode stays set.
            Assert.InRange(run.Get<int>("TitleCount"), 500, 510);
            Assert.True(run.Get<bool>("TitleMode"));
            foreach (object o in run.Wait(30)) yield return o;
            // Start after the pause leaves the title and sets gameState to Game.
            foreach (object o in run.Tap(Buttons.Start)) yield return o;
            Assert.False(run.Get<bool>("TitleMode"));
            Assert.Equal(GameState.Game, run.Get<GameState>("gameState"));
        }
    }
}
