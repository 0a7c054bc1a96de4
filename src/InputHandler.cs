using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Bomber
{
    /// <summary>
    /// Reads the keyboard and the four game pads once per update and offers them through IInputHandler.
    /// The game's sprites find it as a service.
    /// </summary>
    public class InputHandler : GameComponent, IInputHandler
    {
        #region Fields
        private KeyboardHandler keyboard;
        private ButtonHandler buttonHandler = new ButtonHandler();
        #endregion

        public InputHandler(Game game)
            : base(game)
        {
            keyboard = new KeyboardHandler();
            game.Services.AddService(typeof(InputHandler), this);
        }

        #region IInputHandler
        public KeyboardHandler KeyboardState
        {
            get { return keyboard; }
            set { keyboard = value; }
        }

        public GamePadState[] GamePads
        {
            get { return buttonHandler.GamePadsState; }
        }

        public ButtonHandler ButtonHandler
        {
            get { return buttonHandler; }
        }
        #endregion

        public override void Update(GameTime gameTime)
        {
            keyboard.Update();
            buttonHandler.Update();
            base.Update(gameTime);
        }
    }

    /// <summary>
    /// Keyboard state of this update and the last, so that a key's press and release can be told.
    /// </summary>
    public class KeyboardHandler
    {
        private KeyboardState prevKeyboardState;
        private KeyboardState keyboardState;
        /// <summary>
        /// Keys whose release has been handed out once since the last update.
        /// </summary>
        private List<Keys> releaseHandled = new List<Keys>();

        public void Update()
        {
            prevKeyboardState = keyboardState;
            keyboardState = Keyboard.GetState();
            releaseHandled.Clear();
        }

        public bool IsKeyDown(Keys key)
        {
            return keyboardState.IsKeyDown(key);
        }

        /// <summary>
        /// True when the key was down at the last update and is up now.
        /// </summary>
        public bool HasReleasedKey(Keys key)
        {
            return prevKeyboardState.IsKeyDown(key) && keyboardState.IsKeyUp(key);
        }

        /// <summary>
        /// As HasReleasedKey, but one release answers true only to the first caller.
        /// </summary>
        public bool HasReleasedKeyOnce(Keys key)
        {
            if (!HasReleasedKey(key) || releaseHandled.Contains(key))
                return false;
            releaseHandled.Add(key);
            return true;
        }
    }

    /// <summary>
    /// Game pad state of this update and the last for each player, so that a button's press can be told.
    /// </summary>
    public class ButtonHandler
    {
        private GamePadState[] prevGamePadsState = new GamePadState[4];
        public GamePadState[] GamePadsState = new GamePadState[4];
        /// <summary>
        /// While true the presses of this update are taken as already handled.
        /// </summary>
        public bool buttonRegistred;

        public void Update()
        {
            for (int i = 0; i < GamePadsState.Length; i++)
            {
                prevGamePadsState[i] = GamePadsState[i];
                GamePadsState[i] = GamePad.GetState((PlayerIndex)i);
            }
            buttonRegistred = false;
        }

        /// <summary>
        /// True when the player's button is down now and was up at the last update.
        /// </summary>
        public bool WasButtonPressed(int player, Buttons button)
        {
            return !buttonRegistred && prevGamePadsState[player].IsButtonUp(button) && GamePadsState[player].IsButtonDown(button);
        }

        /// <summary>
        /// The index of the first player who pressed A in this update, or -1.
        /// </summary>
        public int WhoPressedA()
        {
            for (int i = 0; i < GamePadsState.Length; i++)
            {
                if (WasButtonPressed(i, Buttons.A))
                    return i;
            }
            return -1;
        }
    }
}
