using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber
{
    /// <summary>
    /// Balloon.cs indeholder metoder og beskrivelse af spriteen, som er balloon.
    /// </summary>
    public class Balloon : Sprite
    {
        #region Enumerations

        /// <summary>
        /// BalloonSizes er en tolker for de tre forskellige størrelser ballonerne kan have.
        /// </summary>
        public enum BalloonSizes { Minimum = 20, Medium = 26, Maximum = 32 };

        /// <summary>
        /// BalloonStates beskriver tilstanden ballonen kan have. Ballonen kan enten flyve frit, eksplodere efter den er ramt af en kanonkugle, eller den kan blive udfladet af revolveren.
        /// </summary>
        public enum BalloonStates { flying, exploding, deflating }

        /// <summary>
        /// BalloonTypes beskriver de forskellige slags ballons som der kan være.
        /// </summary>
        public enum BalloonTypes { DollarBalloon, RedCrossBalloon, AmmoBalloon, NukeBalloon }

        public enum BalloonDirections { west, east }

        #endregion

        #region Egenskaber

        private const float delayFrameTweak = 0.05f;
        
        public static BalloonSizes BalloonSize;
        public BalloonStates State { get; set; }
        public BalloonTypes BalloonType;
        public BalloonDirections BalloonDirection;
        private Texture2D nukeBar, nukeBarBackGround;
        private Vector2 nukeBarXCenter, nukeBarBackGroundCenter;
        private Rectangle nukeBarRectangle;
        private bool radiusIsSet = false;
        private int balloonNumber;
        public bool isHitByCannoonball = false;

        /// <summary>
        /// Hvis bool'en isFinite er true, er sluttidspunktet for ballonen, den tid det tager en nuklearbar at løbe tør.
        /// </summary>
        protected bool isFinite;

        private string animKeyDeflating;

        private float balloonLayer = .9f;

        /// <summary>
        /// Crate'en som hænger i Balloon
        /// </summary>
        private Crate crate;

        /// <summary>
        /// Bestemmer det radius inde for hvilket en ballon kan blive ramt af en kugle.
        /// </summary>
        public static float radius;

        /// <summary>
        /// skallering anvendes til at bestemme størrelsen af ballonen.
        /// </summary>
        private float skalering;

        /// <summary>
        /// Hvis ballonen har en timer, er denne egenskab det tal, som skal gælde for timeren.
        /// </summary>
        protected float lifeTime;

        /// <summary>
        /// Denne egenskab anvendes til at angive hvor gammel ballonen er.
        /// </summary>
        private float currentAge;

        /// <summary>
        /// De næste tre bols egenskaber er til at sikre, at der kun metoder som kun skal køres en gang, altså i update og draw, ikke kører flere gange. Bliver til bools, så metoden kun køres en gang.
        /// 
        /// </summary>
        private bool onlyOnce1 = false;
        private bool onlyOnce2 = false;
        private bool onlyOnceDeflate = false;
        private string animNumber;

        /// <summary>
        /// ExplodingBalloon retunerer true, hvis ballonen eksploderer.
        /// </summary>
        public bool IsExploding { get; set; }

        /// <summary>
        /// Ballonen anvender om denne om ballonen har eksploderet.
        /// </summary>
        public bool HasExploded { get; set; }

        /// <summary>
        /// BalloonColor retunerer farven på ballonen.
        /// </summary>
        public Color BalloonColor { get; set; }

        /// <summary>
        /// Egenskaberne RightSide..TopSide angiver placeringen i pixel af højre side, venstre side, bunden og toppen af ballonen.
        /// </summary>
        public int RightSide { get; set; }
        public int LeftSide { get; set; }
        public int TopSide { get; set; }
        public int BottomSide { get; set; }

        /// <summary>
        /// En statisk variabel, som for hver ballon forhøjes med en enhed, og som tildeles værdien til ballonNummer.
        /// </summary>
        private static int TotalBalloons = 0;

        /// <summary>
        /// Crate'en som hænger i ballonen.
        /// </summary>
        public Crate BalloonCrate
        {
            get { return crate; }
            set { crate = value; }
        }

       
        #endregion

        #region Constructors

        /// <summary>
        /// Ballonen kan skabes på flere forskellige måder. Som "tidsstyret" ballon,
        /// som har sluttidspunkt, eller uden, som er ballonen i revolverspillet.
        /// </summary>
        public Balloon(BomberMain game, Vector2 startPosition, Vector2 initialVelocity, float initialAngle, string imageNavn, float scale)
            : base(game, startPosition, initialVelocity, initialAngle, imageNavn, scale)
        {
            this.game = game;
            TotalBalloons++;
            balloonNumber = TotalBalloons;
            game.Components.Add(this);
            BomberMain.ExistingBalloons.Add(this);

            if (initialVelocity.X > 0)
            { this.BalloonDirection = BalloonDirections.east; }
            else
                this.BalloonDirection = BalloonDirections.west;


            SetRadius(BalloonSizes.Maximum);
        }

        public Balloon(BomberMain game, Vector2 startPosition, Vector2 initialVelocity, bool isFinite, float lifeTime)
            : base(game, startPosition, initialVelocity, 0, "ToonBalloon", 1)
        {
            this.game = game;
            TotalBalloons++;
            balloonNumber = TotalBalloons;
            BomberMain.ExistingBalloons.Add(this);
            
            if (initialVelocity.X > 0)
            { this.BalloonDirection = BalloonDirections.east; }
            else
                this.BalloonDirection = BalloonDirections.west;

            SetRadius(BalloonSizes.Maximum);
            this.isFinite = isFinite;
            this.lifeTime = lifeTime;
            currentAge = 0;

            game.Components.Add(this);
        }

        #endregion

        #region Metoden initialize()

        public override void Initialize()
        {
            if (isFinite == true)
            {
                game.BalloonHit += new EventHandler(game_BalloonHit);
                game.CrateHit += new EventHandler(game_CrateHit);
            }
            base.Initialize();
        }

        void game_CrateHit(object sender, EventArgs e)
        {
            if (sender == BalloonCrate)
                isFinite = false;
        }

        void game_BalloonHit(object sender, EventArgs e)
        {
            Balloon balloon = (Balloon)sender;
            balloon.isFinite = false;
        }

        #endregion

        public static bool IsAllBalloonsInAir()
        {
            int i = 0;

            foreach (Balloon ball in BomberMain.ExistingBalloons)
            {
                if (ball.State == BalloonStates.flying)
                { i++; }
            }
            
            if (i == BomberMain.ExistingBalloons.Count)
                return true;
            else
                return false;
        }

      
        /// <summary>
        /// I metoden LoadContent indlæses ballonbilledet, animationerne og dennes eventuelle nuklearbar.
        /// </summary>
        protected override void LoadContent()
        {
            Image = Game.Content.Load<Texture2D>(imageNavn);
            imageCenter = new Vector2(38, 40);

            animNumber = "BalloonExplosion" + balloonNumber;
            animKeyDeflating = "BalloonDeflation" + balloonNumber;

            game.Cam.AddAnimation(animNumber, "explode_1", new CelCount(4, 4), 25);
            game.Cam.AddAnimation(animKeyDeflating, "BalloonPop", new CelCount(3, 2), 10);

            if (isFinite == true)
            {
                nukeBar = game.Content.Load<Texture2D>("NukeBar");
                nukeBarBackGround = game.Content.Load<Texture2D>("NukeBarBackground");
                nukeBarXCenter = new Vector2(nukeBar.Width / 2, nukeBar.Height / 2);
                nukeBarBackGroundCenter = new Vector2(nukeBarBackGround.Width / 2, nukeBarBackGround.Height / 2);
            }
        }

        /// <summary>
        /// I Update kontrolleres først, om balloonstate er flying. Hvis dette er opfyldt, kontrolleres, om ballonen er uden for skærmen. Hvis dette er sandt, fremkaldes eventet BalloonFlewOutOfScreen og ballonen skjules. Dernæst fjernes ballonen fra listen over eksisterende ballons.
        /// Derefter kontrolleres, om ballonen har en levetid. Hvis dette er sandt, forhøjes currentAge med elapsedGameTime. Hvis currentAge er højere end lifeTime, fremkaldes eventet TimedBalloonDied. Til sidst kaldes den overordnede update.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (this.State == BalloonStates.flying)
            {
                if (BalloonDirection == BalloonDirections.east)
                {
                    if (this.Position.X > BomberMain.ScreenWidth)
                    {
                        this.game.ActivateBalloonFlewOutOfScreen(this);
                        Enabled = Visible = false;
                        BomberMain.ExistingBalloons.Remove(this);
                        BomberMain.ExistingCrates.Remove(this.BalloonCrate);
                        this.BalloonCrate.Enabled = this.BalloonCrate.Visible = false;
                    }
                }
                
                if (BalloonDirection == BalloonDirections.west)
                {
                    if (this.Position.X < 0)
                    {
                        this.game.ActivateBalloonFlewOutOfScreen(this);
                        Enabled = Visible = false;
                        BomberMain.ExistingBalloons.Remove(this);
                        BomberMain.ExistingCrates.Remove(this.BalloonCrate);
                        this.BalloonCrate.Enabled = this.BalloonCrate.Visible = false;
                    }
                }
            }

            if (isFinite == true)
            {
                currentAge = currentAge + (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (currentAge > lifeTime)
                {
                    isFinite = true;
                    game.ActivateTimedBalloonDied(this);
                }
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Der testes, hvilken State ballonen befinder sig i. Hvis der er tale om flying, tegnes et billede af ballonen med spriteBatch i ballonens farve.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (State == BalloonStates.flying)
            {
                spriteBatch.Draw(image, position, null, this.BalloonColor, angle,
                imageCenter, skalering, SpriteEffects.None, Variable.balloonLayer);
            }

            /// Ballonen eksploderer og skjules, når eksplosionsanimationen er færdig.
            if (State == BalloonStates.exploding)
            {
                if (!onlyOnce1)
                {
                    game.Cam.PlayOnce(animNumber);
                    onlyOnce1 = true;
                }

                game.Cam.Draw(gameTime, animNumber,
                    spriteBatch, position - new Vector2(32, 40), Variable.balloonExplosionLayer);

                if (game.Cam.IsPaused(animNumber))
                {
                    this.HasExploded = true;
                    Enabled = Visible = false;
                }
            }

            /// Ballonen udfladnes, når den rammes af revolverkuglerne
            if (State == BalloonStates.deflating)
            {
                if (!onlyOnceDeflate)
                {
                    game.Cam.PlayOnce(animKeyDeflating);
                    onlyOnceDeflate = true;
                    BomberMain.ExistingCrates.Remove(this.BalloonCrate);
                }

                game.Cam.Draw(gameTime, animKeyDeflating,
                    spriteBatch, position - new Vector2(ImageCenter.X, ImageCenter.Y), this.BalloonColor, Variable.balloonLayer);
            }

            /// Tegner nuklearbaren ved ballonen
            if (isFinite == true)
            {
                if (!onlyOnce2)
                {
                    nukeBarRectangle = new Rectangle(
                        (int)position.X - ((int)nukeBarXCenter.X),
                        (int)position.Y - ((int)nukeBarXCenter.Y),
                        nukeBar.Width,
                        nukeBar.Height);
                    onlyOnce2 = true;
                }
                nukeBarRectangle.Width =
                    nukeBar.Width - (int)(nukeBar.Width * (currentAge / lifeTime));

                spriteBatch.Draw(
                    nukeBar,
                    nukeBarRectangle, null,
                    Color.White,
                    0,
                    Vector2.Zero,
                    SpriteEffects.None,
                    Variable.nukeBarLayer);

                spriteBatch.Draw(nukeBarBackGround, position, null, Color.White,
                    0,
                    nukeBarBackGroundCenter,
                    1,
                    SpriteEffects.None,
                    Variable.NukeBarBackgroundLayer);
            }
        }

        /// <summary>
        /// Fjerner ballonen og dens crate fra listerne og skjuler dem
        /// </summary>
        public void RemoveBalloon()
        {
            Enabled = Visible = false;
            BomberMain.ExistingBalloons.Remove(this);
            BomberMain.ExistingCrates.Remove(this.BalloonCrate);
            this.BalloonCrate.Enabled = this.BalloonCrate.Visible = false;
        }

        /// <summary>
        /// SetRadius anvender værdierne i enum BalloonSizes til at fastlægge hvor store ballonen gøres, og der dannes et hitradius for kanonen hvori en kanonkugle skal ramme for, at ballonen tælles som truffet.
        /// </summary>
        public void SetRadius(BalloonSizes size)
        {
            if (!radiusIsSet)
            {
                radius = (int)size;
                skalering = (int)size / 32f;
                radiusIsSet = true;

                if (size == BalloonSizes.Maximum)
                {
                    BomberMain.hitRadius = 88.89f;
                }
                else
                {
                    if (size == BalloonSizes.Medium)
                    {
                        BomberMain.hitRadius = 82f;
                    }
                    else
                    {
                        BomberMain.hitRadius = 76f;
                    }
                }
                Crate.skalering = skalering;
            }
        }
    }
}
