/*
 * Runs a timed shooting challenge on a forest backdrop. Each time no crate remains, a new ammo
 * balloon spawns on the side away from the tank with a shorter lifetime, while the tank tube and
 * cannon balls speed up. A balloon timing out or a crate being hit sets the state to GameOver, and
 * the ammo left becomes the score. Initialize loads the high score and hooks the game events,
 * LoadContent sets up the forest audio and background, and FillGUIBar draws the ammo count.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Bomber
{
    public class SkovChallenge : Challenge
    {
        /// <summary>
        /// Starts at 8 for the first balloon and is recomputed from b and a after each balloon is
        /// shot.
        /// </summary>
        private float balloonLifeTime = 8f;
        bool gameOver;

        System.Random random = new System.Random();

        bool onlyOnce1, onlyOnce2;
        int numberOfBalloonsShot = 0;
               
        float tubeSpeedChange = 0.1f;
        float cannonBallSpeedChange = 50f;

        bool challengeDie = false;

        //Vi har to lammende faktorer i denne challenge..
        double b = 8.0;
        double a = 0.87f;

        public static string highScoreFileName = "skovhighscore.sav";

        public SkovChallenge(BomberMain game)
            : base(game)
        {
            briefText = "Lock and Load! \n \n Shoot down balloons western-style. \n \n When a balloon appears, shoot it \n as fast as possible and before \n time runs out. \n \n Your objective is to collect as \n much ammo as possible. \n \n If time runs out or if you \n hit a crate, you're out!";

            game.NumberOfShots = 5;

        }

        public override void Initialize()
        {
            // The static file name is set before the default score of 0 is created and the loader
            // runs; passing highscore by ref lets LoadHighScore replace that default.
            HighScore.filNavn = highScoreFileName;

            Challenge.highscore = new HighScore(0);
            new LoadHighScore(game, highScoreFileName, ref Challenge.highscore);

            game.TimedBalloonDied += new EventHandler(game_TimedBalloonDied);
            game.CrateHit += new EventHandler(game_CrateHit);

            base.Initialize();
        }

        protected override void LoadContent()
        {
            //Load sound bank og wave bank
            game.RankSound = new SoundBank(game.ulriksEngine, "Content\\AudioXBOX\\rank2Sound.xsb");
            game.RankWave = new WaveBank(game.ulriksEngine, "Content\\AudioXBOX\\rank2Wave.xwb");

            game.ambient1CueName = "ambientBirdsForest";
            game.ambient2CueName = "ambientInsectsForest";

            // Cue names and the cues fetched by those names are stored side by side, so both must
            // change together.
            game.ambient1 = game.RankSound.GetCue("ambientBirdsForest");
            game.ambient2 = game.RankSound.GetCue("ambientInsectsForest");

            game.ambient1Activated = game.ambient2Activated = true;

            game.ambientBackgroundLoopName = "forestLoop";
           

            game.toonBackground = game.Content.Load<Texture2D>("BackGrounds/SkovBaggrund");

            base.LoadContent();
        } 


        private void game_CrateHit(object sender, EventArgs e)
        {
            Challenge.State = States.GameOver;
        }

        //EventHandler til at stoppe challengen når tiden for en ballon løber ud
        private void game_TimedBalloonDied(object sender, EventArgs e)
        {
            Challenge.State = States.GameOver;
        }


        public override void Update(GameTime gameTime)
        {
            if (Challenge.State == States.Running)
            {
                if (!onlyOnce1)
                {
                    // Spawned once per instance at x from 150 to ScreenWidth − 151 and y from 100
                    // to 349, since Random.Next excludes its upper bound, with the full starting
                    // lifetime.
                    new AmmoBalloon(game, new Vector2(random.Next(150, BomberMain.ScreenWidth - 150), random.Next(100, 350)), Vector2.Zero, true, balloonLifeTime);
                    onlyOnce1 = true;
                }

                // Runs on every Update that finds ExistingCrates empty after the first spawn, not
                // once per shot; each run spawns another balloon and raises the difficulty again.
                if (onlyOnce1 && BomberMain.ExistingCrates.Count == 0)
                {
                    // Each pass makes the tube turn 0.1 faster and passes 50 to
                    // CannonBall.CannonSpeed.
                    game.tankrør.turnSpeed += tubeSpeedChange;
                    CannonBall.CannonSpeed(cannonBallSpeedChange);

                    // The count rises before the lifetime is recomputed as b times a to that
                    // power, so the first replacement already gets 8 × 0.87 ≈ 6.96; after five
                    // balloons it is about 3.99, shrinking toward zero without reaching it.
                    numberOfBalloonsShot += 1;

                    //Denne her kurve formindsker gradvist ballonens levetid for hver ballon der bliver skudt

                    balloonLifeTime = (float)(b * (Math.Pow(a, numberOfBalloonsShot)));

                    // The balloon goes to the half away from the tank, 150 from both edge and
                    // centre; with a width of 1280, a tank on the left gives x from 790 to 1129.
                    if(game.Tanken.Position.X < BomberMain.ScreenWidth/2)
                    {
                        new AmmoBalloon(game, new Vector2(random.Next(BomberMain.ScreenWidth / 2 + 150, BomberMain.ScreenWidth - 150), random.Next(100, 350)), Vector2.Zero, true, balloonLifeTime);
                    }
                    else
                    {
                        new AmmoBalloon(game, new Vector2(random.Next(150, BomberMain.ScreenWidth / 2 - 150), random.Next(100, 350)), Vector2.Zero, true, balloonLifeTime);
                    }


                                               
                }
            }

            if (Challenge.State == States.GameOver)
            {
                // Reassigned on every Update while the state stays GameOver, before base.Update
                // runs.
                score = game.numberOfShots;                
            }

           

            base.Update(gameTime);
        }

        protected override void FillGUIBar()
        {
            //GUI-bar
            spriteBatch.Draw(game.GUIBar, new Rectangle(0, Variable.GUIBarPosY, BomberMain.ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.9f);          
            // Ammo rangen
            spriteBatch.Draw(game.GUIAmmo, new Vector2(0.9f * BomberMain.ScreenWidth - game.GUIAmmo.Width, Variable.GUIBarElementsY), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            //Mængden af ammo

            Vector2 sizeOfPoints = game.ExcaliburFont.MeasureString(game.numberOfShots.ToString());

            // Right-aligned so it ends 5 left of the ammo icon, whose right edge sits at 90% of
            // the width: x = 0.9 × width − icon width − 5 − text width.
            spriteBatch.DrawString(game.ExcaliburFont, game.numberOfShots.ToString(), new Vector2(0.9f * BomberMain.ScreenWidth - game.GUIAmmo.Width - 5 - sizeOfPoints.X, Variable.GUIBarElementsY), Color.BlueViolet, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);

            spriteBatch.Draw(game.GUIAmmo, new Vector2(0.9f * BomberMain.ScreenWidth - game.GUIAmmo.Width, Variable.GUIBarElementsY), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);
           

        }
    }  
}
