/*
 * Provides the pause menu drawn over the level, with entries to resume play or return to the main
 * menu. Resuming removes this screen, turns off the screen manager, restarts the tank unless it is
 * self-destroying and sets the game state back to Running. Quitting resets lives and the level
 * before going to the menu.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bomber
{
    public class PauseScreen : MenuScreen
    {
        MenuEntry RestartMissionEntry;
        /// <summary>
        /// The background is darkened by at most one third of the transition alpha.
        /// </summary>
        float amountToDarkenBackground = 1.0f / 3.0f;

        public PauseScreen(BomberMain game, InputHandler input)
            : base(game, "", input)
        {
            MenuEntry ResumeGameEntry = new MenuEntry("Resume Game");
            MenuEntry quitGameEntry = new MenuEntry("Go to main menu");

            ResumeGameEntry.Selected += new EventHandler(ResumeGameEntrySelected);
            quitGameEntry.Selected += new EventHandler(QuitGameEntrySelected);

            MenuEntries.Add(ResumeGameEntry);
            MenuEntries.Add(quitGameEntry);
        }

        void ResumeGameEntrySelected(object sender, EventArgs e)
        {
            c.StartSound();
            c.ScreenBoss.RemoveScreen(this);
            // Turning off both Enabled and Visible stops the screen manager from updating and
            // drawing while play continues.
            c.ScreenBoss.Enabled = c.ScreenBoss.Visible = false;
            // A tank that is self-destroying is not restarted.
            if (c.Tanken.State != Tank.TankStates.SelfDestroying) c.Tanken.StartTank();

            c.ActivateExitedPauseScreen(this);
            BomberMain.State = States.Running;
        }

        void RestartMissionEntrySelected(object sender, EventArgs e)
        {
            c.ScreenBoss.RemoveScreen(this);
            c.Lifes--;
            c.ResetLevel();
            c.StartLevel(c.GetLevel(c.levelNmbToStart));
            c.ScreenBoss.Enabled = c.ScreenBoss.Visible = false;
        }

        void QuitGameEntrySelected(object sender, EventArgs e)
        {
            // Lives go back to 3, so leaving through this menu gives a fresh start later.
            c.Lifes = 3;
            c.ResetLevel();
            if (c.CurrentLevel != null) c.ResetLevel();
            c.GoToMenu();            
        }

        public override void Draw(GameTime gameTime)
        {
            // For example, a TransitionAlpha of 255 gives (int)(255 / 3) = 85, a partial fade
            // rather than full black.
            ScreenManager.FadeBackBufferToBlack((int)(TransitionAlpha * amountToDarkenBackground));
            Rectangle destination = new Rectangle(50, 175, 700, 200);
            // The gradient panel sits behind the entries at layer depth 0.66.
            ScreenManager.SpriteBatch.Draw(ScreenManager.menuGradient, destination, null, Color.White, 0f, Vector2.Zero, SpriteEffects.None, 0.66f);
            base.Draw(gameTime);
        }
    }
}
