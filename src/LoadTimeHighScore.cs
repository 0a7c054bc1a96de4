/*
 * Loads one time-based highscore from the named file in the "BomberSaves" container, using a zero
 * entry when the file is missing. The result goes both to the HighScore property and to the static
 * Challenge.highscore, after which LoadingCompleted turns true for callers that poll it. Both
 * constructors add the loader to game.Components.
 */
using System;
using Microsoft.Xna.Framework;


using System.Xml.Serialization;
using System.IO;


namespace Bomber
{
    public class LoadTimeHighScore : GetContainer
    {
        TimeHighScore _highScore;

        bool _loadingCompleted;

        String _filename;

        public TimeHighScore HighScore
        {
            get { return _highScore; }
        }

        public bool LoadingCompleted
        {
            get { return _loadingCompleted; }
        }


        bool onlyOnceLoad;

        public LoadTimeHighScore(BomberMain game, String filename) : base(game, "BomberSaves")
        {
            _filename = filename;
            GotContainer += new EventHandler(LoadTimeHighScore_gotDevice);
            game.Components.Add(this);
        }

        public LoadTimeHighScore(BomberMain game, String filename, ref TimeHighScore highscore) : base(game, "BomberSaves")
        {
            _filename = filename;
            GotContainer += new EventHandler(LoadTimeHighScore_gotDevice);
            // The ref argument only seeds the field; the handler later replaces the field, which
            // never changes the caller's variable.
            _highScore = highscore;
            game.Components.Add(this);
        }

        void LoadTimeHighScore_gotDevice(object sender, EventArgs e)
        {
            if (!container.FileExists(_filename))
            {
                _highScore = new TimeHighScore(TimeSpan.Zero);
            }
            else
            {
                FileStream stream = container.OpenFile(_filename, FileMode.Open) as FileStream;
                XmlSerializer serializer = new XmlSerializer(typeof(TimeHighScore));
                _highScore = (TimeHighScore)serializer.Deserialize(stream);
                stream.Close();
            }

            // Challenge.highscore is set before _loadingCompleted, so a caller polling
            // LoadingCompleted finds the shared value already in place.
            Challenge.highscore = _highScore;
            
            _loadingCompleted = true;
            container.Dispose();
           
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
