// Stand-in for a game controller: this machine has none, so this is an SDL virtual game controller
// made inside the game's own process (SDL is MonoGame's, "libSDL2-2.0.so.0"). MonoGame sees it as
// PlayerIndex.One a frame after Attach. Attach once SDL is up (from Game.Initialize on, e.g. in a
// GameComponent's Initialize); use one VirtualPad per Game, since SDL removes the pad when the game ends.
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace NinjaChop.Stubs
{
    public class VirtualPad
    {
        const string SDL = "libSDL2-2.0.so.0";

        [DllImport(SDL)]
        static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);

        [DllImport(SDL)]
        static extern int SDL_JoystickDetachVirtual(int deviceIndex);

        [DllImport(SDL)]
        static extern Guid SDL_JoystickGetDeviceGUID(int deviceIndex);

        [DllImport(SDL)]
        static extern void SDL_JoystickGetGUIDString(Guid guid, byte[] text, int size);

        [DllImport(SDL)]
        static extern int SDL_GameControllerAddMapping(string mapping);

        [DllImport(SDL)]
        static extern IntPtr SDL_JoystickOpen(int deviceIndex);

        [DllImport(SDL)]
        static extern void SDL_JoystickClose(IntPtr joystick);

        [DllImport(SDL)]
        static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);

        [DllImport(SDL)]
        static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);

        // Virtual button b is Order[b]; axes are 0-1 left stick, 2-3 right stick, 4-5 triggers.
        static readonly Buttons[] Order =
        {
            Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton, Buttons.Start,
            Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight,
        };

        const string Mapping = ",Virtual Pad,a:b0,b:b1,x:b2,y:b3,back:b4,guide:b5,start:b6,leftstick:b7,rightstick:b8,"
            + "leftshoulder:b9,rightshoulder:b10,dpup:b11,dpdown:b12,dpleft:b13,dpright:b14,"
            + "leftx:a0,lefty:a1,rightx:a2,righty:a3,lefttrigger:a4,righttrigger:a5,";

        int index;
        IntPtr pad;
        bool mapped;

        // Plugs the pad in (again after Unplug), with nothing pressed.
        public void Attach()
        {
            if (!mapped)
            {
                // SDL knows the pad's layout only through a mapping for its GUID, read from a first attach.
                int first = SDL_JoystickAttachVirtual(2, 6, 15, 0);
                byte[] guid = new byte[33];
                SDL_JoystickGetGUIDString(SDL_JoystickGetDeviceGUID(first), guid, guid.Length);
                SDL_JoystickDetachVirtual(first);
                SDL_GameControllerAddMapping(Encoding.ASCII.GetString(guid, 0, 32) + Mapping);
                mapped = true;
            }
            index = SDL_JoystickAttachVirtual(2, 6, 15, 0);
            pad = SDL_JoystickOpen(index);
            // A trigger's axis runs from -32768 (released) to 32767; it starts at 0, half pulled.
            SetTriggers(0, 0);
        }

        // Pulls the cable: GamePad.GetState(PlayerIndex.One).IsConnected turns false a frame later.
        public void Unplug()
        {
            SDL_JoystickClose(pad);
            SDL_JoystickDetachVirtual(index);
            pad = IntPtr.Zero;
        }

        // Holds down every button named in the flags (A | X, DPadUp, ...) until Release.
        public void Press(Buttons buttons)
        {
            Set(buttons, 1);
        }

        public void Release(Buttons buttons)
        {
            Set(buttons, 0);
        }

        void Set(Buttons buttons, byte value)
        {
            for (int b = 0; b < Order.Length; b++)
            {
                if ((buttons & Order[b]) != 0)
                {
                    SDL_JoystickSetVirtualButton(pad, b, value);
                }
            }
        }

        // Sticks as GamePadState gives them: -1..1, Y up (SDL's Y points down).
        public void SetThumbSticks(Vector2 left, Vector2 right)
        {
            SDL_JoystickSetVirtualAxis(pad, 0, (short)(left.X * 32767));
            SDL_JoystickSetVirtualAxis(pad, 1, (short)(-left.Y * 32767));
            SDL_JoystickSetVirtualAxis(pad, 2, (short)(right.X * 32767));
            SDL_JoystickSetVirtualAxis(pad, 3, (short)(-right.Y * 32767));
        }

        // Triggers 0..1.
        public void SetTriggers(float left, float right)
        {
            SDL_JoystickSetVirtualAxis(pad, 4, (short)(left * 65535 - 32768));
            SDL_JoystickSetVirtualAxis(pad, 5, (short)(right * 65535 - 32768));
        }
    }
}
