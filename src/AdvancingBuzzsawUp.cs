/*
 * Runs a saw blade that winds up in place and then slides along the Y axis. Update moves it
 * through three phases using spawnTimer and startTimer: one still second, then a spin that speeds
 * up over two seconds, then after startTimer's extra second a fast spin with steady vertical
 * travel that stop can halt. Draw renders the blade at Position with an unrotated arm sprite
 * beside it, and BoundingCircle is centered on that same point.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class AdvancingBuzzsawUp
    {
        /// <summary>
        /// Pixels per second. Update scales it by the frame's seconds, so at 60 frames per second
        /// each step is 2 pixels.
        /// </summary>
        private const float MoveSpeed = 120f;

        Texture2D texture;
        Texture2D arm;
        Vector2 origin;
        FaceDirection direction = FaceDirection.Left;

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

        public Vector2 velocity;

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

        /// <summary>
        /// Radians. It stays inside (-2π, 2π) because C# float % keeps the sign of the left
        /// operand.
        /// </summary>
        public float RotationAngle;
        public TimeSpan spawnTimer;
        public TimeSpan startTimer;
        public bool stop;

        /// <summary>
        /// Gets the bounding circle.
        /// </summary>
        public Circle BoundingCircle
        {
            get
            {
                return new Circle(Position, 36.363636f);
            }
        }


        public AdvancingBuzzsawUp(Level level, Vector2 position, TileCollision collision, string spriteSet)
        {
            this.level = level;
            this.position = position;
            this.collision = collision;
            // From 3 s down, the blade is still for the first second. It spins at 1 rad/s until 1
            // s remains, then at 2 rad/s until 0. After that, startTimer's 1 s runs before it
            // moves.
            spawnTimer = TimeSpan.FromSeconds(3); //Change # to adjust for how fast the buzz saw spawns outward
            startTimer = TimeSpan.FromSeconds(1); //Change # to adjust the speed of the blade
            stop = false;

            LoadContent(spriteSet);
        }


        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";

            texture = Level.Content.Load<Texture2D>(spriteSet + "BuzzsawMed");
            arm = Level.Content.Load<Texture2D>("Tiles/AdvancingArmUp");

            origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
        }

        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            spawnTimer -= gameTime.ElapsedGameTime;
            float milliseconds = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            // The bounds are half-open, so at most one of the first two branches runs in a frame.
            // For example, spawnTimer at exactly 1 s takes the 2 rad/s branch.
            if ((spawnTimer <= TimeSpan.FromSeconds(2)) && (spawnTimer > TimeSpan.FromSeconds(1)))
            {
                RotationAngle += elapsed * 1; //Adjust the number to make the sawblade spin faster/slower on spawn
                float circle = MathHelper.TwoPi;
                RotationAngle %= circle;
            }

            if ((spawnTimer <= TimeSpan.FromSeconds(1)) && (spawnTimer > TimeSpan.Zero))
            {
                RotationAngle += elapsed * 2; //Adjust the number to make the sawblade spin faster/slower on spawn
                float circle = MathHelper.TwoPi;
                RotationAngle %= circle;
            }

            // Once spawnTimer reaches zero it is clamped there, so this branch runs every later
            // frame: the 4 rad/s spin goes on and startTimer counts down.
            if (spawnTimer <= TimeSpan.Zero)
            {
                RotationAngle += elapsed * 4; //Adjust the number to make the sawblade spin faster/slower on spawn
                float circle = MathHelper.TwoPi;
                RotationAngle %= circle;
                startTimer -= gameTime.ElapsedGameTime;
                spawnTimer = TimeSpan.Zero;
            }

            // This is checked after the branch above in the same frame, so both rotations apply
            // once startTimer runs out. The angle gets +4 rad/s times elapsed, minus the frame's
            // milliseconds (about 16.7 at 60 fps), before the wrap.
            if (startTimer <= TimeSpan.Zero)
            {
                RotationAngle -= milliseconds;
                float circle = MathHelper.TwoPi;
                RotationAngle %= circle;

                if (!stop)
                {
                    // Travel is vertical only, with its sign taken from (int)direction. Position
                    // changes nowhere else.
                    velocity = new Vector2(0, (int)direction * MoveSpeed * elapsed);
                    position = position + velocity;
                }
                else
                {
                    velocity = new Vector2(0, 0);
                }

                startTimer = TimeSpan.Zero;
            }
            

            
        }

        /// <summary>
        /// Draws the saw blade.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The blade rotates about its own center, so Position is the blade center that
            // BoundingCircle also uses.
            spriteBatch.Draw(texture, Position, null, Color.White, RotationAngle, origin, 1, 0, 0.0f);
            
            spriteBatch.Draw(arm, new Vector2(Position.X - (texture.Width /2), Position.Y + (texture.Width / 2 - 10)), null, Color.White, 0, origin, 1, 0, 0.0f);
        }
    }
}
