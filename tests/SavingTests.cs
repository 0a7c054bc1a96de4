/*
 * Checks what the game saves and loads, using a Storage that points XDG_DATA_HOME at a new
 * temporary folder and sets Guide.IsTrialMode for the test. The tests cover a purchase leaving
 * trial mode and saving the rank, a rank saved by one game and loaded by the next, and a challenge
 * high-score table written after name entry and read back. Storage is created before each game and
 * so is disposed after it, which restores the environment only once the game is gone.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Bomber.Tests
{
    /// <summary>
    /// Points the storage stand-in at a fresh folder through the environment and, unless told
    /// otherwise, sets the Guide stand-in to the full version; both go back when disposed.
    /// </summary>
    sealed class Storage : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format is 32 hex digits without hyphens, so each Storage gets a folder
        /// no other run shares.
        /// </summary>
        readonly string home = Path.Combine(Path.GetTempPath(), "bomber-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Kept so that Dispose can restore it. A null value there removes the variable again.
        /// </summary>
        readonly string oldHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public Storage(bool fullVersion)
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            Guide.IsTrialMode = !fullVersion;
            // Cleared here and again in Dispose, so every Storage both starts and ends with no
            // device set.
            Randas_XBoxIO.device = null;
        }

        public string SaveFile(string name)
        {
            // The tests look for save files under Bomber/BomberSaves inside the temporary folder.
            return Path.Combine(home, "Bomber", "BomberSaves", name);
        }

        public bool WroteAnything
        {
            // False when the folder was never created. Otherwise true if any file exists at any
            // depth below it.
            get { return Directory.Exists(home) && Directory.EnumerateFiles(home, "*", SearchOption.AllDirectories).Any(); }
        }

        public void Dispose()
        {
            // Trial mode is set back to true whatever the constructor was given.
            Guide.IsTrialMode = true;
            Randas_XBoxIO.device = null;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldHome);
            if (Directory.Exists(home))
                Directory.Delete(home, true);
        }
    }

    public class SavingTests
    {
        [Fact]
        public void PurchaseLeavesTheTrialUntilTheGameIsFullThenTheEntryGoesAndTheRankIsSaved()
        {
            // Storage(false) starts the game in trial mode.
            using (Storage storage = new Storage(false))
            using (BomberMain game = new BomberMain())
            {
                GameDriver.ToMainMenu(game);
                Level.Rank = Level.Ranks.Rookie;
                // Two Down presses from the first entry reach index 2, which is "Purchase Game".
                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                GameDriver.Wait(game, 0.5);
                // Choosing the entry alone leaves the game in trial mode and writes no file.
                Assert.True(Guide.IsTrialMode);
                Assert.Contains("Purchase Game", GameDriver.MenuEntries(game));
                Assert.False(storage.WroteAnything);

                // Turning trial mode off stands for the purchase completing. The game then runs,
                // within RunUntil's limit of 3, until the rank save file appears.
                Guide.IsTrialMode = false;
                GameDriver.RunUntil(game, () => File.Exists(storage.SaveFile("SaveRank.sav")), 3);
                Assert.DoesNotContain("Purchase Game", GameDriver.MenuEntries(game));
                Assert.Contains("<rank>Rookie</rank>", File.ReadAllText(storage.SaveFile("SaveRank.sav")));
                // Waits for the Guide to close before the game is disposed.
                GameDriver.RunUntil(game, () => !Guide.IsVisible, 2);
            }
        }

        [Fact]
        public void TheFullVersionLoadsTheSavedRankAtTheSplashContinueStartsThereAndNewCampaignSavesRookie()
        {
            using (Storage storage = new Storage(true))
            {
                using (BomberMain game = new BomberMain())
                {
                    GameDriver.ToMainMenu(game);
                    // No save exists yet, so the rank is still Rookie.
                    Assert.Equal(Level.Ranks.Rookie, Level.Rank);
                    Assert.False(File.Exists(storage.SaveFile("SaveRank.sav")));
                    // Promoting to Sergeant must write the rank file within 0.2 s of game time.
                    game.Promote(game.toonBackground);
                    GameDriver.Wait(game, 0.2);
                    Assert.Contains("<rank>Sergeant</rank>", File.ReadAllText(storage.SaveFile("SaveRank.sav")));
                }
                // Cleared between the two games, just as Storage clears it.
                Randas_XBoxIO.device = null;
                using (BomberMain game = new BomberMain())
                {
                    GameDriver.ToMainMenu(game);
                    // The second game, reading the same folder, starts with the saved Sergeant
                    // rank.
                    Assert.Equal(Level.Ranks.Sergeant, Level.Rank);
                    GameDriver.Choose(game);
                    // Because a rank is saved, the campaign menu offers to continue or start a new
                    // campaign.
                    Assert.Equal(new[] { "Continue Campaign", "New Campaign" }, GameDriver.MenuEntries(game));
                    GameDriver.Choose(game);
                    // Continuing as Sergeant starts Level4, the same first level the rank table in
                    // the level tests gives Sergeant.
                    Assert.IsType<Level4>(game.CurrentLevel);

                    // A new campaign resets to Rookie and saves that rank.
                    GameDriver.ToNewCampaign(game);
                    GameDriver.Choose(game);
                    GameDriver.Wait(game, 0.2);
                    Assert.Contains("<rank>Rookie</rank>", File.ReadAllText(storage.SaveFile("SaveRank.sav")));
                }
            }
        }

        [Fact]
        public void AChallengeTableIsSavedAfterTheNameLoadedWhenItStartsAndShownByChallengeHighscores()
        {
            using (Storage storage = new Storage(true))
            using (BomberMain game = new BomberMain())
            {
                // A file with unreadable contents is placed where the TNT challenge table goes.
                // The run must still go on and later write a proper table.
                Directory.CreateDirectory(Path.GetDirectoryName(storage.SaveFile(TNTChallenge.highScoreFileName)));
                File.WriteAllText(storage.SaveFile(TNTChallenge.highScoreFileName), "not a table");
                GameDriver.ToMainMenu(game);
                Level.Rank = Level.Ranks.Sergeant;
                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                // With Sergeant set before entering Challenges, the fifth entry is "Challenge
                // Highscores".
                Assert.Equal("Challenge Highscores", GameDriver.MenuEntries(game)[4]);
                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                GameDriver.Press(game, Keys.Enter);
                // Plays the challenge until it reaches GameOver, within a limit of 12. The two
                // Enter presses that follow accept the name "AAA", which is then saved.
                GameDriver.RunUntil(game, () => Challenge.State == Challenge.States.GameOver, 12);
                GameDriver.Press(game, Keys.Enter);
                GameDriver.Press(game, Keys.Enter);
                GameDriver.Wait(game, 0.2);
                Assert.Contains("<string>AAA</string>", File.ReadAllText(storage.SaveFile(SkovChallenge.highScoreFileName)));
                GameDriver.Press(game, Keys.Enter);

                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                GameDriver.Wait(game, 0.2);
                // Starting the challenge again loads the saved table, with "AAA" first on a score
                // of 5.
                Assert.Equal("AAA", Challenge.highscore.name[0]);
                Assert.Equal(5, Challenge.highscore.scores[0]);
                GameDriver.Press(game, Keys.Enter);
                GameDriver.Press(game, Keys.Escape);
                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);

                GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                for (int i = 0; i < 4; i++)
                    GameDriver.Choose(game, Keys.Down);
                GameDriver.Choose(game);
                GameDriver.Wait(game, 0.2);
                // The list of shown tables is a private field, so it is read by reflection. The
                // played table appears second, with "AAA", while the first and third show only
                // "---".
                object screen = game.ScreenBoss.GetScreens().Last();
                Assert.Equal("ChallengeHighScore", screen.GetType().Name);
                HighScore[] shown = (HighScore[])screen.GetType().GetField("highScores", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
                Assert.Equal("AAA", shown[1].name[0]);
                Assert.Equal("---", shown[0].name[0]);
                Assert.Equal("---", shown[2].name[0]);
                GameDriver.RunUntil(game, () => !Guide.IsVisible, 2);
                // B leaves the high-score screen and returns to the challenge menu.
                GameDriver.Press(game, Keys.B);
                GameDriver.Wait(game, 0.5);
                Assert.Equal("ChallengeMenuScreen", game.ScreenBoss.GetScreens().Last().GetType().Name);
            }
        }
    }
}
