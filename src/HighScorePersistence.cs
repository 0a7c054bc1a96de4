/*
 * Writes game data to the save container as XML. Each saver stores what to write, subscribes to
 * GotContainer and adds itself to the game's components; the device and container chain in its
 * base classes then calls back. The handler serializes into a file opened with FileMode.Create,
 * replacing any earlier file of that name, then closes the stream and disposes the container.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;


namespace Bomber
{
    class SaveTimeHighScore : GetContainer
    {
        bool _onlyOnceSave;
        TimeHighScore _highScore;
        string _fileName;

        public SaveTimeHighScore(BomberMain game, string filename, TimeHighScore highScore)
            : base(game, "containerName")
        {
            _fileName = filename;

            _highScore = highScore;

            base.GotContainer += new EventHandler(SaveTimeHighScore_gotDevice);
            // Adding the component makes the game run its Initialize, which raises gotDevice at
            // once if a connected device is already known.
            game.Components.Add(this);
          
        }

        private void SaveTimeHighScore_gotDevice(object sender, EventArgs e)
        {
            // When the static saveEnable flag is false, nothing is written and the container is
            // left open.
            if (Randas_XBoxIO.saveEnable)
            {
                    FileStream fStream = (FileStream)container.OpenFile(_fileName, FileMode.Create);

                    XmlSerializer serializer = new XmlSerializer(typeof(TimeHighScore));

                    serializer.Serialize(fStream, _highScore);
                    fStream.Close();
                    container.Dispose();
                
            }
        }
    }


    public class SaveRank : GetContainer
    {
       
        bool _saveCompleted;
        RankClass _rankClass;
       
        public bool SaveCompleted
        {
            get { return _saveCompleted; }
        }

        public SaveRank(BomberMain game, Level.Ranks rank)
            : base(game, "BomberSaves")
        {
            _rankClass = new RankClass(rank);

            base.GotContainer += new EventHandler(SaveRank_gotDevice);
            game.Components.Add(this);
        }

        bool onlyOnceSaver = false;

         public override void Initialize()
        {   
             base.Initialize();
        }

        private void SaveRank_gotDevice(object sender, EventArgs e)
        {
            FileStream fStream = (FileStream)container.OpenFile("SaveRank.sav", FileMode.Create);

            XmlSerializer serializer = new XmlSerializer(typeof(RankClass));

            serializer.Serialize(fStream, _rankClass);
            fStream.Close();
            // SaveCompleted turns true only after the stream is closed, so a caller polling it
            // sees a finished file; it stays false if opening or serializing throws.
            _saveCompleted = true;

            container.Dispose();
        }


        public override void Update(GameTime gameTime)
        {

            base.Update(gameTime);
        }


    }
}
