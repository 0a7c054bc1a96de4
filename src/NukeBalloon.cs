/*
 * A Balloon variant that carries a NukeCrate, is coloured black and is tagged NukeBalloon in
 * BalloonType. The second constructor also passes nukeCountDownTime on to the crate. Initialize,
 * LoadContent and Update only defer to Balloon.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Bomber
{
    public class NukeBalloon : Balloon
    {
        public enum Directions { east, west };

        public NukeBalloon(BomberMain game, Vector2 startPosition, Vector2 initialVelocity,
            float initialAngle, string imageNavn, float scale)

            : base(game, startPosition, initialVelocity, initialAngle, imageNavn, scale)
        {

           
            // The crate starts at the balloon's own start position and velocity at scale 1. As a
            // Crate, it adds itself to game.Components and BomberMain.ExistingCrates in its
            // constructor.
            BalloonCrate = new NukeCrate(this, game, startPosition, initialVelocity, 0f, "Crates/CrateNuke", 1f);
            BalloonColor = Color.Black;
            BalloonType = BalloonTypes.NukeBalloon;      
        }

        public NukeBalloon(BomberMain game, Vector2 startPosition, Vector2 initialVelocity,
            float initialAngle, string imageNavn, float scale, float nukeCountDownTime)
            : base(game, startPosition, initialVelocity, initialAngle, imageNavn, scale)
        {

           
            BalloonCrate = new NukeCrate(this, game, startPosition, initialVelocity, 0f, "Crates/CrateNuke", 1f, nukeCountDownTime);
            BalloonColor = Color.Black;
            BalloonType = BalloonTypes.NukeBalloon;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

    }
}
