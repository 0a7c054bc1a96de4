/*
 * Plays frame-by-frame sprite animations. All textures in a content folder are loaded as frames,
 * and the component registers itself with the game's components. Each update counts frames and, at
 * the chosen rate, writes the next texture into the owner sprite's Image. PlayOnce runs through
 * the frames once and then disables the component; PlayLoop repeats them. It starts Paused.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.IO;

namespace Bomber
{
    public class Animation : GameComponent
    {
        public AnimationStates State { get; set; }
        public bool IsPlaying { get; set; }
        int introAlpha;
        public Texture2D[] Frames;
        private int frameCounter;
        private int numberOfFrames;
        private int framesPerSecond;       
        private int currentFrame;
        private Sprite animationOwner;

        public Texture2D CurrentFrame
        {
            // Returns the frame the counter has reached, which may differ from the owner's Image
            // before the first step.
            get { return Frames[currentFrame]; }
        }

        public Animation(Game game, Sprite animationOwner, int framesPerSecond, string contentPath)
            : base(game)
        {
            this.framesPerSecond = framesPerSecond;
            this.animationOwner = animationOwner;
                        
            // Frames are loaded in the order Directory.GetFiles returns the files.
            LoadFrames(contentPath);
            Game.Components.Add(this);

            State = AnimationStates.Paused;
        }

        public override void Update(GameTime gameTime)
        {
            switch (State)
            {
                case AnimationStates.PlayingOnce:
                    frameCounter++;
                    // Frame changes assume about 60 updates per second. With framesPerSecond 12,
                    // 60 / 12 = 5, so the frame advances every fifth update. framesPerSecond must
                    // be between 1 and 60, or the integer divisor becomes zero.
                    if (frameCounter % (60 / framesPerSecond) == 0)
                    {
                        currentFrame++;
                        // After the last frame the index wraps to 0 and the component disables
                        // itself, so the owner is left showing the first frame. State and
                        // IsPlaying are left unchanged.
                        if (currentFrame == numberOfFrames)
                        {
                            currentFrame = 0;
                            Enabled = false;
                        }
                        animationOwner.Image = Frames[currentFrame];
                    }
                    break;
                case AnimationStates.Looping:
                    frameCounter++;
                    if (frameCounter % (60 / framesPerSecond) == 0)
                    {


                        currentFrame++;
                        if (currentFrame == numberOfFrames)
                        {
                            currentFrame = 0;
                        }
                        animationOwner.Image = Frames[currentFrame];
                    }
                    break;
                case AnimationStates.Paused:
                    break;
            }
        }

        public void PlayOnce()
        {
            Enabled = true;
            IsPlaying = true;
            State = AnimationStates.PlayingOnce;
        }

        /// <summary>
        /// Freezes the animation on its current frame by disabling updates; State is not changed.
        /// </summary>
        public void StopLoop()
        {
            Enabled = false;
            IsPlaying = false;
            
        }

        public void PlayLoop()
        {
            Enabled = true;
            IsPlaying = true;
            State = AnimationStates.Looping;
        }

        public void LoadFrames(string contentPath)
        {
            string path = Game.Content.RootDirectory + "/";
            string[] filer = Directory.GetFiles(path + contentPath);
            numberOfFrames = filer.Length;
            Frames = new Texture2D[numberOfFrames];

            int counter = 0;
            string fileName;
            int a, b;
            foreach (string f in filer)
            {
                // Everything after the last backslash is kept and the last four characters are cut
                // off. For "Anim\frame01.xnb", a = 4 and b = 12, so Substring(5, 7) gives
                // "frame01".
                a = f.LastIndexOf('\\');
                b = f.Length - a;
                fileName = f.Substring(a + 1, b - 5);
                Frames[counter] = Game.Content.Load<Texture2D>(contentPath + "/" + fileName);
                counter++;
            }
        }

        #region Nested type: AnimationStates

        public enum AnimationStates
        {
            PlayingOnce,
            Looping,
            Paused,
        }

        #endregion

    }
}
