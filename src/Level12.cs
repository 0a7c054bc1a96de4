/*
 * Defines a captain-rank level with five evenly spaced houses and one TNT balloon per house, using
 * one shot per house. The spawn runs once on the first Running frame. Each frame then checks for
 * three things: failure when crates run out while houses remain, promotion to major three seconds
 * after all houses are gone, and failure when any balloon passes the right edge.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber {
    public class Level12 : Level {
        private Texture2D MajorTexture;
        private bool onlyOnce1;
        private bool onlyOnce2;
        private int numberOfHouses = 5;
        private int HorizontalDistanceBetweenBalloons = 50;
        private int HorizontalSpeed = 80;
        private int DistanceToTheLeftOfScreen = 300;
        
        public Level12( BomberMain game )
            : base( game ) {
            eventTimes.Add( 1, 1.0f );

            
            // One shot per house.
            game.NumberOfShots = numberOfHouses;

            
            introText = "More anti-aircraft guns have\n" +
                         "been detected.\n\n" +
                         "You mission is to destroy them\n" +
                         "all.\n\n" +
                         "This is a tough one, Captain.\n\n" +
                         "Goodspeed!";

            Level.Rank = Level.Ranks.Captain;
        }

        public override void Initialize() {
            base.Initialize();
        }

        protected override void LoadContent() {
            game.toonBackground = game.Content.Load<Texture2D>("BackGrounds/SneBaggrund");
            MajorTexture = game.Content.Load<Texture2D>("PromotePic/rank_major");
            base.LoadContent();
        }

        public override void Update(GameTime gameTime) {
            if (State == States.Introduction)
                BomberMain.Brief(introText);

            if (State == States.Running) {
                if (!onlyOnce1) {
                    // For five houses: spacing = 700 / 4 = 175, so houses stand at x = 50, 225,
                    // 400, 575 and 750.
                    int intDistance = 700 / (numberOfHouses - 1);
                    House[] house = new House[numberOfHouses];

                    // Vertical step = 350 / 4 = 87 by integer division. Balloon i starts at (-300
                    // - 50i, 400 - 87i), from (-300, 400) for i = 0 to (-500, 52) for i = 4, all
                    // moving right at 80.
                    int height = 350/(numberOfHouses-1);
                    for (int i = 0; i < numberOfHouses; i++)
                    {
                        house[i] = new House(game, 50 + i * intDistance);
                        levelBalloons.Add(new TNTBalloon(game, new Vector2(-DistanceToTheLeftOfScreen - HorizontalDistanceBetweenBalloons * i, 400 - height * i), new Vector2(HorizontalSpeed, 0), 0, "ToonBalloon", 1.0f, 1.0f));
                    }
                    onlyOnce1 = true;
                }

                // Hands the failure to TimeWaiterClass with a two-second delay and the
                // MissionFailed state.
                if (BomberMain.ExistingCrates.Count == 0 && game.ExistingHouse.Count != 0)
                     TimeWaiterClass.Instance(game, new TimeSpan(0, 0, 2),
                                             TimeWaiterClass.States.MissionFailed);

                if (game.ExistingHouse.Count == 0) {
                    // While waiting, returning early skips both the balloon edge check and
                    // base.Update for that frame.
                    if (this.WaitSeconds(3, gameTime))
                        game.Promote(MajorTexture);
                    else
                        return;
                }

                foreach (Balloon balloon in levelBalloons) {
                    // Any single balloon passing the right edge triggers MissionFailed.
                    if (balloon.Position.X > BomberMain.ScreenWidth)
                        game.MissionFailed();
                }

                // base.Update runs only in the Running state.
                base.Update(gameTime);
            }
        }


    }
}
