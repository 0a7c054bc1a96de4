/*
 * Defines a captain-rank level with five shots, three TNT balloons and four targets. On the first
 * Running frame, Update spawns the balloons and houses once, guarded by onlyOnce1. Each frame it
 * then checks for failure and success. The mission fails if the crates run out while houses
 * remain, or if the third balloon passes the right screen edge. Destroying every house moves to
 * the next level after a four-second wait.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace Bomber {
    public class Level11 : Level {
        private bool onlyOnce1;

        public Level11( BomberMain game )
            : base( game ) {
            // The shot budget is set on the shared game object during construction.
            game.NumberOfShots = 5;

            introText = "The enemy is sending out balloons\n" +
                         "carrying explosives.\n" +
                         "Shoot down the balloons and\n" +
                         "destroy all the anti-aircraft\n" +
                         "guns at the same time.\n\n" +
                         "Timing is crucial, Captain.\n\n" +
                         "Dismissed!";

            game.Rank = "Captain";
            Level.Rank = Level.Ranks.Captain;
        }

        public override void Initialize() {
            base.Initialize();
        }

        protected override void LoadContent() {
            game.toonBackground = game.Content.Load<Texture2D>( "BackGrounds/SneBaggrund" );
            base.LoadContent();
        }

        public override void Update( GameTime gameTime ) {
            if (State == States.Introduction)
                BomberMain.Brief(introText);

            if (State == States.Running) {
                // Each running frame writes the remaining crate count into the window title.
                game.Window.Title = BomberMain.ExistingCrates.Count.ToString();

                if (!onlyOnce1) {
                    // These three balloons start at different x positions with different
                    // velocities. Index 2 is the one tested against the screen edge below.
                    levelBalloons.Add( (Balloon)new TNTBalloon(game, new Vector2( -50, 0.1f*screenHeight ), new Vector2( 30, 10 ), 0,
                                                                    "ToonBalloon", 1.0f, 1.0f ) );
                    levelBalloons.Add( (Balloon)new TNTBalloon(game, new Vector2( 1300, 0.5f*screenHeight ), new Vector2( -50, -10 ), 0,
                                                                    "ToonBalloon", 1.0f, 1.0f ) );
                    levelBalloons.Add( (Balloon)new TNTBalloon(game, new Vector2( -1500, 0.2f*screenHeight ), new Vector2( 90, 0 ), 0,
                                                                    "ToonBalloon", 1.0f, 1.0f ) );

                    // Houses at x = 50, 100, 310 and 540. House objects are not stored here;
                    // game.ExistingHouse is what later checks count.
                    new House(game, 50); new House(game, 100); new House(game, 310); new House(game, 540);
                    onlyOnce1 = true;
                }

                // Only sets the missionFailed flag.
                if (BomberMain.ExistingCrates.Count == 0 && game.ExistingHouse.Count > 0)
                    missionFailed = true;
            }

            // The onlyOnce1 guard ensures levelBalloons[2] exists before it is indexed.
            if (onlyOnce1 && levelBalloons[2].Position.X > BomberMain.ScreenWidth)
                game.MissionFailed();

            // WaitSeconds(4, gameTime) must be true before NextLevel is called.
            if (onlyOnce1 && game.ExistingHouse.Count == 0 && WaitSeconds(4, gameTime))
                game.NextLevel();

            base.Update(gameTime);
        }
    }
}
