/*
 * A projectile sprite fired from a point along an angle: the constructor turns the angle into a
 * unit direction, starts the ball 60 units along it and sets a fixed velocity from the shared
 * static speed. Each Update checks whether the ball has left the screen on the left, right or top.
 * If it has, the ball tells the game, flags itself and removes itself from both the game
 * components and BomberMain.ExistingCannonBalls. Draw renders the texture centered on ImageCenter.
 */
namespace Bomber
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;

    public class CannonBall : Sprite
    {
        public event BallsDisposedHandler BallsDisposed;

        private static float scaleTweak = 0.1f;

        public const int radius = 5; //Bruges til at beregne cannonBall-Balloon-collision

        /// <summary>
        /// Static and shared by every ball, but read only in the constructor, so a change through
        /// CannonSpeed affects balls created afterwards and not ones already flying.
        /// </summary>
        public static float cannonBallSpeed = Variable.CannonBallSpeed;

        public bool isFlewnOutOfScreen;
        
        public static bool attachBallsDisposedHandler;

        public static void CannonSpeed(float amount)
        {
            cannonBallSpeed += amount;
        }

        public bool FlewnOutOfScreen
        {
            get;
            set;
        }
        public int RightSide
        {
            get;
            set;
        }
        public int LeftSide
        {
            get;
            set;
        }
        public int TopSide
        {
            get;
            set;
        }
        public int BottomSide
        {
            get;
            set;
        }
        // kanonkugle skal skydes i en vinkel i skyderetning
        public CannonBall(BomberMain game, float angle, Vector2 position)
            : base(game, game.ScreenCenter, position, 0, "cannonball", scaleTweak) 
        {
            Vector2 dir = ShootingVelocity(angle); // vector med længde 1 i retn af angle
            this.angle = angle;  //sørger for at kugle peger i den retning, som 
            // The ball starts 60 units along the unit direction, e.g. angle 0 gives dir (-1, 0)
            // and a start 60 pixels left of position.
            this.position = position + 60 * dir; // kuglen skydes fra
            velocity = cannonBallSpeed * dir;
        }

        public override void Initialize()
        {
            base.Initialize();
        }  

        /// <summary>
        /// Negates (cos, sin), so the direction points opposite the angle's unit vector: angle π/2
        /// gives (0, -1), which is up on screen since Y grows downward.
        /// </summary>
        private Vector2 ShootingVelocity(float angle) // hastighed udtrykt ved en vinkel
        {
            Vector2 vel = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
              return -1 * vel;
        }

        protected override void LoadContent()
        {
            Image = Game.Content.Load<Texture2D>(imageNavn);
            imageCenter = new Vector2(image.Width / 2, image.Height / 2);  // refereringspunkt for image

            // side-værdier benyttes til de indbyrdes collisionshjul
            TopSide = (int)(ImageCenter.Y - Image.Height / 2);
            BottomSide = (int)(ImageCenter.Y + Image.Height / 2);
            RightSide = (int)(ImageCenter.X + Image.Width / 2);
            LeftSide = (int)(ImageCenter.X - Image.Width / 2);

            image = Game.Content.Load<Texture2D>(imageNavn);
        }
        public override void Update(GameTime gameTime)
        {
            // Only the left, right and top edges count, so a ball moving down past the bottom edge
            // is not removed here.
            if (position.X < 0 || position.X > BomberMain.ScreenWidth || position.Y < 0) // hvis kanonkuglen er skudt af skærmen
            {
                //Brugt til ChallengeMode
                game.cannonballFlewOut = true;
                game.ActivateCannonballFlewOutOfScreen(this);
                isFlewnOutOfScreen = true;
                Game.Components.Remove(this);
                BomberMain.ExistingCannonBalls.Remove(this);
            }

            // base.Update still runs in the frame in which the ball removes itself.
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Rotation is passed as 0, so the texture is drawn unrotated whatever the angle, at
            // layer depth 1.
            spriteBatch.Draw(image, position, null, Color.White, 0, ImageCenter, scale, SpriteEffects.None, 1);
        }
    }
}
