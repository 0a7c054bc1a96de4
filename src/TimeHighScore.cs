/*
 * Keeps a five-row table of fastest times, where a lower time ranks higher, as tick counts with
 * matching names. A finished time goes through IsAHighscore and then PutScoreIntoHighscore, which
 * marks the new row in scoreIndex. DrawHighscore then adds one InputHighscore for that row, and
 * FillInNameHighscore stores the typed name and saves. LoadHighschore reads the table from XML in
 * the first directory of the storage container and keeps the file name in a static field that
 * SaveHighscore reuses.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.IO;
using System.Xml.Serialization;

namespace Bomber
{
    public class TimeHighScore : HighScore
    {
        private TimeSpan[] tider;

        static string filNavn;
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to rebuild the table in
        /// LoadHighschore.
        /// </summary>
        public TimeHighScore() 
        {
        }

        /// <summary>
        /// Used when no saved file exists; standardTid is never read, and the base always receives
        /// the same fixed value.
        /// </summary>
        public TimeHighScore(TimeSpan standardTid) : base(3000000000L)
        {
        }


        #region HighScore methods

        public override void DrawHighscore(SpriteBatch spriteBatch, BomberMain game)
        {
            Rectangle rectBackGroundHighscore = new Rectangle(50, 50, 700, heightBackgroundHighscore);
            spriteBatch.Draw(game.OmniBackground, rectBackGroundHighscore, null, colorBackgroundHighscore, 0, Vector2.Zero, SpriteEffects.None, 0.9f);
            Vector2 position = new Vector2(100, 100);
            Vector2 size = game.ExcaliburFont.MeasureString("Score");
            // The headers and each name are centred on the screen width. Each time is
            // right-aligned so that its text ends at scoreX.
            int startX = (int)(BomberMain.ScreenWidth - game.ExcaliburFont.MeasureString("Name").X) / 2;
            spriteBatch.DrawString(game.ExcaliburFont, "Place", new Vector2(placeX, 50), overskrift, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(game.ExcaliburFont, "Name", new Vector2(startX, 50), overskrift, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
            spriteBatch.DrawString(game.ExcaliburFont, "Score", new Vector2(scoreX - size.X, 50), overskrift, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
            for (int i = 0; i < 5; i++)
            {
                spriteBatch.DrawString(game.ExcaliburFont, (i+1).ToString(), new Vector2(placeX, position.Y), scoresColor, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                // No name is drawn on the row in scoreIndex; an InputHighscore is placed at startX
                // instead, and onlyOnceWriteName stops later frames from adding another.
                if (i == scoreIndex)
                {
                    if (!onlyOnceWriteName)
                    {
                        game.Components.Add(new InputHighscore(game, spriteBatch, new Vector2(startX, position.Y), this));
                        onlyOnceWriteName = true;
                    }
                }
                else
                {
                    int startX2 = (int)(BomberMain.ScreenWidth - game.ExcaliburFont.MeasureString(name[i]).X) / 2;
                    spriteBatch.DrawString(game.ExcaliburFont, name[i], new Vector2(startX2, position.Y), scoresColor, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                }
                int xPosition = (int)(scoreX - game.ExcaliburFont.MeasureString(ConvertTickToTime(scores[i])).X);
                spriteBatch.DrawString(game.ExcaliburFont, ConvertTickToTime(scores[i]), new Vector2(xPosition, position.Y), scoresColor, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
                position.Y += 50;
            }
        }

        public override void FillInNameHighscore(string name)
        {
            // Setting scoreIndex to -1 stops DrawHighscore treating any row as the entry row. The
            // save is built with the base class's filNavn.
            this.name[scoreIndex] = name;
            scoreIndex = -1;
            SaveTimeHighScore save = new SaveTimeHighScore(BomberMain.game, HighScore.filNavn, this);
        }

        public override bool IsAHighscore(long score)
        {
            // Times are sorted ascending, so a time qualifies when it is faster than the fifth
            // row; a tie with scores[4] returns false, as PutScoreIntoHighscore has no slot for it.
            if (score >= scores[4])
                return false;
            return true;
        }


        public override void PutScoreIntoHighscore(long score)
        {
            scoreIndex = -1;
            // Finds the first slot that holds a slower time. Example: 10, 20, 30, 40, 50 and a new
            // 25 give index 2; the shift below moves 40 to slot 4 and 30 to slot 3 and drops 50,
            // leaving 10, 20, 25, 30, 40.
            for (int i = 0; i < 5; i++)
            {
                if (score < scores[i])
                {
                    scoreIndex = i;
                    break;
                }
            }
            for (int i = 4; i > scoreIndex; i--)
            {
                scores[i] = scores[i - 1];
                name[i] = name[i - 1];
            }
            scores[scoreIndex] = score;
            // This placeholder stays until FillInNameHighscore supplies the typed name.
            name[scoreIndex] = " ";
        }

        public static TimeHighScore LoadHighschore(string filNavn)
        {
            // Kept statically so that SaveHighscore writes back to the same file.
            TimeHighScore.filNavn = filNavn;
            TimeHighScore loadHighscore;
            string[] containers = container.GetDirectoryNames();
            string filePath = Path.Combine(containers[0], TimeHighScore.filNavn);

            // If no saved file exists, a fresh table is returned instead.
            if (!File.Exists(filePath))
            {
                loadHighscore = new TimeHighScore(TimeSpan.Zero);
                return loadHighscore;
            }

            FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read);
            XmlSerializer serializer = new XmlSerializer(typeof(TimeHighScore));
            TimeHighScore timeHighScore = (TimeHighScore)serializer.Deserialize(stream);
            stream.Close();
            container.Dispose();
            return timeHighScore;
        }

        public override void SaveHighscore()
        {
            string[] containers = container.GetDirectoryNames();
            string path = Path.Combine(containers[0], filNavn);

            // FileMode.Create replaces any earlier file, so it holds only the current table.
            FileStream stream = File.Open(path, FileMode.Create);
            XmlSerializer serializer = new XmlSerializer(typeof(TimeHighScore));
            serializer.Serialize(stream, this);
            stream.Close();
            container.Dispose();
        }

        #endregion


        /// <summary>
        /// Builds mm:ss:hh from the Minutes, Seconds and Milliseconds parts, each padded to two
        /// digits. Example: 753,000,000 ticks is 75.3 s, which is 1 min, 15 s and 300 ms; dividing
        /// by 10 gives hundredths of 30, so the text is 01:15:30.
        /// </summary>
        public static string ConvertTickToTime(long ticks)
        {
            TimeSpan tid;
            tid = TimeSpan.FromTicks(ticks);

            int minut = tid.Minutes;

            string minut2;

            if (minut < 10)
                minut2 = "0" + minut.ToString();
            else
                minut2 = minut.ToString();

            int millisekunder = tid.Milliseconds / 10;

            string millisekunder2;

            if (millisekunder < 10)
                millisekunder2 = "0" + millisekunder.ToString();
            else
                millisekunder2 = millisekunder.ToString();

            int sekunder = tid.Seconds;
            string sekunder2;

            if (sekunder < 10)
                sekunder2 = "0" + sekunder.ToString();
            else
                sekunder2 = sekunder.ToString();

            return minut2 + ":" + sekunder2 + ":" + millisekunder2;
        }

    }
}
