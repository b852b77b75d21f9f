// Start for a machine with no controller: runs the real Game1 with the virtual pad (VirtualPad,
// the controller stand-in) as PlayerIndex.One, driven from the keyboard. Keys:
//   A, B, X, Y         the buttons of the same letter
//   Enter              Start
//   Backspace          Back
//   Q / W              left / right shoulder (LB / RB)
//   E / R              left / right trigger
//   arrow keys         D-pad
//   T F G H            left stick (up, left, down, right)
//   I J K L            right stick (up, left, down, right)
//   Escape             quits (the game's own key)
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using NinjaChop.Stubs;

namespace NinjaChop.PadStart
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Components.Add(new KeyboardPad(game));
                game.Run();
            }
        }
    }

    // Each frame, holds down on the virtual pad what the keyboard holds down.
    class KeyboardPad : GameComponent
    {
        static readonly Keys[] ButtonKeys =
        {
            Keys.A, Keys.B, Keys.X, Keys.Y, Keys.Enter, Keys.Back, Keys.Q, Keys.W,
            Keys.Up, Keys.Down, Keys.Left, Keys.Right,
        };

        static readonly Buttons[] KeyButtons =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Start, Buttons.Back, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight,
        };

        VirtualPad pad = new VirtualPad();

        public KeyboardPad(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            pad.Attach();
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            Buttons down = 0;
            for (int i = 0; i < ButtonKeys.Length; i++)
            {
                if (keys.IsKeyDown(ButtonKeys[i]))
                {
                    down |= KeyButtons[i];
                }
            }
            pad.Release(~down);
            pad.Press(down);
            pad.SetThumbSticks(Stick(keys, Keys.T, Keys.F, Keys.G, Keys.H), Stick(keys, Keys.I, Keys.J, Keys.K, Keys.L));
            pad.SetTriggers(keys.IsKeyDown(Keys.E) ? 1 : 0, keys.IsKeyDown(Keys.R) ? 1 : 0);
        }

        static Vector2 Stick(KeyboardState keys, Keys up, Keys left, Keys down, Keys right)
        {
            Vector2 v = Vector2.Zero;
            if (keys.IsKeyDown(up))
            {
                v.Y += 1;
            }
            if (keys.IsKeyDown(down))
            {
                v.Y -= 1;
            }
            if (keys.IsKeyDown(left))
            {
                v.X -= 1;
            }
            if (keys.IsKeyDown(right))
            {
                v.X += 1;
            }
            return v;
        }
    }
}
