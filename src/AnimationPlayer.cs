using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    /// <summary>
    /// Plays an Animation strip frame by frame. It is a struct, so every owner holds its own
    /// playback state and must keep it in a field to advance it.
    /// </summary>
    struct AnimationPlayer
    {
        #region Fields
        Animation animation;
        int frameIndex;
        float time;
        #endregion

        #region Properties
        /// <summary>
        /// The bottom centre of a frame, so a position names where the sprite stands.
        /// </summary>
        public Vector2 Origin
        {
            get { return new Vector2(animation.FrameWidth / 2.0f, animation.FrameHeight); }
        }
        #endregion

        /// <summary>
        /// Starts an animation from its first frame; playing the one already running changes nothing.
        /// </summary>
        public void PlayAnimation(Animation animation)
        {
            if (this.animation == animation)
                return;

            this.animation = animation;
            frameIndex = 0;
            time = 0.0f;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, SpriteEffects spriteEffects)
        {
            Draw(gameTime, spriteBatch, position, spriteEffects, Color.White);
        }

        /// <summary>
        /// Advances the time by the frame's elapsed time and draws the current frame. A looping
        /// animation wraps to its first frame; any other stays on its last.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, SpriteEffects spriteEffects, Color color)
        {
            time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            while (time > animation.FrameTime)
            {
                time -= animation.FrameTime;

                if (animation.IsLooping)
                    frameIndex = (frameIndex + 1) % animation.FrameCount;
                else
                    frameIndex = Math.Min(frameIndex + 1, animation.FrameCount - 1);
            }

            Rectangle source = new Rectangle(frameIndex * animation.FrameWidth, 0, animation.FrameWidth, animation.FrameHeight);

            spriteBatch.Draw(animation.Texture, position, source, color, 0.0f, Origin, 1.0f, spriteEffects, 0.0f);
        }
    }
}
