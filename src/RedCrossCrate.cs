/*
 * A hazardous crate that ends the run when it lands or falls to 0.7 of the screen height less 16
 * pixels: Update switches it to the exploding state and Draw carries out the blast once. The blast
 * stops and burns the tank and its barrel, hides the listed balloons and crates, and plays the
 * explosion sound. It then either schedules MissionFailed after four seconds or, during a
 * challenge, sets the challenge to GameOver. Each instance gets its own camera animation key from
 * a static counter.
 */
namespace Bomber
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;

    public class RedCrossCrate : Crate
    {
        //Animationer
        const string explosionAnimName = "RedExplosion";

        //Til at BlowUp ExcessCrates
        static int totalRedCrates;
        int redCrateNumber;
        string redExplodeAnimKey;
        bool onlyOnce1;

        public RedCrossCrate(Balloon ownerBalloon,BomberMain game, Vector2 startPosition, Vector2 initialVelocity, float initialAngle, String imageNavn, float scale)
            : base(ownerBalloon,game, startPosition,initialVelocity, initialAngle, imageNavn, scale)
        {
            imageNavn = "Crates/CrateRedCross";

        }

        protected override void LoadContent()
        {
            //Til at BlowUp ExcessCrates. Numbered here, as the base constructor loads the content
            // before this constructor body runs.
            totalRedCrates += 1;
            redCrateNumber = totalRedCrates;
            //Til ExcessCrates blowUp
            redExplodeAnimKey = "redExplodeAnimKey" + redCrateNumber.ToString();
            game.Cam.AddAnimation(redExplodeAnimKey, "explode_1", new CelCount(4, 4), 10);
            

            base.LoadContent();
        }

               
        

        public override void Initialize()
        {
            CrateType = CrateTypes.RedCrossCrate;

            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {

            // With ScreenHeight 600 the threshold is 0.7*600-16 = 404. The crate then removes
            // itself from ExistingCrates and returns, so base.Update no longer runs for it.
            if (position.Y >= 0.7 * BomberMain.ScreenHeight - 16)
            {
                BomberMain.ExistingCrates.Remove(this);
                CrateState = CrateStates.exploding;
                return;
            }

            // A normal landing also triggers the explosion, and Draw does the rest.
            if (CrateState == CrateStates.OnGround)
            {
                CrateState = CrateStates.exploding;
            }

            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (CrateState == CrateStates.exploding)
            {
                // onlyOnce1 limits the game-ending effects to the first exploding frame, while the
                // animation below is drawn on every frame after that.
                if (!onlyOnce1)
                {
                    game.Tanken.StopTank();

                    //Play Animation
                    game.Cam.PlayOnce(redExplodeAnimKey);
                    onlyOnce1 = true;
                    // Outside a challenge, MissionFailed is scheduled through TimeWaiterClass
                    // after four seconds; inside one, the challenge state is set at once.
                    if (game.CurrentChallenge == null)
                    {
                        TimeWaiterClass.Instance(BomberMain.game, new TimeSpan(0, 0, 4), game.MissionFailed);
                    }
                    else
                    {
                        Challenge.State = Challenge.States.GameOver;
                    }
                    foreach (Balloon balloon in BomberMain.ExistingBalloons)
                    {
                        balloon.Visible = balloon.Enabled = false;

                    }
                    // This runs after any removal done in Update, so a crate that exploded by
                    // height is no longer in the list and is not hidden by this loop.
                    foreach (Crate crate in BomberMain.ExistingCrates)
                    {
                        crate.Visible = crate.Enabled = false;

                    }
                    game.tankControlActivated = false;
                    game.Tanken.State = Tank.TankStates.Burned;
                    game.tankrør.State = TankTube.States.Burned;
                    game.GameSound.PlayCue("napalmExplode");
             



                }
                game.Cam.DrawInsideRectangle(gameTime, redExplodeAnimKey, spriteBatch, Position, 2000, 2000);
            }
         

            base.Draw(gameTime);
        }
    }
}
