#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace OCD
{
    /// <summary>
    /// The Buzzsaw which spins endlessly on its path, paceing back and forth.
    /// </summary>
    class HorizontalBuzzsaw
    {
        #region Fields
        /// <summary>
        /// Pause in seconds against a wall before the saw turns around.
        /// </summary>
        const float MaxWaitTime = 0.01f;
        /// <summary>
        /// Speed in pixels per second, scaled by frame time. At 60 fps that is 2 px per frame.
        /// </summary>
        const float MoveSpeed = 120.0f;

        Texture2D cap;
        Texture2D texture;
        Vector2 origin;

        public float RotationAngle;        

        FaceDirection direction = FaceDirection.Left;

        Level level;

        Vector2 position;

        Vector2 velocity;

        TileCollision collision;

        float waitTime;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the level which owns this HorizontalBuzzsaw.
        /// </summary>
        public Level Level
        {
            get { return level; }
        }

        /// <summary>
        /// Gets the position of the buzzsaw in world space.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
        }
        
        /// <summary>
        /// Gets the buzzsaw's velocity.
        /// </summary>
        public Vector2 Velocity
        {
            get { return velocity; }
        }

        /// <summary>
        /// Gets or sets the faced direction of this sprite.
        /// </summary>
        public FaceDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        /// <summary>
        /// Gets or sets the collision behaviour of the HorizontalBuzzsaw.
        /// </summary>
        public TileCollision Collision
        {
            get { return collision; }
            set { collision = value; }
        }

        /// <summary>
        /// Gets the Buzzsaw's bounding circle in its current position.  Used for collisions.
        /// </summary>
        public Circle BoundingCircle
        {
            get
            {
                // The radius is fixed at 25 and does not depend on the texture size.
                return new Circle(Position, 25.0f);
            }
        }

        #endregion
        public HorizontalBuzzsaw(Level level, Vector2 position, TileCollision collision, string spriteSet)
        {
            this.level = level;
            this.position = position;

            this.collision = collision;
            LoadContent(spriteSet);
        }
        #region Content
        /// <summary>
        /// Loads the Buzzsaw texture.
        /// </summary>
        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";
            // Load textures.
            texture = Level.Content.Load<Texture2D>(spriteSet + "Buzzsaw");

            cap = Level.Content.Load<Texture2D>("Tiles/SawCap");

            origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);
        }
        #endregion

        #region Update and Draw

        /// <summary>
        /// Spins the buzzsaw and moves it back and forth between walls.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            float deltaMilliseconds = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            // Rotate Right
            RotationAngle -= (deltaMilliseconds);

            float circle = MathHelper.TwoPi;

            // The remainder keeps the angle within one turn. Because the angle only decreases, it
            // stays between −2π and 0.
            RotationAngle = RotationAngle % circle;    

            // Process Horizontal Buzzsaw
            float x = Position.X + texture.Width / 2 * (int)direction;
            // Subtracting the direction here and adding it back in the check below makes the probe
            // test the column that holds the leading edge.
            int tileX = (int)Math.Floor(x / Tile.Width) - (int)direction;

            int tileY = (int)Math.Floor(Position.Y / Tile.Height);

            // Calculate velocity.
            if (waitTime > 0)
            {
                // waiting so decrement timer.
                waitTime = Math.Max(0.0f, waitTime - (float)gameTime.ElapsedGameTime.TotalSeconds);
                // Direction flips only after the wait runs out, so the saw sits still for
                // MaxWaitTime at each wall.
                if (waitTime <= 0.0f)
                {
                    // Then turn around.
                    direction = (FaceDirection)(-(int)direction);

                }
            }
            else
            {
                // Both solid walls and platforms turn the saw around. Passable tiles let it keep
                // moving.
                if (Level.GetCollision(tileX + (int)direction, tileY) == TileCollision.Impassable || Level.GetCollision(tileX + (int)direction, tileY) == TileCollision.Platform)
                {
                    // Have bumped into a wall, so stop.
                    velocity = new Vector2(0, 0);

                    waitTime = MaxWaitTime;
                }
                else
                {
                    // Move in the current direction.
                    velocity = new Vector2((int)direction * MoveSpeed * elapsed, 0);
                    // Moving Horizontally
                    position += velocity;
                }
            }
        }

        /// <summary>
        /// Draws the buzzsaw and its cap.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, null, Color.White, RotationAngle, origin, 1.0f, SpriteEffects.None, 0f);
            // The cap uses the saw's origin. Position + width/2 − capWidth/2 − width/2 leaves the
            // cap centred on Position, given even texture sizes.
            spriteBatch.Draw(cap, new Vector2(Position.X + texture.Width / 2 - cap.Width / 2, Position.Y + texture.Height / 2 - cap.Height / 2), null, Color.White, 0f, origin, 1.0f, SpriteEffects.None, 0f);
        }

        #endregion
    }
}
