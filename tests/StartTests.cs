/*
 * Runs fresh games from the logo through the splash screen to the main menu. The first test
 * presses A at the splash. The second presses Enter and checks that the player index becomes 0 and
 * that A on the menu opens the campaign menu.
 */
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Bomber.Tests
{
    public class StartTests
    {
        [Fact]
        public void LogoSplashAndTrialNoticeLeadToTheMainMenu()
        {
            using (BomberMain game = new BomberMain())
            {
                GameDriver.Hold();
                game.RunOneFrame();
                // After a single frame the game is still on Introduction.
                Assert.Equal(States.Introduction, BomberMain.State);
                GameDriver.RunUntil(game, () => BomberMain.State == States.SplashScreen);
                GameDriver.Press(game, Keys.A);
                GameDriver.RunUntil(game, () => BomberMain.State == States.Menu, 2);
                Assert.NotNull(game.mainMenu);
            }
        }

        [Fact]
        public void EnterAtTheSplashPlaysAsPlayerOneWhoseControllerDrivesTheMenu()
        {
            using (BomberMain game = new BomberMain())
            {
                GameDriver.Hold();
                GameDriver.RunUntil(game, () => BomberMain.State == States.SplashScreen);
                GameDriver.Press(game, Keys.Enter);
                GameDriver.RunUntil(game, () => BomberMain.State == States.Menu, 2);
                // Index 0 is player one, the player who pressed Enter.
                Assert.Equal(0, game.currentPlayerIndex);
                GameDriver.Choose(game, Keys.A);
                // Index 1 is the screen opened on top of the main menu.
                Assert.Equal("CampaignMenuScreen", game.ScreenBoss.GetScreens()[1].GetType().Name);
            }
        }
    }
}
