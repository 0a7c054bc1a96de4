/*
 * Builds the campaign menu from the current Level.Rank. The continue entry is listed for every
 * rank except Rookie and reads "Campaign Completed" at Major, while New Campaign is always listed.
 * Continue starts the level that matches the rank and hides the screen manager. New Campaign asks
 * for confirmation in a message box, unless the rank is Rookie, in which case it starts the Rookie
 * level at once. Pressing B on the current player's pad plays the menu cues and closes the screen.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;


namespace Bomber
{
    class CampaignMenuScreen:MenuScreen
    {
        #region Constructor

        public CampaignMenuScreen(InputHandler input, BomberMain game)
            : base(game, "", input)
        {
            this.c = game;
            MenuEntry continueMenuEntry;
                 

            // Create our menu entries.
            if (Level.Rank != Level.Ranks.Major)
            {
                continueMenuEntry = new MenuEntry("Continue Campaign");
            }
            else
            {
                // At Major the entry is still added and hooked up, but its handler checks the rank
                // again and does nothing.
                continueMenuEntry = new MenuEntry("Campaign Completed");
            }
            MenuEntry optionsMenu = new MenuEntry("New Campaign");

            // Hook up menu event handlers.
            continueMenuEntry.Selected += ContinueMenuEntry_Selected;
            optionsMenu.Selected += NewCampaignMenuEntry_Selected;

            // Add entries to the menu.
            if (Level.Rank != Level.Ranks.Rookie)
            {

                // At Rookie only the New Campaign entry is listed.
                MenuEntries.Add(continueMenuEntry);
            }
            MenuEntries.Add(optionsMenu);
        }

        #endregion

        #region Handle Input


        void ContinueMenuEntry_Selected(object sender, EventArgs e)
        {
            if (Level.Rank != Level.Ranks.Major)
            {
                // fortsæt der hvor du var...
                c.StartLevel(c.GetStartLevelFromRank(Level.Rank));
                // After the level starts, the menu removes itself and disables and hides
                // ScreenBoss, so its screens stop updating and drawing over the game.
                c.ScreenBoss.RemoveScreen(this);
                c.ScreenBoss.Enabled = c.ScreenBoss.Visible = false;
            }
        }

        void NewCampaignMenuEntry_Selected(object sender, EventArgs e)
        {
            if (Level.Rank != Level.Ranks.Rookie)
            {
                // Any rank above Rookie goes through this confirmation box instead of starting
                // directly, because its text warns that the rank will be reset.
                MessageBoxScreen messageBox = new MessageBoxScreen(c.input, c, "Are you sure? \n(Your Rank will be reset)", true);
                ScreenManager.AddScreen(messageBox, PlayerIndex.One);
            }
            else
            {c.StartLevel(c.GetStartLevelFromRank(Level.Ranks.Rookie));}
        }

        void GoBackMenuEntry_Selected(object sender, EventArgs e)
        {
            c.GameSound.PlayCue("menuChoose");
            c.GameSound.PlayCue("menuWhoosh");
            ExitScreen();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // B is only acted on while the screen is active, so it is ignored while another
            // screen, such as the confirmation box, is active.
            if (IsActive && input.ButtonHandler.WasButtonPressed(c.currentPlayerIndex, Buttons.B))
            {
                c.GameSound.PlayCue("menuChoose");
                c.GameSound.PlayCue("menuWhoosh");
                ExitScreen();
            }


            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        #endregion
    }
}
