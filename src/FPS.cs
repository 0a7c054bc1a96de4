/*
 * Measures and displays frames per second as a drawable component. Constructed from BomberMain, it
 * disables vertical sync and fixed time stepping while keeping the game's target elapsed time.
 * Draw prints the last measured rate and then counts the current frame toward the next one-second
 * measurement.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber
{
    public sealed class FPS : DrawableGameComponent
    {
        private float fps;
        /// <summary>
        /// Length in seconds of each measurement window.
        /// </summary>
        private float updateInterval = 1.0f;
        private float timeSinceLastUpdate = 0.0f;
        private float framecount = 0;
        private BomberMain game;
        

        public FPS(BomberMain game)
            : this(game, false, false, game.TargetElapsedTime)
        {
            this.game = game;
            // A high draw order makes this component draw after components with lower values.
            DrawOrder = 1000;
        }

        public FPS(Game game, bool synchWithVerticalRetrace, bool isFixedTimeStep)
            : this(game, synchWithVerticalRetrace, isFixedTimeStep, game.TargetElapsedTime)
        {
        }

        public FPS(Game game, bool synchWithVerticalRetrace, bool isFixedTimeStep, TimeSpan targetElapsedTime)
            : base(game)
        {
            // Required for fixed fps
            GraphicsDeviceManager gdm = (GraphicsDeviceManager)Game.Services.GetService(typeof(IGraphicsDeviceManager));
            // These three settings change game-wide timing, not just this component.
            gdm.SynchronizeWithVerticalRetrace = synchWithVerticalRetrace;
            Game.IsFixedTimeStep = isFixedTimeStep;
            Game.TargetElapsedTime = targetElapsedTime;
        }

        public override sealed void Initialize()
        {
            base.Initialize();
        }

        public override sealed void Update(GameTime gameTime)
        {


            base.Update(gameTime);
        }

        public override sealed void Draw(GameTime gameTime)
        {
            // Draws the value from the previous window before counting this frame. The shared
            // batch must already be open.
            BomberMain.SpriteBatch.DrawString(game.ExcaliburFont, fps.ToString(),
                                              new Vector2(100, 100), Color.Orange,
                                              0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

            float timeDelta = (float)gameTime.ElapsedGameTime.TotalSeconds;

            framecount++;
            timeSinceLastUpdate += timeDelta;
            // Example: 61 frames over 1.02 s gives fps = 61 / 1.02 ≈ 59.8.
            if (timeSinceLastUpdate > updateInterval)
            {
                fps = framecount / timeSinceLastUpdate;
                framecount = 0;
                // Subtracting the interval instead of zeroing it carries the 0.02 s overshoot into
                // the next window.
                timeSinceLastUpdate -= updateInterval;
            }

            base.Draw(gameTime);
        }

    }
}
