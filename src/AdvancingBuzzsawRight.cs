/*
 * A buzzsaw hazard that spins up in place and then travels sideways. Update runs two countdowns in
 * order: spawnTimer (3 s) drives a staged spin-up, and once it reaches zero startTimer (1 s)
 * counts down before movement begins. Draw renders the rotating saw and an unrotated arm above it,
 * both flipped horizontally.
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
    class AdvancingBuzzsawRight
    {
        #region constants

        // Constants for controlling horizontal movement
        private const float MoveSpeed = 120f;
        #endregion

        Texture2D texture;
        Texture2D arm;
        Vector2 origin;

        Level level;

        public Level Level
        {
            get { return level; }
        }

        Vector2 position;

        public Vector2 Position
        {
            get { return position; }
        }

        FaceDirection direction = FaceDirection.Left;

        public FaceDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        public Vector2 velocity;

        public Vector2 Velocity
        {
            get { return velocity; }
        }

        public float RotationAngle;

        public TimeSpan spawnTimer;
        public TimeSpan startTimer;

        public bool stop;

        private TileCollision collision;

        public TileCollision Collision
        {
            get { return collision; }

            set { collision = value; }
        }

        public Circle BoundingCircle
        {
            get { return new Circle(Position, 25f); }
        }
        
        public AdvancingBuzzsawRight(Level level, Vector2 position, TileCollision collision, String spriteSet)
        {
            this.level = level;
            this.position = position;
            this.collision = collision;
            spawnTimer = TimeSpan.FromSeconds(3.0f);
            startTimer = TimeSpan.FromSeconds(1.0f);
            stop = false;

            // Must run last, because LoadContent reads Level.Content and so level has to be set
            // first.
            LoadContent(spriteSet);
        }

        public void LoadContent(String spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";

            texture = Level.Content.Load<Texture2D>(spriteSet + "Buzzsaw");
            arm = Level.Content.Load<Texture2D>("Tiles/AdvancingArm");

            origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);

        }

        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            spawnTimer -= gameTime.ElapsedGameTime;

            float milliseconds = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            // Spin stages by remaining spawnTimer: still for the first second, then −1 rad/s, −2
            // rad/s below 1 s, and −4 rad/s at zero. C#'s % keeps the dividend's sign, so each
            // wrap leaves the angle within one turn.
            if (spawnTimer <= TimeSpan.FromSeconds(2.0f) && spawnTimer > TimeSpan.FromSeconds(1.0f))
            {
                RotationAngle -= elapsed;
                float circle = MathHelper.Pi * 2.0f;
                RotationAngle %= circle;
            }
            if (spawnTimer <= TimeSpan.FromSeconds(1.0f) && spawnTimer > TimeSpan.Zero)
            {
                RotationAngle -= elapsed *2.0f;
                float circle = MathHelper.Pi * 2.0f;
                RotationAngle %= circle;
            }
            if (spawnTimer <= TimeSpan.Zero)
            {
                RotationAngle -= elapsed * 4.0f;
                float circle = MathHelper.Pi * 2.0f;
                RotationAngle %= circle;
                startTimer -= gameTime.ElapsedGameTime;
                // Clamping to zero keeps this branch running every later frame, so the −4 rad/s
                // spin continues during movement.
                spawnTimer = TimeSpan.Zero;
            }

            if (startTimer <= TimeSpan.Zero)
            {
                // Adds the frame's elapsed milliseconds as radians (about 16.7 at 60 fps) on top
                // of the −4 rad/s above, then wraps.
                RotationAngle += milliseconds;
                float circle = MathHelper.Pi * 2.0f;
                RotationAngle %= circle;

                // When stop is set, the saw holds its position and reports zero velocity.
                if (!stop)
                {
                    velocity = new Vector2((int)direction * MoveSpeed * elapsed, 0);
                    position = position + velocity;
                }
                else
                {
                    velocity = new Vector2(0, 0);
                }
                // Clamped so that this branch stays active on every later frame.
                startTimer = TimeSpan.Zero;
            }

        }
        
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, null, Color.White, RotationAngle, origin, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
            // The arm is offset from the saw's centre by (texture.Width/2 − 8, −texture.Height/2 −
            // 15) and drawn with the saw's origin, not its own. A 64-pixel square saw would give
            // 24 px right and 47 px up before that origin is subtracted.
            spriteBatch.Draw(arm, new Vector2(Position.X + (texture.Width / 2-8), Position.Y - texture.Height / 2-15.0f), null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
        }
    }
}
