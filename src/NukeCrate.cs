/*
 * Implements a crate that, once it lands, runs a countdown bar. The tank halts it by staying
 * within 95 units for three seconds. Update advances the timers, runs screen shake and vibration,
 * and fails the mission if the crate drifts off the side it is heading for. Draw makes the state
 * changes (landing to CountDown, to DisarmCountDown when the tank is near, back if it leaves) and
 * draws the bar, the digits and the crate. The crate ends either Disarmed for 500 points or
 * Exploding.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bomber
{
	public class NukeCrate : Crate
	{
		const float distanceToDisarm = 95.0f;
		const double cSecondsToCountDown = 3.0;
		/// <summary>
		/// Shared by all nuke crates and loaded only by the first instance's LoadContent.
		/// </summary>
		static Texture2D dollarSymbol;
		TimeSpan disarmCountDown = new TimeSpan(0, 0, 3), shakingTime = Variable.controlShakeTime;
		Color pointColor = Color.Red;
		/// <summary>
		/// nukeTimer is the time left. countDownTime holds the full length, which scales the bar,
		/// and is later reused as the delay before detonation is reported.
		/// </summary>
		float nukeTimer, countDownTime;
		static int totalNukeCrates = 0;
		int nukeCrateNumber;
		string nukeExplodeAnimKey;
		bool countdownStopped, onlyOnceShake;
		bool onlyOnce1, onlyOnce2, onlyOnce3, onlyOnce4, onlyOnce5;
		Cue nukeCountdown;
		Texture2D nukeBar, nukeBarBackGround;
		Vector2 nukeBarXCenter, nukeBarBackGroundCenter;

		public enum NukeStates
		{
			InAir,
			CountDown,
			Disarmed,
			DisarmCountDown,
			Exploding,
			CrateHit
		}
		public enum Directions
		{
			East,
			West
		}

		public NukeStates State { get; set; }
		public Directions Direction { get; set; }
		Rectangle nukeBarRectangle;
		Tank tanken;

		public NukeCrate(Balloon ownerBalloon, BomberMain game, Vector2 startPosition, Vector2 initialVelocity, float initialAngle, string imageNavn, float scale)
			: this(ownerBalloon, game, startPosition, initialVelocity, initialAngle, imageNavn, scale, Variable.nukeCountDownTime)
		{
		}

		public NukeCrate(Balloon ownerBalloon, BomberMain game, Vector2 startPosition, Vector2 initialVelocity, float initialAngle, string imageNavn, float scale, float countDownTime)
			: base(ownerBalloon, game, startPosition, initialVelocity, initialAngle, imageNavn, scale)
		{
			
			imageNavn = "Crates/NukeCrate";
			tanken = game.Tanken;
			CrateType = CrateTypes.NukeCrate;
			this.countDownTime = countDownTime;
			nukeTimer = countDownTime;
		}

		public override void Initialize()
		{
			base.Initialize();
		}

		protected override void LoadContent()
		{
			// Numbered here, as the base constructor loads the content before this class's
			// constructor body runs.
			totalNukeCrates++;
			nukeCrateNumber = totalNukeCrates;
			if (dollarSymbol == null)
			{
				dollarSymbol = game.Content.Load<Texture2D>("CashSymbols/500Dollar");
			}
			nukeBar = game.Content.Load<Texture2D>("NukeBar");
			nukeBarBackGround = game.Content.Load<Texture2D>("NukeBarBackground");
			nukeBarXCenter = new Vector2(nukeBar.Width / 2, nukeBar.Height / 2);
			nukeBarBackGroundCenter = new Vector2(nukeBarBackGround.Width / 2, nukeBarBackGround.Height / 2);
			nukeExplodeAnimKey = "NukeCrateExplosion" + nukeCrateNumber;
			game.Cam.AddAnimation(nukeExplodeAnimKey, "explode_1", new CelCount(4, 4), 10);
			base.LoadContent();
		}

		public override void Update(GameTime gameTime)
		{
			// Drifting past the edge it is heading toward fails the mission, but only while a
			// level is running.
			if (CrateDirection == Crate.CrateDirections.east)
			{
				if (Position.X > BomberMain.ScreenWidth && game.CurrentLevel != null)
				{
					game.MissionFailed();
				}
			}
			else
			{
				if (Position.X < 0 && game.CurrentLevel != null)
				{
					game.MissionFailed();
				}
			}

			if (State == NukeStates.CountDown)
			{
				// Bar width is proportional to the time left and is computed before this frame's
				// decrement. For a 200 pixel bar and a 10 second countdown, 5 seconds left gives
				// 100 pixels.
				nukeBarRectangle.Width = (int)((nukeBar.Width / countDownTime) * nukeTimer);
				if (!countdownStopped)
				{
					// StopCountDown freezes only the timer, so the bar keeps its width.
					nukeTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
				}
			}
			if (State == NukeStates.Exploding)
			{
				shakingTime -= gameTime.ElapsedGameTime;

				// Once shakingTime runs out, vibration is switched off on every frame.
				if (shakingTime < TimeSpan.Zero)
					GamePad.SetVibration((PlayerIndex)game.currentPlayerIndex, 0, 0);

				// The first exploding frame starts full vibration and screen shake.
				if (!onlyOnceShake)
				{
					GamePad.SetVibration((PlayerIndex)game.currentPlayerIndex, 1.0f, 1.0f);
					game.isScreenShaking = true;
					onlyOnceShake = true;
				}
			}

			if (State == NukeStates.DisarmCountDown)
			{
				disarmCountDown -= gameTime.ElapsedGameTime;
			}

			base.Update(gameTime);
		}

		public override void Draw(GameTime gameTime)
		{
			// This is checked on every draw, so a hit turns the crate into an explosion from any
			// state.
			if (IsHit)
			{
				State = NukeStates.Exploding;
			}
			if (State == NukeStates.Exploding)
			{
				// One-time explosion effects: sound, animation, tank controls off, and tanken and
				// game.tankrør flung up and to the right with spin.
				if (!onlyOnce2)
				{
					game.RankSound.PlayCue("nukeExplode");
					game.Cam.PlayOnce(nukeExplodeAnimKey);
					game.tankControlActivated = false;
					tanken.velocity += new Vector2(600, -300);
					game.tankrør.velocity += new Vector2(800, -500);
					if (nukeCountdown != null)
					{
						if (nukeCountdown.IsPlaying)
						{
							nukeCountdown.Stop(AudioStopOptions.Immediate);
						}
					}
					tanken.rotationSpeed = 10;
					game.tankrør.rotationSpeed = 5;
					onlyOnce2 = true;
                }

				game.Cam.DrawNuke(gameTime, nukeExplodeAnimKey, spriteBatch, this.Position + new Vector2(0, 30), Color.White);			
				// countDownTime counts down from its full length, so detonation is reported once,
				// that many seconds after the explosion starts.
				countDownTime -= (float)gameTime.ElapsedGameTime.TotalSeconds;
				if ((countDownTime < 0) && (!onlyOnce5))
				{
					game.ActivateNukeDetonated(this);
					onlyOnce5 = true;
				}
				// Returning here skips base.Draw while exploding.
				return;
			}
			if (CrateState == CrateStates.OnGround && !onlyOnce3)
			{
                // The countdown sound is created only when countDownTime is under 13. Otherwise
                // nukeCountdown stays null, which is why later uses check it.
                if (countDownTime < 13)
                {
                     nukeCountdown = game.RankSound.GetCue("nukeCountdown");
                     nukeCountdown.Play();
                }
                State = NukeStates.CountDown;
				onlyOnce3 = true;
			}
			if (CrateState == CrateStates.HitByTank)
			{
				State = NukeStates.Exploding;
				return;
			}

			if (State == NukeStates.DisarmCountDown)
			{
				if (nukeCountdown != null)
				{
					if (nukeCountdown.IsPlaying)
					{
						nukeCountdown.Pause();
					}
				}
				// Leaving the 95 unit radius resumes the sound, returns to CountDown and restarts
				// the full 3 second disarm timer, so progress is lost.
				if (Vector2.Distance(tanken.Position, Position) > distanceToDisarm)
				{
					if (nukeCountdown != null)
					{
						nukeCountdown.Resume();
					}
					State = NukeStates.CountDown;
					disarmCountDown = new TimeSpan(0, 0, 3);
					return;
				}
				if (disarmCountDown < TimeSpan.Zero)
				{
					game.RankSound.PlayCue("nukeDisarmed");
					State = NukeStates.Disarmed;
				}

				// A zero-width bar is rebuilt at full size so it still shows during the disarm.
				if (nukeBarRectangle.Width == 0)
				{
					nukeBarRectangle = new Rectangle((int)(position.X - nukeBarXCenter.X), (int)(position.Y - nukeBarXCenter.Y),
						nukeBar.Width, nukeBar.Height);
				}

				// Shows whole seconds rounded up, so 2.1 seconds left reads 3.
				spriteBatch.DrawString(game.ExcaliburFont, Math.Ceiling(disarmCountDown.TotalSeconds).ToString(), Position, Color.Red,
					0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.97f);
				spriteBatch.Draw(nukeBar, nukeBarRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.99f);
				spriteBatch.Draw(nukeBarBackGround, position, null, Color.White, 0f, nukeBarBackGroundCenter, 1f, SpriteEffects.None, 0.98f);
				spriteBatch.Draw(image, position, null, Color.White, angle, ImageCenter, scale, SpriteEffects.None, 0.92f);
				return;
			}
			if (State == NukeStates.Disarmed)
			{
				if (!onlyOnce4)
				{
					// Runs once: the crate leaves both crate lists, 500 points are added and the
					// game is told of the disarm.
					BomberMain.ExistingCrates.Remove(this);
					game.CratesOnGround.Remove(this);
					game.Points += 500;
					onlyOnce4 = true;
					game.ActivateNukeDisarmed(this);
				}

				// The dollar sign rises 2 pixels and loses 5 alpha per frame. From 255 that takes
				// 50 frames to reach 5, and then the crate disables itself.
				if (pointColor.A > 0 && !onlyOnceFade)
				{
					position.Y -= 2;
					if (pointColor.A > 5)
						pointColor.A -= 5;
					else
					{
						Enabled = Visible = false;
						return;
					}
					// The dollar symbol is drawn only outside challenges, but the fade and rise
					// still run.
					if (game.CurrentChallenge == null)
                        spriteBatch.Draw(dollarSymbol, position - new Vector2(35, 0), null, 
							new Color(pointColor.R, pointColor.G, pointColor.B) * (pointColor.A / 255f),
							0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
				}
				return;
			}
			if (State == NukeStates.CountDown)
			{
				if (Vector2.Distance(tanken.Position, Position) < 88.89)
				{
					State = NukeStates.Exploding;
				}
				if (Vector2.Distance(tanken.Position, Position) < distanceToDisarm)
				{
					State = NukeStates.DisarmCountDown;
				}
					
				if (!onlyOnce1)
				{
					nukeBarRectangle = new Rectangle((int)(position.X - nukeBarXCenter.X), (int)(position.Y - nukeBarXCenter.Y),
						nukeBar.Width, nukeBar.Height);
					onlyOnce1 = true;
				}

				// When the timer runs out the state becomes Exploding, and the explosion is drawn
				// from the next frame on.
				if (nukeTimer < 0)
				{
					State = NukeStates.Exploding;
					return;
				}
				spriteBatch.Draw(nukeBar, nukeBarRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.99f);
				spriteBatch.Draw(nukeBarBackGround, position, null, Color.White, 0f, nukeBarBackGroundCenter, 1f, SpriteEffects.None, 0.98f);
				spriteBatch.Draw(image, position, null, Color.White, angle, ImageCenter, scale, SpriteEffects.None, 0.92f);
			}
			base.Draw(gameTime);
		}

		public void StopCountDown()
		{
			// Sets the flag Update checks before lowering nukeTimer; the countdown sound is paused
			// alongside.
			countdownStopped = true;
			nukeCountdown.Pause();
		}

		public void StartCountDown()
		{
			nukeCountdown.Resume();
			countdownStopped = false;
		}
	}
}
