/*
 * Runs a vertical laser that switches on and off on a fixed three-second cycle. Update counts a
 * timer down from 3 s: the laser is off for the first 1.5 s and on for the last 1.5 s, then the
 * timer restarts. isOn reports the current state, and the bounding strip shows where the beam is.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OCD
{
    internal class LaserVertical
    {
        private Level level;
        public Level Level { get { return level; } }

        private Vector2 position;
        public Vector2 Position { get { return position; } }

        private Rectangle localBounds;
        /// <summary>
        /// The hit area is a 10-pixel-wide strip starting 15 pixels in from the left edge of the
        /// frame, over the full frame height.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                return new Rectangle(left + 15, top, 10,localBounds.Height);
            }
        }

        private Animation laser;
        private Animation laserOff;

        private AnimationPlayer sprite;
        public bool isOn;
        public TimeSpan onTimer;

        public LaserVertical(Level level, Vector2 position)
        {
            this.level = level;
            this.position = position;
            isOn = false;
            onTimer = TimeSpan.FromSeconds(3.0);

            LoadContent();
        }

        public void LoadContent()
        {
            // The on animation loops two frames at 0.05 s each; the off image is a single frame.
            laser = new Animation(Level.Content.Load<Texture2D>("Tiles/LaserVertical"), 0.05f, true, 2);
            laserOff = new Animation(Level.Content.Load<Texture2D>("Tiles/LaserVerticalOff"), 0.1f, false, 1);
            sprite.PlayAnimation(laserOff);

            int width = laser.FrameWidth;
            int left = (laser.FrameWidth - width) / 2;
            int height = laser.FrameHeight;
            int top = laser.FrameHeight - height;

            localBounds = new Rectangle(left, top, width, height);
        }

        public void Update(GameTime gameTime)
        {
            onTimer -= gameTime.ElapsedGameTime;

            // For example, at 2 s left the laser is off, and at 1.5 s or less it is on.
            if (onTimer <= TimeSpan.FromSeconds(1.5))
            {
                isOn = true;
                sprite.PlayAnimation(laser);
            }
            else
            {
                isOn = false;
                sprite.PlayAnimation(laserOff);
            }
            // The reset happens after the state check, so the frame that reaches zero still counts
            // as on.
            if (onTimer <= TimeSpan.Zero)
            {
                onTimer = TimeSpan.FromSeconds(3.0);
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }
    }
}
