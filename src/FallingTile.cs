/*
 * A platform tile that bobs on a sine wave until the player stands on it, then drops, slowly for
 * half a second and then fast. The PlayerIsOn flag is set from outside. Once Update sees it,
 * falling latches true, the falling animation starts and basePosition moves each update. Position
 * adds the bob offset to basePosition and is used for drawing and for the bounding box.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    internal class FallingTile
    {
        public Animation fall;
        public Animation notFall;
        public AnimationPlayer sprite;

        private Vector2 origin;
        private float bounce;
        /// <summary>
        /// Seconds of slow fall at 50 px/s before the tile switches to 500 px/s.
        /// </summary>
        private float waitTime = 0.5f;
        private FaceDirection direction = FaceDirection.Right;

        private Vector2 basePosition;
        private Level level;

        public Level Level
        {
            get { return level; }
        }
        public Vector2 Position
        {
            get { return basePosition + new Vector2(0.0f, bounce); }
        }

        private Vector2 velocity;
        public Vector2 Velocity
        {
            get { return velocity; }
        }

        public bool falling;

        private bool playerIsOn = false;
        public bool PlayerIsOn
        {
            get { return playerIsOn; }
            set { playerIsOn = value; }
        }
        private TileCollision collision;

        public Rectangle BoundingRectangle
        {
            // The box is one frame wide, centred horizontally on Position, with its bottom edge at
            // Position.Y; for example, a 40x30 frame at (100, 200) gives left 80 and top 170.
            get
            {
                int left = (int)Math.Round(Position.X - origin.X) + localBounds.X;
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

        private Rectangle localBounds;

        private float MoveSpeed;
        public FallingTile(Level level, Vector2 position, TileCollision collision, string spriteSet)
        {
            this.level = level;
            basePosition = position;
            this.collision = collision;
            falling = false;
            LoadContent(spriteSet);
        }
        
        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";

            notFall = new Animation(Level.Content.Load<Texture2D>(spriteSet + "MovableFalling0"), 0.05f, true, 2);
            fall = new Animation(Level.Content.Load<Texture2D>(spriteSet + "MovableFalling"), 0.1f, false, 1);
            origin = new Vector2(fall.FrameWidth / 2f, fall.FrameHeight / 2f);

            sprite.PlayAnimation(notFall);

            localBounds = new Rectangle(0, 0, fall.FrameWidth, fall.FrameHeight);
        }

        public void Update(GameTime gameTime)
        {
            float deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;

            
            // While the player stands on the tile the bob stops updating, so it keeps its last
            // offset.
            if (!PlayerIsOn)
            {
                const float bounceHeight = 0.25f;
                const float bounceRate = 3.0f;
                const float bounceSync = -0.75f;

                // The -0.75 rad per pixel of X staggers the phase so neighbouring tiles do not bob
                // in step; the amplitude is a quarter of the frame height, for example 7.5 px for
                // a 30 px frame.
                double t = gameTime.TotalGameTime.TotalSeconds * bounceRate + Position.X * bounceSync;
                bounce = (float)Math.Sin(t) * bounceHeight * fall.FrameHeight;
            }

            if (playerIsOn == true)
            {
                // Nothing in this class clears falling, so the tile keeps moving after the player
                // leaves it.
                falling = true;
                sprite.PlayAnimation(fall);
            }

            if (falling)
            {

                if (waitTime > 0)
                {
                    MoveSpeed = 50f;
                    waitTime = Math.Max(0.0f, waitTime - (float)gameTime.ElapsedGameTime.TotalSeconds);
                }

                if (waitTime <= 0.0f)
                {
                    MoveSpeed = 500f;
                }

                // Pixels per update are speed times elapsed seconds, signed by direction's integer
                // value; at 60 updates per second that is about 0.83 px during the wait and 8.3 px
                // after.
                velocity = new Vector2(0, (int)direction * MoveSpeed * deltaTime);

                basePosition += velocity;
            }

        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }
    }
}
