/*
 * Base for a story level, holding the static player Rank, the level's own
 * Introduction/Running/Completed state and a clock of elapsed seconds. Update shows the briefing
 * while in Introduction and otherwise advances levelTime. Once missionFailed is set, it keeps
 * asking TimeWaiterClass for a three-second delay to game.MissionFailed until the game reports the
 * MissionFailed state. LoadContent swaps in the sound banks, ambient cues, background and tank
 * insignia for the current Rank. WaitSeconds gives the level a single countdown that reports its
 * end once.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace Bomber
{
    public class Level : DrawableGameComponent
    {
        public enum Ranks { Rookie, Sergeant, Lieutenant, Captain, Major };
        /// <summary>
        /// Static, so it carries over between Level instances, and Challenge.InitializeRankSymbol
        /// reads it too.
        /// </summary>
        public static Ranks Rank;
        public enum States { Introduction, Running, Completed };
        public States State;
        public bool isLevelTretten = false;
        protected bool isLevelIntroduction = true;
        protected List<Balloon> levelBalloons = new List<Balloon>();
        protected int currentEvent = 1;
        public bool missionFailed = false;
        public static bool LevelSongPlaying = false;
        bool returnedTrue = false;
        bool initiatedWaiter = false;
        /// <summary>
        /// Set true by each LoadRankContent branch and never cleared in this class.
        /// </summary>
        public static bool rankContentLoaded;

        protected string introText;
        protected SpriteBatch spriteBatch;
        /// <summary>
        /// Seconds added up in Update, only after the briefing and while no failure is being waited
        /// out.
        /// </summary>
        protected float levelTime = 0;
        protected int screenHeight;
        protected int screenWidth;
        protected string levelFejlMessage;
        protected Dictionary<int, float> eventTimes = null;
        protected BomberMain game;

        TimeSpan timeToWait = TimeSpan.Zero;

        public Level(BomberMain game)
            : base(game)
        {
            eventTimes = new Dictionary<int, float>();
            this.game = game;
            screenHeight = BomberMain.ScreenHeight;
            screenWidth = BomberMain.ScreenWidth;
            State = States.Introduction;
        }

        public override void Initialize()
        {
            spriteBatch = (SpriteBatch)game.Services.GetService(typeof(SpriteBatch));
            base.Initialize();
        }
        protected override void LoadContent()
        {
            LoadRankContent();
        }

        public override void Update(GameTime gameTime)
        {
            if (State == States.Introduction)
            {
                // Returning here skips both the levelTime increase and base.Update, so the level
                // clock stands still during the briefing.
                BomberMain.Brief(introText);
                return;
            }
            else
                if (missionFailed)
                {
                    // Repeats on every frame until BomberMain.State becomes MissionFailed; from
                    // then on, Update returns before levelTime moves.
                    if (BomberMain.State != Bomber.States.MissionFailed)
                        TimeWaiterClass.Instance(game, new TimeSpan(0, 0, 3), game.MissionFailed);
                    else
                        return;
                }
            levelTime += (float)gameTime.ElapsedGameTime.TotalSeconds;




            base.Update(gameTime);
        }


        /// <summary>
        /// Each rank branch replaces game.RankSound and game.RankWave with banks from that rank's
        /// XACT files. It then picks the ambient cue names and fetches the cues, sets the
        /// background loop name and background, and sets the insignia with its offsets. Captain has
        /// a single ambient cue and switches the second off. Major has no branch, so for it nothing
        /// changes and rankContentLoaded keeps its previous value.
        /// </summary>
        public void LoadRankContent()
        {
            if (Rank == Ranks.Rookie)
            {
                game.RankSound = new SoundBank(game.ulriksEngine, "Content\\AudioXBOX\\rank1Sound.xsb");
                game.RankWave = new WaveBank(game.ulriksEngine, "Content\\AudioXBOX\\rank1Wave.xwb");
                game.ambient1CueName = "ambientBirds";
                game.ambient2CueName = "ambientInsects";
                game.ambient1 = game.RankSound.GetCue(game.ambient1CueName);
                game.ambient2 = game.RankSound.GetCue(game.ambient2CueName);
                game.ambient1Activated = game.ambient2Activated = true;
                game.ambientBackgroundLoopName = "marshLoop";


                // Rookie shows no insignia.
                Tank.tankInsignia = null;
                game.toonBackground = game.Content.Load<Texture2D>("BackGrounds/ToonBackground");
                rankContentLoaded = true;
            }

            if (Rank == Ranks.Sergeant)
            {
                game.RankSound = new SoundBank(game.ulriksEngine, "Content\\AudioXBOX\\rank2Sound.xsb");
                game.RankWave = new WaveBank(game.ulriksEngine, "Content\\AudioXBOX\\rank2Wave.xwb");
                game.ambient1CueName = "ambientBirdsForest";
                game.ambient2CueName = "ambientInsectsForest";
                game.ambient1 = game.RankSound.GetCue("ambientBirdsForest");
                game.ambient2 = game.RankSound.GetCue("ambientInsectsForest");
                game.ambient1Activated = game.ambient2Activated = true;
                game.ambientBackgroundLoopName = "forestLoop";
                game.toonBackground = game.Content.Load<Texture2D>("BackGrounds/SkovBaggrund");

                Tank.tankInsignia = game.Content.Load<Texture2D>("RankSymbols/TankRankSergeant");
                game.Tanken.offSetWest = new Vector2(3, 37);
                game.Tanken.offSetEast = new Vector2(16, 37);

                rankContentLoaded = true;
            }
            if (Rank == Ranks.Lieutenant)
            {
                game.toonBackground = game.Content.Load<Texture2D>("BackGrounds/NukeBaggrund");
                game.RankSound = new SoundBank(game.ulriksEngine, "Content\\AudioXBOX\\rank3Sound.xsb");
                game.RankWave = new WaveBank(game.ulriksEngine, "Content\\AudioXBOX\\rank3Wave.xwb");
                game.toonBackground = game.Content.Load<Texture2D>("BackGrounds/NukeBaggrund");
                game.ambientBackgroundLoopName = "desertLoop";
                game.ambient1CueName = "ambientBirdsDesert";
                game.ambient2CueName = "ambientInsectsDesert";

                game.ambient1 = game.RankSound.GetCue("ambientBirdsDesert");
                game.ambient2 = game.RankSound.GetCue("ambientInsectsDesert");
                game.ambient1Activated = game.ambient2Activated = true;

                rankContentLoaded = true;

                Tank.tankInsignia = game.Content.Load<Texture2D>("RankSymbols/TankRankLieutenant");
                game.Tanken.offSetWest = new Vector2(0, 37);
                game.Tanken.offSetEast = new Vector2(13, 37);

            }
            if (Rank == Ranks.Captain)
            {
                game.toonBackground = game.Content.Load<Texture2D>("BackGrounds/SneBaggrund");
                game.RankSound = new SoundBank(game.ulriksEngine, "Content\\AudioXBOX\\rank4Sound.xsb");
                game.RankWave = new WaveBank(game.ulriksEngine, "Content\\AudioXBOX\\rank4Wave.xwb");
                game.ambient1CueName = "ambientWind";
                game.ambient1 = game.RankSound.GetCue(game.ambient1CueName);
                game.ambient1Activated = true;
                game.ambient2Activated = false;
                game.ambientBackgroundLoopName = "snowLoop";

                Tank.tankInsignia = game.Content.Load<Texture2D>("RankSymbols/TankRankCaptain");
                game.Tanken.offSetWest = new Vector2(5, 34);
                game.Tanken.offSetEast = new Vector2(18, 34);

                rankContentLoaded = true;
            }
        }

        /// <summary>
        /// A one-shot timer per Level instance: the first call fixes the duration and later
        /// arguments are ignored. Because returnedTrue and initiatedWaiter are never cleared, it
        /// cannot be restarted. It turns true only once the remainder drops below zero. With 2
        /// seconds and frames of 166,667 ticks, 119 calls leave 166,627 ticks; the 120th leaves −40
        /// and returns true.
        /// </summary>
        public bool WaitSeconds(int secondsToWait, GameTime gameTime)
        {
            // returns false once the wait has already been reported as finished

            if (returnedTrue)
            {
                return false;
            }
            if (!initiatedWaiter)
            {
                timeToWait = new TimeSpan(0, 0, secondsToWait);
                initiatedWaiter = true;
            }
            timeToWait -= gameTime.ElapsedGameTime;
            if (timeToWait < TimeSpan.Zero)
            {
                returnedTrue = true;
                return true;
            }
            return false;
        }

    }
}
