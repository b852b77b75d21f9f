using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace NinjaChop.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameOpensOnTheTitleAndPlaysTheTitleMusic()
        {
            GameRun.Play(Script);
        }

        static IEnumerable<object> Script(GameRun run)
        {
            foreach (object o in run.Wait(30)) yield return o;
            Assert.True(run.Get<bool>("TitleMode"));
            Assert.Equal(0, run.Get<int>("GameMode"));
            Assert.Equal(1280, run.Game1.GraphicsDevice.PresentationParameters.BackBufferWidth);
            Assert.Equal(720, run.Game1.GraphicsDevice.PresentationParameters.BackBufferHeight);
            Assert.True(run.Get<bool>("titleBGM"));
            Assert.Contains(run.Get<Cue[]>("BGM"), cue => cue != null && cue.Name == "titlebgm" && cue.IsPlaying);
        }
    }
}
