/*
 * Holds the state of one reusable particle: Initialize resets it for a new burst, and Update moves
 * it by elapsed seconds until its age reaches Lifetime.
 */
using Microsoft.Xna.Framework;

namespace Bomber.ParticleSystem
{
    public class Particle
    {
        public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Acceleration;

        private float lifetime;
        private float timeSinceStart;
        private float scale;
        private float rotation;
        private float rotationSpeed;

        public float Lifetime
        {
            get { return lifetime; }
            set { lifetime = value; }
        }

        public float TimeSinceStart
        {
            get { return timeSinceStart; }
            set { timeSinceStart = value; }
        }

        public float Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        public float Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public float RotationSpeed
        {
            get { return rotationSpeed; }
            set { rotationSpeed = value; }
        }

        /// <summary>
        /// False once the age reaches Lifetime, so a newly constructed particle, with both values
        /// zero, starts inactive.
        /// </summary>
        public bool Active
        {
            get { return TimeSinceStart < Lifetime; }
        }

        public void Initialize(Vector2 position, Vector2 velocity, Vector2 acceleration,
            float lifetime, float scale, float rotationSpeed)
        {
            this.Position = position;
            this.Velocity = velocity;
            this.Acceleration = acceleration;
            this.Lifetime = lifetime;
            this.Scale = scale;
            this.RotationSpeed = rotationSpeed;

            this.TimeSinceStart = 0.0f;
            // NextDouble lies in [0, 1), so the starting angle lies in [0, 2π).
            this.Rotation = Utility.RandomBetween(0.0f, MathHelper.TwoPi);
        }

        public void Update(float dt)
        {
            // Velocity is advanced before position, so the new velocity is used for this step's
            // move: velocity (100,0), acceleration (-200,0) and dt 0.1 give velocity (80,0) and a
            // move of 8.
            Velocity += Acceleration * dt;
            Position += Velocity * dt;
            Rotation += RotationSpeed * dt;
            TimeSinceStart += dt;
        }
    }
}
