/*
 * Runs a timed level that sets the player's shots to 10 and the shared rank to Sergeant when
 * built, and briefs the player while in the introduction state. While running it releases three
 * waves of dollar and ammo balloons as levelTime passes each wave's time, with eventHappened
 * recording which waves have fired. Once the third wave is out and BomberMain.ExistingCrates is
 * empty, a two-second countdown ends the level. The game moves on when game.Points reaches
 * Variable.pointToComplete and fails the mission otherwise. Balloons whose dollar crate was driven
 * down by the tank are counted and taken out of the list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Bomber
{
    public class Level5 : Level //The Level Class deals with drawing the stuff on the screen, and so on
    {
        //the texture used when promoting to the next rank at the end of the level
        Texture2D promoteTexture;

        int nmbOfCollectedCrates;

        Color timerColor = Color.Crimson;
        SpriteFont counterFont;

        Vector2 numberOfBalloonsPlace = new Vector2(BomberMain.ScreenWidth * 0.72f, BomberMain.ScreenHeight * 0.9f);

        /// <summary>
        /// Delay between the crates running out after wave three and the end-of-level decision; it
        /// counts down only while both conditions hold.
        /// </summary>
        TimeSpan countDown1 = new TimeSpan(0, 0, 2);
        /// <summary>
        /// One flag per entry in eventTimes, so four slots, of which the waves in Update set slots
        /// 0 to 2.
        /// </summary>
        bool[] eventHappened;

        public Level5(BomberMain game)
            : base(game)
        {
            counterFont = game.ExcaliburFont;

            // Keys are event numbers read through currentEvent, and values are times compared
            // against levelTime: the waves use 1.0, 13.0 and 25.0.
            eventTimes.Add(1, 1.0f);
            eventTimes.Add(2, 13.0f);
            eventTimes.Add(3, 25.0f);
            eventTimes.Add(4, 40.0f);

            eventHappened = new bool[eventTimes.Count];

            game.NumberOfShots = 10;
            introText = "The enemy is sending cash and\nammunition through the forest.\n\nCollect at least 1000 dollars.\n\nStay on your toes, Sergeant!";
            // Rank is static on Level, so building this level sets the rank seen everywhere,
            // including the challenge menu's locks.
            Level.Rank = Level.Ranks.Sergeant;

        }

        public override void Initialize()
        {
            base.Initialize();
        }

        protected override void LoadContent()
        {
            game.toonBackground = game.Content.Load<Texture2D>("BackGrounds/SkovBaggrund");
            promoteTexture = game.Content.Load<Texture2D>("PromotePic/rank_lieutenant");
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            if (State == States.Introduction)
            {
                // Brief is called on every frame spent in the introduction state.
                BomberMain.Brief(introText);
            }
            if (State == States.Running)
            {
                
                // currentEvent is the key into eventTimes, and each of the first two waves
                // advances it, so the next check compares against the following key's time. The
                // flags stop a wave firing twice even though later checks read the same key again.
                if (levelTime > eventTimes[currentEvent] && !eventHappened[0])
                {
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-200.0f, 100.0f), new Vector2(50.0f, 5f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-400.0f, 250.0f), new Vector2(200.0f, 0.0f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-130.0f, 220.0f), new Vector2(150.0f, 10f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    eventHappened[0] = true;
                    currentEvent++;
                }
                // Wave two adds the first ammo balloon and, besides balloons starting at negative
                // X, three starting at X 1500, 2000 and 2500 whose second vector has a negative X.
                if (levelTime > eventTimes[currentEvent] && !eventHappened[1])
                {
                    levelBalloons.Add(new AmmoBalloon(game, new Vector2(-30.0f, 210.0f), new Vector2(100.0f, 0.0f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-200.0f, 100.0f), new Vector2(50.0f, 5f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-400.0f, 210.0f), new Vector2(200.0f, 0.0f), 0.0f, "ToonBalloon", 1.0f, 1.0f));

                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-130.0f, 220.0f), new Vector2(150.0f, 10f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    //curve
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(1500.0f, 100.0f), new Vector2(-50.0f, 15.0f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    //jump
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(2000.0f, 250.0f), new Vector2(-200.0f, 0.0f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(2500.0f, 220.0f), new Vector2(-150.0f, 10f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    eventHappened[1] = true;
                    currentEvent++;
                }

                // Wave three matches wave two except that its second balloon starts at X -240 and
                // the 1500 balloon's second vector has X -150. It leaves currentEvent unchanged.
                if (levelTime > eventTimes[currentEvent] && !eventHappened[2])
                {
                    levelBalloons.Add(new AmmoBalloon(game, new Vector2(-30.0f, 210.0f), new Vector2(100.0f, 0.0f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-240.0f, 100.0f), new Vector2(50.0f, 5f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-400.0f, 210.0f), new Vector2(200.0f, 0.0f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(-130.0f, 220.0f), new Vector2(150.0f, 10f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(1500.0f, 100.0f), new Vector2(-150.0f, 15.0f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(2000.0f, 250.0f), new Vector2(-200.0f, 0.0f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    levelBalloons.Add(new DollarBalloon(game, new Vector2(2500.0f, 220.0f), new Vector2(-150.0f, 10f), 0.0f, "ToonBalloon", 1.0f, 1.0f));
                    
                    eventHappened[2] = true;
                }

                // The end check waits for wave three and an empty BomberMain.ExistingCrates, then
                // spends countDown1 before judging the points.
                if (eventHappened[2] && BomberMain.ExistingCrates.Count == 0)
                {
                    countDown1 -= gameTime.ElapsedGameTime;
                    if (countDown1 < TimeSpan.Zero)
                    {
                        // Points at or above Variable.pointToComplete pass; anything less fails
                        // the mission with "Not enough cash".
                        if (game.Points >= Variable.pointToComplete)
                        {
                            game.NextLevel();
                        }
                        else
                        {
                            game.MissionFailed("Not enough cash");
                        }
                    }
                }
                // The list can't be changed inside foreach, so a match is remembered and removed
                // after the loop. Only the last match of a pass is removed.
                Balloon removeBalloon = null;
                foreach (Balloon balloon in levelBalloons)
                {
                    // Ammo crates are skipped, so only balloons whose non-ammo crate was driven
                    // down by the tank add to nmbOfCollectedCrates.
                    if (balloon.BalloonCrate.IsDrivenDownByTank && balloon.BalloonCrate.CrateType != Crate.CrateTypes.AmmoCrate) //only count dollar cates
                    {
                        nmbOfCollectedCrates++;
                        removeBalloon = balloon;
                    }
                }
                if (removeBalloon != null)
                {
                    levelBalloons.Remove(removeBalloon);
                }
            }
            // base.Update runs in every state, after this level's own wave and end checks.
            base.Update(gameTime);
        }


        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }

    }
}
