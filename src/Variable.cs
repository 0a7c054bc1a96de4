/*
 * Holds the game's tuning values as mutable static fields: colours, timings, speeds, layout
 * positions and sprite layer depths. Fields initialize in textual order when Variable is first
 * used, and several derive from earlier fields or from BomberMain.ScreenWidth.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Bomber
{
    class Variable
    {
        public static Color TankBurnedColor = new Color(140, 140, 140);
        public static float yAccept = 0.7f; //Mindste højde i proceent
        public static float xAccept = 0.7f;

        public static int horDelay = 100;
        public static int verDelay = 100;

        public static float CannonBallSpeed = 700;

        //Til debug
        public static Level.Ranks debugStartRank = Level.Ranks.Captain;
        public static int levelNumberToStart = 7;

        //Time til shake
        public static TimeSpan controlShakeTime = new TimeSpan(0, 0, 2);

        //Tanken eksploderer
        public static int tankPiecesMaxVelocity = 1300;
        /// <summary>
        /// Utility.returnRandomVelocity passes these to Random.Next, so speeds run from 1000 to
        /// 1299; max must not drop below min.
        /// </summary>
        public static int tankPiecesMinVelocity = 1000;
        public static float minRotationSpeed = 5;
        public static float maxRotationSpeed = 15;

        public static int minBalloonHeight = 50;

        //Level beskeder
        public static TimeSpan introFadeInTime = new TimeSpan(0, 0, 3);
        public static TimeSpan introStayTime = new TimeSpan(0, 0, 1);
        public static TimeSpan introFadeOutTime = new TimeSpan(0, 0, 3);
        /// <summary>
        /// Reciprocals of the fade lengths in milliseconds, 1/3000 ≈ 0.000333, so 3000 ms at that
        /// rate add up to 1; moved above the TimeSpans they read, they would see zero and become
        /// infinity.
        /// </summary>
        public static float aIn = (float)(1 / introFadeInTime.TotalMilliseconds);
        public static float aOut = (float)(1 / introFadeOutTime.TotalMilliseconds);
        public static Color messageColor = Color.LawnGreen;

        //HighScore
        public static Color ChalTitleColor = Color.Green;

        public static int ChalleftMargin = 80;
        public static int ChalupperMargin = 50;
       

        public static int ChaltitleHeight = 30;
        public static int ChalhighScoreHeight = 220;
        public static int ChalallHighScoresHeight = 450;

        public static int ChalHighScoreWidth = 305;
        public static int ChalXSpaceBetween = 30;
        


        public static Vector2 nukeTimerPosition = new Vector2(375, 70);


        //Til GUI-Barer

        public static int GUIBarPosY = 510;
        public static int GUIBarXFirstElement = 80; //Highscore ligger her,evt ammo.
        public static int GUIBarHeight = 50;
        /// <summary>
        /// The bar spans y 510 to 560, and its elements start 5 below its top.
        /// </summary>
        public static int GUIBarElementsY = 515;

        public static float infinityScale = 1.6f;

        //Til levelbaggrund

        public static int briefBarPosY = 210;
        public static int briefBarHeight = 300;
        /// <summary>
        /// Computed from ScreenWidth once at static initialization, like xLeftSafe and xRightSafe;
        /// a width of 1280 gives 640 here and 128 and 1152 there.
        /// </summary>
        public static int briefBarWidth = (int)(0.5f * BomberMain.ScreenWidth);

        //Til skærmbevæggelse

        public static float shakingSpeed = 1f;
        public static float shakeDepth = 1f;

        public static int shakeX = 20;
        public static int shakeY = 100;
        public static float shakeLength = -0.01f;

       


        //Til nukedeaktektion
        public static int xLeftSafe = (int)(0.1f * BomberMain.ScreenWidth);
        public static int xRightSafe = (int)(0.9f * BomberMain.ScreenWidth);
        public static float controlMargin = 0.7f; // Hvor tæt må en balloon gå på nuken

        //Til levelafslutning og gameover
        public static int pointToComplete = 1000;
        public static int pointsToCompleteLevel6 = 800;

        // Til debug:

        public static Color drawOverlayColor = Color.Orange;

        ///Alle variable til layering mm

        public static int shadowOffset = 2;

        /// <summary>
        /// All layer values lie between 0 and 1, the range SpriteBatch accepts for layer depth;
        /// which of two sprites is in front depends on the sort mode of the batch drawing them.
        /// </summary>
        public static float skyLayerLow = .34f;
        public static float skyLayerHigh = .04f;
        public static float backgroundLayer = .02f;
        public static float tanktubeFireLayer = 0.5f;
        public static float blackOverlayLayer = .64f;
        public static float balloonLayer = 0.1f;
        public static float crateLayer = 0.18f;
        public static float balloonExplosionLayer = 0.14f;
        public static float tankLayer = 0.56f;
        public static float tankTubeLayer = 0.52f;
        public static float RedExplodeLayer = 0.58f;
        public static float NukeBarBackgroundLayer = 0.4f;
        public static float nukeBarLayer = 0.42f;
        public static float explode_1 = 0.30f;
        public static float onscreenTextShadowLayer = 0.9f;
        public static float onscreenTextLayer = 0.94f;
        public static float menuBaggrund = 0.66f;


        public static float nukeCountDownTime = 3;

        public static Color rankColor = new Color(236, 200, 140);

    
    }
}
