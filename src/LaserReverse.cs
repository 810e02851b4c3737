#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace OCD
{
    /// <summary>
    /// A laser which switches on and off on a repeating timer.
    /// </summary>
    class LaserReverse
    {
        #region Fields

        Level level;

        Vector2 position;
        Rectangle localBounds;

        Animation laser;
        Animation laserOff;

        // Laser timing
        public bool isOn;
        public TimeSpan onTimer;

        AnimationPlayer sprite;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the level which owns this laser.
        /// </summary>
        public Level Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            get { return position; }
        }

        /// <summary>
        /// Get the bounding rectangle for the laser beam.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                // The hit area is a strip 10 px tall, starting 9 px below the frame top and
                // spanning the frame width.
                return new Rectangle(left, top + 9, localBounds.Width, 10);
            }
        }

        #endregion

        public LaserReverse(Level level, Vector2 position)
        {
            this.level = level;
            this.position = position;

            // Initialize laser
            this.isOn = false;
            // Each 3 s cycle is on for its first 1.5 s and off for the remaining 1.5 s.
            this.onTimer = TimeSpan.FromSeconds(3);

            LoadContent();
        }
        #region Content
        /// <summary>
        /// Loads the laser animations and calculates the bounds.
        /// </summary>
        public void LoadContent()
        {
            // Load animations.
            laser = new Animation(Level.Content.Load<Texture2D>("Tiles/Laser"), 0.05f, true, 2);
            laserOff = new Animation(Level.Content.Load<Texture2D>("Tiles/LaserOff"), 0.1f, false, 1);

            // Starts drawn off, though the first Update switches the laser on because the timer is
            // still above 1.5 s.
            sprite.PlayAnimation(laserOff);

            // Calculate bounds within texture size.
            int width = laser.FrameWidth;
            int left = (laser.FrameWidth - width) / 2;

            int height = laser.FrameHeight;
            int top = laser.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }
        #endregion

        #region Update and Draw

        /// <summary>
        /// Advances the laser timer and switches the beam on or off.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Animation Timers.
            onTimer -= gameTime.ElapsedGameTime;

            // At exactly 1.5 s remaining, the laser still counts as on.
            if (onTimer >= TimeSpan.FromSeconds(1.5))
            {
                isOn = true;
                sprite.PlayAnimation(laser);
            }

            else
            {
                isOn = false;
                sprite.PlayAnimation(laserOff);
            }

            if (onTimer <= TimeSpan.Zero)
            {
                onTimer = TimeSpan.FromSeconds(3);
            }
        }

        /// <summary>
        /// Draws the laser.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }

        #endregion
    }
}
