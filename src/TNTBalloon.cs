/*
 * A Balloon that carries a TNTCrate starting at its own position and velocity, and is coloured
 * white; Initialize and Update only defer to Balloon.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;


namespace Bomber
{
    public class TNTBalloon : Balloon
    {
        public TNTBalloon(BomberMain game, Vector2 startPosition, Vector2 initialVelocity,
            float initialAngle, string imageNavn, float scale, float speed)
            : base(game, startPosition, initialVelocity, initialAngle, imageNavn, scale)
        {
            // The crate gets this balloon as its owner, and the crate also registers itself as a
            // game component.
            BalloonCrate = new TNTCrate
                (this, game, startPosition, initialVelocity, 0f, "Crates/CrateTNT", 1f);
            BalloonColor = Color.White;
        }

        public override void Initialize()
        {
            
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
