/*
 * A one-shot trial level. After its first event time it releases one dollar balloon and four
 * red-cross balloons. It promotes the player once the dollar balloon's crate splinters, and fails
 * the mission if that balloon leaves the screen first. Update spawns the balloons once and then
 * checks both outcomes on every frame while the level is running. Draw paints a full-screen
 * promotion picture or closing picture when trialState asks for one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Bomber
{
    public class Level3 : Level
    {
        enum TrialState { Nothing, Promoting, LastMessage };
        TrialState trialState;
        bool[] onlyOnce;
        bool onlyOnce1, onlyOnce2;
        Texture2D promoteTexture, trialPic;
        float countDownCrateHit = 1.0f;
        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="game"></param>
        public Level3(BomberMain game) : base(game)
        {
            DrawOrder = 999;

            introText = "Shoot down the green balloon\nand collect 100 dollars.\n\n" +
                    "You only have 1 shot.\n\n" +
                    "Do NOT hit the red balloons.\n\nCarry on!";

            // Registers the single event, keyed 1 with value 2. onlyOnce is sized after this line,
            // so it has one slot per event.
            eventTimes.Add(1, 2);
            onlyOnce = new bool[eventTimes.Count];
            // The level allows exactly one shot, set when the level object is built.
            game.NumberOfShots = 1;

            Rank = Ranks.Rookie;

        }
        /// <summary>
        /// Loads the level
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }
        protected override void LoadContent()
        {
            promoteTexture = game.Content.Load<Texture2D>("PromotePic/rank_sergeant");
            trialPic = game.Content.Load<Texture2D>("trial_pic");
            base.LoadContent();
        }
        public override void Update(GameTime gameTime)
        {
            if (State == States.Running)
            {
                #region MyRegion
                    // onlyOnce1 keeps the spawn to one frame; without it, five balloons would be
                    // added on every frame after the event time.
                    if (levelTime > eventTimes[currentEvent] && !onlyOnce1)
                    {
                        //                                 position                          velocity
                        levelBalloons.Add(new DollarBalloon(game, new Vector2(-100, 40), new Vector2(40, 0), 0, "ToonBalloon", 1.0F, 1F));
                        levelBalloons.Add(new RedCrossBalloon(game, new Vector2(-100, 120), new Vector2(50, -5), 0, "ToonBalloon", 1.0F, 1F));
                        levelBalloons.Add(new RedCrossBalloon(game, new Vector2(-10, 80), new Vector2(35, 5), 0, "ToonBalloon", 1.0F, 1F));
                        levelBalloons.Add(new RedCrossBalloon(game, new Vector2(-180, 40), new Vector2(40, 0), 0, "ToonBalloon", 1.0F, 1F));
                        levelBalloons.Add(new RedCrossBalloon(game, new Vector2(-130, 110), new Vector2(40, 0), 0, "ToonBalloon", 1.0F, 1F));
                        onlyOnce1 = true;
                    }
                #endregion

                // levelBalloons[0] is the dollar balloon because it was added first. These checks
                // run only after the spawn, so the index exists.
                if (onlyOnce1)
                { if (levelBalloons[0].BalloonCrate.IsSplintered)
                    {
                        // Promotion waits until WaitSeconds(2, gameTime) reports true; until then
                        // the check repeats on every frame.
                        if (WaitSeconds(2, gameTime))
                        {
                            game.Promote(promoteTexture);

                        }
                    }
                }

                // Failure is judged only by the dollar balloon crossing the right screen edge; red
                // balloons leaving the screen play no part here.
                if (onlyOnce1 && levelBalloons[0].Position.X > BomberMain.ScreenWidth)
                {
                    game.MissionFailed("");
                }
            }

            // The base update runs after the level's own checks on every frame, whether or not the
            // state is Running.
            base.Update(gameTime);
        }
        public override void Draw(GameTime gameTime)
        {
            if (trialState == TrialState.Promoting)
            {
                // While promoting, Tanken and tankrør are switched off and hidden, so they are
                // neither updated nor drawn over the picture.
                game.Tanken.Enabled = game.Tanken.Visible = false;
                game.tankrør.Enabled = game.tankrør.Visible = false;

                // Ending the batch flushes what was drawn so far, and Begin starts a new one. With
                // the default deferred sorting, layer depths are ignored, so the picture drawn
                // after the background and GUI bar lands on top. The sprite batch must already be
                // begun when Draw is called, and it is left begun.
                spriteBatch.End();
                spriteBatch.Begin();
                spriteBatch.Draw(game.toonBackground, game.toonBackgroundDestinationRectangle, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.1f);
                spriteBatch.Draw(game.GUIBar, new Rectangle(50, Variable.GUIBarPosY, BomberMain.ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 1);
                spriteBatch.Draw(promoteTexture, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.5f);
                spriteBatch.End();
                // A separate batch puts the continue prompt above the picture.
                spriteBatch.Begin();
                game.drawPressAToContinue();
            }
            if (trialState == TrialState.LastMessage)
            {
                // The closing message uses the same layout, with trialPic in place of the rank
                // picture.
                spriteBatch.End();
                spriteBatch.Begin();
                spriteBatch.Draw(game.toonBackground, game.toonBackgroundDestinationRectangle, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.1f);
                spriteBatch.Draw(game.GUIBar, new Rectangle(50, Variable.GUIBarPosY, BomberMain.ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 1);
                spriteBatch.Draw(trialPic, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.5f);
                spriteBatch.End();
                spriteBatch.Begin();
                game.drawPressAToContinue();

            }
        }
    }
}
