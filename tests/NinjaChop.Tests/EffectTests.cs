/*
 * Checks the game's particle effects, its sound cues and its season rule by running the real
 * Game1. The first two tests hand a script to GameRun.Play, which runs it in a child process of
 * its own, one step a frame after Game1's Update. Each script taps the virtual pad, waits on
 * Game1's fields read by reflection and asserts on them. The third test calls a private static
 * method of Game1 directly, with no game running.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace NinjaChop.Tests
{
    public class EffectTests
    {
        [Fact]
        public void RoundStartSmokesAndACutSpraysMilkOrInModeZBlood()
        {
            GameRun.Play(ParticleScript);
        }

        /// <summary>
        /// Sums the live particles over the named ParticleSystem fields, so a spray in any one of
        /// them counts.
        /// </summary>
        static int Live(GameRun run, params string[] systems)
        {
            return systems.Sum(s => run.Get<ParticleSystem>(s).Count);
        }

        /// <summary>
        /// The four milk systems, summed by Live so that a milk spray in any one of them counts and
        /// a zero means none sprays at all.
        /// </summary>
        static readonly string[] Milk = { "milkParticles", "milkParticles2", "milkParticles3", "milkParticles4" };

        static IEnumerable<object> ParticleScript(GameRun run)
        {
            // At the slowest speed the gauge moves 0.01 x 100 = 1 unit a frame, so the window that
            // Cut waits for (1 to 3 units early) is passed through frame by frame and cannot be
            // skipped over.
            foreach (object o in run.SlowestGauge()) yield return o;
            // These are StartRound's opening steps without its wait for the ready card, so the
            // comic smoke that comes up on the way can be waited for next.
            foreach (object o in run.Until(() => run.Get<int>("TitleButtonWait") == 0, 100, "title ready")) yield return o;
            foreach (object o in run.Tap(Buttons.Start)) yield return o;
            foreach (object o in run.Wait(30)) yield return o;
            foreach (object o in run.Tap(Buttons.A)) yield return o;
            // The smoke may take up to 2000 frames to appear, then must die out within 300, after
            // which its flag has to be off too.
            foreach (object o in run.Until(() => Live(run, "comicsmokeParticles") > 0, 2000, "comic smoke")) yield return o;
            foreach (object o in run.Until(() => Live(run, "comicsmokeParticles") == 0, 300, "smoke died out")) yield return o;
            Assert.False(run.Get<bool>("comicsmoke"));

            // A cut off the centre (no close-up): milk sprays while the objects fly apart.
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 3, 400, "ready card")) yield return o;
            // OffCentre keeps the press inside the window but off its centre, so the cut is not a
            // perfect one and plays no close-up.
            foreach (object o in run.Cut(run.OffCentre())) yield return o;
            Assert.InRange(run.Get<int>("cutnumber"), 1, 4);
            foreach (object o in run.Until(() => run.Get<bool>("MilkEffectDraw"), 300, "cut effect")) yield return o;
            // The milk has only 10 frames from the moment the cut effect turns on, and the blood
            // system must stay empty all that time.
            foreach (object o in run.Until(() => Live(run, Milk) > 0, 10, "milk spray")) yield return o;
            Assert.Equal(0, Live(run, "bloodParticles"));

            // The next round in mode Z: the cut sprays blood, and no milk.
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 3, 2000, "next round")) yield return o;
            // Mode Z is switched on by writing the field directly, with no menu, between the ready
            // card and the cut.
            run.Set("ModeZ", true);
            foreach (object o in run.Cut(run.OffCentre())) yield return o;
            foreach (object o in run.Until(() => run.Get<bool>("MilkEffectDraw"), 300, "cut effect")) yield return o;
            foreach (object o in run.Until(() => Live(run, "bloodParticles") > 0, 10, "blood spray")) yield return o;
            Assert.Equal(0, Live(run, Milk));
            // The blood is checked for dying out only after the cut effect is over, so the game is
            // left without live blood.
            foreach (object o in run.Until(() => !run.Get<bool>("MilkEffectDraw"), 600, "cut over")) yield return o;
            foreach (object o in run.Until(() => Live(run, "bloodParticles") == 0, 300, "blood died out")) yield return o;
        }

        [Fact]
        public void EachSoundFlagPlaysItsCueOnceAndTheMusicFollowsTheTitle()
        {
            GameRun.Play(SoundScript);
        }

        /// <summary>
        /// Counts the non-null slots of Game1's SE array that hold a cue of this name; an exact
        /// count of 1 tells a single play from a repeated one.
        /// </summary>
        static int Playing(GameRun run, string cue)
        {
            return run.Get<Cue[]>("SE").Count(c => c != null && c.Name == cue);
        }

        static IEnumerable<object> SoundScript(GameRun run)
        {
            foreach (object o in run.Wait(2)) yield return o;
            run.Set("SE_levelup", true);
            run.Set("VC_go", true);
            // SE_milk is an int, unlike the two bool flags set with it.
            run.Set("SE_milk", 1);
            // Each plays once: a frame later none has played again.
            for (int frame = 0; frame < 2; frame++)
            {
                yield return null;
                Assert.Equal(1, Playing(run, "se_levelup"));
                Assert.Equal(1, Playing(run, "vc_go"));
                Assert.Equal(1, Playing(run, "se_milk"));
            }

            // Title music on the title, main music in the round, the title's back with Back.
            Cue[] bgm = run.Get<Cue[]>("BGM");
            // Before any round, BGM[0] holds the title music; after StartRound, BGM[1] holds the
            // main music and the title cue is stopped.
            Assert.True(run.Get<bool>("titleBGM"));
            Assert.Equal("titlebgm", bgm[0].Name);
            foreach (object o in run.StartRound()) yield return o;
            Assert.True(run.Get<bool>("mainBGM"));
            Assert.False(run.Get<bool>("titleBGM"));
            Assert.Equal("mainbgm", bgm[1].Name);
            Assert.True(bgm[0].IsStopped);
            // A copy of SE taken before Back lets the check below demand a vc_title cue that was
            // not already in the array.
            Cue[] before = (Cue[])run.Get<Cue[]>("SE").Clone();
            foreach (object o in run.Tap(Buttons.Back)) yield return o;
            Assert.True(run.Get<bool>("titleBGM"));
            Assert.True(bgm[1].IsStopped);
            // The VC_title flag is already off again, yet a new vc_title cue is in SE, so the flag
            // was taken up and played.
            Assert.False(run.Get<bool>("VC_title"));
            Assert.Contains(run.Get<Cue[]>("SE"), c => c != null && c.Name == "vc_title" && !before.Contains(c));
        }

        /// <summary>
        /// Finds a private static Game1 method by name and invokes it; a name that is not found
        /// makes GetMethod return null, so Invoke fails with a NullReferenceException.
        /// </summary>
        static object Rule(string name, params object[] args)
        {
            return typeof(Game1).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
        }

        /// <summary>
        /// Each quarter's upper bound still gives the earlier season: 25 gives 1 but 26 gives 2, 75
        /// gives 3 but 76 gives 0.
        /// </summary>
        [Fact]
        public void DrawTakesTheSeasonFromSeasonCount()
        {
            // SeasonCount 0 to 100: summer, autumn, winter, spring, a quarter each.
            Assert.Equal(new[] { 1, 1, 2, 2, 3, 3, 0, 0 }, new[] { 0, 25, 26, 50, 51, 75, 76, 100 }.Select(n => (int)Rule("SeasonOf", n)));
        }
    }
}
