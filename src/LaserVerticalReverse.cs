/*
 * A vertical laser hazard that cycles on and off on a three-second countdown. Update counts the
 * timer down, switches the visible animation and the public isOn flag, and refills the timer once
 * it runs out. BoundingRectangle gives callers a thin vertical strip for hit tests.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;


namespace OCD
{
    class LaserVerticalReverse
    {
        private Level level;

        private Vector2 position;

        // Boundaries
        private Rectangle localBounds;

        // Animations
        private Animation laser;
        private Animation laserOff;

        AnimationPlayer sprite;

        public bool isOn;
        public TimeSpan onTimer;


        public Level Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            get { return position; }
        }

        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                // Only a column 10 pixels wide, starting 15 pixels right of the frame's left edge,
                // counts as the beam, and it runs the full frame height.
                return new Rectangle(left + 15, top, 10, localBounds.Height);
            }
        }

        public LaserVerticalReverse(Level level, Vector2 position)
        {
            this.level = level;
            this.position = position;
            isOn = false;
            onTimer = TimeSpan.FromSeconds(3);

            LoadContent();

        }

        public void LoadContent()
        {
            // Loads the textures for the different animations
            laser = new Animation(Level.Content.Load<Texture2D>("Tiles/LaserVertical"), 0.05f, true, 2);

            laserOff = new Animation(Level.Content.Load<Texture2D>("Tiles/LaserVerticalOff"), 0.1f, false, 1);

            sprite.PlayAnimation(laserOff);

            // Kill box calculated from texture dimensions
            int width = (int)(laser.FrameWidth * 1.0);
            // Both factors are 1.0, so left and top come out as 0 and localBounds covers the whole
            // frame.
            int left = (laser.FrameWidth - width) / 2;
            int height = (int)(laser.FrameHeight * 1.0);
            int top = laser.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }

        public void Update(GameTime gameTime)
        {
            onTimer -= gameTime.ElapsedGameTime;

            // The timer starts at 3 s, so the laser is on while 1.5 s or more remain and off for
            // the rest, which gives 1.5 s on and then 1.5 s off.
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

            // The refill runs after the state has been chosen, so the frame that reaches zero
            // still shows the off animation. Any overshoot below zero is dropped rather than
            // carried into the next cycle.
            if (onTimer <= TimeSpan.Zero)
            {
                onTimer = TimeSpan.FromSeconds(3);
            }

        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draw the animation
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }
    }

}
