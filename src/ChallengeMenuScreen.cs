/*
 * Builds the challenge menu, where each of four modes unlocks once the shared static Level.Rank
 * reaches a threshold. Locked modes are labelled " : Locked" and answer selection with the
 * "menuLocked" cue. Picking an unlocked mode hands a new challenge object to the game's
 * StartChallenge, then removes this screen and switches the screen manager off. A highscore entry
 * is added only for a non-local profile outside trial mode, and the B button leaves the menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace Bomber
{
    class ChallengeMenuScreen : MenuScreen
    {
        MenuEntry SurvivalChallengeMenuEntry;
        MenuEntry PowderChallengeMenuEntry;
        MenuEntry BeQuickChallengeMenuEntry;
        MenuEntry BombTheEnemyMenuEntry;
        MenuEntry GoBackMenuEntry;

        public ChallengeMenuScreen(InputHandler input, BomberMain game)
            : base(game, "", input)
        {

            // c holds the same game passed to the base constructor, and every handler below
            // reaches sounds, screens and challenges through it.
            c = game;
            #region MenuItems & Name

            // Labels are fixed here from the rank at construction, while the handlers check the
            // rank again when chosen. The >= compare relies on the order of Level.Ranks, so any
            // rank at or above Rookie unlocks this entry.
            if (Level.Rank >= Level.Ranks.Rookie) { SurvivalChallengeMenuEntry = new MenuEntry("Pop till you drop"); }
            else { SurvivalChallengeMenuEntry = new MenuEntry("Pop till you drop : Locked"); }

            // Sergeant unlocks both this entry and the next; the fourth needs Lieutenant.
            if (Level.Rank >= Level.Ranks.Sergeant) { PowderChallengeMenuEntry = new MenuEntry("Lock and Load"); }
            else { PowderChallengeMenuEntry = new MenuEntry("Lock and Load : Locked"); }

            if (Level.Rank >= Level.Ranks.Sergeant) { BeQuickChallengeMenuEntry = new MenuEntry("Time of your halflife"); }
            else { BeQuickChallengeMenuEntry = new MenuEntry("Time of your halflife : Locked"); }

            if (Level.Rank >= Level.Ranks.Lieutenant) { BombTheEnemyMenuEntry = new MenuEntry("Fire in the Hole"); }
            else { BombTheEnemyMenuEntry = new MenuEntry("Fire in the Hole : Locked"); }

            MenuEntry challengeHighScoreMenuScreen = new MenuEntry("Challenge Highscores");   

            #endregion //MenuItems & Name

         
            //register och koppla
            SurvivalChallengeMenuEntry.Selected += PlaySurvivalChallengeMenuEntrySelected;
            PowderChallengeMenuEntry.Selected += PlayPowderChallengeMenuEntrySelected;
            BeQuickChallengeMenuEntry.Selected += PlayBeQuickChallengeMenuEntrySelected;
            BombTheEnemyMenuEntry.Selected += PlayBombTheEnemyMenuEntrySelected;
            challengeHighScoreMenuScreen.Selected += challengeHighScoreMenuEntrySelected;

            // The order of these Add calls is the order the entries sit in MenuEntries.
            MenuEntries.Add(SurvivalChallengeMenuEntry);
            MenuEntries.Add(PowderChallengeMenuEntry);
            MenuEntries.Add(BeQuickChallengeMenuEntry);
            MenuEntries.Add(BombTheEnemyMenuEntry);
            // A local profile or trial mode leaves the highscore entry out, so the menu then holds
            // only the four challenges.
            if (game.IsLocalProfile != true && Guide.IsTrialMode == false)
            {
                MenuEntries.Add(challengeHighScoreMenuScreen);
            }

        }

        /// <summary>
        /// Each play handler repeats the constructor's rank test, so a locked entry only plays the
        /// locked cue and leaves this screen open.
        /// </summary>
        void PlaySurvivalChallengeMenuEntrySelected(object sender, EventArgs e)
        {
            if (Level.Rank >= Level.Ranks.Rookie)
            {
                // The challenge is started before this screen is removed, and the screen manager
                // is then both disabled and hidden, so it neither updates nor draws while the
                // challenge runs.
                c.StartChallenge(new RandomChallenge(c));
                c.ScreenBoss.RemoveScreen(this);
                c.ScreenBoss.Enabled = c.ScreenBoss.Visible = false;
            }
            else { c.GameSound.PlayCue("menuLocked"); }
        }

        void PlayPowderChallengeMenuEntrySelected(object sender, EventArgs e)
        {
            if (Level.Rank >= Level.Ranks.Sergeant)
            {
                c.StartChallenge(new SkovChallenge(c));
                c.ScreenBoss.RemoveScreen(this);
                c.ScreenBoss.Enabled = c.ScreenBoss.Visible = false;
            }
            else { c.GameSound.PlayCue("menuLocked"); }
        }

        void PlayBeQuickChallengeMenuEntrySelected(object sender, EventArgs e)
        {
            if (Level.Rank >= Level.Ranks.Sergeant)
            {
                c.StartChallenge(new NukeChallenge(c));
                c.ScreenBoss.RemoveScreen(this);
                c.ScreenBoss.Enabled = c.ScreenBoss.Visible = false;
            }
            else { c.GameSound.PlayCue("menuLocked"); }
        }

        void PlayBombTheEnemyMenuEntrySelected(object sender, EventArgs e)
        {
            if (Level.Rank >= Level.Ranks.Lieutenant)
            {
                c.StartChallenge(new TNTChallenge(c));
                c.ScreenBoss.RemoveScreen(this);
                c.ScreenBoss.Enabled = c.ScreenBoss.Visible = false;
            }
            else { c.GameSound.PlayCue("menuLocked"); }
        }

        /// <summary>
        /// Pushes the highscore screen above this one without removing it, always for
        /// PlayerIndex.One rather than the current player.
        /// </summary>
        void challengeHighScoreMenuEntrySelected(object sender, EventArgs e)
        {
            ChallengeHighScore challengeHighScoreMenuScreen = new ChallengeHighScore(c.input, c, "", true);
            this.ScreenManager.AddScreen(challengeHighScoreMenuScreen, PlayerIndex.One);
        }

        void GoBackMenuEntry_Selected(object sender, EventArgs e)
        {
            c.GameSound.PlayCue("menuChoose");
            c.GameSound.PlayCue("menuWhoosh");
            ExitScreen();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // B is ignored unless IsActive; both cues play before ExitScreen is called.
            if (IsActive && input.ButtonHandler.WasButtonPressed(c.currentPlayerIndex, Buttons.B))
            {
                c.GameSound.PlayCue("menuChoose");
                c.GameSound.PlayCue("menuWhoosh");
                ExitScreen();
            }

 	        base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
    }
}
