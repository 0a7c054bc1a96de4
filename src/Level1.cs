/*
 * A scripted tutorial level: three dollar balloons spawn after three seconds, then a chain of bool
 * flags walks the player through moving, aiming, firing and crushing crates. Update advances the
 * flags from keyboard, gamepad and crate state, and Draw shows the overlay for each flag that is
 * set, so a prompt stays up while its flag is true. Once the balloons exist and no crates remain,
 * the level fails with under 200 points. Otherwise it shows a continue prompt and then a
 * self-destruct prompt that leads to the next level. Running out of shots while balloons remain
 * also fails the mission after three seconds.
 */
namespace Bomber
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;

    public class Level1 : Level
    {
        #region Fields

        private float[] timeEvent;
        private float currentTime;
        TimeSpan wait = new TimeSpan(0, 0, 4);
        /// <summary>
        /// Counted down only in Draw while onlyOnce8 is set, which limits the remaining-crates hint
        /// to three seconds of drawn time.
        /// </summary>
        TimeSpan showHelp = new TimeSpan(0, 0, 3);

        Texture2D xboxButtonRT;

        bool onlyOnce1, onlyOnce2, onlyOnce3, onlyOnce4, onlyOnce5,
            onlyOnce6, onlyOnce7, onlyOnce8, onlyOnce9, onlyOnce10, onlyOnce11,
            onlyOnceStart = true, outOfAmmo;
        bool[] next = new bool[10];
        Balloon test1, test2, test3, test4;

        /// <summary>
        /// Set by the game's pause-exit event and cleared at the end of every Update, so it is true
        /// only during the first Update after the pause screen closes, and the Enter/A and Enter/Y
        /// checks ignore input in that frame.
        /// </summary>
        bool exitedPauseScreen = false;
        protected InputHandler input;
        bool balloonsSpawned;
        #endregion

        public Level1(BomberMain game)
            : base(game)
        {
            // The ten-shot limit feeds the out-of-ammo check in game_CannonBallFlewOutOfScreen.
            game.NumberOfShots = 10;

            introText = "Hello, Rookie.\n\nWelcome to our training grounds.\n\nYour mission is to shoot down\nthe air-balloons, and collect\ndollars by driving into the crates.\n\nCollect 200 dollars or more.\n\nDismisssed!";
            // A single scheduled event: the balloons appear once currentTime passes 3 seconds.
            timeEvent = new float[1];
            timeEvent[0] = 3;

            Level.Rank = Ranks.Rookie;
        }


        public override void Initialize()
        {
            /////////Events//////////
            game.eventExitedPauseScreen += new EventHandler(game_eventExitedPauseScreen);

            //Touch Event globaly on// Den skal KUn ligge i Level1, i resten af levelsne skal den ligge inde i itemet
            game.CannonBallFlewOutOfScreen += new EventHandler(game_CannonBallFlewOutOfScreen);
            /////////Events//////////


            input = game.input;
            base.Initialize();
        }

        protected override void LoadContent()
        {
            xboxButtonRT = game.Content.Load<Texture2D>("XBOXButtons/xboxButtonRT");

            base.LoadContent();
        }

       
        void game_eventExitedPauseScreen(object sender, EventArgs e)
        {
            exitedPauseScreen = true;
        }

        /// <summary>
        /// Runs for every ball that leaves the screen, but arms failure only when the balloons
        /// exist, no shots remain and a balloon is still alive, e.g. when the tenth and last shot
        /// misses with one balloon left.
        /// </summary>
        void game_CannonBallFlewOutOfScreen(object sender, EventArgs e)
        {
            if (balloonsSpawned && game.numberOfShots == 0 && BomberMain.ExistingBalloons.Count > 0)
            {
                outOfAmmo = true;
            }
        }

        public override void Update(GameTime gameTime)
        {
            // outOfAmmo is never cleared here, so once it is armed WaitSeconds is polled every
            // frame until its 3 seconds pass.
            if (outOfAmmo)
                if (WaitSeconds(3, gameTime))
                    game.MissionFailed();

            #region Update

            currentTime += (float)gameTime.ElapsedGameTime.TotalSeconds;

            // balloonsSpawned makes this block run once, after which test1 to test3 are set for
            // the step checks below.
            if (currentTime > timeEvent[0] && !balloonsSpawned)
            {
                //Inittialiserer de tre ballons tutorial - testfasen
                test1 = new DollarBalloon(game, new Vector2(BomberMain.ScreenWidth * 0.15f, BomberMain.ScreenHeight * 0.1f), Vector2.Zero, 0, "ToonBalloon", 1, 1);
                test2 = new DollarBalloon(game, new Vector2(BomberMain.ScreenWidth * 0.3f, BomberMain.ScreenHeight * 0.5f), Vector2.Zero, 0, "ToonBalloon", 1, 1);
                test3 = new DollarBalloon(game, new Vector2(BomberMain.ScreenWidth * 0.5f, BomberMain.ScreenHeight * 0.25f), Vector2.Zero, 0, "ToonBalloon", 1, 1);

                //initialiseringen hjælper med betingelser, da den udelader tømmelse af ballon liste, som kan forårsage fejl

                balloonsSpawned = true;
            }

            if (balloonsSpawned)
            {
                // The empty branch ignores frames with no horizontal input, and the first frame
                // with Left, Right or a nonzero left-stick X moves from the move prompt to the aim
                // prompt.
                if (!input.KeyboardState.IsKeyDown(Keys.Left) && !input.KeyboardState.IsKeyDown(Keys.Right) && input.GamePads[game.currentPlayerIndex].ThumbSticks.Left.X == 0) { }
                else
                if (onlyOnceStart)
                {
                    onlyOnceStart = false;
                    onlyOnce3 = true;
                }
                
                // Steps advance in a fixed order: aiming with Q, E or the right stick sets
                // onlyOnce5, then firing with the right trigger or Space sets onlyOnce6.
                if (onlyOnce3)
                {
                    if (input.KeyboardState.IsKeyDown(Keys.Q) || input.KeyboardState.IsKeyDown(Keys.E) ||
                        input.GamePads[game.currentPlayerIndex].ThumbSticks.Right.X != 0)
                    {
                        onlyOnce3 = false;
                        onlyOnce5 = true;
                    }
                }

                if (onlyOnce5)
                {
                    if (input.GamePads[game.currentPlayerIndex].IsButtonDown(Buttons.RightTrigger) || input.KeyboardState.IsKeyDown(Keys.Space))
                    {
                        onlyOnce5 = false;
                        onlyOnce6 = true;
                    }
                }

                // onlyOnce6 is not cleared when onlyOnce7 is set, so this check repeats every
                // frame until Draw clears it on the success screen.
                if (onlyOnce6)
                {
                    if (test1.BalloonCrate.CrateState == Crate.CrateStates.OnGround || test2.BalloonCrate.CrateState == Crate.CrateStates.OnGround ||
                        test3.BalloonCrate.CrateState == Crate.CrateStates.OnGround)
                        onlyOnce7 = true;
                }

                if (onlyOnce7)
                {
                    // Crates must still remain, so crushing the very last crate skips the
                    // remaining-crates hint and goes straight to the end check.
                    if (test1.BalloonCrate.IsDrivenDownByTank || test2.BalloonCrate.IsDrivenDownByTank || test3.BalloonCrate.IsDrivenDownByTank)
                    {
                        if (BomberMain.ExistingCrates.Count != 0)
                        {
                            onlyOnce7 = false;
                            onlyOnce8 = true;
                        }
                    }
                }

                // !onlyOnce10 stops this block after the continue press; until then it is
                // evaluated every frame while the crate list is empty.
                if (BomberMain.ExistingCrates.Count == 0 && (balloonsSpawned && !onlyOnce10))
                {
                    if (game.Points >= 200)
                    {
                        onlyOnce3 = false;
                        onlyOnce9 = true;
                        if (!game.Tanken.IsStopped)
                            game.Tanken.StopTank();

                        // Input is ignored while the game is paused and in the first frame after
                        // leaving pause.
                        if (  (input.KeyboardState.HasReleasedKeyOnce(Keys.Enter) ||
                            input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.A))
                            && (!exitedPauseScreen && BomberMain.State != Bomber.States.Paused))
                        {
                            onlyOnce9 = false;
                            onlyOnce10 = true;
                            onlyOnce11 = true;

                        }
                    }
                    else
                        game.MissionFailed("Not enough cash");
                    
                }
                if (onlyOnce11)
                {
                    input.ButtonHandler.buttonRegistred = false;
                    if (input.KeyboardState.HasReleasedKeyOnce(Keys.Enter) ||
                            input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.Y))
                    {
                        if (!exitedPauseScreen && BomberMain.State != Bomber.States.Paused)
                        {
                            // The tank loses control and is hidden before TimeWaiterClass switches
                            // to the next level two seconds later.
                            game.tankControlActivated = false;
                            game.tankDrive.Stop();
                            game.Tanken.smoke.AddParticles(game.Tanken.Position);
                            game.Tanken.initializeTankPieces();
                            game.GameSound.PlayCue("selfDestruct");
                             
                            game.Tanken.Visible = game.tankrør.Visible = false;
                            
                            TimeWaiterClass.Instance(game, new TimeSpan(0, 0, 2), TimeWaiterClass.States.NextLevel);
                        }
                    }

                }
            }

           
   
            // Cleared after all checks so the flag covers only one Update.
            exitedPauseScreen = false;

            #endregion

            base.Update(gameTime);
        }

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            // base.Draw always runs first, but the overlays are skipped once the level is
            // completed or while the game is paused.
            if (State == States.Completed)
                return;

            if (BomberMain.State == Bomber.States.Paused)
                return;

            if (onlyOnceStart)
            {
                game.DrawOverlay("Use left stick to move tank");
            }
            if (onlyOnce3)
            {
                game.DrawOverlay("Point right stick\nin the direction\nyou want to shoot");
            }
            if (onlyOnce5)
            {
                game.DrawOverlay("Press    to shoot");
                // The button icon is drawn at a fixed screen position beside the blank space left
                // in the overlay text.
                spriteBatch.Draw(xboxButtonRT, new Vector2(368, 182), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
            }

            if (onlyOnce7)
            {
                game.DrawOverlay("Drive into the crates\nto destroy them");
            }

            if (onlyOnce8)
            {
                showHelp -= gameTime.ElapsedGameTime;
                if (showHelp >= TimeSpan.Zero)
                {
                    game.DrawOverlay("Good, now take out\nthe remaining crates");
                }
            }
            if (onlyOnce9)
            {
                game.DrawOverlay("Fine job!\n\nPress     to pause game\n\nPress     to continue");
                spriteBatch.Draw(game.xboxButtonStart, new Vector2(314, 189), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                spriteBatch.Draw(game.xboxButtonA, new Vector2(334, 287), null, Color.White, 0, Vector2.Zero, 0.75f, SpriteEffects.None, 1);
               
                // Clearing the earlier step flags here hides their prompts and stops their crate
                // checks once the success screen shows.
                onlyOnce8 = onlyOnce7 = onlyOnce6 = onlyOnce5 = false;
            }

            if (onlyOnce11)
            {
                game.DrawOverlay("If you're stuck\npress     to restart level\n\nGo ahead if you dare!");

                spriteBatch.Draw(game.xBOXButtonY, new Vector2(310, 160), null, Color.White, 0, Vector2.Zero, 0.75f, SpriteEffects.None, 1);
            }
        }
        #endregion
    }
}
