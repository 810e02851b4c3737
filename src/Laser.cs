/*
 * A timed laser hazard that goes off and on in a loop. onTimer starts at 3 seconds and Update
 * takes the elapsed game time off it. While more than 1.5 s remain the laser is off, for the last
 * 1.5 s it is on, and at zero the timer goes back to 3 s. Other code can read isOn to decide
 * whether touching BoundingRectangle counts, and Draw shows whichever animation Update last chose.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class Laser
    {
        /// <summary>
        /// Gets the current position of the laser in world space.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
        }
        Vector2 position;

        /// <summary>
        /// Gets a rectangle which bounds this laser in world space.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - sprite.Origin.X)
                    + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y)
                    + localBounds.Y;

                // Only a thin band is used for the hit box: it is always 10 pixels tall and starts
                // 9 pixels below the frame's top, whatever height the texture has.
                return new Rectangle(left, top + 9, localBounds.Width, 10);
            }
        }

        public Level Level
        {
            get { return level; }
        }
        Level level;

        /// <summary>
        /// Whether the laser is on or off.
        /// </summary>
        public bool isOn;

        // Animations
        private Animation laser;
        private Animation laserOff;

        private AnimationPlayer sprite;

        Rectangle localBounds;

        /// <summary>
        /// Used in laser activation.
        /// </summary>
        public TimeSpan onTimer;

        public Laser(Level level, Vector2 position)
        {
            this.level = level;
            this.position = position;
            isOn = false;
            onTimer = TimeSpan.FromSeconds(3.0);

            LoadContent();
        }
        /// <summary>
        /// Loads a particular laser sprite sheet
        /// </summary>
        public void LoadContent()
        {
            // Load animations.

            laser = new Animation(Level.Content.Load<Texture2D>("Tiles/Laser"), 0.05f, true, 2);
            laserOff = new Animation(Level.Content.Load<Texture2D>("Tiles/LaserOff"), 0.1f, false, 1);

            // Starting on the off animation gives Draw a valid animation even before the first
            // Update.
            sprite.PlayAnimation(laserOff);

            // The width is the full frame width, so left and top both come out as 0 and
            // localBounds is the whole frame. BoundingRectangle later swaps in its own height.
            int width = laser.FrameWidth;
            int left = (laser.FrameWidth - width) / 2;
            int height = laser.FrameHeight;
            int top = laser.FrameHeight - height;

            localBounds = new Rectangle(left, top, width, height);
        }
        public void Update(GameTime gameTime)
        {
            onTimer -= gameTime.ElapsedGameTime;

            // Trace: starting from 3.0 s, the laser turns on once 1.5 s of game time has passed.
            // The reset below runs after this test, so the Update in which the timer reaches zero
            // still shows the laser as on.
            if (onTimer <= TimeSpan.FromSeconds(1.5))
            {
                isOn = true;
                sprite.PlayAnimation(laser);
            }
            else { 
                isOn = false;
                sprite.PlayAnimation(laserOff);
            }

            // The timer is set back to exactly 3 s, and any overshoot below zero is thrown away.
            if (onTimer <= TimeSpan.Zero)
			{
                onTimer = TimeSpan.FromSeconds(3.0f);
			}

        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);

        }

    }
}
