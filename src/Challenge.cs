/*
 * Runs a challenge round's screens as a state machine held in the static State: the briefing while
 * in Introduction, a game-over screen, name entry for a new highscore, and the highscore table
 * with looping music. Update does each state's one-time work behind per-instance flags. It moves
 * from GameOver to Highscore or ShowHighscore, and from ShowHighscore back to the menu, when Enter
 * is released or Back is pressed. Draw paints what belongs to the current state, and while Running
 * it fills the bottom bar through the virtual FillGUIBar. Neither score nor the static highscore
 * is set in this class; NukeChallenge sets both.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;


namespace Bomber
{
    public class Challenge : DrawableGameComponent
    {
        public enum States { Introduction, Running, GameOver, Highscore, ShowHighscore};
        /// <summary>
        /// Static, so the value outlives any one Challenge and is written by subclasses as well. It
        /// has to be back at Introduction before a new challenge starts, which the ShowHighscore
        /// exit in Update takes care of.
        /// </summary>
        public static States State;
        protected SpriteBatch spriteBatch;
        protected BomberMain game;
        protected string briefText;
        bool onlyOnce3 = false;
        Song highscoreTune;
        bool onlyOnceBrief = false;
        bool onlyOnceCheckIfHighscore = false;
        bool gotHighscore = false;
        bool onlyOncePutInHighscore = false;
        bool onlyOnce1 = false;
        bool onlyOnce2 = false;
        protected Texture2D infiniteTexture;
        TimeSpan time1 = new TimeSpan(0, 0, 3);

        /// <summary>
        /// Checked by highscore.IsAHighscore and stored by PutScoreIntoHighscore. Its unit is
        /// whatever the subclass puts in: elapsed TimeSpan ticks in NukeChallenge.
        /// </summary>
        protected long score;
        InputHandler input;
        /// <summary>
        /// Must be assigned before State reaches GameOver, because Update calls IsAHighscore on it
        /// with no null check. NukeChallenge.LoadContent assigns a TimeHighScore.
        /// </summary>
        public static HighScore highscore;

        public Challenge(BomberMain game)
            : base(game)
        {
            this.game = game;
            // Each new challenge starts with the game's point count at zero.
            game.Points = 0;
        }

        public override void Initialize()
        {
            game.NukeDetonated += new EventHandler(game_NukeDetonated);
            spriteBatch = (SpriteBatch)game.Services.GetService(typeof(SpriteBatch));
            input = game.input;
            // Needs game.Tanken to exist already, since the rank branches write its offsets.
            InitializeRankSymbol();
            base.Initialize();
        }
        protected override void LoadContent()
        {
            infiniteTexture = game.Content.Load<Texture2D>("infinity");
            highscoreTune = game.Content.Load<Song>("MP3 Tunes/highscore_music_loop");
        }
        public override void Update(GameTime gameTime)
        {
            KeyboardState keyboardState = Keyboard.GetState();
            if (State == States.Introduction)
            {
                // Called on every frame while State is Introduction; nothing in this class moves
                // State on to Running.
                BomberMain.Brief(briefText);
            }
            else
                if (State == States.GameOver)
                {
                    // The first GameOver frame freezes the scene. It decides once whether the
                    // score qualifies and plays the fanfare, stops the tank unless it is already
                    // self-destroying or burned, and zeroes every cannonball's velocity. A
                    // self-destroying tank never earns a highscore, even with a qualifying score.
                    if (!onlyOnce1)
                    {
                        if (highscore.IsAHighscore(score) && game.Tanken.State != Tank.TankStates.SelfDestroying)
                        {
                            gotHighscore = true;
                            game.GameSound.PlayCue("accomplishedFanfare");
                        }
                        if (game.Tanken.State != Tank.TankStates.SelfDestroying && game.Tanken.State != Tank.TankStates.Burned)
                            game.Tanken.StopTank();
                        foreach (CannonBall cannonball in BomberMain.ExistingCannonBalls)
                        {
                            cannonball.velocity = Vector2.Zero;
                        }
                        onlyOnce1 = true;
                    }
                    game.input.Update(gameTime);
                    // Enter has to be released, not just held, before the screen moves on.
                    if (game.input.KeyboardState.HasReleasedKey(Keys.Enter) || input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.Back))
                    {
                        // Only a qualifying score goes to name entry; any other score goes
                        // straight to the table.
                        if (gotHighscore)
                        {
                            State = States.Highscore;
                        }
                        else
                        {
                            State = States.ShowHighscore;
                        }
                        
                    }


                }

                else
                {
                    //XNA 3.0-tilføjelse. Giver flag til at outputte til highscore på ny side.
                    if (State == States.Highscore && !onlyOncePutInHighscore)
                    {
                        // Runs on the first Highscore frame only, so the score is inserted exactly
                        // once however many frames name entry lasts.
                        highscore.PutScoreIntoHighscore(score);
                        onlyOncePutInHighscore = true;
                    }
                    if (State == States.ShowHighscore)
                    {

                        // Starts the tune on the first ShowHighscore frame, with repeating
                        // switched on before Play.
                        if (!onlyOnce2)
                        {
                            // plays the highscore music
                            MediaPlayer.IsRepeating = true;
                            MediaPlayer.Play(highscoreTune);
                            onlyOnce2 = true;
                        }

                        game.input.Update(gameTime);
                        if (game.input.KeyboardState.HasReleasedKey(Keys.Enter) || input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.Back))
                        {
                            // Stops the music and resets the static State to Introduction before
                            // going to the menu, so the next challenge opens with its briefing.
                            MediaPlayer.Stop();
                            State = Challenge.States.Introduction;
                            game.StopSound();
                            game.GoToMenu();
                        }
                    }

                }
        }
        /// <summary>
        /// Draws into the shared SpriteBatch without calling Begin or End, so it must run while
        /// that batch is begun.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (State == States.Running)
            {
                FillGUIBar();
            }   
            if (State == States.GameOver)
            {

                spriteBatch.Draw(game.toonBackground, game.toonBackgroundDestinationRectangle, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, Variable.backgroundLayer);

                //tegner GUIBaren nederst på skærmbilledet
                spriteBatch.Draw(game.GUIBar, new Rectangle(0, Variable.GUIBarPosY, BomberMain.ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.9f);
                if (gotHighscore)
                    game.DrawOverlay("Game Over \n You got a highscore!");
                else
                {
                    game.DrawOverlay("Game Over");
                }
                

                //Sættes i slutningen, da den skal ligge over GUIBaren
                spriteBatch.Draw(game.pressAToContinue, new Vector2((BomberMain.ScreenWidth - game.pressAToContinue.Width) / 2, Variable.GUIBarPosY + (Variable.GUIBarHeight - game.pressAToContinue.Height) / 2),
                        null, Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
                //tegner GUIBaren nederst på skærmbilledet
                spriteBatch.Draw(game.GUIBar, new Rectangle(0, Variable.GUIBarPosY, BomberMain.ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.9f);

                // Runs on every GameOver frame, so balloons and crates that appear after the round
                // ended are disabled as well.
                foreach (Balloon balloon in BomberMain.ExistingBalloons)
                    balloon.Enabled = false;
                foreach (Crate crate in BomberMain.ExistingCrates)
                    crate.Enabled = false;
                
            }
            else
                if (State == States.ShowHighscore)
                {
                    //tegner GUIBaren nederst på skærmbilledet
                    spriteBatch.Draw(game.GUIBar, new Rectangle(0, Variable.GUIBarPosY, BomberMain.ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.9f);
                    spriteBatch.Draw(game.pressAToContinue, new Vector2((BomberMain.ScreenWidth - game.pressAToContinue.Width) / 2, Variable.GUIBarPosY + (Variable.GUIBarHeight - game.pressAToContinue.Height) / 2),
                        null, Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
                    highscore.DrawHighscore(spriteBatch, game);
                }
            if (State == States.Highscore)
            {
                // Centres the prompt on ScreenCenter.X by subtracting half its measured width; its
                // height on screen is fixed at 400.
                Vector2 stringSize = game.ExcaliburFont.MeasureString("Enter your name");
                spriteBatch.DrawString(game.ExcaliburFont,"Enter your name", new Vector2(game.ScreenCenter.X - (stringSize.X / 2), 400), Color.Orange, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 1);
                highscore.DrawHighscore(spriteBatch, game);
            }
            base.Draw(gameTime);
        }

        /// <summary>
        /// Lays out three columns in the bottom bar, each with a label and a value: left at a
        /// fortieth of the screen width, centred, and near the right edge at (width − text width) ×
        /// 39/40. With a screen 1280 wide and a label 80 wide, that right column starts at 1170.
        /// Labels sit a fifth of the bar's spare height below its top, and values sit four fifths
        /// down plus 8 pixels. With a bar 100 high and text 30 high, that puts labels 14 and values
        /// 64 pixels below the top.
        /// </summary>
        protected virtual void FillGUIBar()
        {

            string printThis = "Points";
            Vector2 size = game.ExcaliburFont.MeasureString(printThis);

            spriteBatch.DrawString(game.ExcaliburFont, printThis, new Vector2(BomberMain.ScreenWidth / 40, BomberMain.ScreenHeight - game.GUIBarHeight + (game.GUIBarHeight - size.Y) / 5), Color.Black, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 0.95f);

            printThis = "Ammo";
            Vector2 tempSize = game.ExcaliburFont.MeasureString(printThis);
            spriteBatch.DrawString(game.ExcaliburFont, printThis, new Vector2((BomberMain.ScreenWidth - tempSize.X) * 39.0f / 40.0f, BomberMain.ScreenHeight - game.GUIBarHeight + (game.GUIBarHeight - tempSize.Y) / 5), Color.Black, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 0.95f);

            printThis = "Level";
            Vector2 size1 = game.ExcaliburFont.MeasureString(printThis);
            spriteBatch.DrawString(game.ExcaliburFont, printThis, new Vector2((BomberMain.ScreenWidth - size1.X) / 2, BomberMain.ScreenHeight - game.GUIBarHeight + (game.GUIBarHeight - size1.Y) / 5), Color.Black, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 0.95f);

            Vector2 size2 = game.ExcaliburFont.MeasureString(game.Points.ToString());
            spriteBatch.DrawString(game.ExcaliburFont, game.Points.ToString(), new Vector2(BomberMain.ScreenWidth / 40, BomberMain.ScreenHeight - game.GUIBarHeight + (game.GUIBarHeight - size2.Y) * 4 / 5 + 8), Color.BlueViolet, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 0.95f);

            Vector2 size3 = game.ExcaliburFont.MeasureString(Level.Rank.ToString());
            spriteBatch.DrawString(game.ExcaliburFont, Level.Rank.ToString(), new Vector2((BomberMain.ScreenWidth - size3.X) / 2, BomberMain.ScreenHeight - game.GUIBarHeight + (game.GUIBarHeight - size3.Y) * 4 / 5 + 8), Color.BlueViolet, 0.0f, Vector2.Zero, 1, SpriteEffects.None, 0.95f);

            
            string shotsString = game.numberOfShots.ToString();
            Vector2 size4 = game.ExcaliburFont.MeasureString(shotsString);
            spriteBatch.DrawString(game.ExcaliburFont, game.numberOfShots.ToString(), new Vector2((BomberMain.ScreenWidth - size4.X) * 39.0f / 40.0f, BomberMain.ScreenHeight - game.GUIBarHeight + (game.GUIBarHeight - size4.Y) * 4 / 5 + 8), Color.BlueViolet, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, 1);
        }

        /// <summary>
        /// Acts only while a level is current; with CurrentLevel null, detonations are left to
        /// other handlers such as NukeChallenge.NukeDetonatedHandler.
        /// </summary>
        void game_NukeDetonated(object sender, EventArgs e)
        {
            if (game.CurrentLevel != null)
            {
                game.MissionFailed();
            }
        }
        /// <summary>
        /// Rookie has no branch, so for it the insignia stays as it was. For every other rank, the
        /// east offset is the west offset moved 13 pixels right at the same height.
        /// Level.LoadRankContent sets the same textures and offsets.
        /// </summary>
        public void InitializeRankSymbol()
        {
            if (Level.Rank == Level.Ranks.Sergeant)
            {
                Tank.tankInsignia = game.Content.Load<Texture2D>("RankSymbols/TankRankSergeant");
                game.Tanken.offSetWest = new Vector2(3, 37);
                game.Tanken.offSetEast = new Vector2(16, 37);
            }
            if (Level.Rank == Level.Ranks.Lieutenant)
            {
                Tank.tankInsignia = game.Content.Load<Texture2D>("RankSymbols/TankRankLieutenant");
                game.Tanken.offSetWest = new Vector2(0, 37);
                game.Tanken.offSetEast = new Vector2(13, 37);
            }
            if (Level.Rank == Level.Ranks.Captain)
            {
                Tank.tankInsignia = game.Content.Load<Texture2D>("RankSymbols/TankRankCaptain");
                game.Tanken.offSetWest = new Vector2(5, 34);
                game.Tanken.offSetEast = new Vector2(18, 34);
            }
            if (Level.Rank == Level.Ranks.Major)
            {
                Tank.tankInsignia = game.Content.Load<Texture2D>("RankSymbols/TankRankMajor");
                game.Tanken.offSetWest = new Vector2(6, 37);
                game.Tanken.offSetEast = new Vector2(19, 37);
            }
        }
    }
}
