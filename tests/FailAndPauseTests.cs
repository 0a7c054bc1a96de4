/*
 * Plays failure and pause paths through the real game. Level 4 fails when its only shot is wasted,
 * and failures repeat until the lives run out. Escape pauses play, and the pause menu can resume
 * or quit to the main menu. WasteTheOnlyShot is the shared step that turns a running level 4 into
 * a finished mission, and each caller checks which state it ended in.
 */
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Bomber.Tests
{
    public class FailAndPauseTests
    {
        /// <summary>
        /// Level 4 gives one shot; fired into the empty sky it leaves too little cash.
        /// </summary>
        static void WasteTheOnlyShot(BomberMain game)
        {
            // Waits for all six balloons before firing, so the shot is spent with no aim key held.
            GameDriver.RunUntil(game, () => BomberMain.ExistingBalloons.Count == 6, 3);
            GameDriver.Press(game, Keys.Space);
            // Waits up to 8 s for any state other than Running.
            GameDriver.RunUntil(game, () => BomberMain.State != States.Running, 8);
        }

        [Fact]
        public void FailedMissionsRetryWithALifeLessUntilGameOverLeadsToTheMenu()
        {
            using (BomberMain game = new BomberMain())
            {
                GameDriver.ToMainMenu(game);
                GameDriver.StartLevel(game, 4);
                WasteTheOnlyShot(game);
                Assert.Equal(States.MissionFailed, BomberMain.State);
                // Each failure costs one life: 2 lives are left after the first, 1 after the
                // second, and the third failure is game over.
                Assert.Equal(2, game.Lifes);

                // Enter after a failure returns to the same level's briefing, and the next Enter
                // starts it again.
                GameDriver.Press(game, Keys.Enter);
                Assert.Equal(States.Briefing, BomberMain.State);
                Assert.IsType<Level4>(game.CurrentLevel);
                GameDriver.Press(game, Keys.Enter);
                WasteTheOnlyShot(game);
                Assert.Equal(1, game.Lifes);
                GameDriver.Press(game, Keys.Enter);
                GameDriver.Press(game, Keys.Enter);
                WasteTheOnlyShot(game);
                Assert.Equal(States.GameOver, BomberMain.State);

                GameDriver.Press(game, Keys.Enter);
                Assert.Equal(States.Menu, BomberMain.State);
                Assert.IsType<MainMenuScreen>(game.ScreenBoss.GetScreens().Last());
            }
        }

        [Fact]
        public void EscapePausesPlayResumeGoesOnAndGoToMainMenuLeavesIt()
        {
            using (BomberMain game = new BomberMain())
            {
                GameDriver.ToMainMenu(game);
                GameDriver.StartLevel(game, 1);
                GameDriver.Press(game, Keys.Escape);
                Assert.Equal(States.Paused, BomberMain.State);
                Assert.IsType<PauseScreen>(game.ScreenBoss.GetScreens().Last());
                // While paused, holding Right for 0.3 s must leave the tank where it was.
                float x = game.Tanken.Position.X;
                GameDriver.Hold(Keys.Right);
                GameDriver.Wait(game, 0.3);
                Assert.Equal(x, game.Tanken.Position.X);

                // The pause menu's first entry resumes play.
                GameDriver.Choose(game);
                Assert.Equal(States.Running, BomberMain.State);
                GameDriver.DriveTo(game, x + 10);

                GameDriver.Press(game, Keys.Escape);
                // The second pause entry quits to the main menu and clears the current level.
                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                Assert.Equal(States.Menu, BomberMain.State);
                Assert.Null(game.CurrentLevel);
                Assert.IsType<MainMenuScreen>(game.ScreenBoss.GetScreens().Last());
            }
        }
    }
}
