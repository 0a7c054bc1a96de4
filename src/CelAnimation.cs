/*
 * Value types that describe sprite-sheet layout. CelCount gives the grid's columns and rows for
 * CelAnimationManager.AddAnimation, and CelRange holds 1-based first and last cel coordinates, of
 * which the manager's drawing reads FirstCelX and FirstCelY.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace Bomber
{
    public struct CelCount
    {
        public int NumberOfColumns;
        public int NumberOfRows;
        
        public CelCount(int numberOfColumns, int numberOfRows)
        {
            this.NumberOfColumns = numberOfColumns;
            this.NumberOfRows = numberOfRows;
        }
       
    }

    public struct CelRange
    {
        public int FirstCelX, FirstCelY, LastCelX, LastCelY;

        public CelRange(int firstCelX, int firstCelY, int lastCelX, int lastCelY)
        {
            this.FirstCelX = firstCelX;
            this.FirstCelY = firstCelY;
            this.LastCelX = lastCelX;
            this.LastCelY = lastCelY;
        }
    }
    /// <summary>
    /// One animation of CelAnimationManager: where its cels lie on the sheet, which frame shows and how fast it runs.
    /// </summary>
    public class CelAnimation
    {
        private int framesPerSecond;

        public int Frame;
        public int CelWidth;
        public int CelHeight;
        public int CelsPerRow;
        public int NumberOfCels;
        public CelRange CelRange;
        public string TextureName;
        public CelAnimationStates CelAnimationState;
        public float TotalElapsedTime;
        public float TimePerFrame;

        public CelAnimation(string textureName, CelRange celRange, int framesPerSecond)
        {
            this.TextureName = textureName;
            this.CelRange = celRange;
            this.FramesPerSecond = framesPerSecond;
        }

        /// <summary>
        /// Setting the rate also sets TimePerFrame.
        /// </summary>
        public int FramesPerSecond
        {
            get { return framesPerSecond; }
            set
            {
                framesPerSecond = value;
                TimePerFrame = 1.0f / value;
            }
        }
    }
}
