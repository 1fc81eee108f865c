using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GunSlinger.Tests
{
    /// <summary>
    /// Runs the real game in this process (under Xvfb): the game's own Update and Draw, one
    /// 60 Hz frame at a time, with keys held on the keyboard as a player holds them.
    /// </summary>
    sealed class Play : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static readonly TimeSpan Step = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        public readonly GunSlinger Game;
        public readonly string SaveFolder;
        readonly List<Keys> held;
        readonly MethodInfo update, draw;
        TimeSpan total;

        /// <summary>
        /// A new game, as the program starts it, saving under saveFolder (a new folder if null).
        /// </summary>
        public Play(string saveFolder = null)
        {
            foreach (FieldInfo flag in typeof(GunSlinger).GetFields(BindingFlags.Public | BindingFlags.Static))
                if (flag.FieldType == typeof(bool))
                    flag.SetValue(null, false);
            GunSlinger.PlayerHitTimes = 0;
            Guide.IsTrialMode = true;
            Global.SaveDevice = null;
            SaveFolder = saveFolder ?? Directory.CreateTempSubdirectory("gunslinger").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", SaveFolder);

            Game = new GunSlinger();
            held = (List<Keys>)typeof(Keyboard).GetField("_keys", Any).GetValue(null);
            held.Clear();
            update = typeof(GunSlinger).GetMethod("Update", Any);
            draw = typeof(GunSlinger).GetMethod("Draw", Any);
            Game.RunOneFrame();
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                total += Step;
                var time = new GameTime(total, Step);
                update.Invoke(Game, new object[] { time });
                draw.Invoke(Game, new object[] { time });
            }
        }

        /// <summary>
        /// Runs frames (or steps) until the condition holds; fails after limit of them.
        /// </summary>
        public void Until(Func<bool> condition, int limit, string what, Action step = null)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < limit, "never: " + what);
                if (step == null)
                    Frames(1);
                else
                    step();
            }
        }

        public void Hold(Keys key, int frames)
        {
            held.Add(key);
            Frames(frames);
            held.Remove(key);
        }

        /// <summary>
        /// A short press and release, then enough frames for the menus' key delay to pass.
        /// </summary>
        public void Press(Keys key)
        {
            Hold(key, 2);
            Frames(20);
        }

        /// <summary>
        /// From the program's start through the intro to the title, and Enter to the menu.
        /// </summary>
        public void ToMenu()
        {
            Until(() => Screen("ScreenTitleActive"), 400, "title");
            Press(Keys.Enter);
            Assert.True(Screen("ScreenMenuActive"));
        }

        /// <summary>
        /// From the menu: New Game, the level's entry in the level select, and the loading
        /// frames until the level runs.
        /// </summary>
        public void StartLevel(int level)
        {
            Press(Keys.Enter);
            Assert.True(Screen("ScreenLevelSelectActive"));
            Choose(level);
            Until(() => Screen("GameScreenActive"), 100, "level");
            Frames(20);
        }

        /// <summary>
        /// Down from the first entry of a list screen to the given one, and Enter.
        /// </summary>
        public void Choose(int entry)
        {
            for (int i = 1; i < entry; i++)
                Press(Keys.Down);
            Press(Keys.Enter);
        }

        public Vector3 Player
        {
            get { return ((Matrix)this["world"]).Translation; }
        }

        /// <summary>
        /// Turns the camera with the arrow keys and A and D until the view points at (x, z).
        /// </summary>
        public void AimAt(float x, float z)
        {
            for (int i = 0; i < 200; i++)
            {
                Vector3 player = Player;
                double want = Math.Atan2(-(x - player.X), -(z - player.Z));
                double turn = Math.IEEERemainder(want - (float)this["cameraRotation"], 2 * Math.PI);
                if (Math.Abs(turn) < 0.01)
                    return;
                Keys key = Math.Abs(turn) > 0.1 ? (turn > 0 ? Keys.Left : Keys.Right) : (turn > 0 ? Keys.A : Keys.D);
                Hold(key, 1);
            }
        }

        public object this[string field]
        {
            get { return Field(Game, field); }
            set { typeof(GunSlinger).GetField(field, Any).SetValue(Game, value); }
        }

        public static object Field(object owner, string field)
        {
            return owner.GetType().GetField(field, Any).GetValue(owner);
        }

        public static bool Screen(string flag)
        {
            return (bool)typeof(GunSlinger).GetField(flag).GetValue(null);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }
}
