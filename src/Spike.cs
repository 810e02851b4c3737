/*
 * Static spike hazard that loads its texture from a tile-set folder and exposes a box matching the
 * full frame; it has no per-frame logic.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class Spike
    {
        Level level;

        public Level Level
        {
            get { return level; }
        }

        Vector2 position;

        public Vector2 Position
        {
            get { return position; }
        }

        private Rectangle localBounds;

        /// <summary>
        /// Box is the position minus the sprite origin, rounded, offset by localBounds.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }


        Animation spike;
        AnimationPlayer sprite;


        public Spike(Level level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;

            LoadContent(spriteSet);
        }


        public void LoadContent(string spriteSet)
        {
            // For example, a spriteSet of "Lava" loads "Tiles/Lava/Spikes".
            spriteSet = "Tiles/" + spriteSet + "/";
            spike = new Animation(Level.Content.Load<Texture2D>(spriteSet + "Spikes"), 0.1f, true, 1);

            sprite.PlayAnimation(spike);

            // The box spans the whole frame, so left and top both come out as 0.
            int width = (int)(spike.FrameWidth * 1.0);
            int left = (spike.FrameWidth - width) / 2;
            int height = spike.FrameHeight;
            int top = spike.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }

        public void Update(GameTime gameTime)
        {
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The spike animation is selected again before every draw.
            sprite.PlayAnimation(spike);
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }
    }
}
