/*
 * Restores the saved rank into the shared Level.Rank once the base class hands over the
 * "BomberSaves" container. It falls back to Rookie when "SaveRank.sav" is missing or the game uses
 * a local profile, and raises eventRankLoaded in both cases. If reading the file throws, the rank
 * becomes Rookie, the game switches to a local profile and StartGame is called, without the event.
 * On every path the loader then disposes the container and itself and leaves game.Components.
 */
using System;
using Microsoft.Xna.Framework;
using System.IO;
using System.Xml.Serialization;

namespace Bomber
{
    public class LoadRank : GetContainer
    {
        public event EventHandler eventRankLoaded;
        string _fileName;
        RankClass rankSaved;

        public LoadRank(BomberMain game)
            : base(game, "BomberSaves")
        {
            // Unlike LoadAllHighscores, the constructor only subscribes and doesn't add this
            // component to game.Components.
            GotContainer += new EventHandler(LoadRank_gotDevice);
        }

        void LoadRank_gotDevice(object sender, EventArgs e)
        {

            // A local profile forces Rookie even when a save file exists.
            if (!container.FileExists("SaveRank.sav") || (game.IsLocalProfile == true))
            {
                Level.Rank = Level.Ranks.Rookie;
                if (eventRankLoaded != null)
                {
                    eventRankLoaded(this, EventArgs.Empty);
                }
            }
            else
            {
                try
                {
                    using (FileStream stream = container.OpenFile("SaveRank.sav", FileMode.Open) as FileStream)
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(RankClass));
                        var levelSaved = (RankClass)serializer.Deserialize(stream);

                        // The event is raised inside the using block, so handlers run before the
                        // stream is closed.
                        Level.Rank = levelSaved.rank;
                        if (eventRankLoaded != null)
                        {
                            eventRankLoaded(this, EventArgs.Empty);
                        }

                        stream.Close();
                    }
                }
                catch (Exception)
                {

                    Level.Rank = Level.Ranks.Rookie;
                    game.IsLocalProfile = true;
                    game.StartGame();
                }

            }

            container.Dispose();
            this.Dispose();
            this.game.Components.Remove(this);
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
