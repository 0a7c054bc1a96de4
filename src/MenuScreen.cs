#region File Description
//-----------------------------------------------------------------------------
// MenuScreen.cs
//
// Comments: Menu screens provide an interface that lets the user select from
// one of many menu entries. This class makes it easy to create
// menus similar to the ones used in the PC versions of many XNA games,
// but without having to modify this class at all, you can also override
// any part of the behaviour to build entirely custom menu styles.
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Bomber
{
    /// <summary>
    /// Base class for screens that contain a menu of options. The user can
    /// move up and down to select an entry, or cancel to back out of the screen.
    /// </summary>
    public abstract class MenuScreen : GameScreen
    {
        #region States, Fields, and Properties

        /// <summary>
        /// The input cooldown. inputCooldown counts down from this value, and HandleInput acts only
        /// once it drops below zero, so a held key or a tilted stick moves the selection at most once
        /// every 200 ms.
        /// </summary>
        private TimeSpan wait = new TimeSpan(0, 0, 0, 0, 200);
        private TimeSpan inputCooldown;

        /// <summary>
        /// Entries of the menu
        /// </summary>
        Color titleColor = Color.White;
        /// <summary>
        /// The entries in display order; selectedEntry indexes into this list.
        /// </summary>
        List<MenuEntry> menuEntries = new List<MenuEntry>();

        protected bool showMarketPlace = false;

        /// <summary>
        /// Reference to the game
        /// </summary>
        protected BomberMain c;

        /// <summary>
        /// Reference to the inputManager
        /// </summary>
        protected InputHandler input;

        /// <summary>
        /// Texture for the menu image
        /// </summary>
        private Texture2D menuGradient;

        /// <summary>
        /// Index used in navigating the menu
        /// </summary>
        private int selectedEntry = 0;

        /// <summary>
        /// Title of menu
        /// </summary>
        public string menuTitle;

        /// <summary>
        /// Menu options
        /// </summary>
        public IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public MenuScreen(BomberMain game, String menuTitle, InputHandler input)
        {
            this.c = game;
            this.menuTitle = menuTitle;
            this.input = input;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            // Starting with a full cooldown means that any input held while the screen opens is
            // ignored for its first 200 ms.
            inputCooldown = wait;
        }

        #endregion

        public override void LoadContent()
        {
            menuGradient = c.Content.Load<Texture2D>("Menu/MenuGradient");
            base.LoadContent();
        }

        /// <summary>
        /// Responds to user input, changing the selected entry and accepting
        /// or cancelling the menu.
        /// </summary>
        /// 
        public override void HandleInput(InputHandler input)
        {

            // Up and down test held state (IsKeyDown and stick tilt), so repeats are paced only by
            // the cooldown. Both can fire in the same pass if both directions are held.
            if (inputCooldown < TimeSpan.Zero)
            {
                // Move to the previous menu entry?
                if (input.KeyboardState.IsKeyDown(Keys.Up) ||
                   input.GamePads[c.currentPlayerIndex].ThumbSticks.Left.Y > 0 ||
                   input.ButtonHandler.WasButtonPressed(c.currentPlayerIndex, Buttons.DPadUp))
                {
                    c.GameSound.PlayCue("menuMove");
                    selectedEntry--;

                    // Wraps around: moving up from the first entry selects the last.
                    if (selectedEntry < 0)
                        selectedEntry = menuEntries.Count - 1;

                    inputCooldown = wait;
                }

                // Move to the next menu entry?
                if (input.KeyboardState.IsKeyDown(Keys.Down) ||
                    input.GamePads[c.currentPlayerIndex].ThumbSticks.Left.Y < 0 ||
                    input.ButtonHandler.WasButtonPressed(c.currentPlayerIndex, Buttons.DPadDown))
                {
                    c.GameSound.PlayCue("menuMove");
                    selectedEntry++;

                    // Moving down from the last entry wraps to the first.
                    if (selectedEntry >= menuEntries.Count)
                        selectedEntry = 0;

                    inputCooldown = wait;
                }



                // Accept or cancel the menu? 
                if (input.KeyboardState.HasReleasedKeyOnce(Keys.Enter) ||
                    input.ButtonHandler.WasButtonPressed(c.currentPlayerIndex, Buttons.A))
                {
                    // Accepting also restarts the cooldown, which blocks further input on this
                    // screen for 200 ms.
                    OnSelectEntry(selectedEntry);
                    inputCooldown = wait;
                }

            }
        }

        /// <summary>
        /// Menu Controls
        /// </summary>
        protected virtual void OnSelectEntry(int entryIndex)
        {
            // Fires the entry at selectedEntry. HandleInput passes that same value, so entryIndex
            // isn't needed to pick the entry.
            menuEntries[selectedEntry].OnSelectEntry();
        }

        #region Helper Methods

        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            // Closes only this screen, with its transition.
            ExitScreen();
        }

        protected void OnCancel(object sender, EventArgs e)
        {
            // This event-handler form quits the whole game instead of closing the screen.
            c.Exit();
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // After the base update, the cooldown drops by this frame's elapsed time. HandleInput
            // refills it after each accepted action.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            //Decrease Cooldown timer for input
            inputCooldown -= gameTime.ElapsedGameTime;

            for (int i = 0; i < menuEntries.Count; i++)
            {
                // An entry shows as selected only while this screen is active, so a covered menu
                // draws every entry unselected.
                bool isSelected = IsActive && (i == selectedEntry);
                menuEntries[i].Update(this, isSelected, gameTime);

            }
        }

        public override void Draw(GameTime gameTime)
        {
            #region Menulay-out

            SpriteBatch spriteBatch = BomberMain.SpriteBatch;
            SpriteFont font = ScreenManager.Font;



            // Entries start at (65, 215). Squaring TransitionPosition eases the slide: at 0.5 the
            // offset is 0.25, which moves the entries 64 px left while transitioning on and 128 px
            // right otherwise.
            Vector2 position = new Vector2(65f, 215f);

            // Make the menu slide into place during transitions, using a
            // power curve to make things look more interesting (this makes
            // the movement slow down as it nears the end).
            float transitionOffset = (float)Math.Pow(TransitionPosition, 2);

            // transition on	
            if (ScreenState == ScreenState.TransitionOn)
                position.X -= transitionOffset * 256;
            else // transition off
                position.X += transitionOffset * 512;

            // Draw each menu entry in turn.
            for (int i = 0; i < menuEntries.Count; i++)
            {
                MenuEntry menuEntry = menuEntries[i];

                bool isSelected = IsActive && (i == selectedEntry);

                menuEntry.Draw(this, position, isSelected, gameTime);

                // Each entry sits below the previous one, spaced by that entry's own height.
                position.Y += menuEntry.GetHeight(this);
            }

            //Titel
            Vector2 titlePosition = font.MeasureString(menuTitle) / 2;
            // titlePosition holds half the text size and serves as the draw origin, so the 1.25
            // scale grows the title about its centre, which stands at the screen centre.
            Vector2 titlePosition2 = new Vector2(BomberMain.ScreenWidth / 2, 80);

            Vector2 titleOrigin = titlePosition;

            float titleScale = 1.25f;
            // The title rises by up to 100 px during transitions.
            titlePosition2.Y -= transitionOffset * 100;
            //Draws the menu Title
            spriteBatch.DrawString(font, menuTitle, titlePosition2, titleColor, 0f, 
                    titleOrigin, titleScale, SpriteEffects.None, 1);
            // The current rank is centred 112 px above the bottom edge in Variable.rankColor, and
            // no transition offset moves it.
            String text = "Rank: " + Level.Rank;
            Vector2 strSize = font.MeasureString(text);
            spriteBatch.DrawString(font, text, new Vector2(c.ScreenCenter.X - (strSize.X / 2), BomberMain.ScreenHeight - 112), Variable.rankColor);
            #endregion
        }


        #endregion

    }
}
