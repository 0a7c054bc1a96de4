/*
 * Supplies the explosion-smoke constants to the base ParticleSystem and draws the effect above
 * game entities.
 */
using Microsoft.Xna.Framework;

namespace Bomber.ParticleSystem
{
    public class ExplosionSmokeParticleSystem : ParticleSystem
    {
        public ExplosionSmokeParticleSystem(BomberMain game, int howManyEffects)
            : base(game, howManyEffects)
        {

        }

        protected override void InitializeConstants()
        {
            textureFilename = "smoke";
            // Each burst picks 10 to 20 particles. They start at speed 20 to 200, are slowed by a
            // negative acceleration between -10 and -50, live 1 to 2.5, scale 1 to 2, and spin at
            // a rotation speed between -π/4 and π/4.
            minInitialSpeed = 20;
            maxInitialSpeed = 200;
            minAcceleration = -10;
            maxAcceleration = -50;
            minLifetime = 1f;
            maxLifetime = 2.5f;
            minScale = 1;
            maxScale = 2;
            minNumParticles = 10;
            maxNumParticles = 20;
            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;


            // Set the DrawOrder so the explosion appears over the game entities
            DrawOrder = 100;
        }
    }
}
