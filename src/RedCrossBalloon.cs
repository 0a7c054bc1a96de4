/*
 * Defines a balloon variant that carries a red-cross crate and is tinted tomato. Beyond the setup
 * in its constructor, it hands all initialization and per-frame updating to Balloon.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber
{
    public class RedCrossBalloon : Balloon
    {
        public RedCrossBalloon(BomberMain game,
                             Vector2 startPosition,
                             Vector2 initialVelocity,
                             float initialAngle,
                             string imageNavn,
                             float scale,
                             float speed)
            : base(game, startPosition, initialVelocity, initialAngle, imageNavn, scale)
        {
            // The crate is given the balloon's own start position and velocity, with angle 0 and
            // scale 1.0.
            BalloonCrate = new RedCrossCrate(this, game, startPosition, initialVelocity,
                                             0, "Crates/CrateRedCross", 1.0f);
            BalloonColor = Color.Tomato;
            BalloonType = BalloonTypes.RedCrossBalloon;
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
