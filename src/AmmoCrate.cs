/*
 * Gives the player extra shots when a tank hits this crate. On that frame Update plays a pickup
 * cue and a smash cue, adds ammoToGain to game.NumberOfShots and turns off further updates. Draw
 * then lifts a fading ammo texture upward until its alpha runs out, and then hides the crate.
 * Flying, falling and the splinter animation still come from Crate, because both overrides call
 * the base afterwards.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Audio;


namespace Bomber
{
    public class AmmoCrate:Crate
    {
        bool onlyOnce6 = false;
        private Color pointColor = Color.White; // jeg har lavet en color for alle krat..
        /// <summary>
        /// Shots added on pickup: with 5, a player holding 3 shots ends up with 8.
        /// </summary>
        private int ammoToGain = 5;

        public Cue ammoPickup { get; set; }

        private static Texture2D textureAmmo;

        public AmmoCrate(Balloon ownerBalloon, BomberMain game, Vector2 startPosition, Vector2 initialVelocity,
            float initialAngle, string imageNavn, float scale)
            : base(ownerBalloon, game, startPosition, initialVelocity, initialAngle, imageNavn, scale)
        {
            imageNavn = "Crates/CrateAmmo";
            CrateType = CrateTypes.AmmoCrate;
        }

        public override void Initialize()
        {

            base.Initialize();
        }

        protected override void LoadContent()
        {
            if (textureAmmo == null)
            {
                textureAmmo = game.Content.Load<Texture2D>("5Ammo");
            }


            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            if (CrateState == CrateStates.HitByTank)
            {
                game.RankSound.PlayCue("ammoPickup");
                game.GameSound.PlayCue("crateSmash");


                game.NumberOfShots += ammoToGain;

                // Turning off Enabled stops XNA from calling Update again, so the cues and the
                // ammo gain happen in one frame only. Draw keeps running because Visible is still
                // true.
                Enabled = false;

            }

            base.Update(gameTime);

        }

        public override void Draw(GameTime gameTime)
        {
            #region ammo scoring
            if ((CrateState == CrateStates.HitByTank) && (pointColor.A > 0) && onlyOnceFade == false)
            {
                position.Y -= 2;

                // Alpha starts at 255 (white) and drops by 5 each frame. After 50 drawn frames it
                // reaches 5, and on the next frame the crate is hidden and drawing stops.
                if (pointColor.A > 5)
                {
                    pointColor.A -= 5;
                }
                else
                {
                    Enabled = Visible = false;
                    return;
                }

                // Drawn 35 pixels left of the crate's own position, which moves up 2 pixels each
                // frame, at the front layer 1.0.
                spriteBatch.Draw
                (
                    textureAmmo,
                    position - new Vector2(35, 0),
                    null, pointColor,
                    0.0f, Vector2.Zero, 1.0f,
                    SpriteEffects.None, 1.00f
                );
            }
            #endregion


            base.Draw(gameTime);

        }
    }
}
