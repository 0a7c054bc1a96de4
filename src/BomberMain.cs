/*
 * Runs the whole game as the XNA Game subclass: it loads shared content and audio, then drives a
 * state machine held in the static State property, whose Update branch handles input and whose
 * Draw branch renders the matching screen. Levels and challenges are added as components by
 * StartLevel or StartChallenge after CommonStart builds a fresh tank, and ResetLevel has to run
 * before a restart so the shared static lists, event subscribers and component list are emptied.
 * During play, Update reads one gamepad for driving, aiming and firing. Collision then matches
 * cannon balls against balloons and crates, and the tank against grounded crates, raising events
 * for any subscribers. Losing, winning and promotion move State to screens that wait for a confirm
 * press before starting the level number held in levelNmbToStart.
 */
#region Using Statements
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
#endregion

namespace Bomber
{
    /// <summary>
	/// This is the main type for your game
	/// </summary>
    public class BomberMain : Microsoft.Xna.Framework.Game
    {
        public delegate void ContentLoader();
        #region Fælles variable
        /// <summary>
        /// Seconds between shots. After a shot, timeForNextShot is set to this value, so with 0.5
        /// at most two shots per second leave the tube.
        /// </summary>
        private const float timeShooting = 0.5f;
        /// <summary>
        /// Time accumulated in the Introduction state. Update compares it with the fade-in, stay
        /// and fade-out durations to pick the logo alpha.
        /// </summary>
        TimeSpan introTime;
        /// <summary>
        /// Number of the level that the next StartLevel(GetLevel(...)) call builds. NextLevel and
        /// promotion increment it, and a final game over resets it to the first level of the
        /// current rank.
        /// </summary>
        public int levelNmbToStart = 3;
        
        /// <summary>
        /// Logo opacity from 0 to 255, computed each introduction frame and turned into a 0–1
        /// colour multiplier in Draw.
        /// </summary>
        byte introAlpha;
        public Texture2D introScreen;
        SoundEffect logoSound;
        SoundEffect tankDriveWave;
        /// <summary>
        /// Looped engine sound instance created in LoadContent; while tank control is active, its
        /// pitch follows the tank speed.
        /// </summary>
        public SoundEffectInstance tankDrive;
        public Texture2D xboxButtonA;
        public Texture2D xboxButtonB;
        public Texture2D xBOXButtonY;
        public Texture2D xboxButtonStart;

        /// <summary>
        /// Set in the constructor so other classes reach the running game through this static field
        /// or through ReturnGame.
        /// </summary>
        public static BomberMain game;
        public static Game ReturnGame
        {
            get { return game; }
        }

        /// <summary>
        /// True while the system guide overlay is or was visible. Update then only updates gamer
        /// services until the guide closes and the sounds are restarted.
        /// </summary>
        bool isPaused=false;
        StorageContainer container;
        /// <summary>
        /// While true, Draw renders into shakeRenderTarget and composites it with a sine offset.
        /// Draw clears the flag once the shake depth has decayed, and MissionFailed ignores calls
        /// while it is set.
        /// </summary>
        public bool isScreenShaking = false;
        /// <summary>
        /// Guards the one-time creation of the shake render target and the one-time logo sound on
        /// the first unpaused Update.
        /// </summary>
        bool onlyOnceLoad;
        StorageDevice device;
        IAsyncResult result;
        public Texture2D GUIAmmo;
        public Texture2D GUIDollars_green;
        public Texture2D pressAToContinue;
        /// <summary>
        /// 800x600 off-screen target created once in Update; Draw renders into it while the screen
        /// shakes.
        /// </summary>
        RenderTarget2D shakeRenderTarget;
        TimeSpan counter;
        /// <summary>
        /// Phase of the shake, advanced each shaken frame by the elapsed milliseconds divided by
        /// 50.
        /// </summary>
        double shakeCounter;
        /// <summary>
        /// Button index returned by the memory-unit message box; a result of 0 turns saving off and
        /// restores oldState.
        /// </summary>
        int? MUPulledMenuChoosen;
        /// <summary>
        /// Gameplay events raised by Collision, Update and the Activate methods. ResetLevel sets
        /// most of them to null, so a new level starts without the previous level's handlers.
        /// </summary>
        public event EventHandler CrateHit;
        public event EventHandler CannonFlewOutOfScreen;
        public event EventHandler BalloonHit;
        public event EventHandler BalloonFlewOutOfScreen;
        public event EventHandler NukeDetonated;
        public event EventHandler TimedBalloonDied;
        public event EventHandler TankFlewOutOfScreen;
        public event EventHandler CannonBallFlewOutOfScreen;
        public event EventHandler eventExitedPauseScreen;
        public event EventHandler nukeDisarmed;

        Texture2D dollarSign;
        /// <summary>
        /// Current game state shared statically; Update and Draw each branch on it every frame.
        /// </summary>
        public static States State{ get; set; }
        public Cue tankDriveSound;
        public Cue tankIdleSound;
        public SoundBank GameSound { get; set; }
        WaveBank GameWave { get; set; }
        public SoundBank RankSound { get; set; }
        public WaveBank RankWave { get; set; }
        /// <summary>
        /// Distance in pixels below which the tank picks up a grounded crate in Collision. It is
        /// static and shared by all instances.
        /// </summary>
        public static float hitRadius;

        /// <summary>
        /// Set when a cannon ball leaves the screen. The next Update raises CannonFlewOutOfScreen
        /// with the game as sender and clears the flag.
        /// </summary>
        public bool cannonballFlewOut;
        public string ambient1CueName { get; set; }
        public string ambient2CueName { get; set; }
        /// <summary>
        /// Cue name used by the Running state to recreate the background loop whenever the current
        /// cue is missing or has gone unprepared.
        /// </summary>
        public string ambientBackgroundLoopName;
        public Cue ambientBackgroundLoop;
        public Cue ambient1;
        public Cue ambient2;
        /// <summary>
        /// Only while these flags are set do StartSound and the Running state create and keep
        /// playing the matching ambient cue; StopSound and Promote clear them.
        /// </summary>
        public bool ambient1Activated { get; set; }
        public bool ambient2Activated { get; set; }

        public MainMenuScreen mainMenu;
        PauseScreen pauseMenu;
        GamerServicesComponent gamerServices;
       
#endregion

        #region Event Handlers

        public event EventHandler GameLoaded;
        /// <summary>
        /// Raises GameLoaded with the game as sender. The Activate methods below follow the same
        /// pattern: they do nothing when there are no subscribers, since invoking a null delegate
        /// throws, and they pass the affected crate, ball, balloon, tank or pause screen as sender
        /// so handlers can tell which object was involved.
        /// </summary>
        public void ActivateGameLoaded()
        {
            if (GameLoaded != null)
            GameLoaded(this, EventArgs.Empty);
        }
        public void ActivateNukeDisarmed(Crate crate)
        {
            if (nukeDisarmed != null)
                nukeDisarmed(crate, EventArgs.Empty);
        }

        /// <summary>
        /// eventExitedPauseScreen is not among the events ResetLevel nulls, so its subscribers
        /// persist across levels.
        /// </summary>
        public void ActivateExitedPauseScreen(PauseScreen pauseScreen)
        {
            if (eventExitedPauseScreen != null)
                eventExitedPauseScreen(pauseScreen, EventArgs.Empty);
        }


        public void ActivateCannonballFlewOutOfScreen(CannonBall balle)
        {
            if (CannonBallFlewOutOfScreen != null)
                CannonBallFlewOutOfScreen(balle, EventArgs.Empty);
        }

        public void ActivateNukeDetonated(Crate crate)
        {
            if (NukeDetonated != null)
                NukeDetonated(crate, EventArgs.Empty);
        }

        public void ActivateTimedBalloonDied(Balloon balle)
        {
            if (TimedBalloonDied != null)
                TimedBalloonDied(balle, EventArgs.Empty);
        }

        public void ActivateBalloonFlewOutOfScreen(Balloon balle)
        {
            if (BalloonFlewOutOfScreen != null)
                BalloonFlewOutOfScreen(balle, EventArgs.Empty);
        }

        public void ActivateTankFlewOutOfScreen(Tank tanken)
        {
            if (TankFlewOutOfScreen != null)
                TankFlewOutOfScreen(tanken, EventArgs.Empty);
        }
#endregion

        /// <summary>
        /// Static entry to the briefing screen. It stores the text that Draw shows in green in the
        /// brief bar and switches State. Update then holds the tank until Enter or A is pressed and
        /// enters Running.
        /// </summary>
        public static void Brief(string message)
        {
            briefMessage = message;
            State = States.Briefing;
        }

