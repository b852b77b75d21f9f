/*
 * Plays one perfect round and one missed round through GameRun and checks the mode sequence,
 * camera, animation times and sounds along the way. Frame turns the character animation's
 * 30-per-second frame numbers into the TimeSpan that AnimationPlayer.CurrentTime reports.
 */
using System;
using System.Collections.Generic;
using SkinnedModel;
using Xunit;

namespace NinjaChop.Tests
{
    public class RoundTests
    {
        static TimeSpan Frame(int frame)
        {
            // Worked: Frame(78) is 2.6 seconds and Frame(47) about 1.567 seconds.
            return TimeSpan.FromSeconds(frame / 30.0);
        }

        [Fact]
        public void APerfectCutPlaysTheCloseUpAndTheCutAndTheNextRoundFollows()
        {
            GameRun.Play(PerfectScript);
        }

        static IEnumerable<object> PerfectScript(GameRun run)
        {
            foreach (object o in run.SlowestGauge()) yield return o;
            foreach (object o in run.StartRound()) yield return o;
            // The opening sweep has ended on its view, and the round has laid out five objects.
            Assert.Equal(-10f, run.Get<Microsoft.Xna.Framework.Vector3>("cameraPosition").Y);
            Assert.All(run.Get<bool[]>("MilkPut"), Assert.True);
            // GameMode 4 is the go card; three more steps give its voice cue time to start.
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 4, 200, "go card")) yield return o;
            foreach (object o in run.Wait(3)) yield return o;
            Assert.Contains(run.Get<Microsoft.Xna.Framework.Audio.Cue[]>("SE"), cue => cue != null && cue.Name == "vc_go");
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 6, 200, "live gauge")) yield return o;
            float gauge = run.Get<float>("GaugeCount");
            foreach (object o in run.Wait(10)) yield return o;
            // Ten steps later the gauge has risen, so it is live.
            Assert.True(run.Get<float>("GaugeCount") > gauge);
            AnimationPlayer main = run.Get<AnimationPlayer>("AP_Main");
            // Seconds into the idle loop, it has gone round: never held at its end.
            Assert.InRange(main.CurrentTime, Frame(20), Frame(47) - TimeSpan.FromTicks(1));

            foreach (object o in run.Cut(0)) yield return o;
            Assert.Equal(5, run.Get<int>("cutnumber"));
            // The close-up camera runs until A skips it.
            Assert.InRange(run.Get<int>("SuccessCount"), 1, 129);
            // cameraDistance is 0 through the close-up and 40 once A has skipped it, with
            // SuccessCount jumped to at least 130.
            Assert.Equal(0f, run.Get<float>("cameraDistance"));
            foreach (object o in run.Tap(Microsoft.Xna.Framework.Input.Buttons.A)) yield return o;
            Assert.True(run.Get<int>("SuccessCount") >= 130);
            Assert.Equal(40f, run.Get<float>("cameraDistance"));

            // SuccessCount 131 is the cut motion, between frames 66 and 78; from 132 the pose
            // holds at frame 78 and is still there ten steps later.
            foreach (object o in run.Until(() => run.Get<int>("SuccessCount") == 131, 100, "cut motion")) yield return o;
            Assert.InRange(main.CurrentTime, Frame(66), Frame(78));
            foreach (object o in run.Until(() => run.Get<int>("SuccessCount") >= 132, 200, "cut held")) yield return o;
            Assert.Equal(Frame(78), main.CurrentTime);
            foreach (object o in run.Wait(10)) yield return o;
            Assert.Equal(Frame(78), main.CurrentTime);
            Assert.Contains(true, run.Get<bool[]>("MilkCut"));

            // After the recovery the next round starts (GameMode 1) with some Exp gained.
            foreach (object o in run.Until(() => run.Get<int>("SuccessCount") >= 180, 1000, "recovery")) yield return o;
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 1, 400, "next round")) yield return o;
            Assert.True(run.Get<int>("Exp") > 0);
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 6, 1000, "next gauge")) yield return o;
        }

        [Fact]
        public void AMissDropsTheTubThenTheNextTryFollows()
        {
            GameRun.Play(MissScript);
        }

        static IEnumerable<object> MissScript(GameRun run)
        {
            // Without SlowestGauge the gauge runs at its starting speed.
            foreach (object o in run.StartRound()) yield return o;
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 6, 400, "live gauge")) yield return o;
            // GaugeStart and GaugeEnd are in hundredths of the gauge: the wait ends once the gauge
            // is more than 0.3 outside the window, e.g. below 1.2 for a start of 150.
            foreach (object o in run.Until(() =>
                run.Get<float>("GaugeCount") * 100 < run.Get<int>("GaugeStart") - 30 ||
                run.Get<float>("GaugeCount") * 100 > run.Get<int>("GaugeEnd") + 30, 1000, "gauge off the window")) yield return o;
            foreach (object o in run.Tap(Microsoft.Xna.Framework.Input.Buttons.A)) yield return o;
            // Pressing A off the window cuts nothing.
            Assert.Equal(0, run.Get<int>("cutnumber"));
            // GameMode 8 runs the fail sequence, in which the tub hits the character with a clash
            // effect; GameMode 3 then brings the next try with no Exp gained and the gauge moving
            // again.
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 8, 600, "fail sequence")) yield return o;
            foreach (object o in run.Until(() => run.Get<bool>("TaraiHit"), 600, "tub falls on the character")) yield return o;
            Assert.True(run.Get<bool>("ClashEffect"));
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 3, 1000, "next try")) yield return o;
            Assert.Equal(0, run.Get<int>("Exp"));
            Assert.False(run.Get<bool>("GaugeStop"));
        }
    }
}
