using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Bomber
{
    /// <summary>
    /// Level10.cs, hvor fjendens kanoner skal ødelægges med tnt-balloner. LoadContent loades i den overordnede klasse Level.cs
    /// </summary>
    public class Level10 : Level
    {

        private bool onlyOnce3 = false;
        private bool onlyOnce4 = false;
        private bool onlyOnce5 = false;
        private bool onlyOnce6 = false;
        private bool onlyOnce7 = false;
        private bool onlyOnce8 = false;
        private bool onlyOnce9 = false;
        private bool onlyOnce10 = false;
        private bool onlyOnce1 = false;
        private static bool lostLevel = false;
        private TimeSpan levelEndDelay = new TimeSpan(0, 0, 3);
        private TimeSpan showHelp = new TimeSpan(0, 0, 5);
        private bool onlyOnce2 = true;

        /// <summary>
        /// Konstruktør, som sætter antallet af skud, introteksten og rangen.
        /// </summary>
        /// <param name="game"></param>
        public Level10(BomberMain game)
            : base(game)
        {
            game.NumberOfShots = 3;
            this.introText = ("Our satelites have discovered an\nenemy base in the mountains to\nthe north.\n\nYour mission is to infiltrate the\nbase and destroy all of the anti-aircraft\nguns.\n\nWe will be following your progress\nvia satelite, and pay you for every\ngun you destroy.\n\nGood luck, Captain!");

            Level.Rank = Ranks.Captain;
        }

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            base.LoadContent();
        }
      

        /// <summary>
        /// I metoden Update kører spillet fra der er valgt level i levelChooseren. Da brief finder sted, løbes resten af Update ikke igennem.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            if (this.State == States.Introduction)
                BomberMain.Brief(introText);

            if (this.State == States.Running)
            {
                if (!onlyOnce1)
                {
                    // tnt-ballonerne og husene placeres én gang
                    levelBalloons.Add(new TNTBalloon(game, new Vector2(50, 50), Vector2.Zero, 0, "ToonBalloon", 1, 1));
                    levelBalloons.Add(new TNTBalloon(game, new Vector2(350, 250), Vector2.Zero, 0, "ToonBalloon", 1, 1));
                    levelBalloons.Add(new TNTBalloon(game, new Vector2(650, 150), Vector2.Zero, 0, "ToonBalloon", 1, 1));

                    new House(game, 50);
                    new House(game, 350);
                    new House(game, 650);
                    onlyOnce1 = true;
                }

                if (onlyOnce1 && game.ExistingHouse.Count != 3)
                {
                    onlyOnce2 = false;
                    onlyOnce3 = true;
                }

                /// Hvis der er ingen kuglehuller og resten af ballonberne ikke er ramt en kanonkugle er niveauet tabt.
                if (game.NumberOfShots == 0 && BomberMain.ExistingCannonBalls.Count == 0)
                {
                    foreach (Balloon ball in levelBalloons)
                    {
                        if (ball.isHitByCannoonball == false)
                        {
                            if (this.WaitSeconds(3, gameTime))
                            {
                                game.MissionFailed();
                                lostLevel = false;
                            }
                            else
                                return;
                        }
                    }
                }

                /// Når alle huse er ødelagt, sluttes levelet efter tre sekunder
                if (game.ExistingHouse.Count == 0)
                {
                    levelEndDelay = levelEndDelay - gameTime.ElapsedGameTime;
                    if (levelEndDelay < TimeSpan.Zero)
                    {
                        game.NextLevel();
                        return;
                    }
                }

                base.Update(gameTime);
            }

        }
        
        /// <summary>
        /// Der startes med et overblik som handler om niveauet.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (BomberMain.State == Bomber.States.Paused)
            {
                return;
            }

            if (onlyOnce2 == true)
                game.DrawOverlay("Shoot down a tnt-Balloon\nto destroy enemy cannons");

            if (onlyOnce3)
            {
                showHelp = showHelp - gameTime.ElapsedGameTime;
                if (showHelp >= TimeSpan.Zero)
                    game.DrawOverlay("Well done!\n\nNow take out the\nremaining cannons");
                else
                {
                    onlyOnce3 = false;
                }
                    
                    
            }

            base.Draw(gameTime);
        }
    }
}
