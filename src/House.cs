/*
 * A ground target that registers itself with game.Components and game.ExistingHouse and sits at
 * 74% of screen height. It only does work in Draw, depending on State. NiceAndFine draws the
 * sprite at half scale. Exploded shifts the house once, draws it at full scale and adds 1000 to
 * game.Points a single time; after a 700 ms delay it floats a fading dollar texture upward, but
 * only when no challenge is active. TNTCrate.Draw sets State to Exploded and swaps Image when it
 * blows up nearby.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;


namespace Bomber
{
    public class House : Sprite
	{
        bool onlyOnce1 = false;
        bool onlyOnce2 = false;
        bool onlyOnceFade = false;
        public bool IsExploding = false;

        private Color pointColor = Color.Red; // jeg har lavet en color for alle krat..
        private Vector2 pointPosition;
        /// <summary>
        /// Static, so the texture is loaded once and shared by every House.
        /// </summary>
        private static Texture2D dollarSymbol;

        private float pointSize = 1.5f;
        /// <summary>
        /// Counted down by elapsed game time on each Exploded frame, which holds the dollar fade
        /// back for 700 ms.
        /// </summary>
        private TimeSpan wait = new TimeSpan(0, 0, 0, 0, 700);

        public enum States { NiceAndFine, Exploding, Exploded }
        public States State;

        public bool HasExploded = false;

        public House(BomberMain game, int XPosition)
            : base(game, new Vector2(XPosition, 0.74f * BomberMain.ScreenHeight), Vector2.Zero, 0f, "EnemyCannon", 1f)
        {
            game.Components.Add(this);
            game.ExistingHouse.Add(this);
        }

        protected override void LoadContent()
        {  

            if (dollarSymbol == null)
            {
                dollarSymbol = game.Content.Load<Texture2D>("CashSymbols/1000Dollar");
            }
            
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }


        public override void Draw(GameTime gameTime)
        {
            if (State == States.NiceAndFine)
                spriteBatch.Draw(Image, position, null, Color.White, angle, imageCenter, 0.5f, SpriteEffects.None, 0.9f);

            // afhængigt eller bygningen eksplodere..
            if (State == States.Exploded)
            {
                if (onlyOnce2 == false)
                {
                    // Guarded by onlyOnce2, so the shift of 30 right and 50 down happens once
                    // rather than every frame.
                    position.Y += 50;
                    position.X += 30;
                    onlyOnce2 = true;
                }

                spriteBatch.Draw(Image, position, null, Color.White, angle, imageCenter, 1.0f, SpriteEffects.None, 0.91f);


                if (onlyOnce1 == false)
                {
                    // Taken after the shift, so the dollar texture starts 75 left of and 80 above
                    // the moved house. The 1000 points are added only on this first Exploded
                    // frame.
                    pointPosition = Position - new Vector2(75, 80);
                    onlyOnce1 = true;
                    game.Points += 1000;
                }

                #region house drawing dollars instead of points
                ///////////////House exploding - 1000 points
                ///////////////Drawing dollars instead of points
                wait -= gameTime.ElapsedGameTime;
                // Each frame after the delay lifts the texture 2 pixels and lowers alpha by 5.
                // From 255 it gets 50 drawn frames; once alpha is 5 the method returns early,
                // while the house itself is still drawn above.
                if ((wait < TimeSpan.Zero) && (pointColor.A > 0) && onlyOnceFade == false)
                {
                    pointPosition.Y -= 2;


                    if (pointColor.A > 5)
                    {
                        pointColor.A -= 5;
                    }
                    else
                    {
                        return;
                    }

                    // The fade keeps advancing during a challenge even though no dollar texture is
                    // drawn.
                    if (game.CurrentChallenge == null)
                    {
                        spriteBatch.Draw
                        (
                            dollarSymbol,
                            pointPosition,
                            null, new Color(pointColor.R, pointColor.G, pointColor.B) * (pointColor.A / 255f),
                            0.0f, Vector2.Zero, 1.00f,
                            SpriteEffects.None, 1.00f
                        );
                    }
                }

                #endregion


            }
        }
    }
}
