/*
 * Defines an endless snow-themed challenge. The score is the number of houses destroyed. Whenever
 * the Running state has no current house, Update creates a new batch of balloons and a house at a
 * random x at least 100 pixels from the previous house. When the existing-house count reaches
 * zero, Update increments the counter and clears the guard so the next frame rebuilds. The game
 * ends if the tank flies off screen, or if one house remains and no crates are left. On game over
 * the counter becomes the score. FillGUIBar draws the destroyed count beside a crosshair and an
 * infinity sign beside the ammo icon.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber
{
    public class TNTChallenge : Challenge
    {

        private House huset;
        private int nmbOfHousesDestroyed;
        private bool onlyOnceGenerateHouse;
        private bool onlyOnceGameOver;
       public static string highScoreFileName = "SneHighscore.sav";
        
        private RandomBalloonGenerator balleLaver;
        private Texture2D crossHairTexture;
        readonly TimeSpan levelEndDelay = new TimeSpan(0, 0, 4);
        Vector2 numberOfHousesDestroyedPlace = new Vector2(20, BomberMain.ScreenHeight * 0.91f);

        public TNTChallenge(BomberMain game)
            : base(game)
        {
            // A very large shot count makes ammunition effectively unlimited.
            game.NumberOfShots = 100000;
            
            briefText = "Fire in the Hole! \n \n" +
                     " Take out as many enemy cannons \n" +
                     " as possible. \n \n" +
                     " Taking out a cannon will spawn \n" +
                     " a new cannon and three balloons. \n \n" +
                     " If you run out of balloons or \n" +
                     " blow yourself up, you're out!";
            balleLaver = new RandomBalloonGenerator(game,15f, 3, 70, 100, 100, 700, 10, 350);
            // Static flag on CannonBall, so it affects every cannon ball, not only those in this
            // challenge.
            CannonBall.attachBallsDisposedHandler = true;
   
        
        }

        public override void Initialize()
        {
            // The tank leaving the screen ends the challenge immediately.
            game.TankFlewOutOfScreen += game_TankFlewOutOfScreen;
            base.Initialize();

            // The challenge's high-score table starts at zero. Its file name is set on the static
            // HighScore.filNavn, then loaded through the ref argument.
            Challenge.highscore = new HighScore(0);
            HighScore.filNavn = highScoreFileName;
            new LoadHighScore(game, highScoreFileName, ref Challenge.highscore);
        }

        void game_TankFlewOutOfScreen(object sender, System.EventArgs e)
        {
            State = States.GameOver;
        }

        protected override void LoadContent()
        {

           

            // Loads this challenge's sound and wave banks, then takes the wind ambient cue from
            // the new sound bank.
            game.RankSound = new SoundBank(game.ulriksEngine, "Content\\AudioXBOX\\rank4Sound.xsb");
            game.RankWave = new WaveBank(game.ulriksEngine, "Content\\AudioXBOX\\rank4Wave.xwb");
            //HERE GOES THE SOUNDS
            game.ambient1CueName = "ambientWind";
            game.ambient1 = game.RankSound.GetCue(game.ambient1CueName);
            game.ambient1Activated = true;

            game.ambient2Activated = false;
            
            game.ambientBackgroundLoopName = "snowLoop";
            
            game.toonBackground = game.Content.Load<Texture2D>("BackGrounds/SneBaggrund");
            crossHairTexture = game.Content.Load<Texture2D>("Crosshair");
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            if (State == States.Running)
            {
                // The guard makes generation happen once per house. It is reset below when the
                // house count drops to zero.
                if (!onlyOnceGenerateHouse)
                {
                    //Build ballons
                    balleLaver.CreateBalloons();

                    //Build house and cannon to shoot
                    if (huset == null)
                        RandomHouseGenerator(BomberMain.ScreenWidth / 2);
                    else
                        RandomHouseGenerator((int)huset.Position.X);
                    onlyOnceGenerateHouse = true;
                }
                // The guard reset means the next running frame creates fresh balloons and a new
                // house.
                if(game.ExistingHouse.Count == 0)
                {
                    nmbOfHousesDestroyed++;
                    // Called with 10 after every destroyed house.
                    balleLaver.SetParameters(10);
                    onlyOnceGenerateHouse = false; 
                }
                
            }

            // This check runs in every state and at most once, because onlyOnceGameOver latches
            // it.
            if (game.ExistingHouse.Count == 1 && BomberMain.ExistingCrates.Count == 0 
                && onlyOnceGameOver == false)
            {
                State = States.GameOver;
                onlyOnceGameOver = true;
            }

            if (State == States.GameOver)
            {
                // Copies the counter into score on every GameOver frame.
                score = nmbOfHousesDestroyed;
            }

            base.Update(gameTime);
        }

        public void RandomHouseGenerator(int x)
        {
            int randomPosition;
            int deltaX;
            do
            {
                // Draws x in 150..649 until it lies at least 100 from x. For x = 400, the values
                // 301..499 are rejected. The excluded band is at most 199 wide inside a 500-wide
                // range, so a valid value always exists.
                randomPosition = BomberMain.RandasRandom.Next(150, 650);
                deltaX = System.Math.Abs(randomPosition - x);

            } while (deltaX < 100);

            huset = new House(game, randomPosition);
        }

        protected override void FillGUIBar()
        {
           
            spriteBatch.Draw(game.GUIBar, new Rectangle(0, Variable.GUIBarPosY, BomberMain.ScreenWidth, Variable.GUIBarHeight), null,
                      Color.White,
                      0f, Vector2.Zero, SpriteEffects.None, 0.9f);


            // The crosshair is centred vertically in the bar at its first element position.
            spriteBatch.Draw(crossHairTexture, new Vector2(Variable.GUIBarXFirstElement, Variable.GUIBarPosY + (Variable.GUIBarHeight - crossHairTexture.Height)/2), null, Color.White,
                             0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

 
            Vector2 size = game.ExcaliburFont.MeasureString(nmbOfHousesDestroyed.ToString());
            // Drawn 5 pixels right of the crosshair, vertically centred in the bar plus a 5-pixel
            // downward offset.
            spriteBatch.DrawString(game.ExcaliburFont, nmbOfHousesDestroyed.ToString(), new Vector2(Variable.GUIBarXFirstElement + crossHairTexture.Width+5, Variable.GUIBarPosY + (Variable.GUIBarHeight-size.Y)/2f+5), Color.BlueViolet,
                            0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);




            // The scaled infinity sign is placed 5 pixels left of the ammo icon, which is
            // right-aligned to 90% of the screen width.
            spriteBatch.Draw(infiniteTexture, new Vector2(BomberMain.ScreenWidth * 0.9f - game.GUIAmmo.Width - 5f - Variable.infinityScale*infiniteTexture.Width, Variable.GUIBarPosY + (Variable.GUIBarHeight - Variable.infinityScale*infiniteTexture.Height)/2f), null, Color.BlueViolet,
                             0f, Vector2.Zero, Variable.infinityScale, SpriteEffects.None, 1f);

            spriteBatch.Draw(game.GUIAmmo, new Vector2(BomberMain.ScreenWidth * 0.9f - game.GUIAmmo.Width, Variable.GUIBarElementsY), null, Color.White,
                    0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
        }
    }
}
