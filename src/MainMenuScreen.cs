/*
 * Builds the top menu of campaign, challenges, credits and exit. In trial mode it adds a purchase
 * entry when the current player is signed in to Live. Selecting an entry plays menu sounds and
 * pushes the matching screen, opens the Marketplace, or quits. Each update checks whether trial
 * mode has ended; the first time it has, the purchase entry is removed and the current rank is
 * saved.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace Bomber
{
    public class MainMenuScreen : MenuScreen
    {
        #region Fields
        #region Events
        //Settingsmenu
        MenuEntry DifficultyMenuEntry;
        /// <summary>
        /// Kept as a field so that Update can remove it later and detach its handler.
        /// </summary>
        MenuEntry _purchaseGameMenuEntry;
        #endregion
        /// <summary>
        /// Makes sure the cleanup in Update after a purchase runs only once.
        /// </summary>
        bool onlyOnce1 = false;
        BomberMain game;

        #endregion

        #region Initialization




        /// <summary>
        /// Constructor fills in the menu contents.
        /// </summary>
        public MainMenuScreen(InputHandler input, BomberMain game)
            : base(game, "" , input)
        {
            this.game = game;
            //Defines the menuentries
            MenuEntry campaignMenuEntry = new MenuEntry("Campaign");
            MenuEntry challengesMenuEntry = new MenuEntry("Challenges");
            MenuEntry creditsMenuEntry = new MenuEntry("Credits");
            MenuEntry exitMenuEntry = new MenuEntry("Exit Game");
            _purchaseGameMenuEntry = new MenuEntry("Purchase Game");
            
            creditsMenuEntry.Selected += credit_Selected;
            campaignMenuEntry.Selected += PlayGameMenuEntrySelected;
            challengesMenuEntry.Selected += ChallengeMenuEntry_Selected;
            exitMenuEntry.Selected += exitMenuEntry_Selected;
            _purchaseGameMenuEntry.Selected += purchaseGameMenuEntry_Selected;
            
            //Adds them to the menu
            MenuEntries.Add(campaignMenuEntry);
            // Navigation follows insertion order: campaign, challenges, purchase when present,
            // credits, exit.
            MenuEntries.Add(challengesMenuEntry);

            if (Guide.IsTrialMode)
            {
                // Any exception while looking up the signed-in gamer is swallowed, and the
                // purchase entry is then left out.
                try
                {
                    if (Gamer.SignedInGamers[game.CurrentPlayerIndex].IsSignedInToLive)
                        MenuEntries.Add(_purchaseGameMenuEntry);
                }
                catch { 
                
                }
            }
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        private void purchaseGameMenuEntry_Selected(object sender, EventArgs e)
        {
            // The Marketplace opens only when the Guide isn't already on screen.
            if (!Guide.IsVisible)
            {
                Guide.ShowMarketplace(game.CurrentPlayerIndex);
            }
        }

        private void LoadGame_Selected(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Event handler for when the Cancel menu entry is selected.
        /// </summary>
        void exitMenuEntry_Selected(object sender, EventArgs e)
        {
            game.Exit();
        }

        void credit_Selected(object sender, EventArgs e)
        {
            // Credits are pushed on top of this menu, so this menu stays in the screen stack.
            CreditScreen creditScreen = new CreditScreen(game.input, game, "", false);
            ScreenManager.AddScreen(creditScreen, PlayerIndex.One);
        }


        /// <summary>
        /// Event handler for when the PlayGame menu entry is selected.
        /// </summary>
        void PlayGameMenuEntrySelected(object sender, EventArgs e)
        {
            game.GameSound.PlayCue("menuChoose");
            game.GameSound.PlayCue("menuWhoosh");
            // The campaign menu is pushed over this one, which stays beneath it.
            ScreenManager.AddScreen(new CampaignMenuScreen(input, this.game), PlayerIndex.One);
        }

        /// <summary>
        /// Event handler for when the Challenge menu entry is selected.
        /// </summary>
        void ChallengeMenuEntry_Selected(object sender, EventArgs e)
        {
            game.GameSound.PlayCue("menuChoose");
            game.GameSound.PlayCue("menuWhoosh");
            ScreenManager.AddScreen(new ChallengeMenuScreen(input, this.game), PlayerIndex.One);
        }

        #endregion

        /// <summary>
        /// Update loop
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // After the game is bought, the purchase entry is removed, its handler is detached and
            // a SaveRank is built with the current rank. onlyOnce1 prevents this from repeating.
            if (MenuEntries.Contains(_purchaseGameMenuEntry) && !Guide.IsTrialMode && !onlyOnce1)
            {
                MenuEntries.Remove(_purchaseGameMenuEntry);
                _purchaseGameMenuEntry.Selected -= purchaseGameMenuEntry_Selected;

                SaveRank rank = new SaveRank(game, Level.Rank);
                onlyOnce1 = true;
            }

            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

    }
}
