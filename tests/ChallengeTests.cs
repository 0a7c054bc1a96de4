/*
 * Tests the challenge modes through the running game and the score tables on their own. The game
 * tests cover locking by rank, a full Lock and Load run to game over with name entry, and the
 * first spawn in Pop till you drop. The table tests build HighScore and TimeHighScore directly,
 * with no game. Their asserts fix insertion order, the strict beat-the-row rule and the values
 * that unused rows hold.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Bomber.Tests
{
    public class ChallengeTests
    {
        [Fact]
        public void LockAndLoadIsLockedForRookiesThenRunsToGameOverAndTheNewHighscoreIsNamedAndShown()
        {
            using (BomberMain game = new BomberMain())
            {
                GameDriver.ToMainMenu(game);
                Level.Rank = Level.Ranks.Rookie;
                // Down then Enter opens the second main menu entry, the challenge menu.
                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                Assert.Equal(new[] { "Pop till you drop", "Lock and Load : Locked", "Time of your halflife : Locked", "Fire in the Hole : Locked" },
                    GameDriver.MenuEntries(game));
                // Choosing a locked entry leaves the game in the menu and starts no challenge.
                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                Assert.Equal(States.Menu, BomberMain.State);
                Assert.Null(game.CurrentChallenge);
                // B backs out of the challenge menu to the main menu.
                GameDriver.Press(game, Keys.B);
                GameDriver.Wait(game, 0.5);
                Assert.IsType<MainMenuScreen>(game.ScreenBoss.GetScreens().Last());

                // Sergeant unlocks only Lock and Load, whose entry loses its Locked suffix.
                Level.Rank = Level.Ranks.Sergeant;
                GameDriver.Choose(game);
                Assert.Equal("Lock and Load", GameDriver.MenuEntries(game)[1]);
                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                Assert.IsType<SkovChallenge>(game.CurrentChallenge);
                Assert.Equal(States.Briefing, BomberMain.State);
                GameDriver.Press(game, Keys.Enter);
                Assert.Equal(Challenge.States.Running, Challenge.State);

                // With no input, the challenge reaches GameOver within 12 seconds.
                GameDriver.RunUntil(game, () => Challenge.State == Challenge.States.GameOver, 12);
                GameDriver.Press(game, Keys.Enter);
                Assert.Equal(Challenge.States.Highscore, Challenge.State);
                // Up held for 0.15 s changes the first letter, and Right moves on to the next
                // letter, so the name saved below reads BAA.
                GameDriver.Hold(Keys.Up);
                GameDriver.Wait(game, 0.15);
                GameDriver.Hold(Keys.Right);
                GameDriver.Wait(game, 0.15);
                GameDriver.Press(game, Keys.Enter);
                Assert.Equal(Challenge.States.ShowHighscore, Challenge.State);
                Assert.Equal("BAA", Challenge.highscore.name[0]);
                Assert.Equal(5, Challenge.highscore.scores[0]);
                // The second row still holds the unused-row name.
                Assert.Equal("---", Challenge.highscore.name[1]);

                GameDriver.Press(game, Keys.Enter);
                Assert.Equal(States.Menu, BomberMain.State);
                Assert.IsType<MainMenuScreen>(game.ScreenBoss.GetScreens().Last());
            }
        }

        [Fact]
        public void PopTillYouDropSendsItsFirstBalloonWhenItsSpawnTimeIsUp()
        {
            using (BomberMain game = new BomberMain())
            {
                GameDriver.ToMainMenu(game);
                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                // Down and Enter open the challenge menu, and the third Enter takes its first
                // entry, Pop till you drop.
                GameDriver.Choose(game);
                Assert.IsType<RandomChallenge>(game.CurrentChallenge);
                GameDriver.Press(game, Keys.Enter);
                // No balloon appears in the first 2 seconds, and exactly one appears within the
                // next 2.
                GameDriver.Wait(game, 2.0);
                Assert.Empty(BomberMain.ExistingBalloons);
                GameDriver.RunUntil(game, () => BomberMain.ExistingBalloons.Count == 1, 2);
            }
        }

        [Fact]
        public void AHigherScoreTakesItsPlaceAndPushesTheRestDown()
        {
            // The table starts as five rows holding the given score, 0 here.
            HighScore table = new HighScore(0);
            table.PutScoreIntoHighscore(30);
            table.PutScoreIntoHighscore(10);
            // A score of 20 qualifies because it beats 10 and the zero rows.
            Assert.True(table.IsAHighscore(20));
            table.PutScoreIntoHighscore(20);
            Assert.Equal(new long[] { 30, 20, 10, 0, 0 }, table.scores);
            // A row filled by a score is named with a single space, and rows never filled keep
            // "---".
            Assert.Equal(" ", table.name[1]);
            Assert.Equal("---", table.name[3]);
            // A score equal to the last row is not a highscore, so beating that row is required.
            Assert.False(new HighScore(5).IsAHighscore(5));
        }

        [Fact]
        public void AFullTableDropsItsLastRowAndIgnoresAScoreBelowIt()
        {
            HighScore table = new HighScore(0);
            foreach (long score in new long[] { 50, 40, 30, 20, 10 })
                table.PutScoreIntoHighscore(score);
            // The table is full, and 10 only ties its last row, so the 5 below is ignored too.
            Assert.False(table.IsAHighscore(10));
            table.PutScoreIntoHighscore(5);
            Assert.Equal(new long[] { 50, 40, 30, 20, 10 }, table.scores);
            table.PutScoreIntoHighscore(45);
            // The score 45 goes in below 50, and 10 drops off the end.
            Assert.Equal(new long[] { 50, 45, 40, 30, 20 }, table.scores);
        }

        [Fact]
        public void ALowerTimeRanksHigherInATimeTable()
        {
            // A lower time ranks higher, and the unused rows hold 3000000000 ticks, which is 300
            // s.
            TimeHighScore table = new TimeHighScore(TimeSpan.Zero);
            Assert.True(table.IsAHighscore(TimeSpan.FromSeconds(90).Ticks));
            table.PutScoreIntoHighscore(TimeSpan.FromSeconds(90).Ticks);
            table.PutScoreIntoHighscore(TimeSpan.FromSeconds(30).Ticks);
            table.PutScoreIntoHighscore(TimeSpan.FromSeconds(60).Ticks);
            // Dividing ticks by TicksPerSecond (10,000,000) turns the first three rows into 30, 60
            // and 90 seconds.
            Assert.Equal(new[] { 30L, 60L, 90L }, table.scores.Take(3).Select(ticks => ticks / TimeSpan.TicksPerSecond));
            Assert.Equal(3000000000L, table.scores[3]);
            // A time one tick over the unused-row value is rejected, and so is a time equal to the
            // last row.
            Assert.False(new TimeHighScore(TimeSpan.Zero).IsAHighscore(3000000001L));
            Assert.False(table.IsAHighscore(3000000000L));
        }
    }
}
