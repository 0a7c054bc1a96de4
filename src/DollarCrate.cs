/*
 * A crate that rewards the player when the tank hits it: Update adds 100 points once, and Draw
 * plays the smash and cash sounds once, then lifts the crate and fades a dollar symbol above it
 * before disabling itself. The two onlyOnce flags limit the score and the sounds to a single
 * trigger, because the HitByTank state lasts across many frames.
 */
namespace Bomber
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    public class DollarCrate : Crate
    {
        bool onlyOnce1;
        bool onlyOnce2;
        /// <summary>
        /// Static, so the first instance's LoadContent loads the texture and every later instance
        /// shares it.
        /// </summary>
        static Texture2D dollarSymbol;
        Color pointColor = Color.White;

        public DollarCrate(Balloon ownerBalloon,BomberMain game, Vector2 startPosition, Vector2 initialVelocity, float initialAngle, String imageNavn, float scale)
            : base(ownerBalloon,game, startPosition, initialVelocity, initialAngle, imageNavn, scale)
        {
            imageNavn = "Crates/CrateNono";
        }

        public override void Initialize()
        {
            CrateType = CrateTypes.DollarCrate;
            base.Initialize();
        }

        protected override void LoadContent()
        {
            if (dollarSymbol == null)
            {
                dollarSymbol = game.Content.Load<Texture2D>("CashSymbols/100Dollar");
            }
            
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            if (CrateState == CrateStates.HitByTank)
            {
                if (!onlyOnce1)
                {
                    game.Points += 100;
                    onlyOnce1 = true;
                }
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (CrateState == CrateStates.HitByTank)
            {
                if (!onlyOnce2)
                {
                    game.GameSound.PlayCue("crateSmash");
                    game.GameSound.PlayCue("cashPickup");
                    onlyOnce2 = true;
                }
                // pointColor starts as opaque white (A 255) and loses 5 per frame, so the symbol
                // is drawn for 50 frames while rising 2 pixels each frame. On the 51st frame A is
                // 5, and the component disables itself and returns without calling base.Draw.
                if (pointColor.A > 0 && !onlyOnceFade)
                {
                    position.Y -= 2;

                    if (pointColor.A > 5)
                    {
                        pointColor.A -= 5;
                    }
                    else
                    {
                        Enabled = Visible = false;
                        return;
                    }

                    // Scaling the color by A/255 gives a premultiplied fade, e.g. A 128 draws at
                    // about half strength; the symbol sits 35 pixels left of the crate position.
                    spriteBatch.Draw(dollarSymbol, position - new Vector2(35, 0), null,
                    new Color((int)pointColor.R, (int)pointColor.G, (int)pointColor.B) * (pointColor.A / 255f), 0,
                    Vector2.Zero, 1, SpriteEffects.None, 1);
                }
            }
            base.Draw(gameTime);
        }
    }
}
