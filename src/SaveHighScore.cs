/*
 * Writes a HighScore object as XML into a named file inside a storage container. The constructor
 * subscribes to the GotContainer event of the base GetContainer and registers itself as a game
 * component. When that event fires, the handler creates or overwrites the file, serializes the
 * score into it, closes the stream and disposes the container.
 */
using System;
using Microsoft.Xna.Framework;
using System.IO;
using System.Xml.Serialization;


namespace Bomber
{
    public class SaveHighScore : GetContainer
    {
        bool _gameSaved = false;
        bool _onlyOnceSave = false;
        HighScore _highScore;
        string _fileName;

        public SaveHighScore(BomberMain game, string filename, HighScore highScore)
            : base(game, "Bomber")
        {
            _fileName = filename;
            _highScore = highScore;
            GotContainer += new EventHandler(SaveHighScore_gotDevice);
            game.Components.Add(this);
        }

        private void SaveHighScore_gotDevice(object sender, EventArgs e)
        {
            
                //Open a stream to write the object
                FileStream fs = (FileStream)container.OpenFile(_fileName, FileMode.Create);
                // FileMode.Create on the line above truncates any existing file, so the stored
                // high score is replaced rather than appended to.
                XmlSerializer serializer = new XmlSerializer(typeof(HighScore));
                serializer.Serialize(fs, _highScore);
                fs.Close();
                container.Dispose();
        }

        public override void Initialize()
        {

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        protected void Saver()
        {
        }
       
    }
}
