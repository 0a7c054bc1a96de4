/*
 * Launches three nuke balloons once the level is running. Any balloon leaving the screen, or any
 * nuke detonating, fails the mission. The level advances after no crates remain, the second and
 * third nuke crates are not exploding, and a two-second wait has passed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bomber
{
    public class Level8 : Level
    {
        /// <summary>
        /// Guards the one-time spawn of the three nukes.
        /// </summary>
        bool onlyOnce1;

        public Level8(BomberMain game)
            : base(game)
        {
            eventTimes.Add(1, 2f);
            // Allows four shots for three nukes, so at most one shot can miss.
            game.NumberOfShots = 4;
            introText = "The enemy is sending nukes\nthrough the desert.\n\nDisarm all the nukes and\nharvest the warheads.\n\nThis mission will demand some\ngreat shooting skills.\n\nGet to it.";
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
            // Any balloon leaving fails the mission, whatever its type; only nuke balloons are
            // spawned here.
            game.MissionFailed();
        }

        void game_NukeDetonated(object sender, EventArgs e)
        {
            game.MissionFailed();
        }

        protected override void LoadContent()
        {            
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            if (State == States.Introduction) BomberMain.Brief(introText);          
            if (State == States.Running)         
            {
                if (!onlyOnce1)                    
                {
                    // The start x and speed rise together (-30 at 30, -500 at 50, -1000 at 100),
                    // so the nukes arrive one after another.
                    levelBalloons.Add(new NukeBalloon(game, new Vector2(-30f, 100f), new Vector2(30f, 0f), 0f, "ToonBalloon", 1f));
                    levelBalloons.Add(new NukeBalloon(game, new Vector2(-500f, 200f), new Vector2(50f, 0f), 0f, "ToonBalloon", 1f));
                    levelBalloons.Add(new NukeBalloon(game, new Vector2(-1000f, 300f), new Vector2(100f, 0f), 0f, "ToonBalloon", 1f));
                    onlyOnce1 = true;
                }      
                // The casts rely on `levelBalloons` entries 1 and 2 being nuke balloons whose
                // crates are `NukeCrate`. `WaitSeconds` is last in the `&&` chain, so it runs only
                // when every other condition already holds.
                if (onlyOnce1 && BomberMain.ExistingCrates.Count == 0 && ((NukeCrate)levelBalloons[2].BalloonCrate).State != NukeCrate.NukeStates.Exploding && ((NukeCrate)levelBalloons[1].BalloonCrate).State != NukeCrate.NukeStates.Exploding && WaitSeconds(2,gameTime))
                {
                    game.NextLevel();
                }
            }
            base.Update(gameTime);
        }
    }
}
