using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace NinjaChop.Tests
{
    public class MenuTests
    {
        [Fact]
        public void BOpensTheMenuWhereTheDPadAndAPickPartsModeOverlayAndPreset()
        {
            GameRun.Play(Script);
        }

        static IEnumerable<object> Script(GameRun run)
        {
            foreach (object o in run.StartRound()) yield return o;
            // Level-ups unlock an item a row in turn: a third body part (New mark), and one item
            // each in the milk and camera rows.
            for (int i = 0; i < 9; i++)
            {
                run.Call("UnlockNext");
            }
            foreach (object o in run.Tap(Buttons.B)) yield return o;
            Assert.True(run.Get<bool>("ChangeMode"));
            Assert.Equal(-1, run.Get<int>("GameMode"));
            Assert.All(run.Get<bool[]>("MilkPut"), Assert.False);

            // Row 1 (body), third slot: the part changes and fades in, its New mark clears.
            foreach (object o in run.Tap(Buttons.DPadDown)) yield return o;
            foreach (object o in run.Tap(Buttons.DPadRight)) yield return o;
            foreach (object o in run.Tap(Buttons.DPadRight)) yield return o;
            Assert.Equal(new Vector2(2, 1), run.Get<Vector2>("ChangeModeCursor"));
            run.Pad.Press(Buttons.A);
            foreach (object o in run.Until(() => run.Get<int>("PartsSelectBody") == 2, 30, "body part 2")) yield return o;
            Assert.True(run.Get<float[]>("PartsBodyAlpha")[2] < 0.5f);
            Assert.False(run.Get<bool[]>("NewIcon_body")[2]);
            run.Pad.Release(Buttons.A);
            foreach (object o in run.Until(() => run.Get<float[]>("PartsBodyAlpha")[2] == 1, 100, "part faded in")) yield return o;
            foreach (object o in run.Until(() => run.Get<float[]>("PartsBodyAlpha")[1] == 0, 100, "old part faded out")) yield return o;

            // Up to the neck row, left off its end into row 6, whose icons run right to left:
            // the second is mode Z.
            foreach (object o in run.Tap(Buttons.DPadUp)) yield return o;
            for (int i = 0; i < 4; i++)
            {
                foreach (object o in run.Tap(Buttons.DPadLeft)) yield return o;
            }
            Assert.Equal(new Vector2(1, 6), run.Get<Vector2>("ChangeModeCursor"));
            foreach (object o in run.Tap(Buttons.A)) yield return o;
            Assert.True(run.Get<bool>("ModeZ"));

            // Row 7: the overlay level goes up a step.
            foreach (object o in run.Tap(Buttons.DPadDown)) yield return o;
            Assert.Equal(new Vector2(0, 7), run.Get<Vector2>("ChangeModeCursor"));
            foreach (object o in run.Tap(Buttons.A)) yield return o;
            Assert.Equal(1, run.Get<int>("MilkAnimePutNum"));
            Assert.Equal(1f, run.Get<float>("maAlpha1"));

            // Row 8: the first preset outfit, which also clears the overlay.
            foreach (object o in run.Tap(Buttons.DPadDown)) yield return o;
            Assert.Equal(new Vector2(0, 8), run.Get<Vector2>("ChangeModeCursor"));
            foreach (object o in run.Tap(Buttons.A)) yield return o;
            Assert.Equal(new[] { 1, 1, 1, 1, 0, 1 }, new[] { run.Get<int>("PartsSelectNeck"), run.Get<int>("PartsSelectBody"),
                run.Get<int>("PartsSelectHand"), run.Get<int>("PartsSelectSkirt"), run.Get<int>("PartsSelectSox"), run.Get<int>("PartsSelectBoots") });
            Assert.Equal(0, run.Get<int>("MilkAnimePutNum"));

            // Y closes the menu: the objects are back and the ready card starts again.
            foreach (object o in run.Tap(Buttons.Y)) yield return o;
            Assert.False(run.Get<bool>("ChangeMode"));
            Assert.Equal(3, run.Get<int>("GameMode"));
            Assert.All(run.Get<bool[]>("MilkPut"), Assert.True);
            Assert.True(run.Get<bool>("ModeZ"));
        }
    }
}
