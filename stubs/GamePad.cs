/*
 * Stand-in for the Xbox 360 controllers: it shadows MonoGame's GamePad. Player one's controller is
 * always connected and read from the keyboard: arrow keys = left stick, Q / E = right stick left /
 * right, W = right stick up, Space = right trigger, A / B / Y keys = the A / B / Y buttons. The
 * other three controllers are not connected.
 */
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Input
{
    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            if (playerIndex != PlayerIndex.One)
                return GamePadState.Default;

            KeyboardState keys = Keyboard.GetState();
            Vector2 left = new Vector2(Axis(keys, Keys.Left, Keys.Right), Axis(keys, Keys.Down, Keys.Up));
            Vector2 right = new Vector2(Axis(keys, Keys.Q, Keys.E), keys.IsKeyDown(Keys.W) ? 1 : 0);
            if (right.LengthSquared() > 1)
                right.Normalize();

            List<Buttons> buttons = new List<Buttons>();
            if (keys.IsKeyDown(Keys.A)) buttons.Add(Buttons.A);
            if (keys.IsKeyDown(Keys.B)) buttons.Add(Buttons.B);
            if (keys.IsKeyDown(Keys.Y)) buttons.Add(Buttons.Y);
            float rightTrigger = keys.IsKeyDown(Keys.Space) ? 1 : 0;
            if (rightTrigger > 0) buttons.Add(Buttons.RightTrigger);

            return new GamePadState(left, right, 0, rightTrigger, buttons.ToArray());
        }

        static float Axis(KeyboardState keys, Keys negative, Keys positive)
        {
            return (keys.IsKeyDown(positive) ? 1 : 0) - (keys.IsKeyDown(negative) ? 1 : 0);
        }

        /// <summary>
        /// There is no motor to drive.
        /// </summary>
        public static bool SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            return false;
        }
    }
}
