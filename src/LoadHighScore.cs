/*
 * Loads a saved high score from a storage container named BomberSaves. Each constructor registers
 * a handler on GotContainer and adds the loader to game.Components. When the container arrives,
 * the handler reads the file as XML, or falls back to a zero score if the file is missing. Callers
 * should wait for LoadingCompleted before reading HighScore.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using System.Xml.Serialization;
namespace Bomber
{
    public class LoadHighScore : GetContainer
    {
        HighScore _highScore;
        
        /// <summary>
        /// Contstructor method
        /// </summary>
        /// <param name="game"></param>
        /// <param name="filename"></param>
        public LoadHighScore(BomberMain game, string filename)
            : base(game, "BomberSaves")
        {
            this._filename = filename;
            this.GotContainer += new EventHandler(LoadHighScore_gotDevice);
            game.Components.Add(this);
        }

        bool _loadingCompleted, onlyOnceLoad;
        string _filename;
        /// <summary>
        /// Contstructor method
        /// </summary>
        /// <param name="game"></param>
        /// <param name="filename"></param>
        public LoadHighScore(BomberMain game, string filename, ref HighScore highscore)
            : base(game, "BomberSaves")
        {
            this._filename = filename;
            this.GotContainer += new EventHandler(LoadHighScore_gotDevice);
            // The ref argument only seeds the field; a later load replaces the field, not the
            // caller's variable.
            this._highScore = highscore;
            game.Components.Add(this);
        }
        public HighScore HighScore
        { get { return this._highScore; } }
        public bool LoadingCompleted
        { get { return _loadingCompleted; } }
        /// <summary>
        /// reads the highscore file
        /// </summary>
        /// <param name="send"></param>
        /// <param name="e"></param>
        void LoadHighScore_gotDevice(Object send, EventArgs e)
        {
            // Challenge.highscore is updated only when a saved file exists. With no file, the
            // result is a fresh HighScore(0) kept here alone.
            if (container.FileExists(this._filename))
            {

                using (FileStream HighScoreFile = (FileStream)container.OpenFile(this._filename, FileMode.Open))
                {
                    // Load the file containing our high score data
                    XmlSerializer Xmlhighscore = new XmlSerializer(typeof(HighScore));
                    this._highScore = (HighScore)Xmlhighscore.Deserialize(HighScoreFile);
                    Challenge.highscore = this._highScore;
                    HighScoreFile.Close();
                }
            }
            else
            {
                this._highScore = new HighScore(0);
            }
            // LoadingCompleted is set after either branch, and the container is disposed once the
            // read is done.
            this._loadingCompleted = true;
            container.Dispose();
        }


        public override void Update(GameTime gameTime)

        {
            base.Update(gameTime);
        }

    }
}
