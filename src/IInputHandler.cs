using Microsoft.Xna.Framework.Input;

namespace Bomber
{
    /// <summary>
    /// Defines the input sources for controlling the game.
    /// </summary>
    public interface IInputHandler
    {
        /// <summary>
        /// The keyboardstate for handling all keyboard activities.
        /// </summary>
        KeyboardHandler KeyboardState { get; set; }

        /// <summary>
        /// Gives access to the game pads connected to the game (if any)
        /// </summary>
        GamePadState[] GamePads { get; }

        /// <summary>
        /// The button handler, gives easy access to checking if a certain button was pressed
        /// </summary>
        ButtonHandler ButtonHandler { get; }
    }
}
