/*
 * A second training level that releases three dollar balloons three seconds in. It ends the
 * mission when either the third balloon passes the right edge or no crates remain. With 200 or
 * more points the game moves on; otherwise the mission fails with "Not enough cash". Both outcomes
 * are scheduled through TimeWaiterClass with a two-second delay.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Bomber
{
    public class Level2 : Level
    {

        float[] timeEvent;
        //the boolean controlling if the event to occour is done only once
        bool onlyOnce1, balloonsSpawned;
        public Level2(BomberMain game): base(game)
        {

            introText = "Now, let's see if you remember\nyour training.\n\nShoot the balloons and collect\n200 dollars or more.\n\nGet to it, Rookie!";
            game.NumberOfShots = 5;
            timeEvent = new float[1];
            timeEvent[0] = 3;
            Rank = Ranks.Rookie;

        }
        public override void Initialize()
        {
            base.Initialize();
        }
        protected override void LoadContent()
        {
            base.LoadContent();
        }
        /// <summary>
        /// Releases the balloons and decides the outcome once they have passed or all crates are gone
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // balloonsSpawned keeps the spawn to a single frame, and it also holds back both outcome
            // checks until the balloons exist.
            if (levelTime > timeEvent[0] && !balloonsSpawned)
            {
                //                                 position                          velocity
                levelBalloons.Add(new DollarBalloon(game, new Vector2(-50, .1F * screenHeight), new Vector2(30, 10), 0, "ToonBalloon", 1.0F, 1F));
                levelBalloons.Add(new DollarBalloon(game, new Vector2(1300, .5F * screenHeight), new Vector2(-50, -10), 0, "ToonBalloon", 1.0F, 1F));
                levelBalloons.Add(new DollarBalloon(game, new Vector2(-1500, .2F * screenHeight), new Vector2(90, 0), 0, "ToonBalloon", 1.0F, 1F));
                balloonsSpawned = true;
            }
            // levelBalloons[2] is the third balloon added. It starts furthest left, at x -1500,
            // and its exit decides the level.
            if (balloonsSpawned && levelBalloons[2].Position.X > BomberMain.ScreenWidth)
            {
                if (game.Points >= 200)
                {
                    // These calls repeat on every frame while the condition holds.
                    // TimeWaiterClass.Instance returns the pending timer, so only the first call's
                    // action and delay take effect.
                    TimeWaiterClass.Instance(game, new TimeSpan(0, 0, 2), TimeWaiterClass.States.NextLevel);
                }
                else
                {
                    TimeWaiterClass.Instance(game, new TimeSpan(0, 0, 2), new TimeWaiterClass.stringParameter(game.MissionFailed), "Not enough cash");
                }
            }

            // Clearing every crate ends the level early. missionFailed stops this branch once the
            // level has already failed.
            if (BomberMain.ExistingCrates.Count == 0 && balloonsSpawned && !missionFailed)
            {
                if (game.Points >= 200)
                {
                    TimeWaiterClass.Instance(game, new TimeSpan(0, 0, 2), new TimeWaiterClass.noParameters(game.NextLevel));
                }
                else
                {
                    TimeWaiterClass.Instance(game, new TimeSpan(0, 0, 2), new TimeWaiterClass.stringParameter(game.MissionFailed), "Not enough cash");
                }

            }

        }
    }
}
