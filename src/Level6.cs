/*
 * Runs a timed convoy level. The constructor registers event times, sets the shot count, the
 * briefing text and the rank. While in Introduction, Update shows the briefing; once Running, it
 * spawns both convoys after the level clock passes the current event's time. After that spawn it
 * waits until BomberMain.ExistingCrates is empty, then settles the mission once: it fails the
 * mission or promotes with the loaded rank picture, depending on whether game.Points reached the
 * level's threshold. The eventHappened and onlyOncePromote flags make each of those two steps
 * happen a single time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System;

namespace Bomber
{
    public class Level6 : Level
    {
        #region Fields
        float timeToSurvive = 120f;
        
        Color timerColor = Color.Crimson;


        SpriteFont counterFont;
        TimeSpan timeLeft;
        Texture2D promoteTexture;

        bool onlyOncePromote;

        bool[] eventHappened;
        #endregion



        public Level6(BomberMain game)
            : base(game)
        {
            counterFont = game.ExcaliburFont;

            timeLeft = new TimeSpan(0, 1, 0);
            // Keys 1 to 4 map to times on the level clock. Update reads only
            // eventTimes[currentEvent], so which of these times triggers the spawn depends on
            // currentEvent from the base class.
            eventTimes.Add(1, 1f);

            eventTimes.Add(2, 13f);
            eventTimes.Add(3, 40f);
            eventTimes.Add(4, 79f);

            // One flag per registered event time; Update uses only index 0, which guards the
            // convoy spawn.
            eventHappened = new bool[eventTimes.Count];


            game.NumberOfShots = 2;


            introText =
                "Two balloon convoys carrying cash\n" +
                "and ammunition is being sent\n" +
                "through the forest.\n\n" +

                "There's a lot of balloons, so you\n" +
                "have to be quick!\n\n" +
            

                "Collect at least 800 dollars.";

            // Rank is static on Level, so this value holds for every level until another
            // constructor overwrites it.
            Level.Rank = Ranks.Sergeant;
        }

        #region Initialize

        public override void Initialize()
        {
            base.Initialize();

        }

        #endregion

        #region LoadContent

        protected override void LoadContent()
        {
            // The rank picture is needed later by Promote in Update; the forest background
            // replaces game.toonBackground before the base content loads.
            promoteTexture = game.Content.Load<Texture2D>("PromotePic/rank_lieutenant");
            game.toonBackground = game.Content.Load<Texture2D>("BackGrounds/SkovBaggrund");
            base.LoadContent();
        }

        #endregion

        #region Update

        public override void Update(GameTime gameTime)
        {




            // While the briefing is up, Update returns before base.Update, so nothing from the
            // base runs in this state.
            if (State == States.Introduction)
            {
                BomberMain.Brief(introText);
                return;
            }


            if (State == States.Running)
            {
                // Fires once the level clock passes the selected event time; setting
                // eventHappened[0] at the end of the block stops a second spawn.
                if (levelTime > eventTimes[currentEvent] && !eventHappened[0])
                {

                    // Left convoy: one ammo balloon at x = -50 moving right at speed 50, followed
                    // by five dollar balloons spaced 70 apart horizontally and 50 vertically (x
                    // from -250 to -530, y from 50 to 250), all moving right at 35.
                    levelBalloons.Add(new AmmoBalloon(game,
                        new Vector2(-50, 150),
                        new Vector2(50, 0),
                        0,
                        "ToonBalloon",
                        1f,
                        1));



                    levelBalloons.Add(new DollarBalloon(game,
                        new Vector2(-250, 50),
                        new Vector2(35, 0),
                        0,
                        "ToonBalloon",
                        1f,
                        1));

                    levelBalloons.Add(new DollarBalloon(game,
                        new Vector2(-320, 100),
                        new Vector2(35, 0),
                        0,
                        "ToonBalloon",
                        1f,
                        1));

                    levelBalloons.Add(new DollarBalloon(game,
                        new Vector2(-390, 150),
                        new Vector2(35, 0),
                        0,
                        "ToonBalloon",
                        1f,
                        1));

                    levelBalloons.Add(new DollarBalloon(game,
                        new Vector2(-460, 200),
                        new Vector2(35, 0),
                        0,
                        "ToonBalloon",
                        1f,
                        1));

                    levelBalloons.Add(new DollarBalloon(game,
                        new Vector2(-530, 250),
                        new Vector2(35, 0),
                        0,
                        "ToonBalloon",
                        1f,
                        1));



                    // Right convoy mirrors the left: the ammo balloon starts at x = 850, the
                    // dollar balloons from x = 1050 to 1330, all moving left at 35. Unlike the
                    // left convoy, its ammo balloon moves at the same speed as its dollar
                    // balloons.
                    levelBalloons.Add(new AmmoBalloon(game,
                        new Vector2(850, 150),
                        new Vector2(-35, 0),
                        0,
                        "ToonBalloon",
                        1f,
                        1));

                    levelBalloons.Add(new DollarBalloon(game,
                        new Vector2(1050, 50),
                        new Vector2(-35, 0),
                        0,
                        "ToonBalloon",
                        1f,
                        1));

                    levelBalloons.Add(new DollarBalloon(game,
                        new Vector2(1120, 100),
                        new Vector2(-35, 0),
                        0,
                        "ToonBalloon",
                        1f,
                        1));

                    levelBalloons.Add(new DollarBalloon(game,
                        new Vector2(1190, 150),
                        new Vector2(-35, 0),
                        0,
                        "ToonBalloon",
                        1f,
                        1));

                    levelBalloons.Add(new DollarBalloon(game,
                        new Vector2(1260, 200),
                        new Vector2(-35, 0),
                        0,
                        "ToonBalloon",
                        1f,
                        1));

                    levelBalloons.Add(new DollarBalloon(game,
                        new Vector2(1330, 250),
                        new Vector2(-35, 0),
                        0,
                        "ToonBalloon",
                        1f,
                        1));
                    
                    eventHappened[0] = true;
                }



                // Once the convoy exists, the outcome is judged on the first frame with no crates
                // left; onlyOncePromote stops MissionFailed or Promote from being called again on
                // later frames.
                if (eventHappened[0] && !onlyOncePromote)
                {
                    if (BomberMain.ExistingCrates.Count == 0)
                    {

                        // Fewer points than Variable.pointsToCompleteLevel6 fails the mission;
                        // reaching the threshold exactly or going above it promotes.
                        if (game.Points < Bomber.Variable.pointsToCompleteLevel6)
                        {
                            game.MissionFailed();
                            
                        }
                        else
                        {
                            game.Promote(promoteTexture);
                        }
                        onlyOncePromote = true;
                    }
                }
            }

            // Reached in every state except Introduction.
            base.Update(gameTime);
        }

        #endregion


    }
}
