/*
 * Keeps named sprite-sheet animations, advances their frames on every game tick and draws the
 * current cel in several placement styles. Each sheet texture is loaded once and shared between
 * animations. AddAnimation works out cel size, cel count and cels per row from the texture and
 * stores a CelAnimation under a key. PlayOnce, PlayLoop and ToggleAnimation set that animation's
 * state, Update moves its frame on, and the Draw methods turn the frame number into a source
 * rectangle on the sheet. All methods share the two dictionaries, so an animation must be added
 * before its key is played, drawn or queried, or the dictionary lookup throws.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
namespace Bomber
{
	public sealed class CelAnimationManager : GameComponent
	{
		private string contentPath;
		/// <summary>
		/// Keyed by animation name; several animation keys may point at the same texture name.
		/// </summary>
		private Dictionary<string, CelAnimation> animations = new Dictionary<string, CelAnimation>();
		/// <summary>
		/// Keyed by texture name, so each sheet is loaded from content once, however many
		/// animations use it.
		/// </summary>
		private Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
		public CelAnimationManager(Game game, string contentPath) : base(game)
		{
			this.contentPath = contentPath;
			// Appends a backslash so a texture name can be joined on directly: "Content\\Sprites"
			// becomes "Content\\Sprites\\", and a path already ending in a backslash is left as it
			// is.
			if (this.contentPath.LastIndexOf('\\') < this.contentPath.Length - 1)
			{
				this.contentPath = this.contentPath + "\\";
			}
		}
		public CelAnimation GetAnimation(string animKey)
		{
			// An unknown key throws here rather than returning null, so callers never get a null
			// animation back.
			if (!animations.ContainsKey(animKey))
			{
				throw new Exception("The animation does not exist, your monkey");
			}
			return this.animations[animKey];
		}
		public void ClearAnimation()
		{
			// Drops every animation and the texture map, so animations must be added again before
			// they are played or drawn.
			this.animations.Clear();
			this.textures.Clear();
		}
		public override void Initialize()
		{
			base.Initialize();
		}
		public override void Update(GameTime gameTime)
		{
			// Paused animations are skipped. Looping and playing ones add up elapsed seconds and
			// step one frame once the total exceeds TimePerFrame, then reset the total to zero, so
			// any time beyond TimePerFrame is discarded.
			foreach (KeyValuePair<string, CelAnimation> current in this.animations)
			{
				CelAnimation animation = current.Value;
				if (animation.CelAnimationState != CelAnimationStates.paused)
				{
					if (animation.CelAnimationState == CelAnimationStates.looping)
					{
						animation.TotalElapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
						if (animation.TotalElapsedTime > animation.TimePerFrame)
						{
							animation.Frame++;
							// Wraps the frame: with 8 cels, frame 7 steps to 8 and becomes 0.
							animation.Frame %= animation.NumberOfCels;
							animation.TotalElapsedTime = 0f;
						}
					}
					if (animation.CelAnimationState == CelAnimationStates.playing)
					{
						animation.TotalElapsedTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
						if (animation.TotalElapsedTime > animation.TimePerFrame)
						{
							animation.Frame++;
							// A play-once animation stops after its last cel. With 8 cels, frame 7
							// steps to 8, the state becomes paused and Update goes on to the next
							// animation, leaving Frame at 8 until PlayOnce sets it back to 0.
							if (animation.Frame == animation.NumberOfCels)
							{
								animation.CelAnimationState = CelAnimationStates.paused;
								continue;
							}
							animation.TotalElapsedTime = 0f;
						}
					}
				}
			}
			base.Update(gameTime);
		}
		public void Draw(GameTime gameTime, string animationKey, SpriteBatch batch, Vector2 position, float layer)
		{
			this.Draw(gameTime, animationKey, batch, position, Color.White, layer);
		}
		public void Draw(GameTime gameTime, string animationKey, SpriteBatch batch, Vector2 position, Color color, float layer)
		{
			// Only animations that are not paused are drawn, so a finished play-once animation
			// disappears from the screen.
			if (this.animations[animationKey].CelAnimationState != CelAnimationStates.paused && this.animations.ContainsKey(animationKey))
			{
				CelAnimation celAnimation = this.animations[animationKey];
				if (celAnimation.Frame < 15)
				{
					// Frame is zero-based while the first-cel coordinates are 1-based, hence the
					// -1. Worked example: Frame 5, FirstCelX 1, FirstCelY 1, 4 cels per row and 64
					// by 64 cels give index 5, column 1 and row 1, so the source rectangle is (64,
					// 64, 64, 64).
					int celIndex = celAnimation.Frame + celAnimation.CelRange.FirstCelX - 1;
					int x = celIndex % celAnimation.CelsPerRow * celAnimation.CelWidth;
					int y = (celIndex / celAnimation.CelsPerRow + celAnimation.CelRange.FirstCelY - 1) * celAnimation.CelHeight;
					Rectangle sourceRectangle = new Rectangle(x, y, celAnimation.CelWidth, celAnimation.CelHeight);
					// The cel is drawn at its own size, with its top-left corner at position.
					batch.Draw(this.textures[celAnimation.TextureName], new Rectangle((int)position.X, (int)position.Y, celAnimation.CelWidth, celAnimation.CelHeight), sourceRectangle, color, 0f, Vector2.Zero, SpriteEffects.None, layer);
				}
			}
		}
		/// <summary>
		/// Picks the same source cel as the overload above, but scales it by size in both
		/// directions and always draws at layer depth 1. explosionCenter is used as the top-left
		/// corner, not as the centre.
		/// </summary>
		public void Draw(GameTime gameTime, string animationKey, SpriteBatch batch, Vector2 explosionCenter, Color color, int size)
		{
			if (this.animations[animationKey].CelAnimationState != CelAnimationStates.paused && this.animations.ContainsKey(animationKey))
			{
				CelAnimation celAnimation = this.animations[animationKey];
				if (celAnimation.Frame < 15)
				{
					int celIndex = celAnimation.Frame + celAnimation.CelRange.FirstCelX - 1;
					int x = celIndex % celAnimation.CelsPerRow * celAnimation.CelWidth;
					int y = (celIndex / celAnimation.CelsPerRow + celAnimation.CelRange.FirstCelY - 1) * celAnimation.CelHeight;
					Rectangle sourceRectangle = new Rectangle(x, y, celAnimation.CelWidth, celAnimation.CelHeight);
					batch.Draw(this.textures[celAnimation.TextureName], new Rectangle((int)explosionCenter.X, (int)explosionCenter.Y, size * celAnimation.CelWidth, size * celAnimation.CelHeight), sourceRectangle, color, 0f, Vector2.Zero, SpriteEffects.None, 1f);
				}
			}
		}
		public void DrawInsideRectangle(GameTime gameTime, string animationKey, SpriteBatch spritebatch, Vector2 center, int width, int height)
		{
			if (this.animations[animationKey].CelAnimationState != CelAnimationStates.paused && this.animations.ContainsKey(animationKey))
			{
				CelAnimation celAnimation = this.animations[animationKey];
				if (celAnimation.Frame < 15)
				{
					int celIndex = celAnimation.Frame + celAnimation.CelRange.FirstCelX - 1;
					int x = celIndex % celAnimation.CelsPerRow * celAnimation.CelWidth;
					int y = (celIndex / celAnimation.CelsPerRow + celAnimation.CelRange.FirstCelY - 1) * celAnimation.CelHeight;
					Rectangle sourceRectangle = new Rectangle(x, y, celAnimation.CelWidth, celAnimation.CelHeight);
					// The destination is centred on center and the cel is stretched to fit it:
					// center (400, 300) with width 100 and height 50 gives the rectangle (350,
					// 275, 100, 50).
					spritebatch.Draw(this.textures[celAnimation.TextureName], new Rectangle((int)(center.X - 0.5f * width), (int)(center.Y - 0.5f * height), width, height), sourceRectangle, Color.White, 0f, Vector2.Zero, SpriteEffects.None, Variable.RedExplodeLayer);
				}
			}
		}
		public void DrawNuke(GameTime gameTime, string animationKey, SpriteBatch batch, Vector2 position, Color color)
		{
			if (this.animations[animationKey].CelAnimationState != CelAnimationStates.paused && this.animations.ContainsKey(animationKey))
			{
				CelAnimation celAnimation = this.animations[animationKey];
				if (celAnimation.Frame < 15)
				{
					int celIndex = celAnimation.Frame + celAnimation.CelRange.FirstCelX - 1;
					int x = celIndex % celAnimation.CelsPerRow * celAnimation.CelWidth;
					int y = (celIndex / celAnimation.CelsPerRow + celAnimation.CelRange.FirstCelY - 1) * celAnimation.CelHeight;
					Rectangle sourceRectangle = new Rectangle(x, y, celAnimation.CelWidth, celAnimation.CelHeight);
					// Stretches the same cel twice. The first is a 200 by 350 column whose
					// top-left corner is 100 left of and 300 above position. The second is a 600
					// by 70 band whose top-left corner is 300 left of and 300 above it.
					batch.Draw(this.textures[celAnimation.TextureName], new Rectangle((int)position.X - 100, (int)position.Y - 300, 200, 350), sourceRectangle, color, 0f, Vector2.Zero, SpriteEffects.None, Variable.explode_1);
					batch.Draw(this.textures[celAnimation.TextureName], new Rectangle((int)position.X - 300, (int)position.Y - 300, 600, 70), sourceRectangle, color, 0f, Vector2.Zero, SpriteEffects.None, 0.31f);
				}
			}
		}
		public void DrawTNT(GameTime gameTime, string animationKey, SpriteBatch batch, Vector2 position, Color color)
		{
			if (this.animations[animationKey].CelAnimationState != CelAnimationStates.paused && this.animations.ContainsKey(animationKey))
			{
				CelAnimation celAnimation = this.animations[animationKey];
				if (celAnimation.Frame < 15)
				{
					int celIndex = celAnimation.Frame + celAnimation.CelRange.FirstCelX - 1;
					int x = celIndex % celAnimation.CelsPerRow * celAnimation.CelWidth;
					int y = (celIndex / celAnimation.CelsPerRow + celAnimation.CelRange.FirstCelY - 1) * celAnimation.CelHeight;
					Rectangle sourceRectangle = new Rectangle(x, y, celAnimation.CelWidth, celAnimation.CelHeight);
					// Draws the same two shapes as DrawNuke, but at the fixed depths 0.98 and
					// 0.99.
					batch.Draw(this.textures[celAnimation.TextureName], new Rectangle((int)position.X - 100, (int)position.Y - 300, 200, 350), sourceRectangle, color, 0f, Vector2.Zero, SpriteEffects.None, 0.98f);
					batch.Draw(this.textures[celAnimation.TextureName], new Rectangle((int)position.X - 300, (int)position.Y - 300, 600, 70), sourceRectangle, color, 0f, Vector2.Zero, SpriteEffects.None, 0.99f);
				}
			}
		}
		public void Draw(GameTime gameTime, string animationKey, SpriteBatch batch, Vector2 position, Color color, float layerDepth, float rotation, Vector2 imageCenter, bool flip)
		{
			// Unlike the other Draw overloads, this one draws in any state, so a paused animation
			// still shows its current frame, and a finished play-once animation its last cel.
			// imageCenter is the origin used for both rotation and placement at position.
			if (this.animations.ContainsKey(animationKey))
			{
				CelAnimation celAnimation = this.animations[animationKey];
				if (celAnimation.Frame < 15)
				{
					int celIndex = Math.Min(celAnimation.Frame, celAnimation.NumberOfCels - 1) + celAnimation.CelRange.FirstCelX - 1;
					int x = celIndex % celAnimation.CelsPerRow * celAnimation.CelWidth;
					int y = (celIndex / celAnimation.CelsPerRow + celAnimation.CelRange.FirstCelY - 1) * celAnimation.CelHeight;
					Rectangle sourceRectangle = new Rectangle(x, y, celAnimation.CelWidth, celAnimation.CelHeight);
					if (flip)
					{
						batch.Draw(this.textures[celAnimation.TextureName], position, sourceRectangle, color, rotation, imageCenter, 1f, SpriteEffects.FlipHorizontally, layerDepth);
					}
					else
					{
						batch.Draw(this.textures[celAnimation.TextureName], position, sourceRectangle, color, rotation, imageCenter, 1f, SpriteEffects.None, layerDepth);
					}
				}
			}
		}
		public void AddAnimation(string animationKey, string textureName, CelCount celCount, int framesPerSecond)
		{
			if (!this.textures.ContainsKey(textureName))
			{
				this.textures.Add(textureName, base.Game.Content.Load<Texture2D>(this.contentPath + textureName));
			}
			// Worked example: a 256 by 128 sheet with CelCount(4, 2) gives 64 by 64 cels, 8 cels
			// in all, and a range from cel (1, 1) to (4, 2). Integer division drops any leftover
			// pixels.
			int celWidth = this.textures[textureName].Width / celCount.NumberOfColumns;
			int celHeight = this.textures[textureName].Height / celCount.NumberOfRows;
			int numberOfCels = celCount.NumberOfColumns * celCount.NumberOfRows;
			CelRange celRange = new CelRange(1, 1, celCount.NumberOfColumns, celCount.NumberOfRows);
			this.AddAnimation(animationKey, textureName, celRange, celWidth, celHeight, numberOfCels, framesPerSecond);
		}
		public void AddAnimation(string animationKey, string textureName, CelRange celRange, int celWidth, int celHeight, int numberOfCels, int framesPerSecond)
		{
			CelAnimation celAnimation = new CelAnimation(textureName, celRange, framesPerSecond);
			if (!this.textures.ContainsKey(textureName))
			{
				this.textures.Add(textureName, base.Game.Content.Load<Texture2D>(this.contentPath + textureName));
			}
			celAnimation.CelWidth = celWidth;
			celAnimation.CelHeight = celHeight;
			celAnimation.NumberOfCels = numberOfCels;
			// CelsPerRow comes from the full texture width, not from the range, so the
			// frame-to-cel arithmetic in Draw runs across the whole sheet.
			celAnimation.CelsPerRow = this.textures[textureName].Width / celWidth;
			// Adding an existing key replaces the stored animation with the new object instead of
			// throwing.
			if (this.animations.ContainsKey(animationKey))
			{
				this.animations[animationKey] = celAnimation;
				return;
			}
			this.animations.Add(animationKey, celAnimation);
		}
		public bool IsPaused(string animationKey)
		{
			return this.animations[animationKey].CelAnimationState == CelAnimationStates.paused;
		}
		public void ToggleAnimation(string animationKey)
		{
			// Only resumes: a paused animation starts looping from its current frame, and any
			// other state is left unchanged.
			if (this.animations[animationKey].CelAnimationState == CelAnimationStates.paused)
			{
				this.animations[animationKey].CelAnimationState = CelAnimationStates.looping;
			}
		}
		public void PlayOnce(string animationKey)
		{
			this.animations[animationKey].CelAnimationState = CelAnimationStates.playing;
			// Restarting at frame 0, with no time left over, lets a finished play-once animation,
			// left at Frame equal to NumberOfCels, run again from its first cel.
			this.animations[animationKey].Frame = 0;
			this.animations[animationKey].TotalElapsedTime = 0f;
		}
		public void PlayLoop(string animationKey)
		{
			// Does not reset Frame, so looping continues from wherever the frame stands.
			this.animations[animationKey].CelAnimationState = CelAnimationStates.looping;
		}
	}
}
