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
}
