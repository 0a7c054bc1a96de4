/*
 * Defines a balloon that carries a dollar crate, is tinted forest green and is tagged
 * DollarBalloon. Mission handlers that test BalloonType can tell it apart from nuke balloons.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber
{
    public class DollarBalloon : Balloon
    {
        public DollarBalloon(BomberMain game, Vector2 startPosition, Vector2 initialVelocity, float initialAngle, string imageNavn, float scale, float speed)
            : base(game, startPosition, initialVelocity, initialAngle, imageNavn, scale)
        {
            // The crate starts at the balloon's start position with the same initial velocity.
            BalloonCrate = new DollarCrate(this, game, startPosition, initialVelocity, 0f, "Crates/CrateDollar", 1f);         
            BalloonColor = Color.ForestGreen;
            BalloonType = BalloonTypes.DollarBalloon;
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
