/*
 * Models the player's tank as a sprite that faces west or east to follow its tube's aim, stops
 * once driven off screen, and can self-destruct into six flying fragments. Each Update sets the
 * facing from the tube angle, handles the off-screen stop, runs the self-destruct countdown that
 * fails the mission or ends the challenge, and checks the Y button or key that starts
 * self-destruction. Draw picks the insignia, the looping roll animation or the still image by
 * State and facing, and tints burned tanks. Reset clears the self-destruct flags and delays and
 * puts the tank, its fragments and its tube back to their start values.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Bomber.ParticleSystem;


namespace Bomber
{
    public class Tank : Sprite
    {
        public enum TankDirections { west, east }
        public enum TankStates { stopped, rolling, SelfDestroying, Burned }

        /// <summary>
        /// Reset moves the tank here; being static, the value is shared by every tank.
        /// </summary>
        public static Vector2 tankStartPosition = new Vector2(400, 450);

        public TankStates State { get; set; }
        private TankDirections _tankDirection;

        /// <summary>
        /// Assigning a different facing flips both the tank and the tube through
        /// ToggleTankDirection; assigning the current facing does nothing, so the per-frame
        /// assignments in Update only act on a real change.
        /// </summary>
        public TankDirections TankDirection
        {
            get { return _tankDirection; }

            set
            {
                if (value != _tankDirection)
                {
                    ToggleTankDirection();
                }
            }

        }

        /// <summary>
        /// Subtracted from position to place the insignia, one offset for each facing.
        /// </summary>
        public Vector2 offSetWest;
        public Vector2 offSetEast;
        public Texture2D TankBottom { get; set; }
        public TankTube tube { get; set; }
        /// <summary>
        /// Static and shared by all tanks: Initialize loads it for Major and LoadContent for
        /// Sergeant, and while it stays null, Draw skips the insignia.
        /// </summary>
        public static Texture2D tankInsignia;
        private float speed;
        /// <summary>
        /// Set by StopTank and cleared by StartTank.
        /// </summary>
        public bool IsStopped;
        /// <summary>
        /// Makes the off-screen stop and notification happen once; Reset leaves it set.
        /// </summary>
        public bool onlyOnce1;
        /// <summary>
        /// Makes the challenge GameOver assignment happen once after the delay; Reset clears it.
        /// </summary>
        public bool onlyOnce3;
        /// <summary>
        /// Makes the smoke puff and the fragment launch happen on the first self-destruct frame
        /// only.
        /// </summary>
        private bool onlyOnceSelfDestruct;
        private bool tankStopped;

        const string animName = "TankSelfDestroy";

        /// <summary>
        /// An animation that runs while the tank is rolling
        /// </summary>
        public Animation AnimRollTank { get; set; }
        /// <summary>
        /// A particlesystem with explosion animation
        /// </summary>
        public ExplosionParticleSystem explosion;
        /// <summary>
        /// A particlesystem with explosion smoke animation
        /// </summary>
        public ExplosionSmokeParticleSystem smoke;
        /// <summary>
        /// A list with pieces for tanks "self destruct" animation
        /// </summary>
        public List<Sprite> tankPieces = new List<Sprite>();
        /// <summary>
        /// Delays before the game ends after a self destruct.
        /// </summary>
        TimeSpan challengeGameOverDelay = new TimeSpan(0, 0, 3);
        /// <summary>
        /// Both delays count down by elapsed game time only while self-destroying, and Reset sets
        /// them back to three seconds.
        /// </summary>
        TimeSpan missionFailedDelay = new TimeSpan(0, 0, 3);
        /// <summary>
        /// The tank's normal image, restored on reset.
        /// </summary>
        public Texture2D NormalTank;

        /// <summary>
        /// Tank
        /// </summary>
        /// <param name="game">Main game</param>
        /// <param name="startPosition">Start position of the tank</param>
        /// <param name="initialVelocity">The tank's speed</param>
        /// <param name="initialAngle">The tank's angle</param>
        /// <param name="imageNavn">The tank's form</param>
        /// <param name="scale">How much do we scale the tank by</param>
        /// <param name="speed">The speed of the tank</param>
        public Tank(BomberMain game, Vector2 startPosition, Vector2 initialVelocity,
                float initialAngle, string imageNavn, float scale, float speed)
            :
            base(game, startPosition, initialVelocity, initialAngle, imageNavn,
        scale)
        {
            this.speed = speed;
            // The tube is taken from the game rather than created here, so the tank steers and
            // resets that shared instance.
            tube = game.tankrør;

            // All six fragments start parked off screen at (-100, -100) with no velocity until
            // initializeTankPieces moves them to the tank and launches them.
            tankPieces.Add(new Sprite(game, new Vector2(-100, -100), Vector2.Zero, 0,
                                          "TankFragments/TankFragment_01", 1f));
            tankPieces.Add(new Sprite(game, new Vector2(-100, -100), Vector2.Zero, 0,
                                          "TankFragments/TankFragment_02", 1f));
            tankPieces.Add(new Sprite(game, new Vector2(-100, -100), Vector2.Zero, 0,
                                          "TankFragments/TankFragment_03", 1f));
            tankPieces.Add(new Sprite(game, new Vector2(-100, -100), Vector2.Zero, 0,
                                          "TankFragments/TankFragment_04", 1f));
            tankPieces.Add(new Sprite(game, new Vector2(-100, -100), Vector2.Zero, 0,
                                          "TankFragments/TankFragment_05", 1f));
            tankPieces.Add(new Sprite(game, new Vector2(-100, -100), Vector2.Zero, 0,
                                          "TankFragments/TankFragment_06", 1f));

            // Each fragment is its own game component, so the game drives it apart from the tank.
            game.Components.Add(tankPieces[0]);
            game.Components.Add(tankPieces[1]);
            game.Components.Add(tankPieces[2]);
            game.Components.Add(tankPieces[3]);
            game.Components.Add(tankPieces[4]);
            game.Components.Add(tankPieces[5]);
        }

        /// <summary>
        /// Initialize the tank
        /// </summary>
        public override void Initialize()
        {
            // Registers the self-destruct animation under animName from "explode_1", with
            // CelCount(4, 4) and 10.
            game.Cam.AddAnimation(animName, "explode_1", new CelCount(4, 4), 10);
            // The explosion and smoke particle systems are added as components; the smoke is fed
            // at the tank's position when self-destruction begins.
            explosion = new ExplosionParticleSystem(game, 1);
            game.Components.Add(explosion);
            smoke = new ExplosionSmokeParticleSystem(game, 2);
            game.Components.Add(smoke);
            // The rank picks the insignia: Major loads it here and Sergeant in LoadContent.
            if (Level.Rank == Level.Ranks.Major)
            {
                tankInsignia = game.Content.Load<Texture2D>("RankSymbols/TankRankMajor");
            }

            input = game.input;
            
            base.Initialize();
        }


        /// <summary>
        /// Loads the contet needed
        /// </summary>
        protected override void LoadContent()
        {
            if (Level.Rank == Level.Ranks.Sergeant)
            {
                tankInsignia = game.Content.Load<Texture2D>("RankSymbols/TankRankSergeant");
            }

            // NormalTank keeps the original texture so that Reset can restore Image.
            NormalTank = game.Content.Load<Texture2D>(imageNavn);

            this.Image = base.Game.Content.Load<Texture2D>(this.imageNavn);
            // Integer halves of the texture size, e.g. a 65x32 texture gives (32, 16); this is the
            // rotation origin for the still image.
            this.imageCenter = new Vector2(this.image.Width / 2,
            this.image.Height / 2);

            // The two-cel roll animation starts looping at once, but Draw only shows it while
            // State is rolling.
            game.Cam.AddAnimation("TankRoll", "TankRoll", new CelCount(2, 1), 10);
            game.Cam.PlayLoop("TankRoll");

            TankBottom = base.Game.Content.Load<Texture2D>("TankBottom");
        }


        public override void Update(GameTime gameTime)
        {

            // Tube angles in [0, π/2) count as west and all others, negatives included, as east:
            // an angle of 1.0 gives west, while 2.0 or -0.5 gives east.
            if (this.tube.Angle >= 0 && this.tube.Angle < MathHelper.PiOver2)
            {
                // The setter already toggles the tube when the facing changes; the next line then
                // pins the tube's direction to match.
                TankDirection = TankDirections.west;
                this.tube.TankTubeDirection = TankTube.TankTubeDirections.west;
            }
            else
            {
                TankDirection = TankDirections.east;
                this.tube.TankTubeDirection = TankTube.TankTubeDirections.east;
            }



            // More than 100 pixels past either screen edge counts as off screen.
            if (this.position.X > BomberMain.ScreenWidth + 100 || this.position.X < -100)
            {
                if (State != TankStates.SelfDestroying && onlyOnce1 != true)
                {
                    StopTank();
                    game.ActivateTankFlewOutOfScreen(this);
                    onlyOnce1 = true;
                }
            }

            if (State == TankStates.SelfDestroying)
            {
                // On level 1 a self-destroying tank returns here, skipping the countdown, the Y
                // check and base.Update for the frame.
                if (game.levelNmbToStart == 1)
                {
                    return;
                }
                // First self-destruct frame: puff smoke at the tank and send the fragments flying.
                if (onlyOnceSelfDestruct != true)
                {
                    onlyOnceSelfDestruct = true;
                    smoke.AddParticles(position);
                    initializeTankPieces();
                }
                // The countdown stops once the game state is MissionFailed.
                if (BomberMain.State != States.MissionFailed)
                {
                    // Outside a challenge the mission fails after the delay; inside one, the
                    // challenge is set to GameOver instead.
                    if (game.CurrentChallenge == null)
                    {
                        missionFailedDelay -= gameTime.ElapsedGameTime;
                        // The check is strictly below zero: with the three-second delay and 60
                        // frames of about 16.7 ms per second, it trips after roughly 180 frames.
                        if (missionFailedDelay < TimeSpan.Zero)
                        {
                            game.MissionFailed();
                        }
                    }
                    else
                    {
                        challengeGameOverDelay -= gameTime.ElapsedGameTime;
                        if (challengeGameOverDelay < TimeSpan.Zero)
                        {
                            if (onlyOnce3 != true)
                            {
                                Challenge.State = Challenge.States.GameOver;
                                onlyOnce3 = true;
                            }
                        }
                    }
                }
            }

            // Once the tank is self-destroying, any further match of this check does nothing
            // because of the state test below.
            if ((input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.Y)) || (input.KeyboardState.IsKeyDown(Keys.Y)))
            {
                // Self-destruction can't be started on level 1.
                if (State != TankStates.SelfDestroying && game.levelNmbToStart != 1)
                {
                    // Control is turned off and game.tankDrive stopped before the state switches
                    // and the self-destruct cue plays.
                    game.tankControlActivated = false;
                    game.tankDrive.Stop();
                    State = TankStates.SelfDestroying;
                    game.GameSound.PlayCue("selfDestruct");
                }
            }



            base.Update(gameTime);
        }

        ///<summary>
        ///Draws theTank, depending on if it is rolling,broken or selfdestruct state, displays the correct sprite
        ///</summary>
        public override void Draw(GameTime gameTime)
        {
            // The insignia is drawn at tank layer plus 0.01 unless the tank is self-destroying or
            // no insignia is loaded; a burned tank gets it tinted with TankBurnedColor.
            if (State != TankStates.SelfDestroying && tankInsignia != null)
            {
                if (State != TankStates.Burned)
                {
                    if (this.TankDirection == TankDirections.west)
                    {
                        spriteBatch.Draw(tankInsignia, position - this.offSetWest, null,
                                                       Color.White, 0f,
                                                       Vector2.Zero, 1f, SpriteEffects.None, Variable.tankLayer + 0.01f);
                    }
                    else
                    {
                        spriteBatch.Draw(tankInsignia, position - this.offSetEast, null,
                                                       Color.White, 0f,
                                                       Vector2.Zero, 1f, SpriteEffects.None, Variable.tankLayer + 0.01f);
                    }
                }
                else
                {
                    if (this.TankDirection == TankDirections.west)
                    {
                        spriteBatch.Draw(tankInsignia, position - this.offSetWest, null,
                                                       Variable.TankBurnedColor, 0f,
                                                       Vector2.Zero, 1f, SpriteEffects.None, Variable.tankLayer + 0.01f);
                    }
                    else
                    {
                        spriteBatch.Draw(tankInsignia, position - this.offSetEast, null,
                                                       Variable.TankBurnedColor, 0f,
                                                       Vector2.Zero, 1f, SpriteEffects.None, Variable.tankLayer + 0.01f);
                    }
                }
            }

            // The roll animation is placed at position minus ImageCenter, which treats position as
            // the centre, just as the still image does through its origin; the east branch uses
            // the longer overload.
            if (this.State == TankStates.rolling)
            {
                if (this.TankDirection == TankDirections.west)
                {
                    game.Cam.Draw(gameTime, "TankRoll", this.spriteBatch,
                    this.position - ImageCenter, Variable.tankLayer);
                }
                else
                {
                    game.Cam.Draw(gameTime, "TankRoll", this.spriteBatch,
                    this.position - ImageCenter, Color.White, Variable.tankLayer, 0f, Vector2.Zero, true);
                }
            }

            // Stopped and burned tanks draw the still image rotated by angle around imageCenter,
            // flipped horizontally when facing east. A self-destroying tank matches none of these
            // branches, so the tank itself draws nothing then.
            if (this.State == TankStates.stopped)
            {
                if (this.TankDirection == TankDirections.west)
                {
                    spriteBatch.Draw(this.Image, position, null, Color.White, angle,
                                      imageCenter, 1.0f, SpriteEffects.None,
                                      Variable.tankLayer);

                }
                else
                {
                    spriteBatch.Draw(this.Image, position, null, Color.White, angle,
                                     imageCenter, 1.0f, SpriteEffects.FlipHorizontally,
                                     Variable.tankLayer);

                }
            }

            if (this.State == TankStates.Burned)
            {
                if (this.TankDirection == TankDirections.west)
                {

                    spriteBatch.Draw(this.Image, position, null, Variable.TankBurnedColor,
                                     angle, imageCenter, 1f, SpriteEffects.None,
                                     Variable.tankLayer);
                }
                else
                {

                    spriteBatch.Draw(this.Image, position, null, Variable.TankBurnedColor,
                                     angle, imageCenter, 1f, SpriteEffects.FlipHorizontally,
                                     Variable.tankLayer);
                }
            }

        }
        /// <summary>
        /// Stops the Tank
        /// </summary>
        public void StopTank()
        {
            // Ignored during self-destruction, so an off-screen stop can't pull the tank out of
            // that state.
            if (this.State == TankStates.SelfDestroying)
            {
                return;
            }

            game.tankDrive.Stop();
            game.tankControlActivated = false;
            this.velocity = Vector2.Zero;
            // Only the tube's horizontal velocity is zeroed.
            this.tube.velocity.X = 0;
            this.State = TankStates.stopped;
            IsStopped = true;
        }
        /// <summary>
        /// Start the tank
        /// </summary>
        public void StartTank()
        {
            // Leaves State and velocity as they are; it only clears IsStopped and gives control
            // back.
            IsStopped = false;
            game.tankControlActivated = true;
        }
        /// <summary>
        /// Reset the tank
        /// </summary>
        public void Reset()
        {
            onlyOnceSelfDestruct = false;
            onlyOnce3 = false;
            // Both delays get fresh three-second TimeSpans, so the next self-destruct waits the
            // full time again.
            challengeGameOverDelay = missionFailedDelay = new TimeSpan(0, 0, 3);

            this.State = TankStates.stopped;
            this.Position = tankStartPosition;
            this.Angle = 0;
            // The setter flips the tube only if the tank faces east at this point; the tube's
            // direction is then pinned to west explicitly below.
            this.TankDirection = TankDirections.west;
            this.Image = NormalTank;
            game.tankControlActivated = true;
            this.rotationSpeed = 0;

            foreach (Sprite sprite in this.tankPieces)
            {
                sprite.Position = new Vector2(-100, -100);
                sprite.velocity = Vector2.Zero;
                // Each fragment gets a new random spin between the minimum and maximum rotation
                // speeds for the next explosion.
                sprite.rotationSpeed = Utility.RandomFloat(Variable.minRotationSpeed,
                                                           Variable.maxRotationSpeed);
            }

            tube.Position = TankTube.startPosition;
            tube.Angle = 0;
            tube.velocity = Vector2.Zero;
            tube.TankTubeDirection = TankTube.TankTubeDirections.west;
            tube.Visible = true;
            tube.IsSpinning = false;
            tube.rotationSpeed = 0;
            tube.turnSpeed = MathHelper.PiOver2;
            // Static, so this resets the speed shared by every cannon ball.
            CannonBall.cannonBallSpeed = 700f;

        }
        /// <summary>
        /// Initialize the tank, fly tankpieces in the air
        /// </summary>
        public void initializeTankPieces()
        {
            // Every fragment starts at the tank's position with its own random velocity, and the
            // tube gets one random velocity added per fragment, so six random kicks add up on it.
            foreach (Sprite sprite in this.tankPieces)
            {
                sprite.Position = this.position;
                sprite.velocity = Utility.returnRandomVelocity();
                tube.velocity += Utility.returnRandomVelocity();
            }
        }

        /// <summary>
        /// Switches between the two facings and toggles the tube each time, without checking the
        /// tube's own direction, so the two stay in step only if they started in step.
        /// </summary>
        public void ToggleTankDirection()
        {
            if (_tankDirection == TankDirections.east)
            {
                _tankDirection = TankDirections.west;
                tube.ToggleTubeDirection();
            }
            else
            {
                _tankDirection = TankDirections.east;
                tube.ToggleTubeDirection();
            }


        }

    }
}
