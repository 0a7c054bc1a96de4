/*
 * Defines a balloon that carries ammo. Both constructors pass their arguments to Balloon, then
 * attach an AmmoCrate at the same start position and velocity, set the balloon's colour to orange
 * and tag it with the AmmoBalloon type.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bomber
{
    public class AmmoBalloon : Balloon
    {
        public AmmoBalloon(BomberMain game, Vector2 startPosition, Vector2 initialVelocity, float initialAngle, string imageNavn, float scale, float speed)
            : base(game, startPosition, initialVelocity, initialAngle, imageNavn, scale)
        {
           // The crate always gets angle 0, scale 1 and the "Crates/CrateAmmo" image, whatever
           // angle and scale the balloon was given.
           BalloonCrate = new AmmoCrate(this, game, startPosition, initialVelocity, 0.0f, "Crates/CrateAmmo", 1f);
           BalloonColor = Color.Orange;
           BalloonType = BalloonTypes.AmmoBalloon;

        }

        /// <summary>
        /// This overload takes a finite flag and a lifetime instead of image, angle and scale;
        /// SkovChallenge calls it with isFinite true and a lifetime that shrinks per balloon.
        /// </summary>
        public AmmoBalloon(BomberMain game, Vector2 startPosition, Vector2 initialVelocity, bool isFinite, float lifeTime)
            : base(game, startPosition,initialVelocity, isFinite, lifeTime)
       {
           BalloonCrate = new AmmoCrate(this, game, startPosition, initialVelocity, 0.0f, "Crates/CrateAmmo", 1f);
           BalloonColor = Color.Orange;
           BalloonType = BalloonTypes.AmmoBalloon;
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
