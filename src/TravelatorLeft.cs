/*
 * A conveyor-belt tile that plays a looping five-frame strip at 0.02 s per frame and exposes a
 * rightward per-frame step as Velocity. Update only refreshes that step; this class never applies
 * it to anything, and PlayerIsOn is set from outside. The tile's own position is fixed at
 * construction.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OCD
{
    class TravelatorLeft
    {
        #region Fields
        private const float MoveSpeed = 225.0f;

        Level level;
        Vector2 position;

        Animation travelLeft;
        AnimationPlayer sprite;

        Vector2 velocity;

        TileCollision collision;

        Rectangle localBounds;

        private bool playerIsOn;

        #endregion

        #region Properties

        public Level Level { get { return level; } }
        public Vector2 Position { get { return position; } }
        public Vector2 Velocity { get { return velocity; } }
        public bool PlayerIsOn
        {
            get { return playerIsOn; }
            set { playerIsOn = value; }
        }
        public Rectangle BoundingRectangle
        {
            get
            {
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
        #endregion

        public TravelatorLeft(Level level, Vector2 position, TileCollision collision, string spriteSet)
        {
            this.level = level;
            this.position = position;

            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            // Load Sprites
            spriteSet = "Tiles/" + spriteSet + "/";
            travelLeft = new Animation(Level.Content.Load<Texture2D>(spriteSet + "Travelator"), 0.02f, true, 5);

            sprite.PlayAnimation(travelLeft);

            // Calculate bounds within texture size.
            int width = (int)(travelLeft.FrameWidth * 0.99);
            // Width is 99% of a frame, truncated, and the slack is split on both sides. A
            // 200-pixel frame gives width 198 and offset 1, while a 100-pixel frame gives 99 and
            // offset 0.
            int sideOffset = (travelLeft.FrameWidth - width) / 2;
            int height = travelLeft.FrameHeight;
            // Top is FrameHeight minus the full height, so it is always 0 and the bounds span the
            // whole frame height.
            localBounds = new Rectangle(sideOffset, travelLeft.FrameHeight - height, width, height);
        }
        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // This is a per-frame displacement, not a speed. At 60 fps (elapsed about 0.0167 s) it
            // is 225 × 0.0167 ≈ 3.75 pixels in +X.
            velocity = new Vector2(MoveSpeed * elapsed, 0.0f);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.PlayAnimation(travelLeft);
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }
    }
}
