/*
 * A balloon-carried crate that registers itself as a game component and in
 * BomberMain.ExistingCrates. Update and Draw then branch on CrateState. While flying it tracks a
 * scaled hit box and moves with its velocity. In goingdown it drops straight down with growing
 * speed until it reaches a ground line; there it stops, joins game.CratesOnGround and sets
 * HitGround, except a RedCrossCrate, which keeps falling. The exploding and HitByTank states play
 * per-crate animations that LoadContent registers with game.Cam. Static fields such as skalering
 * are shared by all crates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace Bomber
{
    /// <summary>
    /// Krat som slippes fra ballong.
    /// </summary>
    public class Crate : Sprite
    {
        /// <summary>
        /// Counts constructed crates. The constructor copies it into crateNumber, and LoadContent
        /// later overwrites that value with totalNumberOfCrates.
        /// </summary>
        private static int TotalCrates = 0;
        public enum CrateDirections { east, west };
        public CrateDirections CrateDirection;
        /// <summary>
        /// Static, so one value sets the scale of every crate: hit box offsets, ground line and
        /// draw scale. The constructor's scale argument goes only to Sprite.
        /// </summary>
        public static float skalering;

        #region crateSizes

        public enum CrateSizes { Min, Med, Max };

        public static CrateSizes CrateSize;

        #endregion


        public enum CrateTypes { DollarCrate, RedCrossCrate, TNTCrate, NukeCrate, AmmoCrate };
        public CrateTypes CrateType;
        public static int numberOfCratesPickup = 0;
        private int crateNumber;

        protected string explodeAnimName;
        private bool onlyOnce1 = false;
        private bool onlyOnce2 = false;
        protected bool onlyOnceFade = false;
        public bool IsTNTCrate = false;
        /// <summary>
        /// Advanced in LoadContent so that each crate gets unique animation names with game.Cam.
        /// </summary>
        private static int totalNumberOfCrates = 0;
        protected string animKey;
        public bool IsDrivenDownByTank = false;
        /// <summary>
        /// Captured on the first exploding or HitByTank draw, so the animation stays where the
        /// crate was at that moment.
        /// </summary>
        private Vector2 explosionPlace;

        public enum CrateStates { flying, exploding, goingdown, OnGround, HitByTank };
        public CrateStates CrateState { get; set; }

        public bool IsSplintered { get; set; }
        public Balloon OwnerBalloon { get; set; }

        public bool IsHit { get; set; }

        private bool hitGround = false;
        public bool HitGround
        {
            get
            {
                return hitGround;
            }
        }

        public bool CollidedTank { get; set; }

        /// <summary>
        /// Hit box edges, recomputed each Update while flying or going down. With skalering 1 and
        /// position (100,200), Right is 116, Left 82, Top 247 and Bottom 271.
        /// </summary>
        public int RightSide { get; set; }
        public int LeftSide { get; set; }
        public int TopSide { get; set; }
        public int BottomSide { get; set; }


        public Crate(Balloon ownerBalloon, BomberMain game, Vector2 startPosition, Vector2 initialVelocity,
            float initialAngle, string imageNavn, float scale)
            : base(game, startPosition, initialVelocity, initialAngle, imageNavn, scale)
        {
            OwnerBalloon = ownerBalloon;
            // Being a component makes XNA drive LoadContent, Update and Draw. The ExistingCrates
            // entry is what IsAllCratesInAir counts.
            game.Components.Add(this);
            BomberMain.ExistingCrates.Add(this);

            TotalCrates++;
            crateNumber = TotalCrates;

            // A zero horizontal velocity counts as west.
            if (initialVelocity.X > 0)
                CrateDirection = CrateDirections.east;
            else
                CrateDirection = CrateDirections.west;
        }


        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            this.Image = game.Content.Load<Texture2D>(imageNavn);
            // A fixed origin for rotation and placement, whatever the texture's size.
            imageCenter = new Vector2(38, 40); // jeg kunne evt bare sætte imageCenter til at være referen til image.Width/image.Height...

            // dette har noget at gøre med eksplosionsanimationen.. 
            totalNumberOfCrates++;
            crateNumber = totalNumberOfCrates;
            // Playback is looked up by name, so each crate needs its own names. The third crate
            // loaded gets "Explosion3" and "CrateExplosion3", and crates don't share explosion or
            // splinter playback.
            explodeAnimName = "Explosion" + crateNumber.ToString(); ;
            game.Cam.AddAnimation(explodeAnimName, "explode_1", new CelCount(4, 4), 25);
            animKey = "CrateExplosion" + totalNumberOfCrates.ToString();
            game.Cam.AddAnimation(animKey, "CrateSplinter", new CelCount(4, 3), 15);
        }


        enum States { balloonOK, balloonExploding };

        /// <summary>
        /// Opdatere kratet, som er på vej ned mod bunden
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            #region UpdateCrateWhenInAir

            if (CrateState == CrateStates.flying) // hvis kratet er i luften igennem alle tre niveauer
            {
                RightSide = (int)(position.X + (skalering * 16));
                LeftSide = (int)(position.X + (skalering * -18));
                TopSide = (int)(position.Y + (skalering * 47));
                BottomSide = (int)(position.Y + (skalering * 71));

                base.Update(gameTime);
            }

            if (CrateState == CrateStates.HitByTank)
            {
                IsSplintered = true;
                BomberMain.ExistingCrates.Remove(this);
                game.CratesOnGround.Remove(this);
            }

            // Gravity adds the elapsed milliseconds to vertical speed each frame. At 60 frames per
            // second (about 16.7 ms) a crate gains roughly 1000 units of speed per second of
            // falling.
            if (CrateState == CrateStates.goingdown) // og hvis dette krat ramte ballonen og fortsætter altså 
            {
                // Opdater kratets position

                // fjerner kratets vandrette bevægelse, alle krats skal bare falde lige ned
                velocity.X = 0;

                // idet der tilføjes tyngdekraft
                velocity.Y += (float)gameTime.ElapsedGameTime.TotalMilliseconds;


                RightSide = (int)(position.X + (skalering * 16));
                LeftSide = (int)(position.X + (skalering * -18));
                TopSide = (int)(position.Y + (skalering * 47));
                BottomSide = (int)(position.Y + (skalering * 71));


                // hvis kratet når bunden og kratet ikke er et RedCrossCrate (som skal forsvinde i luften) 
                // justeres position og hastigheder og der lægges til cratesOnGround.. 
                if (position.Y > ((.7) * (BomberMain.ScreenHeight) - 16 + (1-skalering)*64) && (CrateType != CrateTypes.RedCrossCrate))
                {
                    // Y is snapped to the same line the test uses, so a crate that overshoots in
                    // one frame still rests on it. With ScreenHeight 720 and skalering 0.5 the
                    // line is 504 - 16 + 32 = 520, so smaller crates rest lower. A RedCrossCrate
                    // never takes this branch and keeps falling through base.Update.
                    CrateState = CrateStates.OnGround;

                    velocity = Vector2.Zero;
                    position.Y = .7f * BomberMain.ScreenHeight - 16 + (1 - skalering) * 64;

                    // Added only once, because the state has left goingdown and this branch isn't
                    // reached again.
                    game.CratesOnGround.Add(this);
                    CrateState = CrateStates.OnGround;
                    hitGround = true;
                }
                else
                {
                    // Du skal passe på med timeconverting af hastigheder.
                    base.Update(gameTime);
                }
            }





        #endregion
        }

        /// <summary>
        /// Tegner kratet mens det er på vej ned..
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Draw(GameTime gameTime)
        {
            if (CrateState == CrateStates.flying)
            {
                // Flying, goingdown and OnGround all draw the same sprite at the shared skalering.
                spriteBatch.Draw(image, position, null, Color.White, angle, ImageCenter, skalering, SpriteEffects.None, Variable.crateLayer);
            }
            if (CrateState == CrateStates.goingdown)
            {
                spriteBatch.Draw(image, position, null, Color.White, angle, ImageCenter, skalering, SpriteEffects.None, Variable.crateLayer);
            }
            if (CrateState == CrateStates.OnGround)
            {
                spriteBatch.Draw(image, position, null, Color.White, angle, ImageCenter, skalering, SpriteEffects.None, Variable.crateLayer);
            }

            if (CrateState == CrateStates.exploding && CrateType != CrateTypes.RedCrossCrate)
            {
                // The first exploding frame starts the animation and marks the owner balloon as
                // exploding; later frames only draw it.
                if (onlyOnce2 == false)
                {
                    explosionPlace = position - new Vector2(imageCenter.X, 50);
                    game.Cam.PlayOnce(explodeAnimName);
                    onlyOnce2 = true;
                    OwnerBalloon.IsExploding = true;
                }
                // Subtracting (0,-50) adds the 50 back. With position (100,200) and imageCenter.X
                // 38, explosionPlace is (62,150) and the animation is drawn at (62,200).
                game.Cam.Draw(gameTime, explodeAnimName, spriteBatch, explosionPlace - new Vector2(0, -50), Variable.crateLayer);
                if (game.Cam.IsPaused(explodeAnimName))
                {
                    // After the single play finishes and game.Cam reports it paused, the crate
                    // stops updating and drawing. A RedCrossCrate never enters this branch.
                    Enabled = Visible = false;
                }
            }


            if (CrateState == CrateStates.HitByTank)
            {
                if (onlyOnce1 == false)
                {
                    explosionPlace = position - new Vector2(imageCenter.X, 50);
                    onlyOnce1 = true;
                    game.Cam.PlayOnce(animKey);
                }
                game.Cam.Draw(gameTime, animKey, spriteBatch, explosionPlace, Variable.crateLayer);
                if (game.Cam.IsPaused(animKey))
                {
                    // This branch only sets IsSplintered once the splinter animation pauses; it
                    // does not hide the crate.
                    IsSplintered = true;
                }
            }
        }

        #region Methods

        /// <summary>
        /// Returns true only when every crate in ExistingCrates is flying. An empty list also gives
        /// true, since a count of 0 equals 0.
        /// </summary>
        public static bool IsAllCratesInAir()
        {
            int counter = 0;
            foreach (Crate krat in BomberMain.ExistingCrates)
            {
                if (krat.CrateState == CrateStates.flying)
                    counter++;
            }
            if (counter == BomberMain.ExistingCrates.Count)
                return true;
            else
                return false;
        }

        #endregion
    }
}
