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

        static int Live(GameRun run, params string[] systems)
        {
            return systems.Sum(s => run.Get<ParticleSystem>(s).Count);
        }

        static readonly string[] Milk = { "milkParticles", "milkParticles2", "milkParticles3", "milkParticles4" };

        // 20 units off the window's centre, towards the middle of the gauge's travel (0 to 300).
        static float OffCentre(GameRun run)
        {
            return run.Get<int>("GaugeStart") + run.Get<int>("GaugeEnd") > 300 ? -20 : 20;
        }

        static IEnumerable<object> ParticleScript(GameRun run)
        {
            foreach (object o in run.SlowestGauge()) yield return o;
            foreach (object o in run.Until(() => run.Get<int>("TitleButtonWait") == 0, 100, "title ready")) yield return o;
            foreach (object o in run.Tap(Buttons.Start)) yield return o;
            foreach (object o in run.Wait(30)) yield return o;
            foreach (object o in run.Tap(Buttons.A)) yield return o;
            foreach (object o in run.Until(() => Live(run, "comicsmokeParticles") > 0, 2000, "comic smoke")) yield return o;
            foreach (object o in run.Until(() => Live(run, "comicsmokeParticles") == 0, 300, "smoke died out")) yield return o;
            Assert.False(run.Get<bool>("comicsmoke"));

            // A cut off the centre (no close-up): milk sprays while the objects fly apart.
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 3, 400, "ready card")) yield return o;
            foreach (object o in run.Cut(OffCentre(run))) yield return o;
            Assert.InRange(run.Get<int>("cutnumber"), 1, 4);
            foreach (object o in run.Until(() => run.Get<bool>("MilkEffectDraw"), 300, "cut effect")) yield return o;
            foreach (object o in run.Until(() => Live(run, Milk) > 0, 10, "milk spray")) yield return o;
            Assert.Equal(0, Live(run, "waterParticles"));

            // The next round in mode Z: the cut sprays blood, and no milk.
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 3, 2000, "next round")) yield return o;
            run.Set("ModeZ", true);
            foreach (object o in run.Cut(OffCentre(run))) yield return o;
            foreach (object o in run.Until(() => run.Get<bool>("MilkEffectDraw"), 300, "cut effect")) yield return o;
            foreach (object o in run.Until(() => Live(run, "waterParticles") > 0, 10, "blood spray")) yield return o;
            Assert.Equal(0, Live(run, Milk));
            foreach (object o in run.Until(() => !run.Get<bool>("MilkEffectDraw"), 600, "cut over")) yield return o;
            foreach (object o in run.Until(() => Live(run, "waterParticles") == 0, 300, "blood died out")) yield return o;
        }

        [Fact]
        public void EachSoundFlagPlaysItsCueOnceAndTheMusicFollowsTheTitle()
        {
            GameRun.Play(SoundScript);
        }

        static int Playing(GameRun run, string cue)
        {
            return run.Get<Cue[]>("SE").Count(c => c != null && c.Name == cue);
        }

        static IEnumerable<object> SoundScript(GameRun run)
        {
            foreach (object o in run.Wait(2)) yield return o;
            run.Set("SE_levelup", true);
            run.Set("VC_go", true);
            run.Set("SE_milk", 1);
            yield return null;
            Assert.False(run.Get<bool>("SE_levelup"));
            Assert.False(run.Get<bool>("VC_go"));
            Assert.Equal(0, run.Get<int>("SE_milk"));
            Assert.Equal(1, Playing(run, "se_levelup"));
            Assert.Equal(1, Playing(run, "vc_go"));
            Assert.Equal(1, Playing(run, "se_milk"));

            // Title music on the title, main music in the round, the title's back with Back.
            Cue[] bgm = run.Get<Cue[]>("BGM");
            Assert.True(run.Get<bool>("titleBGM"));
            Assert.Equal("titlebgm", bgm[0].Name);
            foreach (object o in run.StartRound()) yield return o;
            Assert.True(run.Get<bool>("mainBGM"));
            Assert.False(run.Get<bool>("titleBGM"));
            Assert.Equal("mainbgm", bgm[1].Name);
            Assert.True(bgm[0].IsStopped);
            Cue[] before = (Cue[])run.Get<Cue[]>("SE").Clone();
            foreach (object o in run.Tap(Buttons.Back)) yield return o;
            Assert.True(run.Get<bool>("titleBGM"));
            Assert.True(bgm[1].IsStopped);
            Assert.False(run.Get<bool>("VC_title"));
            Assert.Contains(run.Get<Cue[]>("SE"), c => c != null && c.Name == "vc_title" && !before.Contains(c));
        }

        [Fact]
        public void SceneDrawsTheTitleRoundsCutFailMenuModeZAndASpecialStage()
        {
            GameRun.Play(SceneScript);
        }

        static IEnumerable<object> SceneScript(GameRun run)
        {
            // Draw takes the season from SeasonCount every frame.
            run.Set("SeasonCount", 60);
            foreach (object o in run.Wait(30)) yield return o;
            Assert.Equal(3, run.Get<int>("Season"));
            foreach (object o in run.SlowestGauge()) yield return o;
            foreach (object o in run.StartRound()) yield return o;
            run.Set("ModeZ", true);
            run.Set("MilkAnimePutNum", 3);
            run.Set("maAlpha3", 1f);
            foreach (object o in run.Cut(0)) yield return o;
            foreach (object o in run.Until(() => run.Get<int>("SuccessCount") > 100, 300, "close-up")) yield return o;
            foreach (object o in run.Tap(Buttons.A)) yield return o;
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 3, 2000, "next round")) yield return o;

            // A miss: the fail sequence with the tub, then the next try.
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 6, 400, "live gauge")) yield return o;
            foreach (object o in run.Until(() =>
                run.Get<float>("GaugeCount") * 100 < run.Get<int>("GaugeStart") - 30 ||
                run.Get<float>("GaugeCount") * 100 > run.Get<int>("GaugeEnd") + 30, 1000, "gauge off the window")) yield return o;
            foreach (object o in run.Tap(Buttons.A)) yield return o;
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 8, 600, "fail sequence")) yield return o;
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 3, 1000, "next try")) yield return o;

            // The menu: another body part, then the first special stage (unlocked here).
            run.Set("GetSP", 1);
            foreach (object o in run.Tap(Buttons.B)) yield return o;
            foreach (object o in run.Tap(Buttons.DPadDown)) yield return o;
            foreach (object o in run.Tap(Buttons.A)) yield return o;
            Assert.Equal(0, run.Get<int>("PartsSelectBody"));
            foreach (object o in run.Tap(Buttons.DPadDown)) yield return o;
            foreach (object o in run.Tap(Buttons.DPadDown)) yield return o;
            foreach (object o in run.Tap(Buttons.DPadLeft)) yield return o;
            foreach (object o in run.Tap(Buttons.A)) yield return o;
            foreach (object o in run.Until(() => run.Get<int>("SPstage") == 10 && run.Get<int>("GameMode") == 6, 3000, "special stage")) yield return o;
            foreach (object o in run.Wait(30)) yield return o;
        }

        static object Rule(string name, params object[] args)
        {
            return typeof(Game1).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
        }

        [Fact]
        public void DrawPicksSeasonTextureSetLeavesAndParts()
        {
            // SeasonCount 0 to 100: summer, autumn, winter, spring, a quarter each.
            Assert.Equal(new[] { 1, 1, 2, 2, 3, 3, 0, 0 }, new[] { 0, 25, 26, 50, 51, 75, 76, 100 }.Select(n => (int)Rule("SeasonOf", n)));
            // Sets _a (spring, summer), _b (autumn), _c (winter); _d in mode Z.
            Assert.Equal(new[] { 0, 0, 1, 2 }, Enumerable.Range(0, 4).Select(s => (int)Rule("TextureSetOf", s, false)));
            Assert.All(Enumerable.Range(0, 4), s => Assert.Equal(3, (int)Rule("TextureSetOf", s, true)));
            // Petals, leaves, autumn leaves, snow; snow in mode Z.
            Assert.Equal(new[] { 1, 3, 2, 4 }, Enumerable.Range(0, 4).Select(s => (int)Rule("LeafSetOf", s, false)));
            Assert.Equal(4, (int)Rule("LeafSetOf", 1, true));
            // The "05p" extras go with neck 3, body 5, hand 2, skirt 5 only.
            Assert.Equal(new[] { "0,3", "1,5", "2,2", "3,5" }, from row in Enumerable.Range(0, 6) from slot in Enumerable.Range(0, 6)
                where (bool)Rule("PlusWorn", row, slot) select row + "," + slot);
            // The worn part fades in, the others out, within 0 to 1.
            Assert.Equal(0.6f, (float)Rule("PartAlpha", 0.5f, true, 0.1f, 0.05f), 4);
            Assert.Equal(1f, (float)Rule("PartAlpha", 0.95f, true, 0.1f, 0.05f));
            Assert.Equal(0.45f, (float)Rule("PartAlpha", 0.5f, false, 0.1f, 0.05f), 4);
            Assert.Equal(0f, (float)Rule("PartAlpha", 0.02f, false, 0.1f, 0.05f));
        }
    }
}
