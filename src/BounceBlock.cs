/*
 * A level tile that loads an idle strip and a bounce strip from a folder under Tiles, keeps a
 * world position and works out a collision box inside the idle frame. Draw picks one of the two
 * animations on every call from the public bouncing flag, and the class never sets that flag
 * itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class BounceBlock
    {
        public Animation notBounce;
        public Animation bounce;
        public AnimationPlayer sprite;

        public Level Level
        {
            get { return level; }
        }
        Level level;

        public Vector2 Position
        {
            get { return position; }
        }
        Vector2 position;

        Rectangle localBounds;

        public Rectangle BoundingRectangle
        {
            get
            {
                // The sprite's origin is taken off the position to find the frame's top-left
                // corner in the world, and then localBounds is added on top; Math.Round keeps the
                // box on whole pixels.
                int left = (int)Math.Round(Position.X - sprite.Origin.X)
                    + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y)
                    + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        public BounceBlock(Level level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;
            LoadContent(spriteSet);
        }
        public void LoadContent(string spriteSet)
        {
            // Load animations.
            spriteSet = "Tiles/" + spriteSet + "/";
            notBounce = new Animation(Level.Content.Load<Texture2D>(spriteSet + "NotBounce"), 0.1f, true, 1);
            bounce = new Animation(Level.Content.Load<Texture2D>(spriteSet + "Bounce"), 0.1f, false, 1);
            
            // The box is 80% of the frame wide and centred, and it covers the lower 75% of the
            // frame. For a 64x64 frame: width (int)51.2 = 51, left (64-51)/2 = 6, height 48, top
            // 16.
            int width = (int)(notBounce.FrameWidth * 0.80);
            int left = (notBounce.FrameWidth - width) / 2;
            int height = (int)(notBounce.FrameHeight * 0.75);
            int top = notBounce.FrameHeight - height;

            localBounds = new Rectangle(left, top, width, height);
        }
        public void bounceSound()
        {
           AudioManager.PlaySound("Spring");
        }
 
        
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The choice is made again on every Draw, so when bouncing becomes false the idle
            // strip plays on the very next frame.
            if (bouncing)
            {
                sprite.PlayAnimation(bounce);
            }
            else { sprite.PlayAnimation(notBounce); }
                sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }
        public bool bouncing;
    }
}