        /// <summary>
        /// Metoden som sørger for hit-contact i spillet.
        /// </summary>
        private void Collision()
        {
            // Remembers a cannon ball that hit something this frame. It decides whether the
            // balloon removal runs, whether the crate test is skipped, and which single ball is
            // taken out of the lists at the end.
            CannonBall toBeRemovedCannonBall = null;
            #region Ballon og kannonkugle(cannonball)
            foreach (CannonBall ball in ExistingCannonBalls)
            {
                foreach (Balloon ballon in ExistingBalloons)
                {
                    // Squared distance avoids a square root. The test compares it with 25 plus the
                    // squared balloon radius; with a radius of 20 the limit is 425, so a hit needs
                    // a distance under about 20.6 pixels.
                    float afstand = Vector2.DistanceSquared(ball.Position, ballon.Position);
                    
                    if (afstand < 25f + Balloon.radius*Balloon.radius)
                    {
                        // The balloon's crate starts falling, and the balloon stops moving,
                        // explodes and is flagged as hit by a cannon ball.
                        ballon.BalloonCrate.CrateState = Crate.CrateStates.goingdown;
                        ballon.State = Balloon.BalloonStates.exploding;
                        GameSound.PlayCue("balloonExplode");
                        toBeRemovedCannonBall = ball;
                        ballon.velocity = Vector2.Zero;
                        ballon.isHitByCannoonball = true;
                        // Removal is deferred to balloonsToRemove because ExistingBalloons is
                        // being enumerated, and removing from it inside this loop would throw.
                        removeCannonBalls.Add(ball);
                        balloonsToRemove.Add(ballon);
                    }
                }
            }
            #endregion
            if (toBeRemovedCannonBall!=null)
            {
                #region Ballater fjernes
                // BalloonHit fires once per removed balloon, with the balloon as sender, after it
                // has left ExistingBalloons.
                foreach (Balloon balloonToRemove in balloonsToRemove)
                {
                    ExistingBalloons.Remove(balloonToRemove);
                    if (BalloonHit != null)
                        BalloonHit(balloonToRemove, EventArgs.Empty);
                }
                // Emptied so the same balloons are not removed and reported again on the next
                // frame.
                balloonsToRemove.Clear();
                #endregion
            }
            #region kasser og tanke
            // Any non-TNT crate on the ground within hitRadius of the tank position counts as
            // picked up. Each pickup increments the static Crate.numberOfCratesPickup, which
            // ResetLevel sets back to zero.
            if (CratesOnGround.Count > 0)
            {
                foreach (Crate krate in CratesOnGround)
                {
                    // This is the real distance, not the squared one, so it is compared directly
                    // with hitRadius.
                    float afstand = Vector2.Distance(Tank.Position, krate.Position);
                    if (afstand < hitRadius && !krate.IsTNTCrate)
                    {

                        krate.CrateState = Crate.CrateStates.HitByTank;
                        if (!krate.IsTNTCrate)
                        {
                            krate.IsDrivenDownByTank = true;
                            Crate.numberOfCratesPickup++;
                            CollidedCrates.Add(krate);

                            
                        }
                    }
                }
            }
            // CollidedCrates is a per-frame scratch list: the crates found this frame get
            // CollidedTank set, and then the list is emptied.
            foreach (Crate crate in CollidedCrates)
            {
                crate.CollidedTank = true;
            }

            CollidedCrates.Clear();
            #endregion

            #region Kasser Og kannonkugler
            // The crate test runs only when no balloon was hit this frame, so one Update never
            // both bursts a balloon and breaks a crate.
            if (toBeRemovedCannonBall==null)
            {
                foreach (CannonBall kannonKugle in ExistingCannonBalls)
                {
                    foreach (Crate krate in ExistingCrates)
                    {
                        // Strict inside test against the crate's edges, so a ball lying exactly on
                        // an edge does not count.
                        if (kannonKugle.Position.X < krate.RightSide && kannonKugle.Position.X > krate.LeftSide && kannonKugle.Position.Y > krate.TopSide && kannonKugle.Position.Y < krate.BottomSide)
                        {
                            // CrateHit fires before the crate's state changes, with the crate as
                            // sender.
                            if(CrateHit!=null)
                                CrateHit(krate, EventArgs.Empty);
                            GameSound.PlayCue("crateExplode");
                            toBeRemovedCannonBall = kannonKugle;
                            kannonKugle.Dispose();
                            krate.CrateState = Crate.CrateStates.exploding;
                            // The crate's balloon deflates and is dropped from ExistingBalloons.
                            // Removing from that list here does not disturb the loops, which
                            // enumerate cannon balls and crates.
                            krate.OwnerBalloon.State = Balloon.BalloonStates.deflating;
                            ExistingBalloons.Remove(krate.OwnerBalloon);
                            krate.IsHit = true;
                        }
                    }
                }
            }
            #endregion
            // Only the one remembered ball is removed, both from ExistingCannonBalls and from
            // Components, so it stops updating and drawing.
            if (toBeRemovedCannonBall!=null)
            {
                ExistingCannonBalls.Remove(toBeRemovedCannonBall);
                Components.Remove(toBeRemovedCannonBall);

            }
        }

        #region Fælles
        /// <summary>
        /// Keeps the Menu state from restarting the menu song every frame once it has started;
        /// CommonStart clears it.
        /// </summary>
        public bool onlyOncePlayMenuTune = false;
        /// <summary>
        /// Set after the rank loader is created on the splash screen, so a later A press does not
        /// start a second load.
        /// </summary>
        public bool onlyOnceSave = false;
        /// <summary>
        /// Keeps the profile or trial message box from being opened again each frame while it is
        /// pending; the callbacks clear it when the player backs out or dismisses the box.
        /// </summary>
        bool onlyOnceMessageBox = false;

        LoadRank loader;
        SaveRank saver;
        /// <summary>
        /// Index of the gamepad that pressed A on the splash screen. All in-game stick and button
        /// reads use it.
        /// </summary>
        public int currentPlayerIndex = 0; 
        public PlayerIndex CurrentPlayerIndex;
        public bool IsLocalProfile = false;
        IAsyncResult resultat;
        /// <summary>
        /// Shared start of every level and challenge. It clears the game-over and menu-song guards,
        /// stops the music and restarts the looping tank-roll animation. It then builds a new tank
        /// and a tube offset 9 pixels right and 19 up, adds both as components, empties and hides
        /// the screen manager, and enters Running. When restarting, ResetLevel should run first,
        /// because this method does not remove the old tank.
        /// </summary>
        public void CommonStart()
        {
            onlyOnce5 = false;
            onlyOncePlayMenuTune = false;
            MediaPlayer.Stop();
            Cam.AddAnimation("TankRoll", "TankRoll", new CelCount(2, 1), 10);
            Cam.PlayLoop("TankRoll");
            this.Tank = new Tank(this, new Vector2(0.5f * ScreenWidth, 0.75f * ScreenHeight), Vector2.Zero, 0f, "Tank", 1.0f, canonSpeed);
            this.TankTube = new TankTube(this, new Vector2(this.Tank.Position.X + 9, this.Tank.Position.Y - 19), Vector2.Zero, 0f, "Cannontue", 1.0f, canonSpeed);

            this.Tank.tube = this.TankTube;
            this.Components.Add(this.Tank);
            this.Components.Add(this.TankTube);
           
            this.Tank.StartTank();
           
            ScreenBoss.clearScreen();
           
            ScreenBoss.Enabled=ScreenBoss.Visible = false;
            State = States.Running;
        }

        /// <summary>
        /// Draws one mini tank per remaining life at the positions filled in LoadContent. Lifes
        /// must not exceed LifesToStartWith, which is the array length. Depth 0.98 places them
        /// above the GUI bar at 0.9 in front-to-back batches.
        /// </summary>
        private void DrawLifes()
        {
            for (int i = 0; i < Lifes; i++)
            {
                spriteBatch.Draw(miniTank, tankLivesPositions[i], null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.98f);
            }
        }

        /// <summary>
        /// Async callback that moves the game to GetDevice; the result object is not read.
        /// </summary>
        public void PleaseCallBack(IAsyncResult result)
        {
            State = States.GetDevice;
        }

        /// <summary>
        /// Raised by the rank loader when the player chooses not to save. Play continues as a local
        /// profile, and a new screen manager holding the main menu is added as a component.
        /// </summary>
        private void loader_eventNoSavingChosen(object sender, EventArgs e)
        {
            IsLocalProfile = true;
            State = States.Menu;
            ScreenBoss = new ScreenManager(this, input);
            mainMenu = new MainMenuScreen(input, this);
            ScreenBoss.AddScreen(mainMenu);
            Components.Add(ScreenBoss);
        }

        /// <summary>
        /// Raised once the saved rank has loaded. It does the same menu setup as the no-saving path
        /// but does not mark the profile as local.
        /// </summary>
        private void loader_eventRankLoaded(object sender, EventArgs e)
        {
            State = States.Menu;

          

            ScreenBoss = new ScreenManager(this, input);

            mainMenu = new MainMenuScreen(input, this);
            ScreenBoss.AddScreen(mainMenu);
            Components.Add(ScreenBoss);
        }


        public Color miliGreen = new Color(75, 83, 32);
        #endregion

        #region Konstruktør og indlæsning
        /// <summary>
        /// Runs before Initialize, so only device-independent setup happens here: the 800x600
        /// full-screen request, the gamer services and input components, the animation manager, the
        /// shared lists and the static game reference. Lifes and the lives array already see
        /// LifesToStartWith, because field initializers run before the constructor body.
        /// </summary>
        public BomberMain()
        {
            game = this;
            Lifes = LifesToStartWith;
            tankLivesPositions = new Vector2[LifesToStartWith];
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;
            graphics.IsFullScreen = true;
            gamerServices = new GamerServicesComponent(this);
            Components.Add(gamerServices);
            // With a variable time step, Update receives the real elapsed time; the intro fade,
            // the shot timer and the shake decay all scale by it. Presentation stays tied to
            // vertical retrace.
            this.IsFixedTimeStep = false;
            graphics.SynchronizeWithVerticalRetrace = true;
            Content.RootDirectory = "Content";
            Window.Title = "Bomber by SelveZa";


            RandasRandom = new Random();
            ExistingBalloons = new List<Balloon>();
            ExistingCannonBalls = new List<CannonBall>();
            CratesOnGround = new List<Crate>();
            CollidedCrates = new List<Crate>();
            ExistingCrates = new List<Crate>();
            ExistingHouse = new List<House>();
            input = new InputHandler(this);
            Components.Add(input);
            cam = new CelAnimationManager(this, "Animations");
            Components.Add(cam);
            // The first state handled by Update is the logo introduction.
            State = States.Introduction;
        }

