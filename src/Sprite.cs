using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Bomber
{
    /// <summary>
    /// Klassen Sprite indeholder egenskaberne og metoderne som er fælles for alle sprites i spillet. Derfor er denne klasse en basisklasse, hvorfra de andre klasser arver.
    /// </summary>
    public class Sprite : DrawableGameComponent
    {
        #region Egenskaberne

        protected Vector2 position;
        protected InputHandler input;
        protected KeyboardState previousState;
        public Vector2 velocity;
        protected SpriteBatch spriteBatch;
        protected float deltaTime;
        protected Vector2 imageCenter;
        protected Texture2D image;
        protected string imageNavn;
        protected float angle;
        public float rotationSpeed;
        protected BomberMain game;
        public float scale;

        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Vector2 ImageCenter
        {
            get { return imageCenter; }
            set { imageCenter = value; }
        }

        public Texture2D Image
        {
            get { return image; }
            set { image = value; }
        }

        public float Angle {
			get { return angle; } 
			set { angle = value; }
		}

        #endregion

        #region Konstruktøren

        /// <summary>
        /// Konstruktøren initialiserer disse parametre:
        /// </summary>
        /// <param name="startPosition">Startpunkt</param>
        /// <param name="initialVelocity">Startretning og hastighed</param>
        /// <param name="imageNavn">Navn på billede som skal bruges</param>
        /// <param name="game">Navn på hovedprogrammet, som globalt kaldes game</param>
        public Sprite(BomberMain game, Vector2 startPosition, Vector2 initialVelocity, float initialAngle, string imageNavn, float scale) : base(game)
        {
            this.game = game;

            
            this.angle = initialAngle;
            this.position = startPosition;
            this.velocity = initialVelocity;
            this.imageNavn = imageNavn;
            this.scale = scale;
            this.input = (InputHandler)game.Services.GetService(typeof(InputHandler));

        }

        /// <summary>
        /// Ved initialisering indlæses spriteBatch fra gamet
        /// </summary>
        public override void Initialize()
        {
            spriteBatch = (SpriteBatch)Game.Services.GetService(typeof(SpriteBatch));
            base.Initialize();
        }

        /// <summary>
        /// LoadContent loader billedet, dets centrum udregnes og slutter af med LoadContent()
        /// </summary>
        protected override void LoadContent()
        {
            Image = Game.Content.Load<Texture2D>(imageNavn);
            imageCenter = new Vector2(image.Width / 2, image.Height / 2);
            base.LoadContent();
        }

        #endregion

        #region Metoden Update og Draw

        /// <summary>
        /// Opdatering af sprite. Positionen opdateres i forhold til den tid, gamet benytter.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Benytter deltaTime til at bestemme positionen, hvilket er den tid, der er gået siden sidste opdatering
            deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            
            position += (velocity * deltaTime);

            //Dette er blot for at få spriten til at rotere.
            if (rotationSpeed > 0)
            {
                angle += rotationSpeed * (float)gameTime.ElapsedGameTime.TotalSeconds;                
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Tegn spriten med positionen
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
                spriteBatch.Draw(image, position, null, Color.White, angle, ImageCenter, scale, SpriteEffects.None, 0.92f);

        }

        #endregion

        public static Texture2D[] LoadAnimationFrames(Game game, int antalFrames, string contentPath, string fileName)
        {
            Texture2D[] texture2D;
            texture2D = new Texture2D[antalFrames];
            string[] placering = new string[antalFrames];

            for (int celle = 1; celle < (antalFrames + 1); celle++)
            {
                placering[celle - 1] =  contentPath + "/" + fileName + "_0" + celle;

                texture2D[celle - 1] = game.Content.Load<Texture2D>(placering[celle - 1]);
            }

            return texture2D;
        }
    }
}
