/*
 * Runs the sergeant mission. The player starts with one shot, and one second in an ammo balloon
 * and five dollar balloons appear at fixed spots. Update watches points, shots, cannonballs,
 * balloons and crates, and schedules either the next level or a failure. The ammo balloon's crate
 * state moves the on-screen hints forward through flags that Draw reads.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;

namespace Bomber
{
	public class Level4 : Level
	{
		SpriteFont counterFont;
		Color timerColor = Color.Crimson;
		TimeSpan showHelp = new TimeSpan(0, 0, 3);
		bool onlyOnce2 = true, onlyOnce3, onlyOnce4, onlyOnce5, onlyOnce11;
		public bool sergeantContentLoaded;
		bool crateIsHit;
		static public WaveBank Rank2WaveBank { get; set; }
		static public SoundBank Rank2Sound { get; set; }
		bool[] eventHappened;
		bool onlyOnce1;

		public Level4(BomberMain game)
			: base(game)
		{
			counterFont = game.ExcaliburFont;
			eventTimes.Add(1, 1.0f);
			// One flag per scheduled event; index 0 guards the balloon spawn.
			eventHappened = new bool[eventTimes.Count];
			game.NumberOfShots = 1;
			introText = "Enemy balloons carrying cash\nand ammunition have been spotted\nin the western forest.\n\nYour mission is to collect 500\ndollars in cash.\n\nDismissed!";
			Rank = Ranks.Sergeant;
		}

		public override void Initialize()
		{
			game.CrateHit += new EventHandler(CrateRamt);
			game.CannonFlewOutOfScreen += new EventHandler(CannonBallOutOfScreen);
			game.BalloonHit += new EventHandler(game_BalloonHit);
			base.Initialize();
		}

		void game_BalloonHit(object sender, EventArgs e)
		{
			// Only the first balloon hit is considered, and it sets crateIsHit unless that balloon
			// is the ammo balloon.
			if ((!onlyOnce5))
			{
				if (((Balloon)sender).BalloonType != Balloon.BalloonTypes.AmmoBalloon)
				{
					crateIsHit = true;
				}
				onlyOnce5 = true;
			}
		}

		public void CrateRamt(object sender, EventArgs e)
		{
			if (!onlyOnce1)
			{
				if (game.numberOfShots == 0)
				{
					crateIsHit = true;
				}
				onlyOnce1 = true;
			}
		}

		public void CannonBallOutOfScreen(object sender, EventArgs e)
		{
			crateIsHit = true;
		}

		protected override void LoadContent()
		{
			base.LoadContent();
		}

		public override void Update(GameTime gameTime)
		{
			if (State == States.Introduction)
			{
				BomberMain.Brief(introText);
			}
			if (State == States.Running)
			{
				// Spawns the six balloons once levelTime passes the event time. The ammo balloon
				// is added first, so levelBalloons[0] below always refers to it.
				if ((levelTime > eventTimes[currentEvent]) && (!eventHappened[0]))
				{
					levelBalloons.Add(new AmmoBalloon(game, new Vector2(100, 100), Vector2.Zero, 0.0f, "ToonBalloon", 1.0f, 1.0f));
					levelBalloons.Add(new DollarBalloon(game, new Vector2(200, 100), Vector2.Zero, 0.0f, "ToonBalloon", 1.0f, 1.0f));
					levelBalloons.Add(new DollarBalloon(game, new Vector2(400, 250), Vector2.Zero, 0.0f, "ToonBalloon", 1.0f, 1.0f));
					levelBalloons.Add(new DollarBalloon(game, new Vector2(130, 300), Vector2.Zero, 0.0f, "ToonBalloon", 1.0f, 1.0f));
					levelBalloons.Add(new DollarBalloon(game, new Vector2(700, 20), Vector2.Zero, 0.0f, "ToonBalloon", 1.0f, 1.0f));
					levelBalloons.Add(new DollarBalloon(game, new Vector2(650, 100), Vector2.Zero, 0.0f, "ToonBalloon", 1.0f, 1.0f));
					eventHappened[0] = true;
				}

				// Once the ammo crate lands, the first hint gives way to the prompt to smash it.
				if (eventHappened[0] && levelBalloons[0].BalloonCrate.CrateState == Crate.CrateStates.OnGround)
				{
					onlyOnce2 = false;
					onlyOnce3 = true;
				}

				// When the tank hits the ammo crate, both earlier hints switch off and the timed
				// final hint starts.
				if (eventHappened[0] && levelBalloons[0].BalloonCrate.CrateState == Crate.CrateStates.HitByTank)
				{
					onlyOnce2 = false;
					onlyOnce3 = false;
					onlyOnce4 = true;
				}

				// Only a total of exactly 500 points schedules the next level, two seconds later.
				if (game.Points == 500)
				{
					TimeWaiterClass.Instance(game, TimeSpan.FromSeconds(2), new TimeWaiterClass.noParameters(game.NextLevel));
				}

				// The end checks run only when no shots are left and no cannonball is still
				// flying, so a last shot in flight can still change the result.
				if ((game.numberOfShots == 0) && (BomberMain.ExistingCannonBalls.Count == 0))
				{
					// With 400 or more points, one emptied balloon or no crates left is enough to
					// move on.
					if (game.Points >= 400)
					{
						foreach (Balloon balloon in BomberMain.ExistingBalloons)
						{
							if (balloon.State == Balloon.BalloonStates.deflating)
							{
								TimeWaiterClass.Instance(game, TimeSpan.FromSeconds(2), new TimeWaiterClass.noParameters(game.NextLevel));
								return;
							}
						}

						if (BomberMain.ExistingCrates.Count == 0)
						{
							TimeWaiterClass.Instance(game, TimeSpan.FromSeconds(2), new TimeWaiterClass.noParameters(game.NextLevel));
						}
					}

					if ((game.CratesOnGround.Count == 0) && Crate.IsAllCratesInAir() && Balloon.IsAllBalloonsInAir() && (game.Points < 400))
					{
						TimeWaiterClass.Instance(game, TimeSpan.FromSeconds(3), new TimeWaiterClass.stringParameter(game.MissionFailed), "Not enough cash");
					}

					// All six balloons still present means none was shot down before the ammo ran
					// out.
					if (BomberMain.ExistingBalloons.Count == 6)
					{
						TimeWaiterClass.Instance(game, TimeSpan.FromSeconds(3), new TimeWaiterClass.stringParameter(game.MissionFailed), "Out of ammo");
					}

					// An emptied ammo balloon, or a hit on its crate, means no more ammo can be
					// won, so both lead to an out-of-ammo failure.
					if (eventHappened[0] && levelBalloons[0].State == Balloon.BalloonStates.deflating)
					{
						TimeWaiterClass.Instance(game, TimeSpan.FromSeconds(3), new TimeWaiterClass.stringParameter(game.MissionFailed), "Out of ammo");
					}

					if (eventHappened[0] && levelBalloons[0].BalloonCrate.IsHit)
					{
						TimeWaiterClass.Instance(game, TimeSpan.FromSeconds(3), new TimeWaiterClass.stringParameter(game.MissionFailed), "Out of ammo");
					}
                }

				// This check sits outside the shot check. With every balloon and crate gone and
				// under 400 points, the failure is immediate rather than delayed.
				if (eventHappened[0] && BomberMain.ExistingBalloons.Count == 0 && BomberMain.ExistingCrates.Count == 0 && game.Points < 400)
				{
					game.MissionFailed("Not enough cash");
				}
			}
			base.Update(gameTime);
		}

		public override void Draw(GameTime gameTime)
		{
			// While paused, neither the hints nor the base level are drawn.
			if (BomberMain.State == Bomber.States.Paused)
			{
				return;
			}
            
			if (onlyOnce2)
			{
				game.DrawOverlay("Shoot down the\norange balloon");
			}

			if (onlyOnce3)
			{
				game.DrawOverlay("Well done!\n\nNow smash the crate to get ammo");
			}

			if (onlyOnce4)
			{
				// Starting from 3 seconds, the hint shows for about three seconds. After that
				// showHelp stays negative, so the hint never returns even if onlyOnce4 is set
				// again.
				showHelp -= gameTime.ElapsedGameTime;
				if (showHelp >= TimeSpan.Zero)
				{
					game.DrawOverlay("Good, now take out\nthe remaining balloons.");
				}
				else
				{
					onlyOnce4 = false;
				}
			}
			base.Draw(gameTime);
		}
	}
}
