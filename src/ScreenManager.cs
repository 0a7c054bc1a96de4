/*
 * Keeps a stack of GameScreens as an XNA drawable component, drawn late with DrawOrder 999.
 * Screens are appended to the list, so the last one is topmost. Update walks a copy of the list
 * from the top down, gives input only to the first screen that is transitioning on or active, and
 * tells screens below a non-popup that they are covered. Draw paints a menu gradient, then every
 * non-hidden screen from bottom to top on the shared SpriteBatch. Screens added before Initialize
 * load their content in LoadContent; screens added later load as they are added.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber
{
    public class ScreenManager : DrawableGameComponent
    {
        #region Fields

        /// <summary>
        /// List order is z-order: index 0 is the bottom screen and the last entry the top.
        /// </summary>
        public List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// Per-frame working copy, so screens can add or remove screens while being updated.
        /// </summary>
        List<GameScreen> screensToUpdate = new List<GameScreen>();
        InputHandler input;

        public SpriteBatch spriteBatch;
        SpriteFont font;
        bool isInitialized;
        bool traceEnabled;
        public Texture2D menuGradient;
        Texture2D blankTexture;
        
        
        #endregion

        #region Properties
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }

        
        public SpriteFont Font
        {
            get { return font; }
        }

        
        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        } 
        #endregion

        #region Initialization

        
        public ScreenManager(Game game, InputHandler input)
            : base(game)
        {
            this.input = input;
            DrawOrder = 999;
        }

        
        public override void Initialize()
        {
            base.Initialize();

            isInitialized = true;
        }

        
        protected override void LoadContent()
        {
            // Load content belonging to the screen manager.
            
            ContentManager content = Game.Content;
            

            // Taken from Game.Services; the as cast leaves null if no SpriteBatch was registered
            // there.
            spriteBatch = Game.Services.GetService(typeof(SpriteBatch)) as SpriteBatch;
            font = content.Load<SpriteFont>("Fonts/Excalibur medium 24");
            blankTexture = content.Load<Texture2D>("blank");
            menuGradient = content.Load<Texture2D>("Menu/MenuGradient");

            // Tell each of the screens to load their content.
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }

        
        /// Unload your graphics content.
        
        protected override void UnloadContent()
        {
            // Tell each of the screens to unload their content.
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime)
        {
            screensToUpdate.Clear();

            foreach (GameScreen screen in screens)
                screensToUpdate.Add(screen);

            // An inactive game window counts as focus elsewhere, so no screen receives input.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            
            // Walks from the topmost screen down. For example, with [game, pause popup] the popup
            // gets input first, and because it is a popup, the game screen is not marked as
            // covered.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

            // Print debug trace?
            if (traceEnabled)
                TraceScreens();
        }


        
        private void TraceScreens()
        {
            List<string> screenNames = new List<string>();

            foreach (GameScreen screen in screens)
                screenNames.Add(screen.GetType().Name);
        }

        
        public override void Draw(GameTime gameTime)
        {
            // A fixed 700 by 200 band at (50, 175) on layer 0.66, drawn only while not paused. No
            // Begin or End is called here, and SpriteBatch.Draw requires an open Begin, so the
            // batch must already be begun when this component draws.
            Rectangle gradientDestRect = new Rectangle(50, 175, 700, 200);
            
            if(BomberMain.State!=States.Paused)
                spriteBatch.Draw(menuGradient, gradientDestRect, null, Color.White, 0, Vector2.Zero, SpriteEffects.None, 0.66f);

            // List order, so lower screens are drawn first.
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer = null)
        {
            // Links the screen to this manager and resets IsExiting before it joins the list.
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                screen.LoadContent();
            }

            screens.Add(screen);
        }

        
        public void RemoveScreen(GameScreen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            // Also dropped from this frame's working list, so a screen removed during Update is
            // not updated afterwards.
            screensToUpdate.Remove(screen);
        }


        
        public GameScreen[] GetScreens()
        {
            // Returns a copy, so callers can iterate it while screens are added or removed.
            return screens.ToArray();
        }

 
        public void FadeBackBufferToBlack(int alpha)
        {
            FadeBackBufferToBlack(alpha, Variable.blackOverlayLayer);
        }


        public void FadeBackBufferToBlack(int alpha, float layer)
        {
            Viewport viewport = GraphicsDevice.Viewport;

            // Covers the whole viewport with blankTexture tinted mid-gray (125, 125, 125) and
            // scaled by alpha / 255. Alpha is first cast to byte, so 51 gives 0.2 and values above
            // 255 wrap; for example, 256 becomes 0.
            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             null,
                             new Color(125, 125, 125) * ((byte)alpha / 255f),
                             0, Vector2.Zero,
                             SpriteEffects.None,
                             layer);
        }

        public void clearScreen()
        {
            // Empties both lists without calling UnloadContent on the screens.
            screens.Clear();
            screensToUpdate.Clear();
        }
        #endregion
    }
}
