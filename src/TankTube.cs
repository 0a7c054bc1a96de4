/*
 * Controls and draws the tank's barrel sprite across three visual states. Update returns the
 * barrel to NotFiring when the camera's TankFire animation is paused, unless it is Burned. While
 * Firing, Draw plays that animation and emits one smoke puff per firing. While NotFiring it draws
 * the plain barrel, and while Burned it draws a bent, burn-tinted barrel. ToggleTubeDirection
 * swaps between east and west aim and moves the sprite sideways to match.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bomber.ParticleSystem;


namespace Bomber
{
    public class TankTube : Sprite
    {
        bool onlyOnce1;
        /// <summary>
        /// Offset (+9, -19) from Tank.tankStartPosition; being static, it is computed once when the
        /// type is first used.
        /// </summary>
        public static Vector2 startPosition =
            new Vector2(Tank.tankStartPosition.X + 9, Tank.tankStartPosition.Y - 19);
        /// <summary>
        /// Static, so each new TankTube adds its own smoke system to game.Components and replaces
        /// this shared reference.
        /// </summary>
        public static SmokePlumeParticleSystem smoke;
        
        Texture2D bendTankTube;
        private float speed;

        #region Structures
        public enum States
        {
            NotFiring,
            Firing,
            TNTFlyingAway,
            Burned
        }
        public enum TankTubeDirections
        {
            west,
            east
        }
        #endregion

        #region Fields

        #endregion

        #region Properties
        public States State { get; set; }
        public TankTubeDirections TankTubeDirection { get; set; }

        public bool IsSpinning { get; set; }
        public bool IsShooting { get; set; }
        #endregion



        public float turnSpeed = MathHelper.PiOver2;

        public float RotationsSpeed = MathHelper.PiOver2;

        public TankTube(BomberMain game, Vector2 startPosition, Vector2 initialVelocity, float initialAngle, string imageNavn, float scale, float speed)
            : base(game, startPosition, initialVelocity, initialAngle, imageNavn, scale)
        {
            rotationSpeed = 0;

            this.speed = speed;

            smoke = new SmokePlumeParticleSystem(game, 3);
            game.Components.Add(smoke);

        }

        protected override void LoadContent()
        {
            bendTankTube = Game.Content.Load<Texture2D>("TubeShot/TankTubeBent");
            Image = Game.Content.Load<Texture2D>("TubeShot/TankTube");
            // The pivot is at the right end, vertically centred, so rotation turns the barrel
            // around that end.
            ImageCenter = new Vector2(Image.Width, Image.Height / 2);
        }

        public override void Initialize()
        {
            // Registers the firing animation with game.Cam under the name TankFire, which Update
            // and Draw look up.
            game.Cam.AddAnimation("TankFire", "TankFire", new CelCount(2, 2), 25);
            
            base.Initialize();
        }

        #region Update
        public override void Update(GameTime gameTime)
        {
            // Resetting onlyOnce1 here lets the next Firing state emit smoke again.
            if (game.Cam.IsPaused("TankFire") && State != States.Burned)
            {
                State = States.NotFiring;
                onlyOnce1 = false;
            }
            base.Update(gameTime);
        }
        #endregion

        #region Draw
        public override void Draw(GameTime gameTime)
        {
            if (State == States.Firing)
            {
                if (!onlyOnce1)
                {

                    // Points 70 pixels opposite the barrel angle (angle + π); for example, at
                    // angle 0 the smoke appears at position + (-70, 0).
                    Vector2 exhaustDirection = 70 * new Vector2((float)Math.Cos(angle + MathHelper.Pi), (float)Math.Sin(angle + MathHelper.Pi));

                    smoke.AddParticles(position+exhaustDirection);
                    onlyOnce1 = true;
                }


                game.Cam.Draw(gameTime, "TankFire", spriteBatch, position, Color.White, Variable.tanktubeFireLayer, angle, ImageCenter, false);

            }

            if (State == States.NotFiring)
            {
                spriteBatch.Draw(Image, position, null, Color.White, angle, ImageCenter, scale, SpriteEffects.None, Variable.tankTubeLayer);
            }

            if (State == States.Burned)
            {
                // The bent texture is mirrored unless the tank faces west.
                if (game.Tanken.TankDirection == Tank.TankDirections.west)
                    spriteBatch.Draw(bendTankTube, position, null, Variable.TankBurnedColor, angle, ImageCenter, scale, SpriteEffects.None, Variable.tankTubeLayer);
                else
                    spriteBatch.Draw(bendTankTube, position, null, Variable.TankBurnedColor, angle, ImageCenter, scale, SpriteEffects.FlipHorizontally, Variable.tankTubeLayer);
            }





        }
        #endregion


        #region Public Methods
        /// <summary>
        /// This methods toggles the direction of the tube.
        /// </summary>
        public void ToggleTubeDirection()
        {


                // East to west sets the angle to 1 radian and shifts the barrel 18 right; west to
                // east sets π/2 and shifts 18 left, so two toggles return the barrel to its
                // starting x.
                if (TankTubeDirection == TankTubeDirections.east)
                {
                    Angle = 1f;
                    Position += new Vector2(18, 0);
                    TankTubeDirection = TankTubeDirections.west;
                }
                else
                {
                    Angle = MathHelper.PiOver2;
                    Position += new Vector2(-18, 0);
                    TankTubeDirection = TankTubeDirections.east;
                }

        }
        #endregion


    }
}
