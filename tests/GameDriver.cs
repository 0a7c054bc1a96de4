using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Xna.Framework.Input;

namespace Bomber.Tests
{
    /// <summary>
    /// Steps the real game one frame at a time and holds keys down through MonoGame's own keyboard state.
    /// </summary>
    public static class GameDriver
    {
        static readonly MethodInfo setKeys = typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);

        public static void Hold(params Keys[] keys)
        {
            setKeys.Invoke(null, new object[] { new List<Keys>(keys) });
        }

        /// <summary>
        /// Runs frames until the condition holds; fails after the given seconds of play.
        /// </summary>
        public static void RunUntil(BomberMain game, Func<bool> condition, double maxSeconds = 15)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < maxSeconds)
            {
                if (condition())
                    return;
                game.RunOneFrame();
            }
            throw new TimeoutException("condition not reached; game state " + BomberMain.State);
        }

        /// <summary>
        /// Presses and releases a key: one frame down, then frames up.
        /// </summary>
        public static void Press(BomberMain game, Keys key)
        {
            Hold(key);
            game.RunOneFrame();
            game.RunOneFrame();
            Hold();
            game.RunOneFrame();
            game.RunOneFrame();
        }
    }
}
