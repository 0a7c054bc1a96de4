/*
 * Drives a three-nuke disarm level with on-screen hints. Initialize wires three game events. A
 * tank leaving the screen or a nuke detonating schedules mission failure after three seconds via
 * TimeWaiterClass, while a balloon leaving the screen fails the mission at once. On the first
 * Running frame, Update places three stationary NukeBalloons. On each frame after that it inspects
 * their crates to move a chain of boolean flags from one hint to the next, and calls NextLevel
 * when all three nukes report Disarmed. Draw reads those flags to pick which overlay text to show.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System;

namespace Bomber
{
    public class Level7 : Level
    {
        #region Fields
        InputHandler input;
        /// <summary>
        /// onlyOnce5 starts true so the first hint shows immediately, and 6, 7 and 8 mark the later
        /// hints. onlyOnce1 marks that the nukes were spawned, and onlyOnce10 marks the first
        /// landed crate.
        /// </summary>
        bool onlyOnce1, onlyOnce2, onlyOnce3, onlyOnce4, onlyOnce5 = true, onlyOnce6, onlyOnce7, onlyOnce8, onlyOnce9, onlyOnce10;
        /// <summary>
        /// Display time of the final hint, counted down in Draw.
        /// </summary>
        TimeSpan showHelp = new TimeSpan(0, 0, 3); // 3 seconds
        float countDown = 3f;
        #endregion



        public Level7(BomberMain game)
            : base(game)
        {
            // A fresh list, so indexes 0 to 2 refer to the three nukes added in Update.
            levelBalloons = new List<Balloon>();
            game.NumberOfShots = 5;
            
            introText =
                "Attention, Liutenant!\n\n" +
                "Three enemy air-balloons carrying\n" +
                "nukes have been detected in the\n" +
                "desert to the south.\n\n" +
                "Your mission is to disarm the\n" +
                "nukes and collect the warheads.\n\n" +
                "Be very careful not to hit the\n" +
                "crates or the nukes will detonate.\n\n" +
                "Good luck";

            Level.Rank = Ranks.Lieutenant;
        }



        #region Initialize

        public override void Initialize()
        {
            input = game.input;
            // All three handlers are attached here in Initialize. The two delayed failures pass a
            // three-second span to TimeWaiterClass together with the MissionFailed state.
            game.TankFlewOutOfScreen += new EventHandler(game_TankFlewOutOfScreen);
            game.NukeDetonated += new EventHandler(game_NukeDetonated);
            game.BalloonFlewOutOfScreen += new EventHandler(game_BalloonFlewOutOfScreen);
            base.Initialize();
        }

        void game_TankFlewOutOfScreen(object sender, EventArgs e)
        {
            TimeWaiterClass.Instance(game, new TimeSpan(0, 0, 3), TimeWaiterClass.States.MissionFailed);
        }

        void game_BalloonFlewOutOfScreen(object sender, EventArgs e)
        {
            game.MissionFailed();
        }

        void game_NukeDetonated(object sender, EventArgs e)
        {
            TimeWaiterClass.Instance(game, new TimeSpan(0, 0, 3), TimeWaiterClass.States.MissionFailed);
        }

        #endregion

        #region LoadContent

        protected override void LoadContent()
        {
            base.LoadContent();
        }

        #endregion

        #region Update

        public override void Update(GameTime gameTime)
        {
            if (State == States.Running)
            {
                if (!onlyOnce1)
                {
                    // Three nuke balloons at fixed fractions of the screen; for example, on an 800
                    // by 600 screen the first sits at (120, 60). Zero velocity keeps them in
                    // place.
                    levelBalloons.Add(new NukeBalloon(game,
                        new Vector2(BomberMain.ScreenWidth * 0.15f, BomberMain.ScreenHeight * 0.1f),
                        Vector2.Zero,
                        0f,
                        "ToonBalloon",
                        1f,
                        15f));

                    levelBalloons.Add(new NukeBalloon(game,
                        new Vector2(BomberMain.ScreenWidth * 0.3f, BomberMain.ScreenHeight * 0.5f),
                        Vector2.Zero,
                        0f,
                        "ToonBalloon",
                        1f,
                        15f));

                    levelBalloons.Add(new NukeBalloon(game,
                        new Vector2(BomberMain.ScreenWidth * 0.5f, BomberMain.ScreenHeight * 0.25f),
                        Vector2.Zero,
                        0f,
                        "ToonBalloon",
                        1f,
                        15f));

                    onlyOnce1 = true;
                }

                // The spawn block above must run first, because this check and the following ones
                // index levelBalloons 0 to 2 and cast each crate to NukeCrate. NextLevel is called
                // on every frame on which all three crates are Disarmed.
                if (onlyOnce1 &&
                ((NukeCrate)levelBalloons[0].BalloonCrate).State == NukeCrate.NukeStates.Disarmed &&
                ((NukeCrate)levelBalloons[1].BalloonCrate).State == NukeCrate.NukeStates.Disarmed &&
                ((NukeCrate)levelBalloons[2].BalloonCrate).State == NukeCrate.NukeStates.Disarmed)
                {
                    game.NextLevel();
                }

                // The first frame any crate lands switches from the shoot hint to the drive-close
                // hint. The early return skips the later checks and base.Update for that one
                // frame.
                if (levelBalloons[0].BalloonCrate.CrateState == Crate.CrateStates.OnGround ||
                    levelBalloons[1].BalloonCrate.CrateState == Crate.CrateStates.OnGround ||
                    levelBalloons[2].BalloonCrate.CrateState == Crate.CrateStates.OnGround)
                {
                    if (!onlyOnce10)
                    {
                        onlyOnce5 = false; // slut besked nr. 1
                        onlyOnce6 = true;  // start disarm besked nr 2
                        onlyOnce10 = true;
                        return;
                    }
                }

                // While any nuke is counting down, the Hold still hint is requested again on each
                // frame.
                if (((NukeCrate)levelBalloons[0].BalloonCrate).State == NukeCrate.NukeStates.DisarmCountDown ||
                    ((NukeCrate)levelBalloons[1].BalloonCrate).State == NukeCrate.NukeStates.DisarmCountDown ||
                    ((NukeCrate)levelBalloons[2].BalloonCrate).State == NukeCrate.NukeStates.DisarmCountDown)
                {
                    onlyOnce6 = false;  // slut besked nr 2
                    onlyOnce7 = true;   // start disarm besked nr 3
                }
                // Runs after the countdown check, so once any nuke is Disarmed, onlyOnce7 is
                // cleared in the same frame and Hold still no longer shows, even while another
                // nuke counts down. onlyOnce8 is also set again on each frame.
                if (((NukeCrate)levelBalloons[0].BalloonCrate).State == NukeCrate.NukeStates.Disarmed ||
                    ((NukeCrate)levelBalloons[1].BalloonCrate).State == NukeCrate.NukeStates.Disarmed ||
                    ((NukeCrate)levelBalloons[2].BalloonCrate).State == NukeCrate.NukeStates.Disarmed)
                {
                    onlyOnce7 = false;  // slut besked nr 3
                    onlyOnce8 = true;   // start besked nr 4
                }

                

            }





            base.Update(gameTime);
        }

        #endregion

        #region Draw

        public override void Draw(GameTime gameTime)
        {
            // Returns before base.Draw, so while paused neither the hints nor the base draw, and
            // showHelp does not count down.
            if (BomberMain.State == Bomber.States.Paused) return;

            if (onlyOnce5)
                game.DrawOverlay("Shoot down the balloon\nDon't hit the crate");
            if (onlyOnce6)
                game.DrawOverlay("Drive very close to\nthe crate to stop\nthe countdown");
            if (onlyOnce7)
                game.DrawOverlay("Hold still");
            if (onlyOnce8)
            {
                // The help timer advances only in Draw. After three seconds, showHelp stays
                // negative, so even though Update sets onlyOnce8 again on each frame, this branch
                // clears it without drawing the message.
                showHelp -= gameTime.ElapsedGameTime;
                if (showHelp >= TimeSpan.Zero)
                    game.DrawOverlay("Good job\n\nNow disarm the remaining nukes");
                else
                    onlyOnce8 = false;
            }
            


            base.Draw(gameTime);
        }

        #endregion

    }
}