        public int GUIBarHeight = 105;

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load content.
        /// </summary>
        protected override void Initialize()
        {
            #region Fælles
            // Screen size comes from the actual viewport once the device exists, and all later
            // layout uses it rather than the requested 800x600.
            Viewport viewPort = GraphicsDevice.Viewport;
            ScreenWidth = viewPort.Width;
            ScreenHeight = GraphicsDevice.Viewport.Height;


            ScreenCenter = new Vector2(ScreenWidth / 2, ScreenHeight / 2);


            // Full-screen background and a GUI strip along the bottom GUIBarHeight pixels; with
            // 600 rows, the GUI rectangle starts at y 495.
            toonBackgroundDestinationRectangle = new Rectangle(0, 0, ScreenWidth, ScreenHeight);
            GUIDestinationRectangle = new Rectangle(0, ScreenHeight - GUIBarHeight, ScreenWidth, GUIBarHeight);
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Registered as a service so components can fetch the shared SpriteBatch from
            // Game.Services.
            base.Services.AddService(typeof(SpriteBatch), spriteBatch);


            // An initial tank and tube keep Tank from being null before the first level;
            // CommonStart replaces both and adds its own pair to Components.
            this.Tank = new Tank(this, new Vector2(0.5f * ScreenWidth, 0.75f * ScreenHeight),
                                  Vector2.Zero, 0f, "Tank", 1.0f,canonSpeed);
            this.TankTube = new TankTube(this, new Vector2(this.Tank.Position.X + 9, this.Tank.Position.Y - 19),
                                         Vector2.Zero, 0f, "Cannontue", 1.0f, canonSpeed);
            this.Tank.tube = this.TankTube;
            // XACT audio: the engine is created from its settings file before the sound and wave
            // banks, which are built on that engine.
            ulriksEngine = new AudioEngine("Content\\AudioXBOX\\bomber.xgs"); // AudioXBOX
            GameSound = new SoundBank(ulriksEngine, "Content\\AudioXBOX\\bomberSound.xsb");
            GameWave = new WaveBank(ulriksEngine, "Content\\AudioXBOX\\bomberWave.xwb");
            GameSound.GetCue("balloonExplode");
            tankDriveSound = GameSound.GetCue("tankDrive");
            
            currentPlayerIndex = 0;
            #endregion
            base.Initialize(); // Kaldes til slut. Denne methode sørger primært for at indsætte komponenter i spillet.Heri indsættes bl.a. inputhandleren.
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Looped instance, so the engine sound keeps running until stopped. Update plays it
            // again whenever it has stopped while tank control is active.
            tankDriveWave = Content.Load<SoundEffect>("Waves/tank_loop");
            tankDrive = tankDriveWave.CreateInstance();
            tankDrive.IsLooped = true;
            LevelSong = Content.Load<Song>("MP3 Tunes/rookie_music"); 

            introScreen = Content.Load<Texture2D>("SelveZaLogo");
            logoSound = Content.Load<SoundEffect>("LogoSound");
            xboxButtonA = Content.Load<Texture2D>("XBOXButtons/xboxButtonA");
            xboxButtonStart = Content.Load<Texture2D>("XBOXButtons/xboxButtonStart");
            xboxButtonB = Content.Load<Texture2D>("XBOXButtons/xboxButtonB");
            xBOXButtonY = Content.Load<Texture2D>("XBOXButtons/xboxButtonY");


            splashScreen = Content.Load<Texture2D>("StartGame");
            toonSky = Content.Load<Texture2D>("ToonSky");
            toonBackground = Content.Load<Texture2D>("BackGrounds/ToonBackground"); 
            GUIBar = Content.Load<Texture2D>("GUIBar/GUIBar"); 
            briefBar = Content.Load<Texture2D>("BriefBar");
            MainMenuBackground = Content.Load<Texture2D>("MainMenuBackground"); 
            miniTank = Content.Load<Texture2D>("MiniTank");
            LivesBackGround = Content.Load<Texture2D>("LivesBackground");
            controls = Content.Load<Texture2D>("Controls");
            balloonArrow = Content.Load<Texture2D>("Arrow");
            heartGUIBar = Content.Load<Texture2D>("Heart");
            OmniBackground = Content.Load<Texture2D>("Menu/MenuGradient");
            pressAToContinue = Content.Load<Texture2D>("PressA");
            GUIAmmo = Content.Load<Texture2D>("GUIBar/GUIAmmo");
            GUIDollars_green = Content.Load<Texture2D>("GUIBar/GUIDollars_green");
            excaliburFont = Content.Load<SpriteFont>("Fonts/Excalibur medium 24");
            briefFont = Content.Load<SpriteFont>("Fonts/BlokFont");
            dollarSign = Content.Load<Texture2D>("CashSymbols/DollarSign");


            // Life icons are spaced 48 pixels apart, starting 72 left of centre. With
            // ScreenCenter.X at 400 and three lives they sit at x 328, 376 and 424, y 518. This
            // relies on ScreenCenter being set in Initialize before base.Initialize calls
            // LoadContent.
            for (int i = 0; i < LifesToStartWith; i++)
            {
                tankLivesPositions[i].X = ScreenCenter.X - 72 + i * 48;
                tankLivesPositions[i].Y = 518;
            }
            // Registers the 4x4-cel balloon explosion, played at 16 frames per second, with the
            // animation manager.
            this.cam.AddAnimation("BalloonExplosion", "explode_1", new CelCount(4, 4), 16);
            this.cam.GetAnimation("BalloonExplosion");
        }
        Vector2[] tankLivesPositions;
        Vector2 TankLivesPos;
        int points = 0;
        CelAnimationManager cam;
        private static SpriteBatch spriteBatch;
        public InputHandler input;

        #endregion

        #region Level
        /// <summary>
        /// Scratch list for balloons hit in Collision; it is emptied after they are removed.
        /// </summary>
        List<Balloon> balloonsToRemove = new List<Balloon>();
        /// <summary>
        /// Static so cannon balls and levels can reach the live balls. The firing code and
        /// Collision add to and remove from it together with Components.
        /// </summary>
        public static List<CannonBall> ExistingCannonBalls;
        List<Crate> cratesOnGround;
        List<Crate> collidedCrates;
        List<CannonBall> removeCannonBalls = new List<CannonBall>();

        /// <summary>
        /// Ammunition left. Firing needs it above zero, each shot decrements it, and fillGUIBar
        /// displays it.
        /// </summary>
        public int numberOfShots = 0;
        public Texture2D toonBackground;
        public Texture2D briefBar;
        public Texture2D toonSky;
        public Texture2D GUIBar;
        public Texture2D MainMenuBackground;


        TimeSpan waitTwoSeconds = new TimeSpan(0, 0, 2);

        #endregion

        #region Euro Screen

        public Rectangle toonBackgroundDestinationRectangle, GUIDestinationRectangle;
        public ScreenManager ScreenBoss;

        /// <summary>
        /// Text shown by DrawBriefMessage in the Briefing and LostRound states; it is static
        /// because Brief is static.
        /// </summary>
        private static string briefMessage;
        /// <summary>
        /// Extra text shown under "Mission Failed"; an empty string selects the plain "MISSION
        /// FAILED" overlay.
        /// </summary>
        string failMessage;


        protected SpriteFont excaliburFont;
        public SpriteFont briefFont;
        public Song LevelSong;
        float shrinkScale = .25f;
        /// <summary>
        /// Distance in pixels left of the screen over which an east-moving balloon's arrow grows to
        /// arrowEndSize.
        /// </summary>
        float startPosArrow = 250;
        /// <summary>
        /// Arrow scale when an east-moving balloon reaches x 0.
        /// </summary>
        float arrowEndSize = 1;
        #endregion
        /// <summary>
        /// Static lists that gameplay objects and Collision share. ResetLevel clears them, and the
        /// constructor creates them.
        /// </summary>
        public static List<Balloon> ExistingBalloons { get; set; }
        public static List<Crate> ExistingCrates { get; set; }
        public List<House> ExistingHouse { get; set; }
        public List<Crate> CratesOnGround
        {
            get { return cratesOnGround; }
            set { cratesOnGround = value; }
        }

        public List<Crate> CollidedCrates
        {
            get { return collidedCrates; }
            set { collidedCrates = value; }
        }

        public int NumberOfShots
        {
            get { return numberOfShots; }
            set { numberOfShots = value; }
        }

        /// <summary>
        /// Starting life count. The constructor reads it to size tankLivesPositions, and it is read
        /// again whenever lives are refilled, so it must not grow after construction.
        /// </summary>
        public int LifesToStartWith = 3;

        public SpriteFont ExcaliburFont
        {
            get { return excaliburFont; }
        }
        public SpriteFont BriefFont { get { return briefFont; } }
        public Vector2 ScreenCenter { get; set; }
        /// <summary>
        /// Static screen size, set from the viewport in Initialize, so other classes can lay
        /// themselves out without the game instance.
        /// </summary>
        public static int ScreenWidth { get; set; }
        public static int ScreenHeight { get; set; }
        public AudioEngine ulriksEngine { get; set; }
        public ScrollingBackgroundManager ScrollBoss { get; set; }
        #region Dash og Tankvariable
        Texture2D splashScreen;
        Texture2D balloonArrow;
        Tank Tank;
        TankTube TankTube;
        /// <summary>
        /// Speed passed to both the tank and the tube constructors.
        /// </summary>
        private float canonSpeed = 100;
        private float tankSpeed = 100;

        public Texture2D OmniBackground;

        public Texture2D heartGUIBar;
        public Tank Tanken
        {
            get { return this.Tank; }
        }
        public TankTube tankrør
        {
            get { return this.TankTube; }
        }
        bool onlyOnceTrial;
        bool isFullScreen;
        #endregion
        #region Level variabler
        Texture2D miniTank;
        Texture2D promoteTexture;
        Texture2D LivesBackGround;
        Texture2D controls;
        public SoundEffect promoteFanFare;
        public int Lifes;
        /// <summary>
        /// onlyOnce3 makes the briefing sound play once per level, and ResetLevel clears it.
        /// onlyOnce5 keeps the lives-exhausted block in Update from running again until CommonStart
        /// clears it.
        /// </summary>
        bool onlyOnce1, onlyOnce2, onlyOnce3, onlyOnce5;
        Rectangle LivesBackgroundRectangle;
        public string Rank { get; set; }
        public int Points { get { return points; } set { points = value; } }
        public CelAnimationManager Cam { get { return cam; } }
        public Level CurrentLevel;
        public Challenge CurrentChallenge;
        /// <summary>
        /// When false, the Running state skips driving, aiming, firing and the engine sound;
        /// collisions and components still update.
        /// </summary>
        public bool tankControlActivated = true;
        public static Random RandasRandom { get; set; }
        public static SpriteBatch SpriteBatch { get { return spriteBatch; } }

        Level[] ourLevels = new Level[6];

        /// <summary>
        /// Seconds until the next shot is allowed. It starts at -1 so the first press fires at
        /// once, and it counts down every Running frame.
        /// </summary>
        float timeForNextShot = -1;
        protected GraphicsDeviceManager graphics;
        #endregion

