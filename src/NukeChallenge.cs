/*
 * A timed challenge: once Running, twelve nuke balloons are placed in a 4 by 3 grid and a counter
 * runs. When a disarm event finds no crates left, the round ends and the counter's ticks become
 * the score. A detonation instead ends the round with a fixed one-hour score. LoadContent sets up
 * desert audio and background, the timer graphics and a time-based highscore before the base loads
 * its own content. Draw advances and prints the counter, and the overridden FillGUIBar shows an
 * infinity sign beside the ammo icon.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber
{
    public class NukeChallenge : Challenge
    {
        private bool onlyOnce1 = false;
        private bool onlyOnce2 = false;
        private Texture2D timer;
        private Texture2D infinitySymbol;

        private bool nukeDetonated = false;

        /// <summary>
        /// Also copied into HighScore.filNavn in Initialize and passed to LoadTimeHighScore in
        /// LoadContent.
        /// </summary>
        public static string highScoreFileName = "NukeHighscore.sav";
        private Vector2 timeCounterPlace2 = new Vector2(20, BomberMain.ScreenHeight * 0.885f + 8);

        private int numberOfHorizontalNukes = 4;
        private int numberOfVerticalNukes = 3;
        private int spaceToLeftAndRight = 100;
        private int pixelsToTopOfScreen = 50;
        private int verticalPixelSpan = 300;
        private Vector2 timeCounterPlace = new Vector2(BomberMain.ScreenWidth * 0.64f - 300, BomberMain.ScreenHeight * 0.885f + 8);
        private Color counterColor = Color.AliceBlue;
        private bool isCounterActivated = true;
        /// <summary>
        /// Elapsed play time; it grows in Draw rather than Update, while Running and not paused.
        /// </summary>
        private TimeSpan counter = TimeSpan.Zero;

        public NukeChallenge(BomberMain game)
            : base(game)
        {
            game.NumberOfShots = 1000;
            briefText = "Time of Your Half-life! \n \n Disarm all nukes as fast as \n possible. \n \n If a nuke explodes, you're out!"; 
        }

        public override void Initialize()
        {
            HighScore.filNavn = highScoreFileName;
            // Both this handler and the base Challenge handler end up subscribed, since
            // base.Initialize adds its own.
            game.NukeDetonated += new EventHandler(NukeDetonatedHandler);
            game.nukeDisarmed += new EventHandler(game_nukeDisarmed);
            base.Initialize();
        }

        void game_nukeDisarmed(object sender, EventArgs e)
        {
            // onlyOnce1 keeps the round from ending before the grid exists. The score is the
            // counter's ticks at this moment, and the counter stops.
            if (onlyOnce1 && BomberMain.ExistingCrates.Count == 0)
            {
                State = States.GameOver;
                score = counter.Ticks;
                isCounterActivated = false;
            }
        }
        public void NukeDetonatedHandler(object sender, EventArgs e)
        {
            if (!onlyOnce2)
            {
                // 10 × 60 × 60 × 100 × 10,000 = 36,000,000,000 ticks, one hour as a TimeSpan. The
                // leading 10L keeps the product in long arithmetic, since an int cannot hold it.
                // onlyOnce2 stops a later detonation from changing the score.
                score = 10L * 60 * 60 * 100 * 10000;
                State = States.GameOver;
                onlyOnce2 = true;
                nukeDetonated = true;
            }
        }
        protected override void LoadContent()
        {
            game.toonBackground = game.Content.Load<Texture2D>("BackGrounds/NukeBaggrund");
            game.RankSound = new SoundBank(game.ulriksEngine, "Content\\AudioXBOX\\rank3Sound.xsb");
            game.RankWave = new WaveBank(game.ulriksEngine, "Content\\AudioXBOX\\rank3Wave.xwb");
            game.toonBackground = game.Content.Load<Texture2D>("BackGrounds/NukeBaggrund");
            game.ambientBackgroundLoopName = "desertLoop";
            game.ambient1CueName = "ambientBirdsDesert";
            game.ambient2CueName = "ambientInsectsDesert";

            game.ambient1 = game.RankSound.GetCue("ambientBirdsDesert");
            game.ambient2 = game.RankSound.GetCue("ambientInsectsDesert");
            game.ambient1Activated = game.ambient2Activated = true;

            timer = game.Content.Load<Texture2D>("Timer");
            infinitySymbol = game.Content.Load<Texture2D>("infinity");
            // Must exist before the base Update reaches GameOver and calls IsAHighscore.
            Challenge.highscore = new TimeHighScore(TimeSpan.Zero);
            LoadTimeHighScore loadHighscore = new LoadTimeHighScore(game, highScoreFileName);
            // Loads the infinity texture used by FillGUIBar and the tune for the ShowHighscore
            // screen.
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            if (State == States.Running && !onlyOnce1)
            {
                // With ScreenWidth 1280, spaceBetween = 1080 / 3 = 360 and pixelsBetweenVertical =
                // 300 / 2 = 150. That gives x = 100, 460, 820, 1180 and y = 50, 200, 350. Both
                // counts must be at least 2, or these divisions fail.
                int spaceBetween = (BomberMain.ScreenWidth - (2 * spaceToLeftAndRight)) / (numberOfHorizontalNukes - 1);
                int pixelsBetweenVertical = verticalPixelSpan / (numberOfVerticalNukes - 1);

                for (int i = 0; (i < numberOfVerticalNukes); i++)
                {
                    for (int j = 0; j < numberOfHorizontalNukes; j++)
                    {
                        new NukeBalloon(game, new Vector2(spaceToLeftAndRight + (j * spaceBetween), pixelsToTopOfScreen + (i * pixelsBetweenVertical)), Vector2.Zero, 0.0f, "ToonBalloon", 1);
                    }
                }
                onlyOnce1 = true;
            }
            base.Update(gameTime);
        }
        public override void Draw(GameTime gameTime)
        {
            if (State == States.Running)
            {
                // Set again on every Running frame and turned off only while paused, so the
                // counter skips paused frames and resumes afterwards.
                isCounterActivated = true;
                    if (BomberMain.State == Bomber.States.Paused)
                        isCounterActivated = false;
                if (isCounterActivated)
                    counter += gameTime.ElapsedGameTime;

                spriteBatch.Draw(timer, new Vector2(Variable.GUIBarXFirstElement, Variable.GUIBarPosY + (Variable.GUIBarHeight - timer.Height) / 2), null, Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1);

                // Builds minutes:seconds:hundredths, so 65.042 seconds shows as 1:05:04. Minutes
                // comes from TimeSpan.Minutes, so whole hours are dropped.
                string countString = "";
                countString += counter.Minutes.ToString();
                if (counter.Seconds < 10)
                {
                    countString += ":" + "0" + counter.Seconds.ToString();
                }
                else
                    countString += ":" + counter.Seconds.ToString();
                if (counter.Milliseconds < 100)
                {
                    countString += ":" + "0" + (counter.Milliseconds / 10).ToString();
                }
                else
                    countString += ":" + (counter.Milliseconds / 10).ToString();
                // Doubled to match the scale of 2 given to DrawString, so the vertical centring
                // uses the height as drawn.
                Vector2 size = game.BriefFont.MeasureString(countString) * 2f;
                spriteBatch.DrawString(game.BriefFont, countString, new Vector2(Variable.GUIBarXFirstElement + timer.Width + 5, Variable.GUIBarPosY + (Variable.GUIBarHeight - size.Y) / 2 - 2), Color.BlueViolet,
                    0.0f, Vector2.Zero, 2f, SpriteEffects.None, 1f);
                
            }

            base.Draw(gameTime);
        }
        
         /// <summary>
         /// Replaces the base labels entirely. It draws only the bar, the ammo icon at nine tenths
         /// of the screen width minus its own width, and the infinity sign just left of it. The
         /// sign is scaled by Variable.infinityScale, sits 5 pixels away and is vertically centred
         /// in the bar.
         /// </summary>
         protected override void FillGUIBar()
        {

            //tegner GUIBaren nederst på skærmbilledet
            spriteBatch.Draw(game.GUIBar, new Rectangle(0, Variable.GUIBarPosY, BomberMain.ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.9f);
            spriteBatch.Draw(infiniteTexture, new Vector2(0.9f * BomberMain.ScreenWidth - game.GUIAmmo.Width-5-Variable.infinityScale*infiniteTexture.Width, Variable.GUIBarPosY + (Variable.GUIBarHeight - Variable.infinityScale * infiniteTexture.Height)/2)
                , null, Color.BlueViolet, 0.0f, Vector2.Zero, Variable.infinityScale, SpriteEffects.None, 1);
            spriteBatch.Draw(game.GUIAmmo, new Vector2(0.9f*BomberMain.ScreenWidth - game.GUIAmmo.Width, Variable.GUIBarElementsY),
                        null, Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1);

        }
        
    }
}
