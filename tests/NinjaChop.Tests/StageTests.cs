/*
 * Checks the special stages: picking one from the pause menu, its intro steps, where its objects
 * are laid out, its three-cut clear, and the gravure stage that the season count brings after the
 * ending. Record, called once a step inside an Until condition, builds the sequence of distinct
 * values a field takes, and Menu taps B, the given moves and then A. Each stage's layout is
 * checked twice, once after its intro and once after a direct StageSetting call.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace NinjaChop.Tests
{
    public class StageTests
    {
        // Keeps each new value of a field, in order, while it changes.
        static void Record(GameRun run, string field, List<int> seen)
        {
            int value = run.Get<int>(field);
            // Only a value that differs from the last kept one is added, so 0,0,1 is kept as 0,1
            // while 0,1,0 stays 0,1,0.
            if (seen.Count == 0 || seen[seen.Count - 1] != value)
            {
                seen.Add(value);
            }
        }

        // B opens the menu on the ready card; A picks the cursor's item. The extras rows run
        // right to left: DPadLeft moves on to the next stage of row 9.
        static IEnumerable<object> Menu(GameRun run, params Buttons[] moves)
        {
            // Each Tap runs to its end before the next one, so the moves reach the menu in order.
            foreach (object o in run.Tap(Buttons.B)) yield return o;
            foreach (Buttons move in moves)
            {
                foreach (object o in run.Tap(move)) yield return o;
            }
            foreach (object o in run.Tap(Buttons.A)) yield return o;
        }

        [Fact]
        public void AStagePickedInTheMenuEntersPlaysItsIntroAndClearsOnThreePerfectCuts()
        {
            GameRun.Play(SpecialScript);
        }

        static IEnumerable<object> SpecialScript(GameRun run)
        {
            foreach (object o in run.SlowestGauge()) yield return o;
            foreach (object o in run.StartRound()) yield return o;
            // GetSP is set before the menu opens, so the stage pick below can use it.
            run.Set("GetSP", 1);
            // Left from the neck row goes to the mode row, Up from there to the stages: stage 10.
            foreach (object o in Menu(run, Buttons.DPadLeft, Buttons.DPadUp)) yield return o;
            Assert.Equal(10, run.Get<int>("SPstage"));
            List<int> modes = new List<int>();
            // The intro runs SPmode through 1, 2, 3 and 4 before SPop starts.
            foreach (object o in run.Until(() => { Record(run, "SPmode", modes); return run.Get<int>("SPop") != 0; }, 600, "intro")) yield return o;
            Assert.Equal(new[] { 1, 2, 3, 4 }, modes);

            List<int> steps = new List<int>();
            List<int> tries = new List<int>();
            // Before the stage's ready card (GameMode 3), SPop passes through 17 and ends at 0
            // while SPtry counts from -1 up to 3.
            foreach (object o in run.Until(() => { Record(run, "SPop", steps); Record(run, "SPtry", tries); return run.Get<int>("GameMode") == 3; }, 2000, "stage ready card")) yield return o;
            Assert.Contains(17, steps);
            Assert.Equal(0, steps[steps.Count - 1]);
            // The stage puts the first object at height 0.2.
            Assert.Equal(0.2f, run.Get<Vector3[]>("MilkPos")[0].Y);
            Assert.Equal(new[] { -1, 0, 1, 2, 3 }, tries);

            foreach (object o in run.Cut(0)) yield return o;
            Assert.Equal(5, run.Get<int>("cutnumber"));
            // Each of the three cuts swings the blade again: SuccessCount 131 waits for the swing.
            List<int> swings = new List<int>();
            bool swinging = false;
            // Each run of steps in a row at SuccessCount 131 is one swing, and swings holds their
            // lengths; three equal entries over 10 show that each of the three cuts played the
            // whole swing.
            foreach (object o in run.Until(() =>
            {
                bool now = run.Get<int>("SuccessCount") == 131;
                if (now && !swinging) swings.Add(0);
                if (now) swings[swings.Count - 1]++;
                swinging = now;
                return run.Get<int>("SPmode") == 997;
            }, 2000, "stage cleared")) yield return o;
            // SPmode 997 marks the clear, with SPcut at 3.
            Assert.Equal(3, run.Get<int>("SPcut"));
            Assert.True(swings[0] > 10);
            Assert.Equal(new[] { swings[0], swings[0], swings[0] }, swings);
            // After the clear play returns to SPmode 0 and a normal ready card, with SPstage
            // reset, SPtry at 999 and all five objects put back.
            foreach (object o in run.Until(() => run.Get<int>("SPmode") == 0, 600, "back to normal play")) yield return o;
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 3, 600, "normal ready card")) yield return o;
            Assert.Equal(0, run.Get<int>("SPstage"));
            Assert.Equal(999, run.Get<int>("SPtry"));
            Assert.All(run.Get<bool[]>("MilkPut"), Assert.True);
        }

        [Fact]
        public void EachStageIsLaidOutWhereItsIntroLandsItWithItsTries()
        {
            GameRun.Play(LayoutScript);
        }

        static IEnumerable<object> LayoutScript(GameRun run)
        {
            foreach (object o in run.StartRound()) yield return o;
            // With GetSP at 5 the picks below reach stages 20 to 50.
            run.Set("GetSP", 5);
            // Stage 20 from normal play (row 9, second stage), then each next stage from the last
            // one's ready card; last stage 50 again after mode Z (row 6, second item) is picked.
            Buttons[][] picks =
            {
                new[] { Buttons.DPadLeft, Buttons.DPadUp, Buttons.DPadLeft },
                new[] { Buttons.DPadLeft },
                new[] { Buttons.DPadLeft },
                new[] { Buttons.DPadLeft },
                new[] { Buttons.DPadDown, Buttons.A, Buttons.DPadUp, Buttons.DPadLeft, Buttons.DPadLeft, Buttons.DPadLeft },
            };
            // The fifth pick repeats stage 50 after picking mode Z, so ModeZ is set only on the
            // fifth pass.
            int[] stages = { 20, 30, 40, 50, 50 };
            for (int s = 0; s < stages.Length; s++)
            {
                foreach (object o in Menu(run, picks[s])) yield return o;
                Assert.Equal(stages[s], run.Get<int>("SPstage"));
                Assert.Equal(s == 4, run.Get<bool>("ModeZ"));
                foreach (object o in run.Until(() => run.Get<int>("GameMode") == 3, 2000, "stage " + stages[s] + " ready card")) yield return o;
                // Stage 30 gives 9 tries, every other stage 3.
                Assert.Equal(stages[s] == 30 ? 9 : 3, run.Get<int>("SPtry"));
                CheckLayout(run, stages[s]);
                // Between the cuts of a stage StageSetting lays it out again, without an intro.
                run.Call("StageSetting");
                // The same checks pass again, so the layout comes from StageSetting alone and not
                // from the intro.
                CheckLayout(run, stages[s]);
            }
        }

        static void CheckLayout(GameRun run, int stage)
        {
            Vector3[] milk = run.Get<Vector3[]>("MilkPos");
            // Whatever the stage, the first object is always put.
            Assert.True(run.Get<bool[]>("MilkPut")[0]);
            if (stage == 20)
            {
                Assert.All(milk, p => Assert.Equal(0f, p.Y));
                Assert.All(run.Get<bool[]>("MilkPut"), Assert.True);
            }
            if (stage == 30)
            {
                Assert.True(run.Get<bool>("Box"));
                Assert.Equal(0f, run.Get<Vector3>("BoxPos").Y);
                // Stage 30 stacks its five objects 3 apart from 7 upward on a box at height 0, the
                // top one at angle 0.
                Assert.Equal(new[] { 7f, 10, 13, 16, 19 }, Array.ConvertAll(milk, p => p.Y));
                Assert.Equal(0f, run.Get<float[]>("MilkAng")[4]);
            }
            if (stage == 40)
            {
                Assert.Equal(0f, milk[0].X);
                // Precision 2 compares after rounding to two decimals, so the second object's X
                // need only round to 0.
                Assert.Equal(0, milk[1].X, 0.01);
            }
            if (stage == 50)
            {
                Assert.True(run.Get<bool>("Box"));
                Assert.Equal(0f, run.Get<Vector3>("BoxPos").Y);
                // Mode Z packs the rows 2.5 apart instead of 3.9.
                float[] rows = run.Get<bool>("ModeZ") ? new[] { 7f, 9.5f, 12, 14.5f, 17 } : new[] { 7f, 10.9f, 14.8f, 18.7f, 22.6f };
                // The 15 pieces form rows of 5, 4, 3, 2 and 1; e.g. piece 9 is in row 2, so its Y
                // is 12 in mode Z and 14.8 otherwise.
                int[] row = { 0, 0, 0, 0, 0, 1, 1, 1, 1, 2, 2, 2, 3, 3, 4 };
                Vector3[] pieces = run.Get<Vector3[]>("SP5pos");
                for (int j = 0; j < 15; j++)
                {
                    Assert.Equal(rows[row[j]], pieces[j].Y);
                }
            }
        }

        [Fact]
        public void AfterTheEndingAHundredCutsBringTheGravureStageWhoseCameraOrbitsByItself()
        {
            // Trial simulation is off so that Exp 9900 and Level 100 are not held at the trial's
            // cap of 1900.
            Microsoft.Xna.Framework.GamerServices.Guide.SimulateTrialMode = false;
            GameRun.Play(GravureScript);
        }

        static IEnumerable<object> GravureScript(GameRun run)
        {
            // The ending has been seen at Level 100, and the season's cut count is at 100.
            run.Set("ENDING", 1);
            run.Set("Exp", 9900);
            run.Set("SeasonCount", 100);
            foreach (object o in run.SlowestGauge()) yield return o;
            foreach (object o in run.StartRound()) yield return o;
            foreach (object o in run.Cut(0)) yield return o;
            // After the cut the gravure stage is queued as SPstage 60 and SeasonCount starts again
            // from 0.
            foreach (object o in run.Until(() => run.Get<int>("SPmode") == 1, 1500, "gravure queued")) yield return o;
            Assert.Equal(60, run.Get<int>("SPstage"));
            Assert.Equal(0, run.Get<int>("SeasonCount"));
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 6, 1000, "gravure stage")) yield return o;
            Assert.True(run.Get<bool>("gravure"));
            // The gravure stage stops the gauge.
            Assert.True(run.Get<bool>("GaugeStop"));

            // The sticks and triggers don't move the camera: it turns half a degree a frame.
            foreach (object o in run.Wait(10)) yield return o;
            // These readings come after 10 steps; sticks held at 0.8 and a trigger pulled for 20
            // steps must change nothing but rotation, which grows by 20 x 0.5 = 10.
            float rotation = run.Get<float>("cameraRotation");
            float arc = run.Get<float>("cameraArc");
            float distance = run.Get<float>("cameraDistance");
            run.Pad.SetThumbSticks(new Vector2(0.8f, 0.8f), new Vector2(0.8f, 0.8f));
            run.Pad.SetTriggers(1, 0);
            foreach (object o in run.Wait(20)) yield return o;
            Assert.Equal(rotation + 10, run.Get<float>("cameraRotation"));
            Assert.Equal(arc, run.Get<float>("cameraArc"));
            Assert.Equal(distance, run.Get<float>("cameraDistance"));
            // The pad is released so the later steps run without input.
            run.Pad.SetThumbSticks(Vector2.Zero, Vector2.Zero);
            run.Pad.SetTriggers(0, 0);

            // Starting at 30 counts the 10 and 20 steps already waited, so frames covers the whole
            // time since the stage went live, about 900.
            int frames = 30;
            foreach (object o in run.Until(() => { frames++; return run.Get<int>("GameMode") != 6; }, 1000, "gravure ends")) yield return o;
            Assert.InRange(frames, 895, 905);
            foreach (object o in run.Until(() => run.Get<int>("SPmode") == 0, 600, "back to normal play")) yield return o;
            // Back in normal play gravure is off, the gauge moves again and SPtry is 999.
            Assert.False(run.Get<bool>("gravure"));
            foreach (object o in run.Until(() => run.Get<int>("GameMode") == 6, 600, "normal gauge")) yield return o;
            Assert.False(run.Get<bool>("GaugeStop"));
            Assert.Equal(999, run.Get<int>("SPtry"));
        }
    }
}
