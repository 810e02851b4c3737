/*
 * A buzzsaw that slides vertically at 120 px/s while spinning, and reverses when the tiles ahead
 * are impassable. Update spins the blade and probes the tile row at its leading edge. It then
 * either moves or stops and starts a short wait, and when the wait runs out the direction is
 * negated. Draw puts the spinning blade at Position with an unrotated cap over its centre.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    internal class VerticalBuzzsaw
    {
        /// <summary>
        /// Pause in seconds between stopping at a wall and reversing.
        /// </summary>
        private const float MaxWaitTime = 0.01f;
        private const float MoveSpeed = 120.0f;
        Texture2D cap;
        Texture2D texture;
        Vector2 origin;
        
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

        public float RotationAngle;
        private FaceDirection direction = FaceDirection.Left;
        public FaceDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }
        private float waitTime;
        private TileCollision collision;
        public TileCollision Collision
        {
            get { return collision; }
            set { collision = value; }
        }
        public Circle BoundingCircle
        {
            get
            {
                return new Circle(Position, 25.0f);
            }
        }

        public VerticalBuzzsaw(Level level, Vector2 position, TileCollision collision, string spriteSet)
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
            origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);
        }

        public void Update(GameTime gameTime)
        {
            float deltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            float deltaMilliseconds = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            // The angle decreases by one radian per millisecond and is wrapped into a single turn.
            RotationAngle -= deltaMilliseconds;
            
            const float radWrap = MathHelper.TwoPi;
            RotationAngle %= radWrap;

            // Probes the leading edge, half a texture ahead in the travel direction. For example,
            // if direction's value is 1, Position is (100, 200) and the texture is 50 px tall, y
            // is 225 and ty is floor(225/30)-1=6. Row 7 is then tested in columns 1 to 3 around
            // tx=2.
            float y = Position.Y + texture.Height / 2 * (int)direction;
            int ty = (int)Math.Floor(y / Tile.Height) - (int)direction;
            int tx = (int)Math.Floor(Position.X / Tile.Width);

            if (waitTime > 0)
            {
                waitTime = Math.Max(0.0f, waitTime - (float)gameTime.ElapsedGameTime.TotalSeconds);
                if (waitTime <= 0.0f)
                {
                    // Flips by negating direction's integer value, so the next probe looks the
                    // other way.
                    direction = (FaceDirection)(-(int)direction);
                }
            }
            else
            {
                // Checks the tile straight ahead and the tiles diagonally ahead on both sides, so
                // a wall in any of them stops the saw.
                if (Level.GetCollision(tx - (int)direction, ty + (int)direction) == TileCollision.Impassable ||
                    level.GetCollision(tx, ty + (int)direction) == TileCollision.Impassable ||
                    level.GetCollision(tx + (int)direction, ty + (int)direction) == TileCollision.Impassable)
                {
                    // Velocity is zeroed so that Velocity reads zero during the pause.
                    velocity = new Vector2(0f, 0.0f);
                    waitTime = MaxWaitTime;
                }
                else
                {
                    velocity = new Vector2(0,(int)direction * MoveSpeed * deltaTime);
                   position += velocity;
                }
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, null, Color.White, RotationAngle, origin, 1f, SpriteEffects.None, 0f);
            // The position adds half the texture and subtracts half the cap, and the saw origin
            // then subtracts half the texture again, which leaves the cap roughly centred on
            // Position.
            spriteBatch.Draw(cap, new Vector2(Position.X + texture.Width / 2 -cap.Width / 2, Position.Y + texture.Height / 2 - cap.Height / 2), 
                null, Color.White, 0f, origin, 1f, SpriteEffects.None, 0f);

        }

    }
}
