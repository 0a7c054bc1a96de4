/*
 * Shows the four challenge high-score tables as a popup screen laid out in a two-by-two grid. The
 * constructor creates a LoadAllHighscores object and subscribes to its LoadFinished event. That
 * handler copies three point tables and one time table into fields and sets _finishedLoading.
 * Until the flag is set, Draw renders nothing. After that, each frame draws every table into its
 * own offscreen render target, switches back to the back buffer, and draws the background, the
 * four title images and the four table images. Pressing Enter or B starts the 0.2 second exit
 * transition.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Bomber
{
    class ChallengeHighScore : GameScreen
    {
        private States _state;
        private LoadAllHighscores _loadAllHighscores;
        /// <summary>
        /// Filled only by the load-finished handler. Index 2 is drawn in the bottom-right cell,
        /// while the bottom-left cell holds the time table.
        /// </summary>
        HighScore[] highScores;
        TimeHighScore nukeChalHighScore;
        /// <summary>
        /// One offscreen target per grid cell, created in the constructor and disposed in
        /// UnloadContent. Slot 2 holds the time table and slot 3 holds highScores[2].
        /// </summary>
        RenderTarget2D[] tableRenderTargets;
        private LoadHighScore loader1;
        private LoadHighScore loader2;
        private LoadHighScore loader3;
        private LoadTimeHighScore loaderTime1;
        /// <summary>
        /// Draw checks this flag before touching highScores or nukeChalHighScore, so those fields
        /// are never dereferenced before the handler has assigned them.
        /// </summary>
        private bool _finishedLoading;
        private readonly bool[] osteSvamp = new bool[4];
        
        private string message;
        private Texture2D gradientTexture;
        Texture2D[] names;

        InputHandler input;
        private BomberMain game;

        private Texture2D background;


        /// <summary>
        /// Marks the screen as a popup, so screens underneath need not transition off. The input
        /// field is taken from game.input rather than from the input argument.
        /// </summary>
        public ChallengeHighScore(InputHandler input, BomberMain game,
        string message, bool includeUsageText) 
        {
            this.game = game;
            this.input = game.input;
            IsPopup = true;

            highScores = new HighScore[3];
            tableRenderTargets = new RenderTarget2D[4];
            for (int i = 0; i < 4; i++)
            {
                // Each target is 800x600. Draw later samples only its top 800x415 region and
                // scales that into a grid cell.
                tableRenderTargets[i] = new RenderTarget2D(game.GraphicsDevice, 800, 600);
            }
            
            
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);

            _loadAllHighscores = new LoadAllHighscores(game);
            // The handler is the only place the tables and _finishedLoading are set.
            _loadAllHighscores.LoadFinished += _loadAllHighscores_LoadFinished;
        }

        /// <summary>
        /// Sets the flag, then copies the three point tables by index and the single time table
        /// from the loader.
        /// </summary>
        void _loadAllHighscores_LoadFinished(object sender, EventArgs e)
        {
            
            _finishedLoading = true;
            highScores[0] = _loadAllHighscores.HighScore[0];
            highScores[1] = _loadAllHighscores.HighScore[1];
            highScores[2] = _loadAllHighscores.HighScore[2];
            nukeChalHighScore = _loadAllHighscores.TimeHighScore;
        }

        public override void LoadContent()
        {

            // Title images are indexed by grid cell: 0 top-left, 1 top-right, 2 bottom-left, 3
            // bottom-right.
            names = new Texture2D[4];
            names[0] = game.Content.Load<Texture2D>("ChalHighscore/Chal1Title");
            names[1] = game.Content.Load<Texture2D>("ChalHighscore/Chal2Title");
            names[2] = game.Content.Load<Texture2D>("ChalHighscore/Chal3Title");
            names[3] = game.Content.Load<Texture2D>("ChalHighscore/Chal4Title");
            background = game.Content.Load<Texture2D>("BackGrounds/ToonBackground");

            ContentManager content = ScreenManager.Game.Content;
            gradientTexture = content.Load<Texture2D>("gradient");
        }

        public override void UnloadContent()
        {
            // Render targets are released here, so Draw must not run after UnloadContent.
            foreach (RenderTarget2D tableRenderTarget in tableRenderTargets)
            {
                tableRenderTarget.Dispose();
            }
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // With a non-zero TransitionOffTime, ExitScreen only sets IsExiting. The base Update
            // call below then moves the transition toward 1 and removes the screen when it gets
            // there.
            if (input.KeyboardState.HasReleasedKeyOnce(Keys.Enter) ||
                input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.B))
            {
                ExitScreen();
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

          
        }


        public override void Draw(GameTime gameTime)
        {
            if (_finishedLoading)
            {
            
                // Draw expects the caller to have already begun the shared batch. It ends that
                // batch so queued sprites go to the current target before the target changes.
                BomberMain.SpriteBatch.End();
                //Tegn Tank HS nr 1
                game.GraphicsDevice.SetRenderTarget(tableRenderTargets[0]);
                BomberMain.SpriteBatch.Begin();
                // Each table gets its own Begin/End pair so its sprites land in its own render
                // target.
                highScores[0].DrawHighscore(BomberMain.SpriteBatch, game);
                BomberMain.SpriteBatch.End();
                //Tegn Tank HS nr 2
                game.GraphicsDevice.SetRenderTarget(tableRenderTargets[1]);
                BomberMain.SpriteBatch.Begin();
                highScores[1].DrawHighscore(BomberMain.SpriteBatch, game);
                BomberMain.SpriteBatch.End();
                //Tegn Nuke
                game.GraphicsDevice.SetRenderTarget(tableRenderTargets[2]);
                BomberMain.SpriteBatch.Begin();
                // The time-based table goes into slot 2, which is drawn in the bottom-left cell.
                nukeChalHighScore.DrawHighscore(BomberMain.SpriteBatch, game);
                BomberMain.SpriteBatch.End();
                //Tegn Tower HS
                game.GraphicsDevice.SetRenderTarget(tableRenderTargets[3]);
                BomberMain.SpriteBatch.Begin();
                highScores[2].DrawHighscore(BomberMain.SpriteBatch, game);
                BomberMain.SpriteBatch.End();

                
                //Nu tegnes de på skærmen
                

                game.GraphicsDevice.SetRenderTarget(null);
                // SetRenderTarget(null) returns drawing to the back buffer. This batch is still
                // open when Draw returns, so the caller ends it.
                BomberMain.SpriteBatch.Begin();
                // Uses only the 800x400 top region of the background texture, at layer depth 0.1,
                // beneath the titles and tables at depth 1.
                BomberMain.SpriteBatch.Draw(background,
                    game.toonBackgroundDestinationRectangle,
                    new Rectangle(0, 0, 800, 400), Color.White,
                    0.0f, Vector2.Zero, SpriteEffects.None, 0.1f);
                ScreenManager.FadeBackBufferToBlack(60);

                //Titler--------
                BomberMain.SpriteBatch.Draw(names[0], new Rectangle(Variable.ChalleftMargin, Variable.ChalupperMargin,
                    Variable.ChalHighScoreWidth, Variable.ChaltitleHeight),
                    null, Variable.ChalTitleColor, 0f, Vector2.Zero, SpriteEffects.None, 1f);


                // The right column starts at left margin + cell width + horizontal gap.
                BomberMain.SpriteBatch.Draw(names[1], new Rectangle(Variable.ChalleftMargin + Variable.ChalHighScoreWidth + Variable.ChalXSpaceBetween,
                    Variable.ChalupperMargin , Variable.ChalHighScoreWidth, Variable.ChaltitleHeight),
                    null, Variable.ChalTitleColor, 0f, Vector2.Zero, SpriteEffects.None, 1f);

                // The bottom-row title sits at upper margin + title height + table height,
                // directly below the top-left table.
                BomberMain.SpriteBatch.Draw(names[2], new Rectangle(Variable.ChalleftMargin,
                    Variable.ChalupperMargin + Variable.ChaltitleHeight + Variable.ChalhighScoreHeight, Variable.ChalHighScoreWidth, Variable.ChaltitleHeight),
                    null, Variable.ChalTitleColor, 0f, Vector2.Zero, SpriteEffects.None, 1f);

                BomberMain.SpriteBatch.Draw(names[3], new Rectangle(Variable.ChalleftMargin + Variable.ChalHighScoreWidth + Variable.ChalXSpaceBetween,
                     Variable.ChalupperMargin + Variable.ChaltitleHeight+ Variable.ChalhighScoreHeight, Variable.ChalHighScoreWidth, Variable.ChaltitleHeight),
                    null, Variable.ChalTitleColor, 0f, Vector2.Zero, SpriteEffects.None, 1f);

                //Highscores-------
                BomberMain.SpriteBatch.Draw(tableRenderTargets[0], new Rectangle(Variable.ChalleftMargin,
                     Variable.ChalupperMargin + Variable.ChaltitleHeight, Variable.ChalHighScoreWidth, Variable.ChalhighScoreHeight),
                    new Rectangle(0, 0, 800, 415), Color.White,
                            0f, Vector2.Zero, SpriteEffects.None, 1f);

                // Top-row tables sit one title height below the upper margin, under their titles.
                BomberMain.SpriteBatch.Draw(tableRenderTargets[1], new Rectangle(Variable.ChalleftMargin + Variable.ChalHighScoreWidth + Variable.ChalXSpaceBetween,
                     Variable.ChalupperMargin + Variable.ChaltitleHeight, Variable.ChalHighScoreWidth, Variable.ChalhighScoreHeight),
                    new Rectangle(0, 0, 800, 415), Color.White,
                            0f, Vector2.Zero, SpriteEffects.None, 1f);

                // Bottom-row tables sit at upper margin + 2 × title height + table height, one
                // title height below the bottom-row titles.
                BomberMain.SpriteBatch.Draw(tableRenderTargets[2], new Rectangle(Variable.ChalleftMargin,
                    Variable.ChalupperMargin  + 2*Variable.ChaltitleHeight + Variable.ChalhighScoreHeight, Variable.ChalHighScoreWidth, Variable.ChalhighScoreHeight),
                    new Rectangle(0, 0, 800, 415), Color.White,
                            0f, Vector2.Zero, SpriteEffects.None, 1f);

                BomberMain.SpriteBatch.Draw(tableRenderTargets[3], new Rectangle(Variable.ChalleftMargin + Variable.ChalXSpaceBetween + Variable.ChalHighScoreWidth,
                    Variable.ChalupperMargin + 2*Variable.ChaltitleHeight + Variable.ChalhighScoreHeight, Variable.ChalHighScoreWidth, Variable.ChalhighScoreHeight),
                    new Rectangle(0, 0, 800, 415), Color.White,
                            0f, Vector2.Zero, SpriteEffects.None, 1f);


            }


        }

        private enum States
        {
            Loading,
            Running
        }
    }
}
