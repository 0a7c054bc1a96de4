/*
 * Sets up a particle effect that emits 15 to 30 small smoke puffs per effect. Each puff lives one
 * to two seconds, is launched upward in a narrow cone and gets a random sideways push, so the
 * plume leans to the right.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber.ParticleSystem
{
	public class SmokePlumeParticleSystem : ParticleSystem
	{
		public SmokePlumeParticleSystem(BomberMain game, int howManyEffects) : base(game, howManyEffects) { }

		protected override void InitializeConstants()
		{
			textureFilename = "smoke";

			minInitialSpeed = 20;
			maxInitialSpeed = 50;

			minAcceleration = 0.0f;
			maxAcceleration = 0.0f;

			minLifetime = 1.0f;
			maxLifetime = 2.0f;

			minScale = 0.05f;
			maxScale = 0.15f;

			minNumParticles = 15;
			maxNumParticles = 30;

			minRotationSpeed = -MathHelper.PiOver4 / 2.0f;
			maxRotationSpeed = MathHelper.PiOver4 * 0.75f;

			DrawOrder = 100;
        }

        protected override Vector2 PickRandomDirection()
        {
            // Angles of 80 to 100 degrees keep the launch near vertical. Y is negated because
            // screen Y grows downward, so 90 degrees gives (0, -1), straight up.
            float angle = Utility.RandomBetween(MathHelper.ToRadians(80.0f), MathHelper.ToRadians(100.0f));
            Vector2 retVal = Vector2.Zero;
            retVal.X = (float)Math.Cos(angle);
            retVal.Y = -(float)Math.Sin(angle);
            return retVal;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // This runs after the base setup, so the random 10 to 50 rightward push adds to
            // whatever acceleration the base assigned.
            p.Acceleration.X += Utility.RandomBetween(10.0f, 50.0f);
        }
    }
}
