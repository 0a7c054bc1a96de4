/*
 * A game component that adds no behaviour of its own: its constructor, Initialize and Update only
 * pass through to the XNA GameComponent base.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework.Storage;

namespace Bomber
{
    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>
    public class RandomHouseGenerator : Microsoft.Xna.Framework.GameComponent
    {
         /// <summary>
         /// Passing game to the base ties the component to that Game. It is updated only once
         /// something adds it to game.Components.
         /// </summary>
         public RandomHouseGenerator(Game game)
            : base(game)
        {
        }

        /// <summary>
        /// Allows the game component to perform any initialization it needs to before starting
        /// to run.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Allows the game component to update itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
    }
}
