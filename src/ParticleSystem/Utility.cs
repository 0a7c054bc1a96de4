/*
 * One shared Random; RandomBetween turns NextDouble into a float in [min, max).
 */
using System;

namespace Bomber.ParticleSystem
{
    public class Utility
    {
        public static Random tilfældighedsgeneratoren = new Random();

        public static float RandomBetween(float min, float max)
        {
            return min + (float)tilfældighedsgeneratoren.NextDouble() * (max - min);
        }
    }
}
