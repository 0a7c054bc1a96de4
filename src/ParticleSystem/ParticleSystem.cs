/*
 * Runs a fixed pool of particles as one game component. A subclass sets the tuning ranges and
 * texture name in InitializeConstants. Initialize sizes and fills the pool, LoadContent loads the
 * texture, and AddParticles takes free particles to start a burst. Update ages the active
 * particles and returns expired ones to the free queue, and Draw fades and scales each active one.
 * The constants and pool come from Initialize, so it must run before LoadContent or AddParticles.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber.ParticleSystem
{
    public abstract class ParticleSystem : DrawableGameComponent
    {
       
        public const int AlphaBlendDrawOrder = 100;
       
        public const int AdditiveDrawOrder = 200;
        BomberMain game;
        Texture2D texture;
        Vector2 origin;
        Particle[] particles;
        Queue<Particle> freeParticles;
        /// <summary>
        /// Number of bursts the pool is sized to hold at once.
        /// </summary>
        int howManyEffects;

        protected int minNumParticles;
        protected int maxNumParticles;
        protected string textureFilename;
        protected float minInitialSpeed;
        protected float maxInitialSpeed;
        protected float minAcceleration;
        protected float maxAcceleration;
        protected float minRotationSpeed;
        protected float maxRotationSpeed;
        protected float minLifetime;
        protected float maxLifetime;
        protected float minScale;
        protected float maxScale;


        public int FreeParticleCount
        {
            get { return freeParticles.Count; }
        }

        protected ParticleSystem(BomberMain game, int howManyEffects) : base(game)
        {
            this.game = game;
            this.howManyEffects = howManyEffects;
        }

        protected abstract void InitializeConstants();


        public override void Initialize()
        {
            InitializeConstants();

            // The pool never grows: 5 effects with maxNumParticles 2 give 10 particles, all queued
            // as free.
            particles = new Particle[howManyEffects * maxNumParticles];
            freeParticles = new Queue<Particle>(howManyEffects * maxNumParticles);
            for (int i = 0; i < particles.Length; i++)
            {
                particles[i] = new Particle();
                freeParticles.Enqueue(particles[i]);
            }

            base.Initialize();
        }

        protected override void LoadContent()
        {
            // Without a texture name no texture can be loaded, so a subclass that leaves
            // textureFilename unset fails here.
            if (String.IsNullOrEmpty(textureFilename))
            {
                string message = "textureFilename wasn't set properly, " +
                "so the particle system doesn't know what texture to load. " +
                "Make sure your particle system's InitializeConstants " +
                "function properly sets textureFilename.";
                throw new InvalidOperationException(message);
            }

            texture = game.Content.Load<Texture2D>(textureFilename);
            // Origin is the texture's centre, by integer division, so particles rotate and scale
            // about it.
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
            base.LoadContent();

        }

        public void AddParticles(Vector2 where)
        {
            // Random.Next excludes its upper bound, so min 1 and max 2 always yield exactly 1
            // particle.
            int numParticles =
            Utility.tilfældighedsgeneratoren.Next(minNumParticles, maxNumParticles);

            // Stops early when the pool runs out, so the rest of a burst is dropped.
            for (int i = 0; i < numParticles && freeParticles.Count > 0; i++)
            {
                Particle particle = freeParticles.Dequeue();
                InitializeParticle(particle, where);
            }
        }

        protected virtual void InitializeParticle(Particle p, Vector2 where)
        {
            // Velocity and acceleration share this unit direction, so each particle starts moving
            // straight out from the burst point.
            Vector2 direction = PickRandomDirection();

            float velocity = Utility.RandomBetween(minInitialSpeed, maxInitialSpeed);
            float acceleration = Utility.RandomBetween(minAcceleration, maxAcceleration);
            float lifetime = Utility.RandomBetween(minLifetime, maxLifetime);
            float scale = Utility.RandomBetween(minScale, maxScale);
            float rotationSpeed = Utility.RandomBetween(minRotationSpeed, maxRotationSpeed);

            p.Initialize
            (
            where,
            velocity * direction,
            acceleration * direction,
            lifetime,
            scale,
            rotationSpeed
            );
        }

        protected virtual Vector2 PickRandomDirection()
        {
            float angle = Utility.RandomBetween(0.0f, MathHelper.TwoPi);
            return new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
        }

        public override void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // A particle is queued again only on the update where it turns inactive, so it is
            // never in the free queue twice.
            foreach (Particle particle in particles)
            {
                if (particle.Active)
                {
                    particle.Update(dt);
                    if (!particle.Active)
                        freeParticles.Enqueue(particle);
                }
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            foreach (Particle particle in particles)
            {
                if (particle.Active)
                {
                    // Alpha 4t(1-t) is 0 at birth and at death and peaks at 1 halfway; at t = 0.25
                    // it is 0.75. Size grows from 75% to 100% of Scale over the lifetime.
                    float normalizedLifetime = particle.TimeSinceStart / particle.Lifetime;
                    float alpha = 4.0f * normalizedLifetime * (1 - normalizedLifetime);
                    float scale = particle.Scale * (0.75f + 0.25f * normalizedLifetime);
                    BomberMain.SpriteBatch.Draw
                    (
                    texture,
                    particle.Position,
                    null,
                    Color.White * alpha,
                    particle.Rotation, origin,
                    scale,
                    SpriteEffects.None,
                    0.03f
                    );
                }
            }
            base.Draw(gameTime);
        }


    }

    public class ExplosionParticleSystem : ParticleSystem
    {
        public ExplosionParticleSystem(BomberMain game, int howManyEffects) : base(game, howManyEffects) { }

        protected override void InitializeConstants()
        {
            textureFilename = "explosion";

            minInitialSpeed = 40;
            maxInitialSpeed = 500;

            minAcceleration = 0.0f;
            // Both are zero because InitializeParticle replaces the acceleration anyway.
            maxAcceleration = 0.0f;

            minLifetime = 0.5f;
            maxLifetime = 1.0f;

            minScale = 0.3f;
            maxScale = 1.0f;
            minNumParticles = 1;
            maxNumParticles = 2;
            minRotationSpeed = -MathHelper.PiOver4;
            maxRotationSpeed = MathHelper.PiOver4;

            DrawOrder = AdditiveDrawOrder;
        }

        protected override void InitializeParticle(Particle p, Vector2 where)
        {
            base.InitializeParticle(p, where);
            // Slows each particle linearly toward a stop at the end of its life: speed 400 and
            // lifetime 0.8 give an acceleration of 500 against the motion.
            p.Acceleration = -p.Velocity / p.Lifetime;
        }
    }
}
