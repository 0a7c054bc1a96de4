using Microsoft.Xna.Framework;


namespace Bomber
{
    /// <summary>
    ///  Klasse som definerer de forskjellige ranks i spillet.
    /// </summary>
    public class RankClass
    {
        public Level.Ranks rank;

        public RankClass()
        {

        }

        public RankClass(Level.Ranks ranken)
        {
            rank = ranken;
        }
    }
}