        /// <summary>
        /// Builds a fresh level object for numbers 1 to 12 and throws for any other number, so
        /// levelNmbToStart must stay in that range before any StartLevel(GetLevel(...)) call.
        /// </summary>
        public Level GetLevel(int levelNumber)
        {
            switch (levelNumber)
            {

                case 1:
                    return new Level1(this);
                case 2:
                    return new Level2(this);
                case 3:
                    return new Level3(this);
                case 4:
                    return new Level4(this);
                case 5:
                    return new Level5(this);
                case 6:
                    return new Level6(this);
                case 7:
                    return new Level7(this);
                case 8:
                    return new Level8(this);
                case 9:
                    return new Level9(this);
                case 10:
                    return new Level10(this);
                case 11:
                    return new Level11(this);
                case 12:
                    return new Level12(this);
                default:
                    throw new Exception("SVINERI");
            }
        }
        /// <summary>
        /// Marks the profile as local (no saving) and opens the main menu in a new screen manager
        /// added as a component.
        /// </summary>
        public void StartGameWithLocalProfile()
        {
            IsLocalProfile = true;
            State = States.Menu;

            ScreenBoss = new ScreenManager(this, input);

            mainMenu = new MainMenuScreen(input, this);
            ScreenBoss.AddScreen(mainMenu);
            Components.Add(ScreenBoss);


        }
        /// <summary>
        /// Stops the tank and spends a life. With lives left, it shows the message in the red brief
        /// bar and waits for Enter to replay levelNmbToStart. At zero it goes straight to GameOver,
        /// without the rank-based level reset that MissionFailed performs.
        /// </summary>
        public void LostRound(string message)
        {
            this.Tank.StopTank();
            Lifes--;
            if (Lifes != 0)
            {
                State = States.LostRound;
                briefMessage = message;
            }
            else
            {
                State = States.GameOver;
            }
        }
        #region sound
        /// <summary>
        /// Pauses whichever ambient cues exist and are playing, skipping null cues. Used when the
        /// guide opens and when the pause screen appears.
        /// </summary>
        public void PauseSounds()
        {
            if (ambient1 != null && ambient1.IsPlaying)
            {
                ambient1.Pause();
            }
            if (ambient2 != null && ambient2.IsPlaying)
            {

                ambient2.Pause();
            }
            if (ambientBackgroundLoop != null && ambientBackgroundLoop.IsPlaying)
            {
                ambientBackgroundLoop.Pause();
            }

        }
        /// <summary>
        /// Music resumes only in the menu. Ambient cues are fetched fresh from RankSound and
        /// started rather than resumed from their paused state. The background loop is recreated
        /// only when a cue for it already existed.
        /// </summary>
        public void StartSound()
        {
            if (State == States.Menu)
            {
                MediaPlayer.Resume();
            }
            if (ambient1Activated)
            {
                ambient1 = RankSound.GetCue(ambient1CueName);

                ambient1.Play();

            }
            if (ambient2Activated)
            {
                ambient2 = RankSound.GetCue(ambient2CueName);

                ambient2.Play();

            }

            if (ambientBackgroundLoop != null)
            {
                ambientBackgroundLoop = RankSound.GetCue(ambientBackgroundLoopName);

                ambientBackgroundLoop.Play();

            }
        }
        #endregion
        /// <summary>
        /// Call after ResetLevel when restarting. CommonStart builds the tank and enters Running,
        /// and then the level is added as a component so it updates and draws with the rest.
        /// </summary>
        public void StartLevel(Level levelToStart)
        {
            CommonStart();
            Components.Add(levelToStart);
            CurrentLevel = levelToStart;
        }
        /// <summary>
        /// Same as the single-argument overload; the screen manager is hidden again after
        /// CommonStart.
        /// </summary>
        public void StartLevel(Level levelToStart, MenuScreen screen)
        {

            CommonStart();
            ScreenBoss.Enabled = ScreenBoss.Visible = false;
            Components.Add(levelToStart);
            CurrentLevel = levelToStart;
        }
        /// <summary>
        /// Works like StartLevel, but it leaves CurrentLevel as ResetLevel set it, which is null. A
        /// null CurrentLevel is what makes the Running state update the challenge by hand.
        /// </summary>
        public void StartChallenge(Challenge challengeToStart)
        {
            CommonStart();
            Components.Add(challengeToStart);
            // The Running state updates the challenge itself; the component list only draws it.
            challengeToStart.Enabled = false;
            CurrentChallenge = challengeToStart;
        }
        #region kommentar
        #region Draw og hjælpemethoder til draw
        /// <summary>
        /// Fails the mission with no extra text; calls made while the screen shakes are ignored.
        /// </summary>
        public void MissionFailed()
        {
            if (!isScreenShaking)
            {
                MissionFailed("");
            }
        }
        /// <summary>
        /// Calls made during a shake are dropped, not queued. Otherwise it disables the current
        /// level unless isLevelTretten is set, stops the tank and spends a life. With lives left it
        /// shows the MissionFailed screen; at zero it stops all sound, enters GameOver and moves
        /// levelNmbToStart back to the first level of the rank.
        /// </summary>
        public void MissionFailed(string message)
        {
            if (!isScreenShaking)
            {
                if (CurrentLevel != null)
                {
                    if (!CurrentLevel.isLevelTretten)
                        CurrentLevel.Enabled = false;
                }
                failMessage = message;
                this.Tank.StopTank();
                Lifes--;
                if (Lifes != 0)
                {
                    State = States.MissionFailed;
                }
                else
                {
                    MediaPlayer.Stop();
                    StopSound();
                    State = States.GameOver;
                    // The rank decides where a new game resumes: Rookie at level 1, Sergeant at 4,
                    // Lieutenant at 7 and any other rank at 10. These match the levels
                    // GetStartLevelFromRank returns.
                    switch (Level.Rank)
                    {

                        case Level.Ranks.Rookie:
                            levelNmbToStart = 1;
                            break;


                        case Level.Ranks.Sergeant:
                            levelNmbToStart = 4;
                            break;

                        case Level.Ranks.Lieutenant:

                            levelNmbToStart = 7;
                            break;
                        default:
                            levelNmbToStart = 10;

                            break;
                    }
                }

            }

        }


        /// <summary>
        /// Returns a new first level for the rank and sets levelNmbToStart to its number, so later
        /// level advances continue from there. An unmatched rank returns level 1 and leaves
        /// levelNmbToStart unchanged.
        /// </summary>
        public Level GetStartLevelFromRank(Level.Ranks rank)
        {
            switch (rank)
            {
                case Level.Ranks.Rookie:
                    levelNmbToStart = 1;
                    return new Level1(this);



                case Level.Ranks.Sergeant:

                    levelNmbToStart = 4;
                    return new Level4(this);


                case Level.Ranks.Lieutenant:

                    levelNmbToStart = 7;
                    return new Level7(this);
                case Level.Ranks.Captain:

                    levelNmbToStart = 10;
                    return new Level10(this);
                default:
                    return new Level1(this);

            }
        }
        /// <summary>
        /// Stops music and cues and shows the game-over overlay. Update then waits for Enter or A
        /// and returns to the menu.
        /// </summary>
        public void GameOver(string message)
        {
            MediaPlayer.Stop();
            StopSound();
            State = States.GameOver;
            briefMessage = message;
        }
        /// <summary>
        /// Denne method bliver kaldt, for at klargøre spillet til en helt ny og fræs start, når spilleren f.eks. taber på Easy mode (SergeantMode).
        /// </summary>

        public void StartGame()
        {
            // Builds a new ScreenManager that holds only the main menu and adds it to Components.
            State = States.Menu;
            ScreenBoss = new ScreenManager(this, input);
            mainMenu = new MainMenuScreen(input, this);
            ScreenBoss.AddScreen(mainMenu);
            Components.Add(ScreenBoss);
        }

        /// <summary>
        /// Ignored while the tank is self-destroying. Otherwise it disables the level, advances
        /// levelNmbToStart and shows the completion screen. The new level is only built when the
        /// player confirms; for example, finishing level 2 sets the number to 3, and Enter then
        /// starts Level3.
        /// </summary>
        public void NextLevel()
        {
            if (game.Tank.State != Bomber.Tank.TankStates.SelfDestroying)
            {
                CurrentLevel.Enabled = false;
                levelNmbToStart++;
                State = States.MissionCompleted;
            }
        }
        /// <summary>
        /// Tears down the previous level or challenge so the next start is clean: animations,
        /// points, timers, cannon ball speed, event subscribers, the level and challenge
        /// references, the static lists and every component except gamer services. It then re-adds
        /// the components that survive each reset. The tank and tube are not re-added, because
        /// CommonStart creates new ones.
        /// </summary>
        public void ResetLevel()
        {
            cam.ClearAnimation();
            points = 0;
            onlyOnce3 = false;
            Cam.AddAnimation("TankRoll", "TankRoll", new CelCount(2, 1), 10);
            Cam.PlayLoop("TankRoll");
            TimeWaiterClass.ResetTimeWaiterClass();
            this.Tank.onlyOnce1 = false;
            this.Tank.StopTank();
            CannonBall.cannonBallSpeed = Variable.CannonBallSpeed;
            // Nulling the events drops all their handlers, so the following level does not receive
            // calls meant for the old one. GameLoaded and eventExitedPauseScreen are left
            // untouched.
            CrateHit = null;
            CannonFlewOutOfScreen = null;
            BalloonFlewOutOfScreen = null;
            NukeDetonated = null;
            TimedBalloonDied = null;
            TankFlewOutOfScreen = null;
            CannonBallFlewOutOfScreen = null;
            BalloonHit = null;
            nukeDisarmed = null;
            if (CurrentLevel != null)
                this.CurrentLevel.missionFailed = false;
            this.CurrentLevel = null;
            CurrentChallenge = null;

            Crate.numberOfCratesPickup = 0;

            ExistingBalloons.Clear();
            ExistingCannonBalls.Clear();
            ExistingCrates.Clear();
            ExistingHouse.Clear();
            CratesOnGround.Clear();
            CollidedCrates.Clear();
            // Components are first copied into a separate collection, because removing from
            // this.Components while enumerating it would throw. GamerServicesComponent is kept;
            // Update calls it directly while paused or inactive.
            GameComponentCollection tempList = new GameComponentCollection();
            foreach (GameComponent gameComponents in this.Components)
            {

                if (gameComponents != null && (gameComponents.GetType() != typeof(GamerServicesComponent)))
                {
                    tempList.Add(gameComponents);
                }
            }


            foreach (GameComponent gameComponents in tempList)
            {
                this.Components.Remove(gameComponents);
            }

            // The tank pieces, the tube smoke, input, the screen manager, the scrolling
            // backgrounds and the animation manager are added back so they keep running after the
            // reset.
            foreach (Sprite sprite in Tank.tankPieces)
            {
                Components.Add(sprite);
            }

            Components.Add(Bomber.TankTube.smoke);
            Components.Add(input);
            Components.Add(ScreenBoss);
            Components.Add(ScrollBoss);
            Components.Add(cam);
        }

        /// <summary>
        /// Raises Level.Rank by one enum step through its integer value. It stops the level song
        /// flag, the ambient cues and the background loop, plays the fanfare, saves the new rank
        /// with SaveRank and shows the given picture until the player confirms. Clearing
        /// rankContentLoaded makes the next rank's content load again.
        /// </summary>
        public void Promote(Texture2D billede)
        {
            this.Tank.StopTank();
            int antal = (int)Level.Rank;
            antal++;
            Level.Rank = (Level.Ranks)antal;
            Level.LevelSongPlaying = false;
            if (ambient1 != null && ambient1.IsPlaying)
            {
                ambient1.Stop(AudioStopOptions.AsAuthored);
            }
            if (ambient2 != null && ambient2.IsPlaying)
            {
                ambient2.Stop(AudioStopOptions.AsAuthored);
            }
            ambient1Activated = false;
            ambient2Activated = false;
            if (ambientBackgroundLoop != null && ambientBackgroundLoop.IsPlaying)
            {
                ambientBackgroundLoop.Stop(AudioStopOptions.AsAuthored);
                ambientBackgroundLoop = null;
            }
            GameSound.PlayCue("promoteFanfare");

            promoteTexture = billede;
            saver = new SaveRank(game, Level.Rank);
            State = States.Promoting;
            Level.rankContentLoaded = false;
        }

