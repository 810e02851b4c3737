/*
 * A conveyor tile that plays a looping belt animation. On each update it exposes a horizontal
 * per-frame displacement through Velocity for other code to apply. PlayerIsOn is a flag that
 * outside code sets.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace OCD
{
    class TravelatorRight
    {
        private Level level;

        private Vector2 position;

        // Animations
        private Animation travelRight;

        AnimationPlayer sprite;

        /// <summary>
        /// This is the distance in pixels to move this update, not pixels per second. Update
        /// rewrites it from MoveSpeed and the elapsed time.
        /// </summary>
        private Vector2 velocity;

        private TileCollision collision;

        // Boundaries
        private Rectangle localBounds;

        private const float MoveSpeed = 225f;

        // Variable called with outside value to determine whether the player is colliding with the object
        bool playerIsOn;

        public bool PlayerIsOn
        {
            get { return playerIsOn; }
            set { playerIsOn = value; }
        }

        public Level Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            get { return position; }
        }

        public Vector2 Velocity
        {
            get { return velocity; }
        }

        public Rectangle BoundingRectangle
        {
            get
            {
                // localBounds is nearly the full frame, so the rectangle is the frame offset by
                // the animation player's Origin from Position.
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        public TileCollision Collision
        {
            get { return collision; }
            set { collision = value; }
        }

        public TravelatorRight(Level level, Vector2 position, TileCollision collision, string spriteSet)
        {
            this.level = level;
            this.position = position;

            LoadContent(spriteSet);

        }

        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";
            // Loads the textures for the different animations
            travelRight = new Animation(Level.Content.Load<Texture2D>(spriteSet + "Travelator"), 0.02f, true, 5);

            this.sprite.PlayAnimation(travelRight);

            // Kill box calculated from texture dimensions
            int width = (int)(travelRight.FrameWidth * 0.99);
            // The width is trimmed to 99% and centred. A 100-pixel frame gives width 99 and left
            // (100 - 99) / 2 = 0 by integer division, while height and top keep the full frame.
            int left = (travelRight.FrameWidth - width) / 2;
            int height = (int)(travelRight.FrameHeight * 1.0);
            int top = travelRight.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }

        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // MoveSpeed is in pixels per second, so at 1/60 s elapsed the displacement is (3.75,
            // 0), and it always points right.
            velocity = new Vector2(MoveSpeed * elapsed, 0);

        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
                sprite.PlayAnimation(travelRight);

                // Draw the animation

                sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);

        }
    }

}
