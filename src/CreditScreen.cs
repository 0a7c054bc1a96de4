/*
 * Shows a pop-up credits screen: a cropped background, a gradient panel and the credits image on
 * top. It fades in and out over 0.2 seconds each way. It closes when Enter is released or B is
 * pressed on the current player's controller.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber
{
    class CreditScreen : GameScreen
    {
        #region Fields

        string message;
        Texture2D creditScreen, gradientTexture;
        Texture2D background;
        InputHandler input;
        BomberMain game;
        #endregion
        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public CreditScreen(InputHandler input, BomberMain game, string message, bool includeUsageText)
        {
            this.game = game;
            this.input = game.input;
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        public override void LoadContent()
        {
            background = game.Content.Load<Texture2D>("BackGrounds/ToonBackground");
            creditScreen = game.Content.Load<Texture2D>("Menu/Credits");
            gradientTexture = game.Content.Load<Texture2D>("Menu/MenuGradient");
        }
        #endregion

        #region Update and Draw

        /// <summary>
        /// Responds to user input, closing the screen.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,bool coveredByOtherScreen)
        {
            // Either input closes the screen. Enter must be released rather than held, and only
            // the current player's B button counts.
            if (input.KeyboardState.HasReleasedKeyOnce(Keys.Enter) || input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.B))
                ExitScreen();
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        /// <summary>
        /// Draws the credits.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // The source rectangle takes the 800x400 strip starting at y 200 and stretches it over
            // the whole 800x600 screen, at layer depth 0.5.
            ScreenManager.spriteBatch.Draw(background, new Rectangle(0, 0, 800, 600), new Rectangle(0, 200, 800, 400), Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.5f);

            // A 600x440 panel at (100, 80) frames the credits image.
            ScreenManager.spriteBatch.Draw(gradientTexture, new Rectangle(100, 80, 600, 440), Color.White);

            // The credits image's top-left corner sits inside the panel, 110 pixels in and 10
            // pixels down from its corner.
            Vector2 textPlace = new Vector2(210, 90);            
            ScreenManager.spriteBatch.Draw(creditScreen, textPlace, Color.White);
        }


        #endregion
    }
}
