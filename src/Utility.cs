/*
 * Random helpers sharing one static Random.
 */
using System;
using Microsoft.Xna.Framework;

namespace Bomber
{
    class Utility
    {
        static Random random = new Random();

        public static Vector2 returnRandomVelocity()
        {
            // Angles of 180° to 360° inclusive keep sin ≤ 0, so y is never positive; 270° gives
            // (0, −speed).
            float radianer = MathHelper.ToRadians(random.Next(180, 361));
            return random.Next(Variable.tankPiecesMinVelocity, Variable.tankPiecesMaxVelocity) * new Vector2((float)Math.Cos(radianer), (float)Math.Sin(radianer));
        }

        public static float RandomFloat(float min, float max)
        {
            int precision = 1000;
            float step = (max - min) / precision;
            // Only 1000 evenly spaced values, min included and max never reached: min 5, max 15
            // yields 5.00 to 14.99.
            return min + step * random.Next(0, precision);
        }

        public static TimeSpan HalveTimeSpan(TimeSpan timeSpan)
        {
            // Truncates to whole milliseconds: 3 ms halves to 1 ms.
            return new TimeSpan(0, 0, 0, 0, (int)(0.5*timeSpan.TotalMilliseconds));
        }

    }
}
