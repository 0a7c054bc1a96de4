/*
 * Loads the four challenge highscores from the "BomberSaves" storage container once the base class
 * reports the container is ready. Three score-based tables come from the RandomChallenge,
 * SkovChallenge and TNTChallenge files into the HighScore array. The NukeChallenge file fills the
 * time-based TimeHighScore. A missing file gives a fresh zero entry, and after the reads, or after
 * any exception, LoadFinished is raised and the container is disposed.
 */
using System;
using Microsoft.Xna.Framework;

using System.Xml.Serialization;
using System.IO;

namespace Bomber
{
    public class LoadAllHighscores : GetContainer
    {
        /// <summary>
        /// Slot 0 holds the RandomChallenge scores, slot 1 SkovChallenge and slot 2 TNTChallenge.
        /// The zero entries give readers a table before the load ends.
        /// </summary>
        private HighScore[] _highScore = { new HighScore(0), new HighScore(0), new HighScore(0) };
        private TimeHighScore _timeHighScore = new TimeHighScore(TimeSpan.Zero);

        /// <summary>
        /// Returns the array itself, so callers see later loads into its slots.
        /// </summary>
        public HighScore[] HighScore
        {
            get { return _highScore; }
        }


        public TimeHighScore TimeHighScore
        {
            get { return _timeHighScore; }
            set { _timeHighScore = value; }
        }

        /// <summary>
        /// Raised once per load, whether it succeeded or failed.
        /// </summary>
        public event EventHandler LoadFinished;

        public LoadAllHighscores(BomberMain game)
            : base(game, "BomberSaves")
        {
            // The handler is attached before the component is added to the game, so it is in place
            // before the component first runs.
            GotContainer += new EventHandler(LoadAllHighscores_gotDevice);
            this.game.Components.Add(this);
        }

        void LoadAllHighscores_gotDevice(object sender, EventArgs e)
        {
            try
            {
                #region read
                if (!container.FileExists(RandomChallenge.randomHighScore))
                {
                    _highScore[0] = new HighScore(0);
                }
                else
                {
                    using (FileStream stream = container.OpenFile(RandomChallenge.randomHighScore, FileMode.Open) as FileStream)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(HighScore));
                        _highScore[0] = (HighScore)serializer.Deserialize(stream);
                    }
                }

                if (!container.FileExists(SkovChallenge.highScoreFileName))
                {
                    _highScore[1] = new HighScore(0);
                }
                else
                {
                    using (FileStream stream = container.OpenFile(SkovChallenge.highScoreFileName, FileMode.Open) as FileStream)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(HighScore));
                        _highScore[1] = (HighScore)serializer.Deserialize(stream);
                    }
                }

                // The NukeChallenge file is the only one read as a TimeHighScore, into its own
                // field rather than the array.
                if (!container.FileExists(NukeChallenge.highScoreFileName))
                {
                    _timeHighScore = new TimeHighScore(TimeSpan.Zero);
                }
                else
                {
                    using (FileStream stream = container.OpenFile(NukeChallenge.highScoreFileName, FileMode.Open) as FileStream)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(TimeHighScore));
                        _timeHighScore = (TimeHighScore)serializer.Deserialize(stream);
                    }
                }

                if (!container.FileExists(TNTChallenge.highScoreFileName))
                {
                    _highScore[2] = new HighScore(0);
                }
                else
                {
                    using (FileStream stream = container.OpenFile(TNTChallenge.highScoreFileName, FileMode.Open) as FileStream)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(HighScore));
                        _highScore[2] = (HighScore)serializer.Deserialize(stream);
                    }
                }

                // Fires once all four reads are done and before the container is disposed.
                if (LoadFinished != null)
                {
                    LoadFinished(this, EventArgs.Empty);
                }
                #endregion

                container.Dispose();
            }
            catch (Exception)
            {
                // A file that can't be read keeps the empty table it started with.
                if (LoadFinished != null)
                {
                    // Reads finished before the exception keep their loaded values; the slot being
                    // read and the later ones keep their earlier contents.
                    LoadFinished(this, EventArgs.Empty);
                }
                container.Dispose();
            }
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
