/*
 * Tests level and rank rules on a game that has already run one frame: how losing lives ends a
 * game, promotion, per-crate explosion keys and the level timer. Each test builds its own game
 * inside a using block. Level.Rank and BomberMain.State are static, so each test sets the rank
 * itself before acting and reads the state through the type.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Xunit;

namespace Bomber.Tests
{
    public class LevelRuleTests
    {
        /// <summary>
        /// A game that has run its first frame: content loaded, tank built, no menu yet.
        /// </summary>
        static BomberMain LoadedGame()
        {
            GameDriver.Hold();
            BomberMain game = new BomberMain();
            game.RunOneFrame();
            return game;
        }

        /// <summary>
        /// Each row pairs a rank with a level inside that rank and the level the campaign falls
        /// back to; for example, Sergeant at level 5 restarts at level 4.
        /// </summary>
        [Theory]
        [InlineData(Level.Ranks.Rookie, 3, 1)]
        [InlineData(Level.Ranks.Sergeant, 5, 4)]
        [InlineData(Level.Ranks.Lieutenant, 9, 7)]
        [InlineData(Level.Ranks.Captain, 12, 10)]
        public void TheLastLifeLostEndsTheGameAndTheCampaignRestartsAtTheRanksFirstLevel(Level.Ranks rank, int level, int firstLevel)
        {
            using (BomberMain game = LoadedGame())
            {
                Level.Rank = rank;
                game.levelNmbToStart = level;
                // With two lives, the first failure shows MissionFailed and keeps the level. The
                // second failure takes the last life, so the state becomes GameOver and
                // levelNmbToStart drops to the rank's first level.
                game.Lifes = 2;
                game.MissionFailed("");
                Assert.Equal(States.MissionFailed, BomberMain.State);
                Assert.Equal(level, game.levelNmbToStart);

                game.MissionFailed("");
                Assert.Equal(States.GameOver, BomberMain.State);
                Assert.Equal(firstLevel, game.levelNmbToStart);
            }
        }

        [Fact]
        public void APromotionRaisesTheRankByOneAndWaitsOnThePromotionScreen()
        {
            using (BomberMain game = LoadedGame())
            {
                Level.Rank = Level.Ranks.Lieutenant;
                // Starting from Lieutenant, one promotion must give exactly Captain, one step up
                // the Ranks enum, and leave the game on the Promoting state.
                game.Promote(game.toonBackground);
                Assert.Equal(Level.Ranks.Captain, Level.Rank);
                Assert.Equal(States.Promoting, BomberMain.State);
            }
        }

        [Fact]
        public void EachNukeAndRedCrossCrateHasItsOwnExplosion()
        {
            using (BomberMain game = LoadedGame())
            {
                // The key is a private instance field, so it is read by reflection. Two crates
                // built with identical arguments must still hold unequal keys.
                FieldInfo key = typeof(NukeCrate).GetField("nukeExplodeAnimKey", BindingFlags.NonPublic | BindingFlags.Instance);
                object first = key.GetValue(new NukeBalloon(game, Vector2.Zero, Vector2.Zero, 0, "ToonBalloon", 1).BalloonCrate);
                Assert.NotEqual(first, key.GetValue(new NukeBalloon(game, Vector2.Zero, Vector2.Zero, 0, "ToonBalloon", 1).BalloonCrate));

                key = typeof(RedCrossCrate).GetField("redExplodeAnimKey", BindingFlags.NonPublic | BindingFlags.Instance);
                first = key.GetValue(new RedCrossBalloon(game, Vector2.Zero, Vector2.Zero, 0, "ToonBalloon", 1, 1).BalloonCrate);
                Assert.NotEqual(first, key.GetValue(new RedCrossBalloon(game, Vector2.Zero, Vector2.Zero, 0, "ToonBalloon", 1, 1).BalloonCrate));
            }
        }

        [Fact]
        public void WaitSecondsAnswersTrueOnceWhenItsTimeIsUp()
        {
            using (BomberMain game = LoadedGame())
            {
                Level level = new Level(game);
                // Each call reports 0.6 s elapsed against a 1 s wait. The first call is at 0.6, so
                // false. The second reaches 1.2, so true. The third must be false again, so true
                // is not repeated.
                GameTime second = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.6));
                Assert.False(level.WaitSeconds(1, second));
                Assert.True(level.WaitSeconds(1, second));
                Assert.False(level.WaitSeconds(1, second));
            }
        }
    }
}
