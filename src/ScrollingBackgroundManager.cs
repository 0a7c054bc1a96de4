/*
 * Keeps background layers by key and moves each one left on every update by the shared rate times
 * its own factor times the elapsed seconds. Once a layer has moved a full source width off to the
 * left, it is wrapped back by that width. Draw renders a layer at its position and again one width
 * to its right, so the two copies tile the strip. AddBackground must run for a key before Draw
 * asks for it, because the dictionary indexer throws on an unknown key.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber
{
    /// <summary>
    /// Keeps named background layers that scroll sideways at the manager's rate times the layer's
    /// factor, and draws each layer twice side by side so the screen is always covered.
    /// </summary>
    public class ScrollingBackgroundManager : GameComponent
    {
        private class ScrollingBackground
        {
            public Texture2D Texture;
            public Vector2 Position;
            public Rectangle SourceRectangle;
            public float ScrollRateFactor;
            public Color Color;
        }

        /// <summary>
        /// Prepended to each texture name with no separator added, so it must already end with
        /// whatever the content names need.
        /// </summary>
        private string contentPath;
        /// <summary>
        /// Stays 0 until SetScrollRate is called, and until then every layer stands still.
        /// </summary>
        private float scrollRate;
        private Dictionary<string, ScrollingBackground> backgrounds = new Dictionary<string, ScrollingBackground>();

        public ScrollingBackgroundManager(Game game, string contentPath)
            : base(game)
        {
            this.contentPath = contentPath;
        }

        /// <summary>
        /// Pixels per second that a layer with factor 1 moves.
        /// </summary>
        public void SetScrollRate(float scrollRate)
        {
            this.scrollRate = scrollRate;
        }

        public void AddBackground(string backgroundKey, string textureName, Vector2 position, Rectangle sourceRectangle, float scrollRateFactor, Color color)
        {
            ScrollingBackground background = new ScrollingBackground();
            background.Texture = Game.Content.Load<Texture2D>(contentPath + textureName);
            background.Position = position;
            background.SourceRectangle = sourceRectangle;
            background.ScrollRateFactor = scrollRateFactor;
            background.Color = color;
            // The indexer replaces a layer that already has this key instead of throwing.
            backgrounds[backgroundKey] = background;
        }

        public override void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            foreach (ScrollingBackground background in backgrounds.Values)
            {
                // For example, rate 100, factor 0.5 and a 1/60 s frame move the layer 0.833 px to
                // the left.
                background.Position.X -= scrollRate * background.ScrollRateFactor * elapsed;
                // Adding the width instead of resetting to 0 keeps the leftover distance. With
                // width 800, X = -801 becomes -1, so the strip does not jump.
                if (background.Position.X <= -background.SourceRectangle.Width)
                {
                    background.Position.X += background.SourceRectangle.Width;
                }
            }
            base.Update(gameTime);
        }

        public void Draw(string backgroundKey, SpriteBatch batch, float layerDepth)
        {
            ScrollingBackground background = backgrounds[backgroundKey];
            // X stays above minus one width, so the two copies together cover at least the width
            // that starts at X + width.
            Vector2 next = background.Position + new Vector2(background.SourceRectangle.Width, 0);
            batch.Draw(background.Texture, background.Position, background.SourceRectangle, background.Color, 0f, Vector2.Zero, 1f, SpriteEffects.None, layerDepth);
            batch.Draw(background.Texture, next, background.SourceRectangle, background.Color, 0f, Vector2.Zero, 1f, SpriteEffects.None, layerDepth);
        }
    }
}
