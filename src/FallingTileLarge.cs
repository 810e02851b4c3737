/*
 * A platform tile that bobs on a sine wave while idle and drops once the player stands on it.
 * Another part of the game sets PlayerIsOn. Update then marks the tile as falling, swaps to the
 * one-frame fall animation and moves basePosition along the facing direction, slowly at first and
 * then fast once a 1.5 second wait runs out. The drawn and collided position is basePosition plus
 * the current bounce offset, so the bob freezes at whatever offset it had when the player stepped
 * on. This class never clears falling.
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
    class FallingTileLarge
    {
        #region Fields

        public Animation fall;
        public Animation notFall;
        public AnimationPlayer sprite;
        private Vector2 origin;

        private FaceDirection direction = FaceDirection.Right;
        private float bounce;
        /// <summary>
        /// Seconds of slow sinking before the fall speeds up. It counts down only while falling,
        /// and nothing here resets it.
        /// </summary>
        private float waitTime = 1.5f;

        Vector2 basePosition;
        Level level;

        Vector2 velocity;

        public bool falling;
        private bool playerIsOn;

        TileCollision collision;
        Rectangle localBounds;

        #endregion

        #region Properties

        public Level Level { get { return level; } }
        public Vector2 Position
        {
            get { return basePosition + new Vector2(0.0f, bounce); }
        }
        public Vector2 Velocity { get { return velocity; } }
        public bool PlayerIsOn
        {
            get { return playerIsOn; }
            set { playerIsOn = value; }
        }
        private float MoveSpeed;
        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - origin.X) + localBounds.X;
                // The top edge is measured a full fall-frame height above Position rather than
                // from origin, and localBounds covers exactly one fall frame.
                int top = (int)Math.Round(Position.Y - fall.FrameHeight) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }
        public FaceDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }
        public TileCollision Collision
        {
            get { return collision; }
            set { collision = value; }
        }

        #endregion

        public FallingTileLarge(Level level, Vector2 position, TileCollision collision, string spriteSet)
        {
            this.level = level;
            this.basePosition = position;
            this.collision = collision;
            falling = false;

            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";
            notFall = new Animation(Level.Content.Load<Texture2D>(spriteSet + "MovableFalling0"), 0.05f, true, 2);
            fall = new Animation(Level.Content.Load<Texture2D>(spriteSet + "MovableFalling"), 0.1f, false,1);

            origin = new Vector2(fall.FrameWidth / 2f, fall.FrameHeight / 2f);

            sprite.PlayAnimation(notFall);

            localBounds = new Rectangle(0, 0, fall.FrameWidth, fall.FrameHeight);
        }

        public void Update(GameTime gameTime)
        {
            #region Position Fall
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (!PlayerIsOn)
            {
                // The phase shifts with X, so neighbouring tiles bob out of step. The amplitude is
                // a quarter of the frame height, so a 40-pixel frame swings 10 pixels up and down
                // every 2π/3 seconds, about 2.1 s.
                double t = gameTime.TotalGameTime.TotalSeconds * 3.0 + Position.X * (-0.75f);
                bounce = (float)Math.Sin(t) * 0.25f * fall.FrameHeight;
            }

            #endregion
            if (PlayerIsOn)
            {
                falling = true;
                sprite.PlayAnimation(fall);
            }
            if (falling)
            {
                if (waitTime > 0)
                {
                    MoveSpeed = 50f;
                    // Clamped at zero so the check below fires in this same frame. At 50 px/s, the
                    // 1.5 second wait sinks the tile about 75 pixels before the speed jumps to 500
                    // px/s.
                    waitTime = Math.Max(0.0f, waitTime - (float)gameTime.ElapsedGameTime.TotalSeconds);
                }
                if (waitTime <= 0.0f)
                {
                    MoveSpeed = 500f;
                }
                // Velocity is a per-frame displacement, and its sign follows the integer value of
                // direction.
                velocity = new Vector2(0.0f, (int)this.direction * MoveSpeed * elapsed);
                this.basePosition += velocity;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }
    }
}
