/*
 * Spawns TNT balloons at random. A coin toss picks the side, and the distance beyond that screen
 * edge, the height and the horizontal speed are each drawn from a configured range. The created
 * balloons are not kept here. SetParameters shifts the speed range so later calls to
 * CreateBalloons produce faster or slower balloons.
 */
using System;
using Microsoft.Xna.Framework;

namespace Bomber
{
    public class RandomBalloonGenerator : GameComponent
    {
        int numberOfBalloonsToGenerate, minVelocityX, maxVelocityX, minLengthXFromScreen, maxLengthXFromScreen, minPositionY, maxPositionY;
        float timeToStrengthen;
        /// <summary>
        /// A single Random is shared by every draw this generator makes.
        /// </summary>
        Random random = new Random();
        BomberMain game;

        public RandomBalloonGenerator(BomberMain game, float timeToStrengthen, int numberOfBalloonsToGenerate, int minVelocityX, int maxVelocityX,
            int minLengthXFromScreen, int maxLengthXFromScreen, int minPositionY, int maxPositionY) : base(game)
        {            
            this.numberOfBalloonsToGenerate=numberOfBalloonsToGenerate;
            this.minVelocityX = minVelocityX;
            this.maxVelocityX = maxVelocityX;
            this.minLengthXFromScreen = minLengthXFromScreen;
            this.maxLengthXFromScreen = maxLengthXFromScreen;
            this.maxPositionY = maxPositionY;
            this.minPositionY = minPositionY;
            this.game = game;
            this.game.Components.Add(this);
        }

        public void CreateBalloons()
        {
            for (int i = 0; i < numberOfBalloonsToGenerate; i++)
            {
                // Next(0, 2) returns 0 or 1, a fair choice between entering from the left and from
                // the right.
                int n = random.Next(0, 2);
                if (n == 1)
                {
                    // Random.Next excludes its upper bound, so a distance range of 100 to 300
                    // yields 100 to 299. Left-side balloons start at minus that distance and move
                    // right. Right-side balloons start at ScreenWidth plus the distance, and their
                    // negated velocity makes them move left.
                    new TNTBalloon(game, new Vector2(-random.Next(minLengthXFromScreen, maxLengthXFromScreen), random.Next(minPositionY, maxPositionY)), new Vector2(random.Next(minVelocityX, maxVelocityX), 0f), 0f, "ToonBalloon", 1f, 1f);
                }
                else new TNTBalloon(game, new Vector2(BomberMain.ScreenWidth + random.Next(minLengthXFromScreen, maxLengthXFromScreen), random.Next(minPositionY, maxPositionY)), -new Vector2(random.Next(minVelocityX, maxVelocityX), 0f), 0f, "ToonBalloon", 1f, 1f);
            }
        }

        public override void Initialize()
        {          
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {            
            base.Update(gameTime);
        }

        /// <summary>
        /// Adds the same amount to both bounds, so 50–100 with an increase of 20 becomes 70–120. A
        /// negative value slows the balloons down.
        /// </summary>
        public void SetParameters(int velocityXincrease)
        {
            minVelocityX += velocityXincrease;
            maxVelocityX += velocityXincrease;
        }
    }
}
