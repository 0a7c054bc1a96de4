/*
 * Drives a fresh game to the main menu and checks its five entries in order. It then moves three
 * steps down to Credits, closes the credit screen with Enter, picks the next entry and expects the
 * game's Exiting event to fire.
 */
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Bomber.Tests
{
    public class MenuTests
    {
        [Fact]
        public void CursorReachesCreditsWhichCloseOnEnterAndExitGameQuits()
        {
            using (BomberMain game = new BomberMain())
            {
                bool exiting = false;
                // The handler records the quit so the last assertion can see it.
                game.Exiting += (sender, e) => exiting = true;
                GameDriver.ToMainMenu(game);
                Assert.Equal(new[] { "Campaign", "Challenges", "Purchase Game", "Credits", "Exit Game" },
                    game.mainMenu.MenuEntries.Select(entry => entry.Text));
                // Three Down presses from the first entry land on index 3, which is "Credits".
                for (int i = 0; i < 3; i++)
                    GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                Assert.Equal("CreditScreen", game.ScreenBoss.GetScreens().Last().GetType().Name);

                GameDriver.Press(game, Keys.Enter);
                GameDriver.Wait(game, 0.5);
                Assert.IsType<MainMenuScreen>(game.ScreenBoss.GetScreens().Last());
                // Back on the main menu the cursor still sits on Credits, so one Down reaches
                // "Exit Game".
                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                game.RunOneFrame();
                Assert.True(exiting);
            }
        }
    }
}
