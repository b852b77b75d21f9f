using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using NinjaChop.Stubs;
using Xunit;

namespace NinjaChop.Tests
{
    /// <summary>
    /// Runs the real Game1 through Game.Run() with a component that plays a script: the script
    /// yields once a frame (after Game1's own Update), drives the virtual pad and reads Game1's
    /// fields. The game exits when the script ends; a script that fails rethrows from Run.
    /// MonoGame runs one Game a process, so each test runs its game in a process of its own:
    /// this assembly started again with the test's name (see Main).
    /// </summary>
    public class GameRun : GameComponent
    {
        public readonly Game1 Game1;
        public readonly VirtualPad Pad = new VirtualPad();
        public int Frame;
        IEnumerator<object> script;
        Exception failure;
        bool scriptDone;

        /// <summary>True when the game ended by itself, before its script did.</summary>
        public bool ExitedByGame
        {
            get { return !scriptDone; }
        }

        GameRun(Game1 game)
            : base(game)
        {
            Game1 = game;
        }

        static bool inChild;
        // A test may play several games, one after another: each runs in a child of its own,
        // which plays only the game of its number and passes over the others.
        static int childGame = -1;
        static int games;
        static MethodBase lastTest;

        public static int Main(string[] args)
        {
            inChild = true;
            string[] name = args[0].Split(':');
            childGame = int.Parse(name[2]);
            try
            {
                Type type = typeof(GameRun).Assembly.GetType(name[0]);
                type.GetMethod(name[1]).Invoke(Activator.CreateInstance(type), null);
                return 0;
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
                return 1;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Play(Func<GameRun, IEnumerable<object>> script, Action<GameRun> afterExit = null)
        {
            if (!inChild)
            {
                MethodBase test = new StackFrame(1).GetMethod();
                games = test == lastTest ? games + 1 : 0;
                lastTest = test;
                ProcessStartInfo start = new ProcessStartInfo("dotnet", new[] { typeof(GameRun).Assembly.Location, test.DeclaringType.FullName + ":" + test.Name + ":" + games });
                start.RedirectStandardOutput = true;
                // The storage stand-in keeps its folder under XDG_DATA_HOME: one a test, new for
                // its first game.
                string data = Path.Combine(Path.GetTempPath(), "NinjaChop.Tests", test.Name);
                if (games == 0 && Directory.Exists(data))
                {
                    Directory.Delete(data, true);
                }
                start.Environment["XDG_DATA_HOME"] = data;
                using (Process child = Process.Start(start))
                {
                    string output = child.StandardOutput.ReadToEnd();
                    child.WaitForExit();
                    Assert.True(child.ExitCode == 0, output);
                }
                return;
            }
            if (games++ != childGame)
            {
                return;
            }
            using (Game1 game = new Game1())
            {
                GameRun run = new GameRun(game);
                run.script = script(run).GetEnumerator();
                game.Components.Add(run);
                // Each tick one input read, one Update and one Draw: a slow machine only runs slower.
                game.MaxElapsedTime = game.TargetElapsedTime;
                game.Run();
                if (run.failure != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(run.failure).Throw();
                }
                afterExit?.Invoke(run);
            }
        }

        public override void Initialize()
        {
            Pad.Attach();
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            // The script starts once the game sees the pad.
            if (Frame == 0 && !GamePad.GetState(PlayerIndex.One).IsConnected)
            {
                return;
            }
            Frame++;
            bool more;
            try
            {
                more = script.MoveNext();
            }
            catch (Exception e)
            {
                failure = e;
                more = false;
            }
            if (!more)
            {
                scriptDone = true;
                Game.Exit();
            }
        }

        [DllImport("libSDL2-2.0.so.0")]
        static extern int SDL_PushEvent(byte[] sdlEvent);

        /// <summary>Hands SDL a key-down event for Escape, as a keyboard would.</summary>
        public void PressEscape()
        {
            byte[] keyDown = new byte[56];
            BitConverter.GetBytes(0x300).CopyTo(keyDown, 0);
            keyDown[12] = 1;
            BitConverter.GetBytes(41).CopyTo(keyDown, 16);
            BitConverter.GetBytes(27).CopyTo(keyDown, 20);
            SDL_PushEvent(keyDown);
        }

        public T Get<T>(string field)
        {
            return (T)Field(field).GetValue(Game1);
        }

        public void Set(string field, object value)
        {
            Field(field).SetValue(Game1, value);
        }

        static FieldInfo Field(string name)
        {
            return typeof(Game1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                ?? throw new MissingFieldException(nameof(Game1), name);
        }

        public object Call(string method, params object[] args)
        {
            return typeof(Game1).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Game1, args);
        }

        /// <summary>Waits a frame at a time until the condition holds; fails after maxFrames.</summary>
        public IEnumerable<object> Until(Func<bool> condition, int maxFrames, string what)
        {
            for (int i = 0; !condition(); i++)
            {
                if (i >= maxFrames)
                {
                    throw new TimeoutException("not reached in " + maxFrames + " frames: " + what);
                }
                yield return null;
            }
        }

        public IEnumerable<object> Wait(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                yield return null;
            }
        }

        /// <summary>From the title: skips its intro with Start, starts with A, waits for the ready card.</summary>
        public IEnumerable<object> StartRound()
        {
            foreach (object o in Until(() => Get<int>("TitleButtonWait") == 0, 100, "title ready")) yield return o;
            foreach (object o in Tap(Buttons.Start)) yield return o;
            foreach (object o in Wait(30)) yield return o;
            foreach (object o in Tap(Buttons.A)) yield return o;
            foreach (object o in Until(() => Get<int>("GameMode") == 3, 2000, "ready card")) yield return o;
        }

        /// <summary>
        /// Waits for the live gauge and presses A as it comes up to offset from the window's
        /// centre (0 is a perfect cut). The press reaches Update a few frames later, while the
        /// gauge moves on by GaugeSPEED x 100 a frame (a unit at 0.01): so it presses 1 to 3
        /// units early.
        /// </summary>
        public IEnumerable<object> Cut(float offset)
        {
            foreach (object o in Until(() => Get<int>("GameMode") == 6, 2000, "live gauge")) yield return o;
            foreach (object o in Until(() =>
            {
                float ahead = Get<float>("GaugeCount") * 100 - (Get<int>("GaugeStart") + Get<int>("GaugeEnd")) / 2f - offset;
                ahead = Get<bool>("GaugeArrow") ? -ahead : ahead;
                return ahead >= -3 && ahead <= -1;
            }, 1200, "gauge at the mark")) yield return o;
            foreach (object o in Tap(Buttons.A)) yield return o;
        }

        /// <summary>20 units off the window's centre, towards the middle of the gauge's travel (0 to 300):
        /// inside the window however far it has narrowed, and no perfect cut.</summary>
        public float OffCentre()
        {
            return Get<int>("GaugeStart") + Get<int>("GaugeEnd") > 300 ? -20 : 20;
        }

        /// <summary>Taps LB until the gauge speed is at its lowest, 0.01 (on the title).</summary>
        public IEnumerable<object> SlowestGauge()
        {
            for (int i = 0; i < 5; i++)
            {
                foreach (object o in Tap(Buttons.LeftShoulder)) yield return o;
            }
            Assert.Equal(0.01f, Get<float>("GaugeSPEED"));
        }

        /// <summary>Presses and releases buttons, a few frames each, so Update sees both.</summary>
        public IEnumerable<object> Tap(Buttons buttons)
        {
            Pad.Press(buttons);
            foreach (object o in Wait(4)) yield return o;
            Pad.Release(buttons);
            foreach (object o in Wait(4)) yield return o;
        }
    }
}
