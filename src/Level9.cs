/*
 * Runs a one-minute nuke-defence mission. Update adds nuke and dollar balloons at set level times
 * and counts `timeLeft` down while the game is not paused. Draw shows the countdown and, once it runs
 * out, promotes the player or fails the mission depending on points. Handlers subscribed in
 * Initialize fail the mission at once if a nuke detonates or a nuke balloon leaves the screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bomber
{
    public class Level9 : Level
    {
        SpriteFont counterFont;
        Color timerColor = Color.Crimson;
        float timeToSurvive = 120f;
        TimeSpan timeLeft;
        Texture2D timer;
        Texture2D captainTexture;
        Vector2 timeCounterPlace = new Vector2(618, 42);
        /// <summary>
        /// Holds one flag per spawn event, so each block in Update adds its balloons only once. It
        /// is sized after the four Add calls, so it has four entries.
        /// </summary>
        bool[] eventHappened;

        public Level9(BomberMain game)
            : base(game)
        {
            counterFont = game.ExcaliburFont;
            // The mission countdown of one minute. Update decreases it and Draw reads it.
            timeLeft = new TimeSpan(0, 1, 0);
            // Keys 1 to 4 map each spawn event to the `levelTime` threshold it must pass. Update
            // looks them up through `currentEvent`.
            eventTimes.Add(1, 1f);
            eventTimes.Add(2, 13f);
            eventTimes.Add(3, 25f);
            eventTimes.Add(4, 40f);
            eventHappened = new bool[eventTimes.Count];
            game.NumberOfShots = 30;
            introText="The enemy is sending nukes\ntowards the city.\n\nYour mission is to defend the\ncity for 1 minute until the\ncity's auto-defense system is\nactivated.\n\nBring back all the warheads\nand collect 3000 dollars.\n\nGood hunting!";
            Rank = Ranks.Lieutenant;
        }

        public override void Initialize()
        {
            game.NukeDetonated += new EventHandler(game_NukeDetonated);
            game.BalloonFlewOutOfScreen += new EventHandler(game_BalloonFlewOutOfScreen);
            base.Initialize();
        }

        void game_BalloonFlewOutOfScreen(object sender, EventArgs e)
        {
            // Only nuke balloons count here; dollar balloons may leave the screen without failing
            // the mission.
            if (((Balloon)sender).BalloonType == Balloon.BalloonTypes.NukeBalloon) game.MissionFailed();
        }

        void game_NukeDetonated(object sender, EventArgs e)
        {
            game.MissionFailed();
        }

        protected override void LoadContent()
        {
            timer = game.Content.Load<Texture2D>("Timer");
            captainTexture = game.Content.Load<Texture2D>("PromotePic/rank_captain");
            base.LoadContent();
        }



        public override void Update(GameTime gameTime)
        {
            if(State==States.Introduction)
            {
                BomberMain.Brief(introText);
                return;
            }
            if (State == States.Running)
            {
                // The blocks run in order within one call, and each one advances `currentEvent`
                // after it fires. A later block therefore compares against the next threshold,
                // possibly in the same frame.
                if (levelTime > eventTimes[currentEvent] && !eventHappened[0])
                {
                    levelBalloons.Add(new NukeBalloon(game, new Vector2(-50f, 100f), new Vector2(50f, 10f), 0f, "ToonBalloon", 1f));
                    eventHappened[0] = true;
                    currentEvent++;
                }
                if (levelTime > eventTimes[currentEvent] && !eventHappened[1])
                {
                    levelBalloons.Add(new NukeBalloon(game, new Vector2(-200f, 100f), new Vector2(75f, -5f), 0f, "ToonBalloon", 1f));
                    // The large negative start x keeps these balloons off screen longer than the
                    // nuke at -200. For example, one starts at -1000 with x-velocity 100 and
                    // another at -1600 with 150, so arrivals are staggered.
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-1000f, 200f), new Vector2(100f, 0f), 0f, "ToonBalloon", 1f,1f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-1600f, 300f), new Vector2(150f, 5f), 0f, "ToonBalloon", 1f,1f));
                    eventHappened[1] = true;
                    currentEvent++;
                }
                if (levelTime > eventTimes[currentEvent] && !eventHappened[2])
                {
                    levelBalloons.Add(new NukeBalloon(game, new Vector2(-130f, 100f), new Vector2(80f, 5f), 0f, "ToonBalloon", 1f));
                    levelBalloons.Add(new NukeBalloon(game, new Vector2(-2200f, 450f), new Vector2(150f, -15f), 0f, "ToonBalloon", 1f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-50f, 300f), new Vector2(50f, 0f), 0f, "ToonBalloon", 1f,1f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-600f, 50f), new Vector2(80f, -2f), 0f, "ToonBalloon", 1f,1f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-2500f, 340f), new Vector2(250f, 5f), 0f, "ToonBalloon", 1f,1f));
                    eventHappened[2] = true;
                    currentEvent++;
                }
                // This last block does not advance `currentEvent`, so later lookups keep using key
                // 4 and never ask for a fifth key.
                if (levelTime > eventTimes[currentEvent] && !eventHappened[3])
                {
                    levelBalloons.Add(new NukeBalloon(game, new Vector2(-100f, 200f), new Vector2(90f, 5f), 0f, "ToonBalloon", 1f));
                    levelBalloons.Add(new NukeBalloon(game, new Vector2(-1600f, 300f), new Vector2(170f, -15f), 0f, "ToonBalloon", 1f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-145f, 230f), new Vector2(100f, 0f), 0f, "ToonBalloon", 1f,1f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-80f, 0f), new Vector2(75f, 0f), 0f, "ToonBalloon", 1f,1f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-1300f, 50f), new Vector2(165f, 20f), 0f, "ToonBalloon", 1f,1f));
                    eventHappened[3] = true;
                }
            }
            // This sits outside the Running check but after the Briefing return. Time spent paused
            // is not counted, but time in any other non-briefing state is.
            if (BomberMain.State != Bomber.States.Paused) timeLeft -= gameTime.ElapsedGameTime;
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (State == States.Running)
            {
                if (State == States.Running)
                {
                    // The end check runs in Draw on every drawn frame once `timeLeft` is below zero.
                    // Promotion needs at least 3000 points; anything less fails the mission.
                    if (timeLeft < TimeSpan.Zero)
                    {
                        if (game.Points >= 3000)
                        {                          
                            game.Promote(captainTexture);
                        }
                        else game.MissionFailed();
                    }                    
                    string time;
                    // Pads single-digit seconds, so 67 seconds left shows as "1:07" rather than
                    // "1:7".
                    if (timeLeft.Seconds < 10) time = timeLeft.Minutes + ":0" + timeLeft.Seconds;
                    else time = timeLeft.Minutes + ":" + timeLeft.Seconds;
                                        
                    // Drawn at twice the font size and layer depth 1, with the timer icon placed
                    // just to the right.
                    spriteBatch.DrawString(game.BriefFont, time, timeCounterPlace, timerColor, 0f, Vector2.Zero, 2f, SpriteEffects.None, 1f);
                    spriteBatch.Draw(timer, new Vector2(693, 50), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                }
                base.Draw(gameTime);
            }
        }               
    }
}