        /// <summary>
        /// Must be called between Begin and End. It draws the bar, the money icon with Points 5
        /// pixels to its right, the lives, and the ammo icon, whose right edge sits at 90% of the
        /// screen width. The shot count is right-aligned 5 pixels left of the ammo icon; with width
        /// 800 and a 40-pixel icon, the icon starts at 680 and a 30-pixel number at 645.
        /// </summary>
        public void fillGUIBar()
        {

            spriteBatch.Draw(this.GUIBar, new Rectangle(0, Variable.GUIBarPosY, ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.9f);
            spriteBatch.Draw(GUIDollars_green, new Vector2(Variable.GUIBarXFirstElement, Variable.GUIBarElementsY), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1f);
            spriteBatch.DrawString(excaliburFont, Points.ToString(), new Vector2(Variable.GUIBarXFirstElement + GUIDollars_green.Width + 5, Variable.GUIBarElementsY), Color.BlueViolet, 0f, Vector2.Zero, 1f, SpriteEffects.None, .95f);

            DrawLifes();

            spriteBatch.Draw(GUIAmmo, new Vector2((ScreenWidth * 0.9f - GUIAmmo.Width), Variable.GUIBarElementsY), null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1f);
            string shotsText = numberOfShots.ToString();
            Vector2 shotsTextSize = excaliburFont.MeasureString(shotsText);
            spriteBatch.DrawString(excaliburFont, shotsText, new Vector2(ScreenWidth * 0.9f - GUIAmmo.Width - 5 - shotsTextSize.X, Variable.GUIBarElementsY), Color.BlueViolet, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
        }

        /// <summary>
        /// Resets the level state and sound, then shows the screen manager again with a new main
        /// menu screen added for PlayerIndex.Four, and switches to Menu.
        /// </summary>
        public void GoToMenu()
        {
            Level.rankContentLoaded = false;
            ResetLevel();
            StopSound();
            ScreenBoss.Enabled = ScreenBoss.Visible = true;
            ScreenBoss.AddScreen(new MainMenuScreen(input, this), PlayerIndex.Four);
            State = States.Menu;

        }

        /// <summary>
        /// Our helper method - simply stops all running cues.
        /// </summary>
        public void StopSound()
        {
            // Besides the cues, this also stops MediaPlayer and marks the level song as not
            // playing. Clearing the ambient flags keeps the Running state from recreating those
            // cues.
            MediaPlayer.Stop();
            Level.LevelSongPlaying = false;
            if (ambientBackgroundLoop != null && ambientBackgroundLoop.IsPlaying)
            {

                ambientBackgroundLoop.Stop(AudioStopOptions.AsAuthored);

            }
            if (ambient1Activated && ambient1 != null)
            {
                ambient1Activated = false;
                if (ambient1.IsPlaying)
                {
                    this.ambient1.Stop(AudioStopOptions.AsAuthored);

                }
            }
            if (ambient2Activated && ambient2 != null)
            {
                ambient2Activated = false;
                if (ambient2.IsPlaying)
                {
                    this.ambient2.Stop(AudioStopOptions.AsAuthored);

                }
            }
        }
        /// <summary>
        /// Starts saving the given rank through a new SaveRank object.
        /// </summary>
        public void SaveGame(Level.Ranks rank)
        {
            saver = new SaveRank(this, rank);
        }
        public void LoadHighscore()
        {
        }
        /// <summary>
        /// Puts the static challenge state into GameOver.
        /// </summary>
        public void SetChallengeState()
        {
            Challenge.State = Challenge.States.GameOver;
        }
        #endregion
        #endregion
        #region Memory unit pulled
        /// <summary>
        /// Ends the memory-unit message box. Choosing the first button turns saving off and returns
        /// to the state recorded in oldState; any other result leaves State unchanged.
        /// </summary>
        protected void MUPulledCallBack(IAsyncResult result)
        {
            MUPulledMenuChoosen = Guide.EndShowMessageBox(result);

            if (MUPulledMenuChoosen == 0)
            {
                Randas_XBoxIO.saveEnable = false;
                State = oldState;
            }
        }
        #endregion

        #region static Color
        /// <summary>
        /// Shared colours for highlighted and non-highlighted items.
        /// </summary>
        public static Color highLight = new Color(0, 38, 255);
        public static Color unHighLight = new Color(105, 150, 193);
        #endregion
        #region Update
        /// <summary>
        /// State to return to after the memory-unit message box; MUPulledCallBack reads it.
        /// </summary>
        public States oldState;
        /// <summary>
        /// Runs once per frame. While the guide is up it only updates gamer services. Otherwise it
        /// advances the introduction and splash screen and opens message boxes, then checks each
        /// remaining state with its own if, so a state set by one block can be handled by a later
        /// block in the same call. base.Update, which updates all components, runs only in some
        /// states.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            if (Guide.IsVisible)
            {
                PauseSounds();
                isPaused = true;
            }
            if (isPaused)
            {
                gamerServices.Update(gameTime);
                
                if (!Guide.IsVisible)
                {
                    StartSound();
                    isPaused = false;
                }
                // Returning here freezes all components, input and audio updates while the guide
                // overlay is shown.
                return;
            }


            // Done on the first unpaused Update; the target matches the requested 800x600 buffer.
            if (!onlyOnceLoad)
            {
                shakeRenderTarget = new RenderTarget2D(GraphicsDevice, 800, 600);
                onlyOnceLoad = true;
                logoSound.Play();
                input.Update(gameTime);
            }
            if (State == States.Introduction)
            {
                input.Update(gameTime);
                introTime += gameTime.ElapsedGameTime;
                // The logo has three phases: a fade-in driven by elapsed milliseconds scaled with
                // Variable.aIn, full opacity for the stay time, and a fade-out measured from the
                // end of the stay. After all three, the song starts looping and two cloud layers
                // begin scrolling before the splash screen appears.
                if (introTime < Variable.introFadeInTime)
                {
                    introAlpha = (byte)(introTime.TotalMilliseconds * Variable.aIn * 255f);
                }
                else if (introTime < Variable.introFadeInTime + Variable.introStayTime)
                {
                    introAlpha = 255;
                }
                else if (introTime < Variable.introFadeInTime + Variable.introStayTime + Variable.introFadeOutTime)
                {
                    introAlpha = (byte)(255 - 255 * Variable.aOut * (introTime.TotalMilliseconds - (Variable.introFadeInTime.TotalMilliseconds + Variable.introStayTime.TotalMilliseconds)));
                }
                else
                {
                    MediaPlayer.IsRepeating = true;
                    MediaPlayer.Play(LevelSong);
                    ScrollBoss = new ScrollingBackgroundManager(this, "");
                    Components.Add(ScrollBoss);
                    ScrollBoss.SetScrollRate(50);
                    // Both cloud layers are 2048 pixels wide and scroll at rate 50; the last
                    // arguments 0.6 and 0.2 differ between the two layers.
                    ScrollBoss.AddBackground("CloudScrolling", "CloudScrollingBackground_test",
                                            Vector2.Zero, new Rectangle(0, 0, 2048, ScreenHeight), 0.6f, Color.White);
                    ScrollBoss.AddBackground("CloudScrolling2", "CloudScrollingBackground_02_test",
                                            Vector2.Zero, new Rectangle(0, 0, 2048, ScreenHeight), 0.2f, Color.White);
                    State = States.SplashScreen;
                }
                return;
            }
            else if (State == States.SplashScreen)
            {
               
                // && binds tighter than ||, so Enter always proceeds, while the A button only
                // counts before onlyOnceSave is set. WhoPressedA gives -1 when no pad pressed A,
                // and Math.Max turns that into pad 0 for keyboard starts.
                if (input.KeyboardState.HasReleasedKeyOnce(Keys.Enter) || input.ButtonHandler.WhoPressedA() != -1 && !onlyOnceSave)
                {
                    currentPlayerIndex = Math.Max(input.ButtonHandler.WhoPressedA(), 0);
                    CurrentPlayerIndex = (PlayerIndex)currentPlayerIndex;

                    

                    // In trial mode the profile checks are skipped, and the trial notice is shown
                    // instead.
                    if (!Guide.IsTrialMode)
                    {
                        try
                        {
                            // Both a profile without Live and an exception while reading the
                            // signed-in gamer for this pad lead to the local-profile prompt.
                            if (!Gamer.SignedInGamers[CurrentPlayerIndex].IsSignedInToLive)
                            {
                                State = States.LocalProfile;
                                return;
                            }
                        }
                        catch (Exception)
                        {
                            State = States.LocalProfile;
                            return;
                        }

                        // The rank loader reports back through the two handlers: a loaded rank
                        // opens the menu, and declining to save opens it as a local profile.
                        loader = new LoadRank(this);
                        loader.eventRankLoaded += new EventHandler(loader_eventRankLoaded);
                        loader.eventNoSavingChosen += new EventHandler(loader_eventNoSavingChosen);

                        onlyOnceSave = true;
                    }
                    else
                    {
                        State = States.TrialMode;
                        return;
                    }
                }




                // Components update on the splash screen, and nothing below runs this frame.
                base.Update(gameTime);
                return;
            }
            else if (State == States.LocalProfile && !onlyOnceMessageBox && !Guide.IsVisible)
            {
                // Button order matters: localCallBack treats index 0 as continue without saving
                // and index 1 as go back.
                List<string> buttons = new List<string>();
                buttons.Add("Continue without saving");
                buttons.Add("Go Back");
                Guide.BeginShowMessageBox("Not a XBox-Live Profile", "The profile you have selected is not logged into XBox-live. You can play the game, but will be unable to save your progress.", buttons, 0, MessageBoxIcon.None, new AsyncCallback(localCallBack), null);

                onlyOnceMessageBox = true;
            }
            else if (State == States.TrialMode && !onlyOnceTrial && !Guide.IsVisible)
            {
                // Single-button trial notice, answered through TrialCallback.
                List<string> buttons = new List<string>();
                buttons.Add("Continue");
                Guide.BeginShowMessageBox("Running in trial mode", "You are playing in trial mode. This means that you cannot save your progress or highscores. To enable this feature buy the full version.", buttons, 0, MessageBoxIcon.None, new AsyncCallback(TrialCallback), null);

                onlyOnceMessageBox = true;
            }

            // Raises the event with the game as sender and clears the flag, so each time the flag
            // is set exactly one event fires.
            if (cannonballFlewOut)
            {
                if (CannonFlewOutOfScreen != null)
                    CannonFlewOutOfScreen(this, EventArgs.Empty);
                cannonballFlewOut = false;
            }
            // When lives reach zero, the game-over state is entered once, the screen manager is
            // shown again and lives are refilled for the next game. onlyOnce5 stays set until
            // CommonStart clears it.
            if (Lifes == 0 && !onlyOnce5)
            {
                State = States.GameOver;
                onlyOnce5 = true;
                ScreenBoss.Enabled = ScreenBoss.Visible = true;
                Lifes = LifesToStartWith;
                return;
            }
            // The controls screen returns to the menu on Escape.
            if (State == States.Controls)
            {
                input.Update(gameTime);

                if (input.KeyboardState.HasReleasedKey(Keys.Escape))
                {
                    State = States.Menu;
                }
            }

            // While paused, only input and the screen manager update, so levels, balls and
            // balloons stand still. The tank is stopped unless it is self-destroying.
            if (State == States.Paused)
            {
                if (this.Tank.State != Tank.TankStates.SelfDestroying)
                {
                    if (!this.Tank.IsStopped)
                        this.Tank.StopTank();
                }

                input.Update(gameTime);
                ScreenBoss.Update(gameTime);
                return;
            }
            if (State == States.Promoting)
            {
                input.Update(gameTime);
                // Confirming a promotion below Major resets and starts the next level number. At
                // Major the level count returns to 1 and the game goes back to the menu.
                if (input.KeyboardState.HasReleasedKey(Keys.Enter) || input.ButtonHandler.WasButtonPressed(currentPlayerIndex,Buttons.A))
                {
                    if (Level.Rank != Level.Ranks.Major)
                    {
                        ResetLevel();
                        if (this.CurrentLevel != null)
                        {
                            CurrentLevel.Enabled = false;
                        }
                        levelNmbToStart++;
                        StartLevel(this.GetLevel(levelNmbToStart));
                    }
                    else
                    {
                        levelNmbToStart = 1;
                        ResetLevel();
                        GoToMenu();
                    }

                }
                base.Update(gameTime);
                return;
            }
            // LostRound waits for Enter only; the gamepad A button is not checked here.
            if (State == States.LostRound)
            {
                input.Update(gameTime);
                if (input.KeyboardState.HasReleasedKey(Keys.Enter))
                {
                    ResetLevel();
                    this.StartLevel(this.GetLevel(levelNmbToStart));
                }
            }
            if (State == States.Menu)
            {
                // Plays the song once when nothing is playing; onlyOncePlayMenuTune keeps it from
                // being restarted every menu frame.
                if (MediaPlayer.State == MediaState.Stopped && !onlyOncePlayMenuTune)
                {
                    MediaPlayer.Play(LevelSong);
                    onlyOncePlayMenuTune = true;
                }

                base.Update(gameTime);
                return;
            }
            if (State == States.Briefing)
            {
                // The briefing sound plays on the first briefing frame only; ResetLevel clears
                // onlyOnce3 for the next level.
                if (!this.onlyOnce3)
                {
                    GameSound.PlayCue("briefSound");
                    this.onlyOnce3 = true;
                }
                this.Tank.StopTank();

                input.Update(gameTime);
                if (input.KeyboardState.HasReleasedKey(Keys.Enter) || input.ButtonHandler.WasButtonPressed(currentPlayerIndex,Buttons.A))
                {
                    // The briefing can release either a level or a challenge; whichever is set is
                    // moved to its Running state.
                    if (this.CurrentLevel != null)
                    {
                        CurrentLevel.State = Level.States.Running;
                    }
                    if (this.CurrentChallenge != null)
                    {
                        Challenge.State = Challenge.States.Running;
                    }
                    this.Tank.StartTank();
                    State = States.Running;
                }
            }

            if (State == States.MissionFailed)
            {
                input.Update(gameTime);
                // Replays the same level number after a reset. MissionFailed leaves
                // levelNmbToStart unchanged unless the game has ended.
                if (input.KeyboardState.HasReleasedKey(Keys.Enter) || input.ButtonHandler.WasButtonPressed(currentPlayerIndex,Buttons.A))
                {
                    ResetLevel();
                    this.StartLevel(GetLevel(game.levelNmbToStart));
                }
            }

            if (State == States.MissionCompleted)
            {
                // The fanfare plays only on frames where the tank is not yet stopped, together
                // with the StopTank call.
                if (!this.Tank.IsStopped)
                {
                    Tanken.StopTank();
                    GameSound.PlayCue("accomplishedFanfare");
                }

                input.Update(gameTime);
                if (input.KeyboardState.HasReleasedKey(Keys.Enter) || input.ButtonHandler.WasButtonPressed(currentPlayerIndex,Buttons.A))
                {
                    ResetLevel();
                    this.StartLevel(GetLevel(levelNmbToStart));
                }
            }
            if (State == States.GameOver)
            {
                input.Update(gameTime);

                if (input.KeyboardState.HasReleasedKey(Keys.Enter) || input.ButtonHandler.WasButtonPressed(currentPlayerIndex,Buttons.A))
                {
                    GoToMenu();
                }
            }
            if (State == States.Running)
            {

                // The XACT engine needs Update each frame for cues to advance; here it is only
                // called in the Running state.
                ulriksEngine.Update();

                // When the window loses focus or the player's pad disconnects, only input and
                // gamer services update and the rest of the frame is skipped, which freezes play.
                if (!IsActive)
                {
                    input.Update(gameTime);
                    gamerServices.Update(gameTime);
                    return;
                }
                if (!input.GamePads[currentPlayerIndex].IsConnected)
                {
                    input.Update(gameTime);
                    gamerServices.Update(gameTime);
                    return;
                }

                // An XACT cue cannot be replayed once it has stopped. Each ambient cue is
                // therefore played while prepared, and replaced with a new cue from RankSound when
                // it has stopped or is neither prepared nor playing.
                if (ambient1Activated && ambient1 != null)
                {
                    if (ambient1.IsPrepared)
                        ambient1.Play();
                    if (ambient1.IsStopped)
                        ambient1 = RankSound.GetCue(ambient1CueName);

                    if (!ambient1.IsPrepared && !ambient1.IsPlaying)
                    {
                        ambient1 = RankSound.GetCue(ambient1CueName);
                    }
                }
                if (ambient2Activated && ambient2 != null)
                {
                    if (ambient2.IsPrepared)
                        ambient2.Play();
                    if (ambient2.IsStopped)
                        ambient2 = RankSound.GetCue(ambient2CueName);
                    if (!ambient2.IsPrepared && !ambient2.IsPlaying)
                    {
                        ambient2 = RankSound.GetCue(ambient2CueName);
                    }
                }
                // The background loop is created when missing and restarted whenever it is not
                // playing. RankSound and ambientBackgroundLoopName must be set before Running
                // begins.
                if (ambientBackgroundLoop == null)
                {
                    ambientBackgroundLoop = RankSound.GetCue(ambientBackgroundLoopName);
                }
                if (!ambientBackgroundLoop.IsPlaying)
                {
                    if (ambientBackgroundLoop.IsPrepared)
                    {
                        ambientBackgroundLoop.Play();
                    }
                    else
                    {
                        ambientBackgroundLoop = RankSound.GetCue(ambientBackgroundLoopName);
                    }
                }
                if (CurrentLevel == null)
                {
                    CurrentChallenge.Update(gameTime);
                }
                if (input.KeyboardState.HasReleasedKey(Keys.Escape) ||
                    input.ButtonHandler.WasButtonPressed(currentPlayerIndex, Buttons.Start) ||
                    input.ButtonHandler.WasButtonPressed(currentPlayerIndex, Buttons.Back))
                {

                    // Pausing is allowed during levels and running challenges, but not while the
                    // screen shakes.
                    if (CurrentChallenge == null || Challenge.State == Challenge.States.Running)
                    {
                        if (!this.isScreenShaking)
                        {
                            PauseSounds();


                            // A new pause screen for player one is pushed onto the screen manager,
                            // which is made visible and enabled so it receives the Paused-state
                            // updates.
                            pauseMenu = new PauseScreen(this,input);
                            ScreenBoss.AddScreen(pauseMenu, PlayerIndex.One);
                            ScreenBoss.Enabled = ScreenBoss.Visible = true;
                            State = States.Paused;
                        }
                    }
                }
                if (tankControlActivated)
                {
					if (tankDrive.State == SoundState.Stopped)
					{
						tankDrive.Play();
					}

					// The left stick X drives both the tank and the tube at up to 80 pixels per
					// second. At full tilt this gives 80, a roll animation of (int)(0.1875 * 80 +
					// 3) = 18 frames per second and an engine pitch of 0.0125 * 80 = 1.0.
					if (input.GamePads[currentPlayerIndex].ThumbSticks.Left.X != 0)
                    {
                        Tank.velocity.X = TankTube.velocity.X = input.GamePads[currentPlayerIndex].ThumbSticks.Left.X * 80f;
                        Cam.GetAnimation("TankRoll").FramesPerSecond = (int)(0.15f * 1.25f * Math.Abs(Tank.velocity.X) + 3f);
                        Tank.State = Bomber.Tank.TankStates.rolling;
						tankDrive.Pitch = 0.0125f * Math.Abs(Tank.velocity.X);
                    }
                    else
                    {
						// With the stick centred, the engine runs at volume 0.8 and normal pitch,
						// and the tank stops.
						tankDrive.Volume = 0.8f;
						tankDrive.Pitch = 0;
                        Tank.velocity.X = TankTube.velocity.X = 0;
                        Tank.State = Bomber.Tank.TankStates.stopped;
                    }
                   
                    // Past either screen edge the tank may only move back inward; pushing further
                    // out zeroes both velocities.
                    if (Tank.Position.X > ScreenWidth && Tank.velocity.X > 0)
                    {
                        Tank.velocity.X = 0;
                        TankTube.velocity.X = 0;
                    }
                    if (Tank.Position.X < 0 && Tank.velocity.X < 0)
                    {
                        Tank.velocity.X = 0;
                        TankTube.velocity.X = 0;
                    }

                   

                    #region Sigte

                    // Aiming only reacts to the upper half of the right stick pushed past a
                    // squared length of 0.7 (a length of about 0.84). Smaller or downward pushes
                    // keep the previous angle.
                    if (input.GamePads[game.currentPlayerIndex].ThumbSticks.Right.X != 0)
                    {
                        if (input.GamePads[game.currentPlayerIndex].ThumbSticks.Right.Y >= 0)
                        {
							float x = input.GamePads[game.currentPlayerIndex].ThumbSticks.Right.X;
							float y = input.GamePads[game.currentPlayerIndex].ThumbSticks.Right.Y;
							float stickLengthSquared = (float)(Math.Pow(x, 2) + Math.Pow(y, 2));
							if (stickLengthSquared > 0.7f)
							{
								if (input.GamePads[game.currentPlayerIndex].ThumbSticks.Right.X >= 0)
								{
									// Right side: the angle is Pi minus the stick's elevation, so
									// X 0.6, Y 0.6 gives Pi - Pi/4 = 3Pi/4. Left side: Atan of a
									// negative ratio is negative, so X -0.6, Y 0.6 gives Pi/4. The
									// outer X check keeps both divisions from dividing by zero.
									TankTube.Angle = MathHelper.Pi - (float)Math.Atan(input.GamePads[game.currentPlayerIndex].ThumbSticks.Right.Y / input.GamePads[game.currentPlayerIndex].ThumbSticks.Right.X);
								}
								else
								{
									TankTube.Angle = -(float)Math.Atan(input.GamePads[game.currentPlayerIndex].ThumbSticks.Right.Y / input.GamePads[game.currentPlayerIndex].ThumbSticks.Right.X);
								}
							}
						}
                    }
                    #endregion
                    // Counts down every frame, so the delay runs even while no shot is requested.
                    timeForNextShot -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (this.numberOfShots > 0)
                    {
                        // Holding Space fires every timeShooting seconds, while the right trigger
                        // needs a fresh press for each shot.
                        if (input.KeyboardState.IsKeyDown(Keys.Space) || input.ButtonHandler.WasButtonPressed(currentPlayerIndex,Buttons.RightTrigger))
                        {
                            if (timeForNextShot < 0)
                            {
                                // Each ball goes into Components for updating and drawing, and
                                // into ExistingCannonBalls for Collision; a hit in Collision
                                // removes it from both.
                                CannonBall cannonBall = new CannonBall(this, TankTube.Angle, TankTube.Position);
                                Components.Add(cannonBall);
                                ExistingCannonBalls.Add(cannonBall);
                                timeForNextShot = timeShooting;
                                Cam.PlayOnce("TankFire");
                                GameSound.PlayCue("tankShoot");
                                this.TankTube.State = Bomber.TankTube.States.Firing;
                                 
                                numberOfShots--;



                            }

                        }
                    }
                }
                // Collision runs after input, so balls fired this frame are already tested;
                // base.Update then advances all components.
                Collision();
                base.Update(gameTime);
            }


        }
        #endregion
        #region Draw
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>

        protected override void Draw(GameTime gameTime)
        {
            // Each state draws its own screen in its own sprite batch, and most branches return
            // early.
            graphics.GraphicsDevice.Clear(Color.Black);
            // Nothing is drawn after the clear in the MUPulled state, so the frame stays black.
            if (State == States.MUPulled)
            {
                base.Update(gameTime);

                return;
            }
            if (isScreenShaking)
            {
                // Redirects all following drawing into the off-screen target, which the composite
                // at the end of Draw puts on the back buffer. Only the branches that do not return
                // (Controls, Paused, Promoting and Running) reach that composite.
                GraphicsDevice.SetRenderTarget(shakeRenderTarget);

            }

            if (State == States.Introduction)
            {
                spriteBatch.Begin();
                // The logo is drawn at a fixed position with its colour multiplied by introAlpha /
                // 255, so 128 gives about half opacity.
                spriteBatch.Draw(introScreen, new Rectangle(158, 174, introScreen.Width, introScreen.Height), Color.White * ((float)introAlpha / 255));
                spriteBatch.End();
                return;
            }
            else if (State == States.Controls)
            {
                spriteBatch.Begin();
                spriteBatch.Draw(toonBackground, this.toonBackgroundDestinationRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.1f);


                spriteBatch.Draw(controls,
                   new Vector2((ScreenWidth - controls.Width) / 2, (ScreenHeight - controls.Height) / 2 - 130), null,
                    Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, .1f);
                spriteBatch.Draw(GUIBar, this.GUIDestinationRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.94f);
                string message = "Press escape to return to menu";
                Vector2 textSize = briefFont.MeasureString(message);
                // The text is centred vertically in the GUI strip: with height 600, a bar of 105
                // and text 30 high, y = 495 + 37.5 = 532.5.
                spriteBatch.DrawString(
                   briefFont,
                   message,
                   new Vector2((ScreenWidth - textSize.X) / 2, (ScreenHeight - GUIBarHeight + (GUIBarHeight - textSize.Y) / 2)),
                   miliGreen, 0f, Vector2.Zero, 1f, SpriteEffects.None, .95f);




                spriteBatch.End();
            }
            else if (State == States.SplashScreen)
            {
                spriteBatch.Begin();
                spriteBatch.Draw(MainMenuBackground, toonBackgroundDestinationRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.1f);
                ScrollBoss.Draw("CloudScrolling", spriteBatch, Variable.skyLayerLow);
                spriteBatch.Draw(GUIBar, new Rectangle(0, Variable.GUIBarPosY, ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.9f);
                drawPressAToContinue();
              
               
                spriteBatch.End();
                return;
            }

            else if (State == States.Briefing)
            {
                // Front-to-back sorting draws larger layer depths later, so the GUI bar at 0.9
                // ends up over the background at 0.1 even though it is submitted first.
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
                //metode for gui bar
                spriteBatch.Draw(GUIBar, new Rectangle(0, Variable.GUIBarPosY, ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.9f);
               
                //toonbackground here
                spriteBatch.Draw(toonBackground, this.toonBackgroundDestinationRectangle, null,
                                        Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.1f);
                drawPressAToContinue();
                DrawBriefMessage(briefMessage, Color.Green);
                spriteBatch.End();
                return;

            }

            else if (State == States.MissionCompleted)
            {
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
                //metode for gui bar
                spriteBatch.Draw(this.toonBackground, this.toonBackgroundDestinationRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.1f);
                spriteBatch.Draw(GUIBar, new Rectangle(0, Variable.GUIBarPosY, ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.9f);
                drawPressAToContinue();
                this.DrawOverlay("MISSION ACCOMPLISHED");
                spriteBatch.End();
                return;
            }
            else if (State == States.MissionFailed)
            {
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
                spriteBatch.Draw(this.toonBackground, this.toonBackgroundDestinationRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.1f);
                spriteBatch.Draw(GUIBar, new Rectangle(0, Variable.GUIBarPosY, ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.9f);
                drawPressAToContinue();
                // failMessage must not be null here; MissionFailed() passes an empty string to get
                // the plain overlay.
                if (failMessage.Length > 0)
                {
                    this.DrawOverlay("Mission Failed\n" + failMessage);
                }
                else
                {
                    this.DrawOverlay("MISSION FAILED");
                }
                spriteBatch.End();
                return;
            }
            else if (State == States.GameOver)
            {
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
                //metode for gui bar
                spriteBatch.Draw(GUIBar, new Rectangle(0, Variable.GUIBarPosY, ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.9f);
                spriteBatch.Draw(this.toonBackground, this.toonBackgroundDestinationRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.1f);
                drawPressAToContinue();

                this.DrawOverlay("Game Over");
                SpriteBatch.End();
                return;
            }

            else if (State == States.LostRound)
            {
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
                string tekst = "Press enter key to continue";
                Vector2 textSize = briefFont.MeasureString(tekst);
                spriteBatch.DrawString(
                briefFont,
                "Press enter key to continue",
                new Vector2((ScreenWidth - textSize.X) / 2, (ScreenHeight - GUIBarHeight + (GUIBarHeight - textSize.Y) / 2)),
                miliGreen, 0f, Vector2.Zero, 1f, SpriteEffects.None, .95f);
                spriteBatch.Draw(this.toonBackground, this.toonBackgroundDestinationRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.1f);

                //metode for gui bar
                spriteBatch.Draw(this.GUIBar, this.GUIDestinationRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.94f);
                // The lost-round message uses the same brief bar as the briefing, but in red.
                DrawBriefMessage(briefMessage, Color.Red);
                spriteBatch.End();
                return;
            }
            else if (State == States.Paused)
            {
                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
                
                spriteBatch.Draw(this.toonBackground, this.toonBackgroundDestinationRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, Variable.backgroundLayer);
                ScrollBoss.Draw("CloudScrolling", spriteBatch, Variable.skyLayerLow);
                ScrollBoss.Draw("CloudScrolling2", spriteBatch, Variable.skyLayerHigh);
                spriteBatch.Draw(GUIBar, this.GUIDestinationRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.94f);
                if (CurrentLevel != null)
                {
                    // GUI details are drawn only for levels; challenges get just the empty bar.
                    fillGUIBar();
                    DrawLifes();
                }
                base.Draw(gameTime);
                spriteBatch.End();
            }
            else if (State == States.Menu)
            {

                // Immediate mode draws each sprite as soon as it is submitted, so the background
                // and clouds must come before base.Draw, where the menu screens draw.
                spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
                spriteBatch.Draw(MainMenuBackground, toonBackgroundDestinationRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.1f);
                ScrollBoss.Draw("CloudScrolling", spriteBatch, Variable.skyLayerLow);

                base.Draw(gameTime);
                spriteBatch.End();
                return;
            }

            else if (State == States.Promoting)
            {

                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);
                spriteBatch.Draw(this.toonBackground, this.toonBackgroundDestinationRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.1f);
                spriteBatch.Draw(GUIBar, new Rectangle(0, Variable.GUIBarPosY, ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.9f);
                // The promotion picture is drawn at the top-left corner at depth 0.5, between the
                // background and the GUI bar.
                spriteBatch.Draw(promoteTexture, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 1f, SpriteEffects.None, .5f);
                drawPressAToContinue();
                spriteBatch.End();
            }
            else if (State == States.Running)
            {


                spriteBatch.Begin(SpriteSortMode.FrontToBack, BlendState.AlphaBlend);

                // Off-screen arrows point at balloons that have not yet entered the screen, and
                // their size grows as the balloon approaches the edge it will enter from.
                foreach (Balloon ballon in ExistingBalloons)
                {
                    if (ballon.BalloonDirection == Balloon.BalloonDirections.east)
                    {
                        if (ballon.Position.X < 0)
                        {
                            // For an east-moving balloon still left of the screen, the scale is 1
                            // + x/250: at x -100 it is 0.6, and beyond -250 it reaches zero and
                            // the arrow is not drawn.
                            float scale = arrowEndSize + (1 / startPosArrow) * ballon.Position.X;
                            if (scale > 0)
                                spriteBatch.Draw(balloonArrow, new Vector2(Variable.xLeftSafe, ballon.Position.Y), null,
                                                ballon.BalloonColor, 0, Vector2.Zero, scale, SpriteEffects.None, 1f);
                        }
                    }
                    else if (ballon.BalloonDirection == Balloon.BalloonDirections.west)
                    {
                        if (ballon.Position.X > ScreenWidth)
                        {
                            // For a west-moving balloon right of the screen, the scale is 11/3 -
                            // x/300: at x 800 it is 1, and at x 1100 it is 0, so only balloons
                            // closer than that get an arrow.
                            float scale = 11f / 3 - (1f / 300) * ballon.Position.X;
                            // Drawn flipped and shifted left by its scaled width, so the arrow's
                            // right edge stays at Variable.xRightSafe.
                            if (scale > 0)
                                spriteBatch.Draw(balloonArrow, new Vector2(Variable.xRightSafe - scale * balloonArrow.Width, ballon.Position.Y), null, ballon.BalloonColor, 0, Vector2.Zero, scale, SpriteEffects.FlipHorizontally, 1f);
                        }
                    }
                }
                spriteBatch.Draw(toonBackground, toonBackgroundDestinationRectangle, null,
                    Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, Variable.backgroundLayer);
                ScrollBoss.Draw("CloudScrolling", spriteBatch, Variable.skyLayerLow);
                ScrollBoss.Draw("CloudScrolling2", spriteBatch, Variable.skyLayerHigh);
                if (CurrentLevel != null)
                {
                    fillGUIBar();
                    DrawLifes();
                }

                // Components draw during base.Draw while this batch is still open.
                base.Draw(gameTime);
                spriteBatch.End();
            }
            if (isScreenShaking)
            {

                GraphicsDevice.SetRenderTarget(null);
                GraphicsDevice.Clear(Color.Black);
                spriteBatch.Begin();
                // The offset along shakeX and shakeY follows sin(shakingSpeed * shakeCounter)
                // scaled by shakeDepth. Depth falls by elapsed milliseconds / 2500, so starting
                // from 1 a shake lasts 2.5 seconds; then the depth is reset to 1 for the next
                // shake and shaking stops.
                shakeCounter += gameTime.ElapsedGameTime.TotalMilliseconds / 50;
                spriteBatch.Draw(shakeRenderTarget, new Vector2(Variable.shakeDepth * Variable.shakeX * (float)Math.Sin(Variable.shakingSpeed * shakeCounter),
                                  Variable.shakeDepth * Variable.shakeY * (float)Math.Sin(Variable.shakingSpeed * shakeCounter)), null, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.9f);
               
                if (Variable.shakeDepth != 0)
                    Variable.shakeDepth -= (float)(gameTime.ElapsedGameTime.TotalMilliseconds / 2500);
                if (Variable.shakeDepth <= 0)
                {
                    Variable.shakeDepth = 1;
                    isScreenShaking = false;
                }
                spriteBatch.End();
            }
        }

        /// <summary>
        /// Must be called inside an open batch. It redraws the GUI bar at depth 0.92 and centres
        /// the prompt inside it both ways at depth 1, so in front-to-back batches the prompt sits
        /// on top.
        /// </summary>
        public void drawPressAToContinue()
        {
            spriteBatch.Draw(GUIBar, new Rectangle(0, Variable.GUIBarPosY, ScreenWidth, Variable.GUIBarHeight), null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.92f);
            spriteBatch.Draw(pressAToContinue, new Vector2((ScreenWidth - pressAToContinue.Width) / 2, Variable.GUIBarPosY + (Variable.GUIBarHeight - pressAToContinue.Height) / 2), null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
        }

        /// <summary>
        /// Handles the answer to the trial notice. The first button opens the main menu;
        /// IsSignedInToLive is read there only so that an exception for a pad without a signed-in
        /// gamer marks the profile as local. A null result clears onlyOnceMessageBox.
        /// </summary>
        public void TrialCallback(IAsyncResult result)
        {
            int? Choose = Guide.EndShowMessageBox(result);
            if (Choose == 0 && Choose != null)
            {
                try
                {
                    bool isSignedInToLive = Gamer.SignedInGamers[CurrentPlayerIndex].IsSignedInToLive;
                }
                catch (Exception)
                {
                    this.IsLocalProfile = true; 
                }
                State = States.Menu;
                ScreenBoss = new ScreenManager(this, input);
                mainMenu = new MainMenuScreen(input, this);
                ScreenBoss.AddScreen(mainMenu);
                Components.Add(ScreenBoss);
            }
            else if (Choose == 1 && Choose != null)
            {
                State = States.SplashScreen;
                input.ButtonHandler.buttonRegistred = true;
                onlyOnceMessageBox = false;
            }
            else
            {
                onlyOnceMessageBox = false;
            }
        }
        /// <summary>
        /// Index 0 continues as a local profile with a new main menu. Index 1 returns to the splash
        /// screen, sets input.ButtonHandler.buttonRegistred and allows the prompt again. A null
        /// result clears the flag, so while the state is still LocalProfile the prompt reopens on
        /// the next frame.
        /// </summary>
        public void localCallBack(IAsyncResult result)
        {
            int? Choose = Guide.EndShowMessageBox(result);
            if (Choose == 0 && Choose != null)
            {
                IsLocalProfile = true;
                State = States.Menu;
                ScreenBoss = new ScreenManager(this, input);
                mainMenu = new MainMenuScreen(input, this);
                ScreenBoss.AddScreen(mainMenu);
                Components.Add(ScreenBoss);
            }
            else if (Choose == 1 && Choose != null)
            {
                State = States.SplashScreen;
                input.ButtonHandler.buttonRegistred = true;
                onlyOnceMessageBox = false;
            }
            else
            {
                onlyOnceMessageBox = false;
            }

        }
        /// <summary>
        /// The bar is centred on ScreenCenter.X at Variable.briefBarPosY. Each "\n"-separated line
        /// is drawn 30 pixels in from the bar's left edge, the first 20 pixels below its top and
        /// each following line half a sample line height lower; with a 40-pixel line height, lines
        /// sit 20 pixels apart.
        /// </summary>
        public void DrawBriefMessage(string message, Color messageColor)
        {
            int x = (int)(ScreenCenter.X - Variable.briefBarWidth / 2);
            Rectangle briefRectangle = new Rectangle(x, Variable.briefBarPosY, Variable.briefBarWidth, Variable.briefBarHeight);

            spriteBatch.Draw(briefBar, briefRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, 0.89f);
            string[] text = message.Split(new[] { "\n" }, StringSplitOptions.None);
            Vector2 textSize = briefFont.MeasureString("teststreng");
            int yValue = 20;
            foreach (string L in text)
            {
                spriteBatch.DrawString(briefFont, L, new Vector2(x + 30, Variable.briefBarPosY + yValue), messageColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0.97f);
                yValue += (int)(0.5f * textSize.Y);
            }
        }

        /// <summary>
        /// Same functionality as DrawBriefMessage, but the message is drawn in the middle of the screen.
        /// </summary>
        public void DrawOverlay(string textToWrite)
        {
            // The line with the most characters is measured to size the background box.
            string[] total = textToWrite.Split(new[] { "\n" }, StringSplitOptions.None);
            string longestLine = total[0];
            foreach (string line in total)
            {
                if (line.Length > longestLine.Length)
                {
                    longestLine = line;
                }
            }
            Vector2 textSizeVar = excaliburFont.MeasureString(longestLine);
            // The box has 20 pixels of padding on either side, is as tall as all the lines, and
            // sits 100 pixels above vertical centre. With width 800 and a 300-pixel longest line,
            // it gets x 230 and width 340.
            Rectangle briefRectangle = new Rectangle((int)((ScreenWidth - textSizeVar.X) / 2 - 20),
                                                    (int)((ScreenHeight - total.Length * textSizeVar.Y) / 2 - 100),
                                                    (int)textSizeVar.X + 40,
                                                    (int)(total.Length * textSizeVar.Y));
            spriteBatch.Draw(OmniBackground, briefRectangle, null, Color.White, 0.0f, Vector2.Zero, SpriteEffects.None, Variable.menuBaggrund);

            Vector2 placementVector = new Vector2(ScreenCenter.X - textSizeVar.X / 2, (ScreenHeight - total.Length * textSizeVar.Y) / 2 - 100);
            foreach (string linierne in total)
            {
                Vector2 resultat = excaliburFont.MeasureString(linierne);
                // Each line is centred on its own width. A black copy offset by
                // Variable.shadowOffset is put on the shadow layer, so layer sorting decides which
                // copy is on top.
                spriteBatch.DrawString(excaliburFont, linierne, new Vector2(ScreenCenter.X - resultat.X / 2, placementVector.Y), Variable.drawOverlayColor, 0f, Vector2.Zero, 1f, SpriteEffects.None, Variable.onscreenTextLayer);
                spriteBatch.DrawString(excaliburFont, linierne, new Vector2(ScreenCenter.X - resultat.X / 2, placementVector.Y) + Vector2.One * Variable.shadowOffset, Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, Variable.onscreenTextShadowLayer);
                placementVector.Y += textSizeVar.Y;
            }
        }
        /// <summary>
        /// Draws no background box. Lines start at the given y, are centred horizontally and use
        /// the given scale and colour; the shadow offset is a fixed 3 pixels, and y steps by the
        /// measured height of the longest line.
        /// </summary>
        public void DrawOverlay(string textToWrite, int y, float scale, Color textColor)
        {
            string[] total = textToWrite.Split(new[] { "\n" }, StringSplitOptions.None);
            string longestLine = total[0];
            foreach (string line in total)
            {
                if (line.Length > longestLine.Length)
                {
                    longestLine = line;
                }
            }
            Vector2 textSizeVar = excaliburFont.MeasureString(longestLine);

            foreach (string linierne in total)
            {
                Vector2 resultat = excaliburFont.MeasureString(linierne);
                spriteBatch.DrawString(excaliburFont, linierne, new Vector2(ScreenCenter.X - resultat.X / 2, y), textColor, 0f, Vector2.Zero, scale, SpriteEffects.None, Variable.onscreenTextLayer);
                spriteBatch.DrawString(excaliburFont, linierne, new Vector2(ScreenCenter.X - resultat.X / 2, y) + Vector2.One * 3, Color.Black, 0f, Vector2.Zero, scale, SpriteEffects.None, Variable.onscreenTextShadowLayer);
                y += (int)textSizeVar.Y;
            }

        }

        #endregion
    }
}
