#region File Description
//-----------------------------------------------------------------------------
// MessageBoxScreen.cs
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
#endregion

namespace Bomber
{
    /// <summary>
    /// A popup message box screen, used to display "are you sure?"
    /// confirmation messages.
    /// </summary>
    class MessageBoxScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// The text to show, with the usage lines appended when they were requested.
        /// </summary>
        string message;
        Texture2D gradientTexture;
        InputHandler input;
        BomberMain game;

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor automatically includes the standard "A=ok, B=cancel"
        /// usage text prompt.
        /// </summary>
        public MessageBoxScreen(InputHandler input, BomberMain game, string message, bool includeUsageText)
        {
            // The gaps after each "Press" are left for the A and B button icons that Draw places.
            const string usageText = "\n\nPress       to continue" +"\nPress       to go back";
            this.game = game;
            // Input comes from game.input; the input parameter is never read.
            this.input = game.input;

            if (includeUsageText)
            {
                this.message = message + usageText;
            }
            else
            {
                this.message = message;
            }

            // Because this is a popup, the screens beneath stay visible and Draw darkens them.
            IsPopup = true;

            // Both transitions last 0.2 s, which sets how fast TransitionAlpha fades the box in
            // and out.
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }


        /// <summary>
        /// Loads graphics content for this screen. This uses the shared ContentManager
        /// provided by the Game class, so the content will remain loaded forever.
        /// Whenever a subsequent MessageBoxScreen tries to load this same content,
        /// it will just get back another reference to the already loaded data.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            gradientTexture = content.Load<Texture2D>("gradient");
        }


        #endregion

        #region Handle Input


        /// <summary>
        /// Responds to user input, accepting or cancelling the message box.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Escape, and B below, close the popup with its transition and change nothing else.
            if (input.KeyboardState.HasReleasedKey(Keys.Escape))
            {
                ExitScreen();
            }

            // accept or cancel the message box	
            if (input.KeyboardState.HasReleasedKey(Keys.Enter) || 
                input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.A))
            {
                // Confirming resets the rank to Rookie, saves it and starts the level chosen for
                // that rank. It then removes this popup at once, without a transition, and
                // disables and hides ScreenBoss.
                Level.Rank = Level.Ranks.Rookie;
                game.SaveGame(Level.Rank);
                game.StartLevel(game.GetStartLevelFromRank(Level.Rank));
                game.ScreenBoss.RemoveScreen(this);
                game.ScreenBoss.Enabled = game.ScreenBoss.Visible = false;
            }

            if (input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.B))
            {
                ExitScreen();
            }           
            
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);


        }


        #endregion

        #region Draw


        /// <summary>
        /// Draws the message box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // First the back buffer is faded by two thirds of TransitionAlpha, which darkens the
            // screens below before the box is drawn.
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;

            // Darken down any other screens that were drawn beneath the popup.
            ScreenManager.FadeBackBufferToBlack(TransitionAlpha * 2 / 3);


            // Center the message text in the viewport.
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            // Centres the text. Example: an 800 by 600 viewport and a 400 by 100 message give a
            // position of (200, 250).
            Vector2 viewportSize = new Vector2(viewport.Width, viewport.Height);
            Vector2 textSize = font.MeasureString(message);
            Vector2 textPosition = (viewportSize - textSize) / 2;

            // The background includes a border somewhat larger than the text itself.
            const int hPad = 32;
            const int vPad = 16;

            // Padding makes the box larger than the text; for that message the rectangle is (168,
            // 234, 464, 132).
            Rectangle backgroundRectangle = new Rectangle((int)textPosition.X - hPad,
                                                          (int)textPosition.Y - vPad,
                                                          (int)textSize.X + hPad * 2,
                                                          (int)textSize.Y + vPad * 2);

            // Alpha follows TransitionAlpha, so the box and the text fade with the popup.
            Color color = new Color(160, 255, 255, (int)TransitionAlpha);
            spriteBatch.Draw(gradientTexture, backgroundRectangle, color);
            spriteBatch.DrawString(font, message, textPosition, color);
            // The button icons use fixed screen positions at 0.75 scale and full opacity,
            // independent of textPosition and TransitionAlpha.
            spriteBatch.Draw(game.xboxButtonA, 
                new Vector2(300, 315), null, Color.White, 
                0, Vector2.Zero, .75f, SpriteEffects.None, 1);
            spriteBatch.Draw(game.xboxButtonB,
                new Vector2(300, 352), null, Color.White,
                0, Vector2.Zero, .75f, SpriteEffects.None, 1);

        }

        #endregion
    }
}
