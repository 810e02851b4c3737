/*
 * Moves a saw blade up and down between impassable tiles. Each Update spins it and, when not
 * waiting, checks the tile row at its leading edge across three columns. A hit stops it and starts
 * a short wait, after which direction is negated and travel resumes the other way. Draw shows the
 * spinning blade with a fixed cap on top.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class VerticalBuzzsawDown
    {
        /// <summary>
        /// In seconds. At 60 frames per second a single frame already exceeds it, so the saw pauses
        /// for one frame before reversing.
        /// </summary>
        private const float MaxWaitTime = .01f;
        private const float MoveSpeed = 120f;

        Texture2D cap;
        Texture2D texture;
        Vector2 origin;
        FaceDirection direction = FaceDirection.Right;

        private Level level;

        public Level Level
        {
            get { return level; }
        }

        private Vector2 position;

        public Vector2 Position
        {
            get { return position; }
        }

        private Vector2 velocity;

        public Vector2 Velocity
        {
            get { return velocity; }
        }

        public FaceDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        private TileCollision collision;
        public TileCollision Collision
        {
            get { return collision; }
            set { collision = value; }
        }

        float waitTime;

        /// <summary>
        /// Gets the bounding circle.
        /// </summary>
        public Circle BoundingCircle
        {
            get
            {
                return new Circle(Position, 25);
            }
        }

        public float RotationAngle;


        public VerticalBuzzsawDown(Level level, Vector2 position, TileCollision collision, string spriteSet)
        {
            this.level = level;
            this.position = position;
            this.collision = collision;

            LoadContent(spriteSet);
        }


        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";

            cap = Level.Content.Load<Texture2D>("Tiles/SawCap");
            texture = Level.Content.Load<Texture2D>(spriteSet + "Buzzsaw");

            origin = new Vector2(texture.Width / 2f, texture.Height / 2f);

        }

        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            float deltaMilliseconds = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            // Subtracts the frame's milliseconds as radians (about 16.7 at 60 fps), then wraps
            // into (-2π, 2π).
            RotationAngle -= deltaMilliseconds;
            float circle = MathHelper.TwoPi;
            RotationAngle %= circle;

            // y is the blade's leading edge: half the texture height ahead of its center in the
            // direction of travel.
            float y = Position.Y + ((texture.Height / 2) * (int)direction);
            // The - direction here is undone by the + direction in the collision test. The row
            // actually tested is floor(y / Tile.Height), the row that holds the leading edge.
            int tileY = (int)Math.Floor(y / Tile.Height) - (int)direction;

            int tileX = (int)Math.Floor(Position.X / Tile.Width);

            if (waitTime > 0)
            {
                waitTime = Math.Max(0.0f, waitTime - (float)gameTime.ElapsedGameTime.TotalSeconds);
                if (waitTime <= 0.0f)
                {

                    // The flip happens on the frame the wait ends, with no movement that frame.
                    // Motion in the new direction starts on the next Update.
                    direction = (FaceDirection)(-(int)direction);
                }
            }
            else
            {
                // Tests the saw's own column and one column to each side of it. If any one is
                // impassable, the saw stops.
                if (Level.GetCollision(tileX - (int)direction, tileY + (int)direction) == TileCollision.Impassable || level.GetCollision(tileX, tileY + (int)direction) == TileCollision.Impassable || level.GetCollision(tileX + (int)direction, tileY + (int)direction) == TileCollision.Impassable)
                {
                    velocity = new Vector2(0, 0);
                    waitTime = MaxWaitTime;
                }
                else
                {
                    // Only the Y component changes, so the saw's column stays fixed.
                    velocity = new Vector2(0, (int)direction * MoveSpeed * elapsed);
                    position = position + velocity;
                }
            }
        }

        /// <summary>
        /// Draws the saw blade.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {  
            // The blade rotates about its center, so Position is the blade center that
            // BoundingCircle uses.
            spriteBatch.Draw(texture, Position, null, Color.White, RotationAngle, origin, 1, 0, 0.0f);
            spriteBatch.Draw(cap, new Vector2(Position.X + (texture.Width / 2) - (cap.Width / 2), Position.Y + (texture.Height / 2) - (cap.Height / 2)), null, Color.White, 0, origin, 1, 0, 0.0f);

        }
    }
}
