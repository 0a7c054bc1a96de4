/*
 * A crate that blows up either when it lands or when it is hit in the air, running its own
 * explosion in Draw instead of the base drawing. On the first explosion frame it plays a blast
 * cue; if the tank is within 100 pixels, it throws the tank and its barrel sideways, turns off
 * tank control and may fail the level. After that, each frame marks houses within a squared
 * distance of 4000 as exploded and takes them out of game.ExistingHouse through a static list
 * shared by all TNT crates. It then draws a large tinted explosion, and when that animation pauses
 * it finishes the houses and hides the crate.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;


namespace Bomber
{
    public class TNTCrate : Crate
    {
        public enum Directions { East, West };     

        bool onlyOnce1 = false;
        bool onlyOnce2 = false;
        bool onlyOnce3 = false;
        public enum States { Flying, TNTExploding, TankKill };

        public States State { get; set; }

        public Directions Direction { get; set; }

        private Cue TNTExplode;

        /// <summary>
        /// Used both as the explosion's draw scale and its offset: with 3, the draw point is 96
        /// left of and 112 above Position.
        /// </summary>
        private int explosionsize = 3;
        private static Texture2D dollarSymbol;
        private Color explosionColorTint = Color.Yellow;

        /// <summary>
        /// Compared against DistanceSquared, so 4000 means about 63 pixels without taking a root.
        /// </summary>
        private int distanceToCanonExplode = 4000;
        private bool tankKilled = false;
        private static House houseToRemove;
        /// <summary>
        /// Static, so TNTCrates exploding at the same time share one list, and whichever finishes
        /// first clears it.
        /// </summary>
        private static List<House> housesToRemove = new List<House>();

        private TimeSpan countDown1 = new TimeSpan(0, 0, 15);
        private Texture2D explodedCannon;

        private Color pointColor = Color.Red;

        private Tank tanken;
        
        

        #region Constructor + Properties

        public TNTCrate(Balloon ownerBalloon, BomberMain game, Vector2 startPosition, Vector2 initialVelocity,
            float initialAngle, string imageNavn, float scale)
            : base(ownerBalloon, game, startPosition, initialVelocity, initialAngle, imageNavn, scale)
        {
            this.imageNavn = imageNavn;

            tanken = game.Tanken;

            houseToRemove = null;

            IsTNTCrate = true;


        }
        #endregion

        #region Initialize

        public override void Initialize()
        {

            base.Initialize();
        }


        protected override void LoadContent()
        {
            if (dollarSymbol == null)
            {
                dollarSymbol = game.Content.Load<Texture2D>("CashSymbols/1000Dollar");
            }
            // Loaded per crate; this is the image given to each house the blast destroys.
            explodedCannon = game.Content.Load<Texture2D>("EnemyCannon_destroyed");

            base.LoadContent();
        }

        #endregion

        #region Update
        
        public override void Update(GameTime gameTime)
        {
            // A landed crate switches to TNTExploding here. Base Update has no OnGround branch, so
            // the crate then stays where it landed.
            if (CrateState == CrateStates.OnGround)
            {

                State = States.TNTExploding;
            }
            base.Update(gameTime);
        }

        #endregion

        #region Draw

        public override void Draw(GameTime gameTime)
        {
            // Landing path: starts the explosion once and leaves CratesOnGround, so it no longer
            // counts as a grounded crate.
            if (CrateState == CrateStates.OnGround && onlyOnce1 == false)
            {
                State = States.TNTExploding;
                game.Cam.PlayOnce(explodeAnimName);
                game.CratesOnGround.Remove(this);
                onlyOnce1 = true;
            }

            // Airborne path: an exploding crate starts the same animation once. Because
            // TNTExploding returns before base.Draw, the base explosion and its
            // OwnerBalloon.IsExploding flag aren't reached here.
            if (CrateState == CrateStates.exploding && onlyOnce2 == false)
            {
                State = States.TNTExploding;
                game.Cam.PlayOnce(explodeAnimName);
                onlyOnce2 = true;
            }

            if (State == States.TNTExploding)
            {
                // Both branches below set onlyOnce3, so the blast cue and tank check run on the
                // first explosion frame only.
                if (onlyOnce3 == false)
                {
                    game.RankSound.PlayCue("tntExplode");

                        // Checked against 100*100: a tank 80 pixels away gives 6400, which is
                        // below 10000, so it is killed.
                        float distanceToTank = Vector2.DistanceSquared(game.Tanken.Position, position);

                        if (distanceToTank < 100 * 100 && onlyOnce3 == false)
                        {

                            game.GameSound.PlayCue("tankDeath");

                            Vector2 tankOffset = game.Tanken.Position - position;
                            game.tankControlActivated = false;
                            game.Tanken.Image = game.Tanken.TankBottom;

                            //hvis den er til højre, så sættes direction +
                            if (tankOffset.X > 0)
                            {
                                game.tankrør.velocity = new Vector2(1000, -200);
                                game.Tanken.velocity.X = 1000;

                            }
                            else
                            {
                                game.tankrør.velocity = new Vector2(-1000, -200);
                                game.Tanken.velocity.X = -1000;
                            }
                            game.tankrør.IsSpinning = true;
                            tankKilled = true;
                            onlyOnce3 = true;

                            if (game.CurrentLevel != null)
                            {
                                // The level fails only if the tank isn't already self-destroying.
                                if (game.Tanken.State != Tank.TankStates.SelfDestroying)
                                {
                                    game.CurrentLevel.missionFailed = true;

                                }
                            }
                            // The kill frame returns early, so house checks and the explosion draw
                            // start on the next frame, once onlyOnce3 is set.
                            return;
                        }
                        else
                        {
                            onlyOnce3 = true;
                        }
                }

                float distanceToCannon; 

                // Runs on every explosion frame, but a matched house leaves ExistingHouse in this
                // same frame, so it is matched only once.
                foreach (House cannon in game.ExistingHouse)
                {
                    distanceToCannon = Vector2.DistanceSquared(cannon.Position, position);
                    if (distanceToCannon < distanceToCanonExplode)
                    {
                        game.RankSound.PlayCue("destroyCannon");

                        cannon.State = House.States.Exploded;
                        housesToRemove.Add(cannon);
                        cannon.IsExploding = true;
                        cannon.Image = explodedCannon;
                        cannon.Enabled = false;
                        
                        houseToRemove = cannon;
                    }
                }

                // Houses are removed after the loop, so ExistingHouse isn't changed while it is
                // being enumerated.
                if(housesToRemove.Count > 0)
                foreach (House cannon in housesToRemove)
                {
                    game.ExistingHouse.Remove(cannon);
                    
                }

                // Drawn tinted yellow at three times size, so the blast covers more than the crate
                // itself.
                game.Cam.Draw(gameTime, explodeAnimName, spriteBatch, Position - new Vector2((explosionsize * 32), 16 + (explosionsize * 32)), explosionColorTint, explosionsize);

                // When the single play ends, the collected houses get their final Exploded state
                // and the shared list is cleared, and the crate stops updating, stops drawing and
                // leaves ExistingCrates.
                if (game.Cam.IsPaused(explodeAnimName))
                {
                    if (housesToRemove.Count > 0)
                        foreach (House cannon in housesToRemove)
                        {
                            cannon.HasExploded = true;
                            cannon.State = House.States.Exploded; // herefter virker draw i cannon...
                            cannon.IsExploding = false;
                        }                
                        housesToRemove.Clear();
                        
                    Enabled = Visible = false;
                    game.ExistingHouse.Remove(houseToRemove);
                    BomberMain.ExistingCrates.Remove(this);

                }
                // Returning here keeps base.Draw from drawing the crate sprite or the base
                // explosion while the TNT blast is running.
                return;
            }


            // Reached only before any explosion, so flying and falling crates are still drawn by
            // Crate.
            base.Draw(gameTime);

        }
        #endregion
    }
}
