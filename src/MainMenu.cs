/*
 * A simple component that draws two fixed lines of text at set positions. It creates its own input
 * handler and registers it as a game component.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bomber
{
    public class MainMenu : Microsoft.Xna.Framework.DrawableGameComponent
    {
        SpriteFont font;
        SpriteBatch spriteBatch;
        InputHandler input;

        public MainMenu(BomberMain game)
            : base(game)
        {
            input = new InputHandler(game);
            base.Game.Components.Add(input);
        }

        public override void Initialize()
        {
            // A SpriteBatch must already be registered as a service before Initialize runs.
            spriteBatch = (SpriteBatch)base.Game.Services.GetService(typeof(SpriteBatch));

            base.Initialize();
        }

        protected override void LoadContent()
        {
            font = base.Game.Content.Load<SpriteFont>("Fonts/Excalibur medium 24");
        }

        public override void Update(GameTime gameTime)
        {
            // The result of this Enter check is not used here.
            input.KeyboardState.HasReleasedKey(Keys.Enter);
            
            base.Update(gameTime);
        }



        public override void Draw(GameTime gameTime)
        {
            // spriteBatch must already be between Begin and End, because Draw calls neither.
            spriteBatch.DrawString(font, "MainMenu", new Vector2(300, 300), Color.Wheat);
            spriteBatch.DrawString(font, "Press enter to continue", new Vector2(300, 400), Color.WhiteSmoke);
        }

    }
}
