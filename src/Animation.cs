/*
 * Describes a sprite animation stored as a horizontal strip in one texture, with seconds per
 * frame, a looping flag and a frame count. Frame height is the whole texture height.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OCD
{
    class Animation
    {
        #region Fields

        Texture2D texture;
        float frameTime;
        bool isLooping;
        int frameCount;
        int frameWidth;

        #endregion

        #region Properties
        public Texture2D Texture { get { return texture; } }
        public float FrameTime { get { return frameTime; } }
        public bool IsLooping { get { return isLooping; } }
        public int FrameCount { get { return frameCount; } set { this.frameCount = value; } }
        public int FrameWidth { get { return frameWidth; } set { this.frameWidth = value; } }
        public int FrameHeight
        {
            get { return Texture.Height; }
        }
        #endregion

        public Animation(Texture2D texture, float frameTime, bool isLooping, int numFrames)
        {
            this.texture = texture;
            this.frameTime = frameTime;
            this.isLooping = isLooping;
            this.frameCount = numFrames;

            // Frame width comes from integer division: a 500-wide strip of 5 frames gives 100, any
            // remainder pixels are dropped, and zero frames throws. Changing FrameCount later does
            // not recompute it.
            this.frameWidth = Texture.Width / frameCount;
        }
    }
}
