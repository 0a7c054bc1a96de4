using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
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

        /// <summary>
        /// Runs frames for the given seconds of play.
        /// </summary>
        public static void Wait(BomberMain game, double seconds)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (clock.Elapsed.TotalSeconds < seconds)
                game.RunOneFrame();
        }

        /// <summary>
        /// From a new game through the logo, the splash and the trial notice to the main menu,
        /// starting from the rank and challenge state of a new process.
        /// </summary>
        public static void ToMainMenu(BomberMain game)
        {
            Level.Rank = Level.Ranks.Rookie;
            Challenge.State = Challenge.States.Introduction;
            Hold();
            RunUntil(game, () => BomberMain.State == States.SplashScreen);
            Press(game, Keys.A);
            RunUntil(game, () => BomberMain.State == States.Menu, 2);
            Wait(game, 0.3);
        }

        /// <summary>
        /// Presses a key (Enter unless told) after the menu's cooldown, as a player choosing in a menu.
        /// </summary>
        public static void Choose(BomberMain game, Keys key = Keys.Enter)
        {
            Wait(game, 0.3);
            Press(game, key);
        }

        /// <summary>
        /// From a level's briefing: starts it, pauses, quits to the main menu and chooses
        /// Campaign, then New Campaign.
        /// </summary>
        public static void ToNewCampaign(BomberMain game)
        {
            Press(game, Keys.Enter);
            Press(game, Keys.Escape);
            Choose(game, Keys.Down);
            Choose(game);
            Choose(game);
            Choose(game, Keys.Down);
            Choose(game);
        }

        /// <summary>
        /// Drives the tank (arrow keys) until its x passes the target.
        /// </summary>
        public static void DriveTo(BomberMain game, float x)
        {
            Keys key = game.Tanken.Position.X < x ? Keys.Right : Keys.Left;
            Hold(key);
            RunUntil(game, () => key == Keys.Right ? game.Tanken.Position.X >= x : game.Tanken.Position.X <= x);
            Hold();
            game.RunOneFrame();
        }

        /// <summary>
        /// Drives to where a 45 degree shot meets the balloon, aims (Q+W or E+W) and fires (Space).
        /// </summary>
        public static void Shoot(BomberMain game, Balloon balloon)
        {
            Microsoft.Xna.Framework.Vector2 tubeOffset = game.tankrør.Position - game.Tanken.Position;
            float height = game.tankrør.Position.Y - balloon.Position.Y;
            bool fromRight = balloon.Position.X + height - tubeOffset.X < BomberMain.ScreenWidth;
            DriveTo(game, (fromRight ? balloon.Position.X + height : balloon.Position.X - height) - tubeOffset.X);
            Hold(fromRight ? Keys.Q : Keys.E, Keys.W);
            game.RunOneFrame();
            Hold(fromRight ? Keys.Q : Keys.E, Keys.W, Keys.Space);
            game.RunOneFrame();
            Hold();
            game.RunOneFrame();
        }

        /// <summary>
        /// Fires (Space) at a balloon flying sideways from where the tank stands, once a 45 degree
        /// shot (Q+W to the left, E+W to the right) will meet it.
        /// </summary>
        public static void ShootAhead(BomberMain game, Balloon balloon)
        {
            Microsoft.Xna.Framework.Vector2 tube = game.tankrør.Position;
            float height = tube.Y - balloon.Position.Y;
            bool left = balloon.Position.X < tube.X;
            float meetX = left ? tube.X - height : tube.X + height;
            float flight = (height * 1.4142f - 60) / CannonBall.cannonBallSpeed;
            Keys aim = left ? Keys.Q : Keys.E;
            Hold(aim, Keys.W);
            RunUntil(game, () => (balloon.Position.X + balloon.velocity.X * flight - meetX) * Math.Sign(balloon.velocity.X) >= 0, 30);
            Hold(aim, Keys.W, Keys.Space);
            game.RunOneFrame();
            Hold();
            game.RunOneFrame();
        }

        /// <summary>
        /// Drives into a crate that lies on the ground until the tank has picked it up.
        /// </summary>
        public static void Collect(BomberMain game, Crate crate)
        {
            RunUntil(game, () => crate.CrateState == Crate.CrateStates.OnGround || crate.IsDrivenDownByTank);
            Hold(game.Tanken.Position.X < crate.Position.X ? Keys.Right : Keys.Left);
            RunUntil(game, () => crate.IsDrivenDownByTank);
            Hold();
            game.RunOneFrame();
        }

        /// <summary>
        /// Starts a campaign level the way the promotion and retry screens do.
        /// </summary>
        public static void StartLevel(BomberMain game, int levelNumber)
        {
            game.levelNmbToStart = levelNumber;
            game.StartLevel(game.GetLevel(levelNumber));
            RunUntil(game, () => BomberMain.State == States.Briefing, 2);
            Press(game, Keys.Enter);
        }

        /// <summary>
        /// The entry texts of the menu on top of the screen manager.
        /// </summary>
        public static string[] MenuEntries(BomberMain game)
        {
            return ((MenuScreen)game.ScreenBoss.GetScreens().Last()).MenuEntries.Select(entry => entry.Text).ToArray();
        }
    }
}
