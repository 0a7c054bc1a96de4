/*
 * Lets the player enter a three-letter name for a highscore from the keyboard, the left thumbstick
 * or the D-pad. Up and down cycle the selected letter through A to Z and a space, and left and
 * right move between the three slots. Held input repeats at rates set by two countdowns that are
 * refilled each time they fire. A or Enter joins the letters into a string, passes it to the
 * highscore's FillInNameHighscore, switches this component off and sets Challenge.State to
 * ShowHighscore. Draw shows the bar and panel, a cursor box over the chosen slot and each letter
 * centred in its slot.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Microsoft.Xna;
using Microsoft.Xna.Framework.Storage;

namespace Bomber
{
    public class InputHighscore : DrawableGameComponent
    {
        SpriteBatch spriteBatch;
        BomberMain game;

        InputHandler input; //clue to reading in characters.

        //the members for the cursor and the bar
        int cursorWidth = 50;
        /// <summary>
        /// Each slot is cursorWidth by cursorHeight pixels with pixelsBetweenLetters between slots,
        /// so slot starts step by 55 pixels (50 + 5).
        /// </summary>
        int cursorHeight = 60;
        int pixelsBetweenLetters = 5;
        /// <summary>
        /// Index of the slot being edited; the left and right branches keep it within 0 to 2.
        /// </summary>
        int currentCharIndex = 0;

        /// <summary>
        /// Name buffer of exactly three chars, each 'A' to 'Z' or a space, starting as "AAA".
        /// </summary>
        char[] letters = new char [3]{'A', 'A', 'A'};

        /// <summary>
        /// wait paces letter changes and waitCursorMoveToSide paces slot moves; each counts down by
        /// frame time only while its input is held and is refilled with its delay after it fires.
        /// </summary>
        TimeSpan wait;
        TimeSpan waitCursorMoveToSide;

        /// <summary>
        /// The five-argument TimeSpan takes days, hours, minutes, seconds and milliseconds, so both
        /// delays are in milliseconds.
        /// </summary>
        TimeSpan verticalDelay = new TimeSpan(0, 0, 0, 0, Variable.verDelay);
        TimeSpan horizontalDelay = new TimeSpan(0, 0, 0, 0, Variable.horDelay);

        Texture2D highScoreGUI;

        // Save previous keyboard state.
        private KeyboardState previousKeyboardState;
        // Hold this frame's keyboard state.
        private KeyboardState currentKeyboardState;

        private Keys[] previousKeys;
        private Keys[] currentKeys;

        Texture2D cursorTexture;
        /// <summary>
        /// Only the Y of cursorPosition is read when drawing; the slots' X comes from the fixed 310
        /// in Draw.
        /// </summary>
        Vector2 cursorPosition;
        Vector2 nameStartPosition;

        Challenge challenge;


        HighScore highscore;

        public InputHighscore(BomberMain game, SpriteBatch spriteBatch, Vector2 position, HighScore highscore)
            : base(game)
        {
            // Both countdowns start full, so a held input first acts only after its whole delay.
            // They are not refilled when input stops, so partly spent time carries over to the
            // next press.
            wait = verticalDelay;
            waitCursorMoveToSide = horizontalDelay;

            cursorPosition = position;
            nameStartPosition = position;

            this.game = game;
            this.highscore = highscore;
        }

        public override void Initialize()
        {
            currentKeyboardState = Keyboard.GetState();
            currentKeys = currentKeyboardState.GetPressedKeys();

            spriteBatch = (SpriteBatch)game.Services.GetService(typeof(SpriteBatch));
            input = game.input;
            base.Initialize();
        }

        protected override void LoadContent()
        {
            cursorTexture = game.Content.Load<Texture2D>("Cursor");
            highScoreGUI = Game.Content.Load<Texture2D>("HighscoreGUI_xbox");
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            previousKeyboardState = currentKeyboardState;
            currentKeyboardState = Keyboard.GetState();
            previousKeys = currentKeys;
            currentKeys = currentKeyboardState.GetPressedKeys();

            // The four directions form an else-if chain checked as Up, Right, Left, Down, so only
            // one acts per frame when several are held.
            if (currentKeyboardState.IsKeyDown(Keys.Up) || 
                input.GamePads[game.currentPlayerIndex].ThumbSticks.Left.Y > Variable.yAccept || 
                input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.DPadUp))
            {
                if (letters[currentCharIndex] <= 'Z')
                {
                    wait -=gameTime.ElapsedGameTime;
                    if (wait < TimeSpan.Zero)
                    {
                        // Up cycles space to 'A', 'Z' to space and any other letter to the next
                        // one, so 'Y' goes to 'Z', then space, then 'A'.
                        if (letters[currentCharIndex] == ' ')
                        {
                            game.GameSound.PlayCue("menuMove");
                            letters[currentCharIndex] = 'A'; }
                        else if (letters[currentCharIndex] == 'Z')
                        {
                            game.GameSound.PlayCue("menuMove");
                            letters[currentCharIndex] = ' ';
                        }
                        else
                        {
                            game.GameSound.PlayCue("menuMove");
                            letters[currentCharIndex] = (char)(letters[currentCharIndex] + 1);
                        }
                        wait = verticalDelay;
                    }
                }
            }
            else if (currentKeyboardState.IsKeyDown(Keys.Right) || 
                input.GamePads[game.currentPlayerIndex].ThumbSticks.Left.X > Variable.xAccept || 
                input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.DPadRight))
            {
                // Moving right stops at the last slot rather than wrapping.
                if (currentCharIndex < 2)   //0-2 -> 3 indexes
                {
                    waitCursorMoveToSide -= gameTime.ElapsedGameTime;
                    if (waitCursorMoveToSide < TimeSpan.Zero)
                    {
                        game.GameSound.PlayCue("menuChoose");
                        currentCharIndex++;
                        waitCursorMoveToSide = horizontalDelay;
                    }
                }
            }
            else if (currentKeyboardState.IsKeyDown(Keys.Left) || 
                input.GamePads[game.currentPlayerIndex].ThumbSticks.Left.X < -Variable.xAccept || 
                input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.DPadLeft))
            {
                // Moving left stops at slot 0 rather than wrapping.
                if (currentCharIndex > 0)
                {
                    waitCursorMoveToSide -= gameTime.ElapsedGameTime;
                    if (waitCursorMoveToSide < TimeSpan.Zero)
                    {
                        game.GameSound.PlayCue("menuChoose");
                        currentCharIndex--;
                        waitCursorMoveToSide = horizontalDelay;
                    }
                }
            }
            
            else if (currentKeyboardState.IsKeyDown(Keys.Down) || 
                    (input.GamePads[game.currentPlayerIndex].ThumbSticks.Left.Y < -Variable.yAccept || 
                    input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.DPadDown)))
                          
            {
              
                wait -= gameTime.ElapsedGameTime;
                if (wait < TimeSpan.Zero)
                {
                    // Down mirrors up: space goes to 'Z', 'A' to space and other letters to the
                    // previous one, so 'B' goes to 'A', then space, then 'Z'.
                    if (letters[currentCharIndex] == ' ')
                    {
                        game.GameSound.PlayCue("menuMove");
                        letters[currentCharIndex] = 'Z';
                    }
                    else if (letters[currentCharIndex] == 'A')
                    {
                        game.GameSound.PlayCue("menuMove");
                        letters[currentCharIndex] = ' ';
                    }
                    else
                    {
                        game.GameSound.PlayCue("menuMove");
                        letters[currentCharIndex] = (char)(letters[currentCharIndex] - 1);
                    }
                    wait = verticalDelay;
                }
            }
            // Confirming is checked apart from the direction chain, so it still works on a frame
            // where a direction is held.
            if (input.ButtonHandler.WasButtonPressed(game.currentPlayerIndex, Buttons.A) || input.KeyboardState.HasReleasedKeyOnce(Keys.Enter))
            {
                // Spaces are kept as entered, so the letters 'A', 'B', ' ' give "AB ".
                string playerName = new string(letters);
                highscore.FillInNameHighscore(playerName);
                // Disabling and hiding stops this component's Update and Draw, so the name is
                // handed to the highscore only once.
                this.Enabled = this.Visible = false;
                Challenge.State = Challenge.States.ShowHighscore;

            }

            if (letters != null)
            {
                base.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(game.GUIBar, new Rectangle(0, Variable.GUIBarPosY, BomberMain.ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.90f);
            // The panel is centred horizontally on the screen and vertically in the bar: its Y is
            // GUIBarPosY plus half the gap between the bar and panel heights.
            spriteBatch.Draw(highScoreGUI, new Vector2(game.ScreenCenter.X - highScoreGUI.Width / 2, Variable.GUIBarPosY + (Variable.GUIBarHeight - highScoreGUI.Height) / 2), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
            
            /* Draw the cursor. */
            Rectangle rect = new Rectangle(310 + currentCharIndex * (cursorWidth + pixelsBetweenLetters), (int)cursorPosition.Y, cursorWidth, cursorHeight);
            // The cursor box starts at 310 plus the slot index times 55, so slot 2 begins at X
            // 420. Its layer depth of 0.94 lies between the bar's 0.90 and the letters' 0.95.
            spriteBatch.Draw(cursorTexture, rect, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.94f);

            // Letters start at the same X of 310 and step by the same 55 pixels, so each letter
            // lands in the slot the cursor covers.
            int drawPosX = 310;

            /* Draw the chars. */
            foreach (char item in letters)
            {
                string letter = item.ToString();
                Vector2 letterSize = game.ExcaliburFont.MeasureString(letter);
                Vector2 textPosition = new Vector2();

                // Centring in the slot: a letter 20 pixels wide gets an X offset of (50 - 20) / 2
                // = 15 from the slot start.
                textPosition.X = drawPosX + (cursorWidth - letterSize.X) / 2.0f;
                textPosition.Y = cursorPosition.Y + (cursorHeight - letterSize.Y) / 2.0f;
                spriteBatch.DrawString(game.ExcaliburFont, letter, textPosition, HighScore.scoresColor, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.95f);
                drawPosX += cursorWidth + pixelsBetweenLetters;
            }

            base.Draw(gameTime);
        }
    }
}
