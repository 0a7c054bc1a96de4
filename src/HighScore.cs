using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using System.IO;
using System.Xml.Serialization;

namespace Bomber
{
    public class HighScore
    {
        public string[] name;
        public long[] scores;

        /// <summary>
        /// Highscore objektet (dette objekt) som bliver gemt i filen
        /// </summary>
        static HighScore test;
        public static StorageContainer container;

        public static Color colorBackgroundHighscore = Color.SlateBlue;
        public static Color overskrift = new Color(236, 200, 140);
        public static Color scoresColor = Color.White;
        public static int heightBackgroundHighscore = 320;
        public static int placeX = 100;
        public static int nameX = 400;
        public static int scoreX = 700;

        protected bool onlyOnceWriteName = false;
        protected int scoreIndex = -1;
        public static string filNavn;

        /// <summary>
        /// Constructor for this class. Initializes the name- and scoreArrays.
        /// </summary>
        public HighScore()
        {
            name = new string[5];
            scores = new long[5];
        }

        /// <summary>
        /// Constructor for this class. Initializes the name- and scoreArrays.
        /// The scorevalue is set to the given value for all 5 scores.
        /// </summary>
        /// <param name="score"></param>
        public HighScore(long score)
        {
            name = new string[5];
            scores = new long[5];
            for (int i = 0; i < 5; i++)
            {
                name[i] = "---";
                scores[i] = score;
            }
        }

        /// <summary>
        /// Sets a given name at the last index that was exceeded with score in method putScoreIntoHighscore
        /// </summary>
        /// <param name="name">Player name</param>
        public virtual void FillInNameHighscore(string name)
        {
            this.name[scoreIndex] = name;

            scoreIndex = -1;
            SaveHighScore save = new SaveHighScore(BomberMain.game, filNavn, this);
        }

        /// <summary>
        /// Draws the currently stored highscore in spriteBatch.
        /// </summary>
        /// <param name="spriteBatch">The draw method should be called between spriteBatch.
        /// Begin() and spriteBatch.End()</param>
        public virtual void DrawHighscore(SpriteBatch spriteBatch, BomberMain game)
        {
            Rectangle rect = new Rectangle(50, 50, 700, heightBackgroundHighscore);
            spriteBatch.Draw(game.OmniBackground, rect, null,
                colorBackgroundHighscore, 0.0f, Vector2.Zero, SpriteEffects.None, 0.9f);

            //Spawn en InputHighscoreComponent til registrering af rekord
            Vector2 where = new Vector2(100, 100);
            Vector2 scoreSize = game.ExcaliburFont.MeasureString("Score");

            int namePosition = (int)(BomberMain.ScreenWidth -
                game.ExcaliburFont.MeasureString("Name").X) / 2;

            spriteBatch.DrawString(game.ExcaliburFont, "Place", new Vector2(placeX, 50), overskrift, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            spriteBatch.DrawString(game.ExcaliburFont, "Name", new Vector2(namePosition, 50), overskrift, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
            spriteBatch.DrawString(game.ExcaliburFont, "Score", new Vector2(scoreX - scoreSize.X, 50), overskrift, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

            for (int i = 0; i < 5; i++)
            {
                spriteBatch.DrawString(game.ExcaliburFont, (i + 1).ToString(), new Vector2(placeX, where.Y), scoresColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

                if (i == scoreIndex)
                {
                    if (!onlyOnceWriteName)
                    {
                        game.Components.Add(new InputHighscore(game, spriteBatch, new Vector2(namePosition, where.Y), this));
                        onlyOnceWriteName = true;
                    }
                }
                else
                {
                    int nameNewX = (int)(BomberMain.ScreenWidth -
                            game.ExcaliburFont.MeasureString(name[i]).X) / 2;
                    spriteBatch.DrawString(game.ExcaliburFont, name[i], new Vector2(nameNewX, where.Y), scoresColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                }

                Vector2 positionX = game.ExcaliburFont.MeasureString(scores[i].ToString());
                int newX = (int)(scoreX - positionX.X);
                spriteBatch.DrawString(game.ExcaliburFont, scores[i].ToString(), new Vector2(newX, where.Y), scoresColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                where.Y = where.Y + 50;
            }
        }

        /// <summary>
        /// Controls if score is higher than the lowest highscore.
        /// </summary>
        /// <param name="score">Value to control.</param>
        /// <returns>True if score is higher than the lowest highscore, else returns false.</returns>
        public virtual bool IsAHighscore(long score)
        {
            if (score > scores[4])
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Sets value into right position in highscore table.
        /// </summary>
        /// <param name="score">Value to put into the highscore table.</param>
        public virtual void PutScoreIntoHighscore(long score)
        {
            scoreIndex = -1;
            for (int i = 0; i < 5; i++)
            {
                if (score > scores[i])
                {
                    scoreIndex = i;
                    break;
                }
            }
            if (scoreIndex == -1)
                return;
            for (int i = 4; i > scoreIndex; i--)
            {
                scores[i] = scores[i - 1];
                name[i] = name[i - 1];
            }
            scores[scoreIndex] = score;
            name[scoreIndex] = " ";
        }

        /// <summary>
        /// Saves the HighScore object to an XML file.
        /// </summary>
        public virtual void SaveHighscore()
        {
            //Navnene på de mapper, som findes i den valgte container (mappe)
            string[] folders = container.GetDirectoryNames();

            //Der oprettes en fil, som tilknyttes mappen container og tildeles filnavnet filNavn
            FileStream stream = (FileStream)container.OpenFile(filNavn, FileMode.Create);

            //Åbner en xmlSerializer, som enten kan læse eller skrive i en xmlfil. Til det giver typen, som
            //indeholder strukturen på den xmlfil, vi vil skrive eller læse.
            XmlSerializer serializer = new XmlSerializer(typeof(HighScore));

            serializer.Serialize(stream, this); //the high score object is written in xml in the file
            stream.Close();

            container.Dispose();
        }
    }
}
