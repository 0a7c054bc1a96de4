/*
 * Plays campaign paths through the real game loop with GameDriver. It covers winning the tutorial
 * by play, a promotion from level 3 to level 4, and how the campaign menu continues or resets a
 * rank. Each test builds its own BomberMain. BomberMain.State and Level.Rank are static, so
 * ToMainMenu first puts the rank and the challenge state back to those of a new process.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Bomber.Tests
{
    public class CampaignTests
    {
        [Fact]
        public void NewCampaignTutorialIsWonThroughPlayAndLeadsToLevel2()
        {
            using (BomberMain game = new BomberMain())
            {
                GameDriver.ToMainMenu(game);
                // The first Enter opens the main menu's first entry and the second takes the first
                // campaign entry. For a Rookie, that leads to Level 1's briefing.
                GameDriver.Choose(game);
                GameDriver.Choose(game);
                Assert.Equal(States.Briefing, BomberMain.State);
                Assert.IsType<Level1>(game.CurrentLevel);
                GameDriver.Press(game, Keys.Enter);
                Assert.Equal(States.Running, BomberMain.State);

                float start = game.Tanken.Position.X;
                GameDriver.DriveTo(game, start + 30);
                Assert.True(game.Tanken.Position.X > start);
                // Waits up to 5 seconds of play for all three tutorial balloons to be up.
                GameDriver.RunUntil(game, () => BomberMain.ExistingBalloons.Count == 3, 5);
                // Copied before shooting, so the loop walks a fixed list even while balloons
                // change state.
                List<Balloon> balloons = new List<Balloon>(BomberMain.ExistingBalloons);
                foreach (Balloon balloon in balloons)
                {
                    int shots = game.NumberOfShots;
                    GameDriver.Shoot(game, balloon);
                    // Each shot costs exactly one round.
                    Assert.Equal(shots - 1, game.NumberOfShots);
                    // The next balloon is aimed at only after this one is exploding.
                    GameDriver.RunUntil(game, () => balloon.State == Balloon.BalloonStates.exploding, 2);
                }
                foreach (Balloon balloon in balloons)
                {
                    // Each crate is waited for on the ground and then driven into until the tank
                    // picks it up.
                    GameDriver.Collect(game, balloon.BalloonCrate);
                }
                GameDriver.Wait(game, 0.5);
                // The three crates together bring the score to 300.
                Assert.Equal(300, game.Points);

                GameDriver.Press(game, Keys.Enter);
                // The Y key is read as player one's Y button, and within 5 seconds this Enter and
                // Y reach MissionCompleted.
                GameDriver.Press(game, Keys.Y);
                GameDriver.RunUntil(game, () => BomberMain.State == States.MissionCompleted, 5);
                GameDriver.Press(game, Keys.Enter);
                GameDriver.RunUntil(game, () => BomberMain.State == States.Briefing, 2);
                Assert.IsType<Level2>(game.CurrentLevel);
            }
        }

        [Fact]
        public void HittingTheGreenBalloonInLevel3PromotesToSergeantAndLevel4WhereAShotFiredAtOnceRunsOutOfAmmo()
        {
            // The test checks this storage at the end to show that the promotion wrote nothing.
            using (Storage storage = new Storage(false))
            using (BomberMain game = new BomberMain())
            {
                GameDriver.ToMainMenu(game);
                Level.Rank = Level.Ranks.Rookie;
                // Jumps straight to level 3 and presses Enter past its briefing.
                GameDriver.StartLevel(game, 3);
                GameDriver.DriveTo(game, 770);
                GameDriver.RunUntil(game, () => BomberMain.ExistingBalloons.Count == 5, 5);
                // The first balloon of level 3 must be the DollarBalloon.
                Balloon green = BomberMain.ExistingBalloons[0];
                Assert.IsType<DollarBalloon>(green);
                // Uses ShootAhead because this balloon flies sideways and the shot must lead it.
                GameDriver.ShootAhead(game, green);
                GameDriver.RunUntil(game, () => green.State == Balloon.BalloonStates.exploding, 2);
                GameDriver.Collect(game, green.BalloonCrate);
                GameDriver.RunUntil(game, () => BomberMain.State == States.Promoting, 5);
                Assert.Equal(Level.Ranks.Sergeant, Level.Rank);
                GameDriver.Wait(game, 0.2);
                Assert.False(storage.WroteAnything);

                GameDriver.Press(game, Keys.Enter);
                GameDriver.RunUntil(game, () => BomberMain.State == States.Briefing, 2);
                Assert.IsType<Level4>(game.CurrentLevel);

                GameDriver.Press(game, Keys.Enter);
                // Space is held for a single frame and then released. That is enough to fire level
                // 4's only round, so the count drops to 0 and the mission fails within 6 seconds.
                GameDriver.Hold(Keys.Space);
                game.RunOneFrame();
                GameDriver.Hold();
                game.RunOneFrame();
                Assert.Equal(0, game.NumberOfShots);
                GameDriver.RunUntil(game, () => BomberMain.State == States.MissionFailed, 6);
            }
        }

        [Fact]
        public void ContinueStartsTheRanksFirstLevelAndNewCampaignOverARankAsksAndResets()
        {
            using (BomberMain game = new BomberMain())
            {
                GameDriver.ToMainMenu(game);
                // With this rank, the campaign menu offers Continue first, and continuing leads to
                // Level 7.
                Level.Rank = Level.Ranks.Lieutenant;
                GameDriver.Choose(game);
                Assert.Equal(new[] { "Continue Campaign", "New Campaign" }, GameDriver.MenuEntries(game));
                GameDriver.Choose(game);
                Assert.Equal(States.Briefing, BomberMain.State);
                Assert.IsType<Level7>(game.CurrentLevel);

                // Choosing New Campaign while a rank is held opens a confirmation box and leaves
                // the rank unchanged until it is answered.
                GameDriver.ToNewCampaign(game);
                Assert.Equal("MessageBoxScreen", game.ScreenBoss.GetScreens().Last().GetType().Name);
                Assert.Equal(Level.Ranks.Lieutenant, Level.Rank);
                // Enter confirms the box, which resets the rank to Rookie and opens Level 1's
                // briefing.
                GameDriver.Choose(game);
                Assert.Equal(Level.Ranks.Rookie, Level.Rank);
                Assert.Equal(States.Briefing, BomberMain.State);
                Assert.IsType<Level1>(game.CurrentLevel);
            }
        }
    }
}
