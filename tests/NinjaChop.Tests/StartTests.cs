/*
 * Checks the game's first moments: the title with its music playing at once and a 1280 by 720 back
 * buffer. It also checks that Escape ends the game, which the callback to Play confirms after the
 * script.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace NinjaChop.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameOpensOnTheTitleWithItsMusicAndEscapeQuits()
        {
            GameRun.Play(Script, run => Assert.True(run.ExitedByGame));
        }

        static IEnumerable<object> Script(GameRun run)
        {
            // The placeholder music is a short silent wave: it is checked on the first frame.
            Assert.True(run.Get<bool>("titleBGM"));
            Assert.Contains(run.Get<Cue[]>("BGM"), cue => cue != null && cue.Name == "titlebgm" && cue.IsPlaying);
            foreach (object o in run.Wait(30)) yield return o;
            Assert.True(run.Get<bool>("TitleMode"));
            Assert.Equal(0, run.Get<int>("GameMode"));
            Assert.Equal(1280, run.Game1.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(720, run.Game1.GraphicsDevice.PresentationParameters.BackBufferHeight);
            // Thirty more steps give the game time to act on Escape and exit.
            run.PressEscape();
            foreach (object o in run.Wait(30)) yield return o;
        }
    }
}
