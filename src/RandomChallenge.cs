/*
 * Runs an endless challenge that keeps spawning dollar and red-cross balloons until a dollar
 * balloon escapes. Initialize subscribes to BalloonFlewOutOfScreen and loads the stored high
 * score. While Running, Update calls BalloonGenerator; once GameOver is set, it copies game.Points
 * into score. BalloonGenerator picks a random delay, side, height and speed for each balloon.
 * Every ten seconds of play it makes later balloons arrive sooner, move faster and turn red more
 * often. FillGUIBar draws the points and, in place of a shot count, an infinity symbol beside the
 * ammo icon.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber
{
    public class RandomChallenge : Challenge
    {
        
        #region Fields
        public static string randomHighScore = "RandomHighscore.sav";
        Random random = new Random();
        float nextTime;
        /// <summary>
        /// Difficulty settings applied at each step: both spawn-delay bounds shift by -0.07, both
        /// speed limits rise by 5, and the red chance rises by one percentage point.
        /// </summary>
        int secondBetweenRandomStregthen = 10;
        float amountToDecreaseTimeBound = -.07f, lowerTimeBound1 = 2.5f, upperTimeBound1 = 3.5f;
        float generatorTime;
        int amountToIncreasePercentChanceRedBalloon = 1, percentChanceRedBalloons1 = 15;
        int amountToIncreaseVelocity = 5, maxVelocityX1 = 75, minVelocityX1 = 25, maxYStartPosition1 = 400, minYStartPosition1 = 50;
        Texture2D infinitySymbol;
        TimeSpan randomClock;
        TimeSpan strengthenInterval;
        /// <summary>
        /// False means a new spawn delay must be drawn on the next generator call.
        /// </summary>
        bool onlyOnceNextTime;
        #endregion


        public RandomChallenge(BomberMain game)
            : base(game)
        {
            briefText =
              "Pop Till You Drop! \n \n" +
              " Stop all the green balloons. \n \n" +
              " Your objective is to get as many \n" +
              " points as possible by picking up \n" +
              " crates. \n \n" +
              " If you hit a crate or a red \n" +
              " balloon, you're out!";


            strengthenInterval = new TimeSpan(0, 0, secondBetweenRandomStregthen);
            game.Points = 0;
            // The shot count is this large; the HUD shows an infinity symbol for ammo rather than
            // the number.
            game.NumberOfShots = 100000;
        }

        #region Initialize
        /// <summary>
        /// Initializes the game up.
        /// </summary>
        public override void Initialize()
        {
            game.BalloonFlewOutOfScreen += new EventHandler(game_BalloonFlewOutOfScreen);
            // The static file name is set first, then highscore starts as HighScore(0) and is
            // passed by ref to LoadHighScore to be filled.
            HighScore.filNavn = "RandomHighscore.sav";
            highscore = new HighScore(0);
            new LoadHighScore(game, randomHighScore, ref highscore);



            base.Initialize();

        }

        /// <summary>
        /// This method receives an event raised from a balloon, that the balloon is out of the screen.
        /// We then check if the balloon that called this event was a DollarBalloon. If it was, we raise
        /// the event that the player missed the balloon.
        /// </summary>
        void game_BalloonFlewOutOfScreen(object sender, EventArgs e)
        {
            // Only an escaping dollar balloon ends the run; red-cross balloons may leave the
            // screen. The sender is cast with as, so it is expected to be a Balloon.
            if ((sender as Balloon).BalloonType == Balloon.BalloonTypes.DollarBalloon)
            {
                State = States.GameOver;
            }
        }
        #endregion

        #region LoadContent
        protected override void LoadContent()
        {
            // Audio banks and ambient cues come from fixed content paths; both ambient cues are
            // switched on and marshLoop is named as the background loop.
            game.RankSound = new SoundBank(game.ulriksEngine, "Content\\AudioXBOX\\rank1Sound.xsb");
            game.RankWave = new WaveBank(game.ulriksEngine, "Content\\AudioXBOX\\rank1Wave.xwb");
            game.ambient1CueName = "ambientBirds";
            game.ambient2CueName = "ambientInsects";
            game.ambient1 = game.RankSound.GetCue(game.ambient1CueName);
            game.ambient2 = game.RankSound.GetCue(game.ambient2CueName);
            game.ambient1Activated = game.ambient2Activated = true;
            game.ambientBackgroundLoopName = "marshLoop";

            game.toonBackground = game.Content.Load<Texture2D>("BackGrounds/ToonBackground");
            infinitySymbol = game.Content.Load<Texture2D>("infinity");
            base.LoadContent();
        }
        #endregion

        #region Update
        public override void Update(GameTime gameTime)
        {


            if (State == States.Running)
            {
                BalloonGenerator(gameTime);
            }

            if (State == States.GameOver)
            {
                // Repeated on each frame while in GameOver, so score holds the final point total.
                score = game.Points;
                
            }
            base.Update(gameTime);
        }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
        #endregion

        #region GUI


        protected override void FillGUIBar()
        {
            #region GUIBar
            spriteBatch.Draw(game.GUIBar, new Rectangle(0, Variable.GUIBarPosY, BomberMain.ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.9f);

            
            spriteBatch.Draw(game.GUIDollars_green, new Vector2(Variable.GUIBarXFirstElement, Variable.GUIBarElementsY), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);

            spriteBatch.DrawString(game.ExcaliburFont, game.Points.ToString(), new Vector2(Variable.GUIBarXFirstElement + game.GUIDollars_green.Width + 5, Variable.GUIBarElementsY), Color.BlueViolet, 0,
                Vector2.Zero, 1f, SpriteEffects.None, 0.95f);


            // The infinity icon sits left of the ammo icon with a 5-pixel gap. Its x is 0.9 times
            // ScreenWidth minus the ammo width, minus 5, minus the scaled icon width. Its y
            // centres the scaled icon within the bar height.
            spriteBatch.Draw(infiniteTexture, new Vector2(0.9f*BomberMain.ScreenWidth-game.GUIAmmo.Width-5 - Variable.infinityScale*infiniteTexture.Width,
                Variable.GUIBarPosY + (Variable.GUIBarHeight - Variable.infinityScale * infiniteTexture.Height) / 2),
                null, (Color.BlueViolet), 0, Vector2.Zero, Variable.infinityScale, SpriteEffects.None, 1);

            spriteBatch.Draw(game.GUIAmmo, new Vector2(0.9f * BomberMain.ScreenWidth-game.GUIAmmo.Width, Variable.GUIBarElementsY), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 1f);

            
            #endregion

        }
        #endregion




        #region Balloon Generator



        public void BalloonGenerator(GameTime gameTime)
        {
            if (!onlyOnceNextTime)
            {
                // The delay is lower + (upper - lower) * r / 100, with r from 0 to 100, so it
                // falls within the bounds in 1% steps. For example, with bounds 2.5 and 3.5 and r
                // = 40, the next balloon comes after 2.9 seconds.
                nextTime = ((upperTimeBound1 - lowerTimeBound1) / 100 * random.Next(0, 101) + lowerTimeBound1);
                onlyOnceNextTime = true;
            }



            // generatorTime measures time since the last spawn; randomClock measures time since
            // the last difficulty step.
            generatorTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
            randomClock += gameTime.ElapsedGameTime;

            if (generatorTime > nextTime)
            {
                // Next(0, 101) yields 0 to 100. With a chance of 15, the values 0 to 15 (16 of
                // 101, about 15.8%) produce a red-cross balloon.
                bool noRedBalloons = random.Next(0, 101) > percentChanceRedBalloons1;
                int leftOrRight = random.Next(0, 2);

                if (noRedBalloons)
                {
                    switch (leftOrRight)
                    {
                        // Balloons start 300 pixels beyond the chosen edge and head toward the
                        // other side. Because Next excludes its upper limit, the height ranges
                        // from 50 to 399 and the speed from 25 to 74. The new balloons are not
                        // stored in this class.
                        case 0: new DollarBalloon(game, new Vector2(-300, random.Next(minYStartPosition1, maxYStartPosition1)), new Vector2(random.Next(minVelocityX1, maxVelocityX1), 0), 0, "ToonBalloon", 1, 0); break;
                        case 1: new DollarBalloon(game, new Vector2(BomberMain.ScreenWidth + 300, random.Next(minYStartPosition1, maxYStartPosition1)), new Vector2(-random.Next(minVelocityX1, maxVelocityX1), 0), 0, "ToonBalloon", 1, 0); break;
                    }
                }

                else
                {
                    switch (leftOrRight)
                    {
                        case 0: new RedCrossBalloon(game, new Vector2(-300, random.Next(minYStartPosition1, maxYStartPosition1)), new Vector2(random.Next(minVelocityX1, maxVelocityX1), 0), 0, "ToonBalloon", 1, 0); break;
                        case 1: new RedCrossBalloon(game, new Vector2(BomberMain.ScreenWidth + 300, random.Next(minYStartPosition1, maxYStartPosition1)), new Vector2(-random.Next(minVelocityX1, maxVelocityX1), 0), 0, "ToonBalloon", 1, 0); break;
                    }
                }


                // Reset so the next call draws a fresh delay and timing restarts from zero.
                generatorTime = 0;
                onlyOnceNextTime = false;
            }




            // Getting randomened stregthen:
            if (randomClock > strengthenInterval)
            {
                // A step applies once more than ten seconds have passed. After ten steps, for
                // example, the delay bounds are about 1.8 and 2.8, speeds run from 75 to 124, and
                // the red chance is 25. Resetting randomClock to zero drops any time beyond the
                // interval.
                lowerTimeBound1 += amountToDecreaseTimeBound;
                upperTimeBound1 += amountToDecreaseTimeBound;
                minVelocityX1 += amountToIncreaseVelocity;
                maxVelocityX1 += amountToIncreaseVelocity;
                percentChanceRedBalloons1 += amountToIncreasePercentChanceRedBalloon;
                randomClock = TimeSpan.Zero;
            }
        }
        #endregion

    }
}
