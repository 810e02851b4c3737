/*
 * A saw hazard that waits after it is created, spins up in stages and then slides sideways along
 * its facing direction until stop is set. Update runs two countdowns in sequence, spawnTimer and
 * then startTimer, and the rotation speed steps up as they run down. Once both have run out, the
 * saw moves every frame. Draw renders the spinning blade plus a fixed arm far to its left, and
 * BoundingCircle gives other code a hit area around Position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class AdvancingBuzzsaw
    {
        #region Fields
        /// <summary>
        /// Pixels per second, scaled by elapsed seconds in Update, so at 60 updates a second each
        /// step is 120 * 1/60 = 2 pixels.
        /// </summary>
        const float MoveSpeed = 120.0f;

        Texture2D texture;
        Texture2D arm;
        /// <summary>
        /// Set to the blade's texture centre so the blade spins about its middle; Draw also reuses
        /// it for the arm.
        /// </summary>
        Vector2 origin;

        Level level;

        Vector2 position;
        /// <summary>
        /// Holds this frame's displacement, already multiplied by elapsed, not a per-second speed;
        /// it is zeroed while stop is true.
        /// </summary>
        public Vector2 velocity;


        TileCollision collision;
        /// <summary>
        /// Radians, kept inside (-2π, 2π) by the modulo after each change.
        /// </summary>
        public float RotationAngle;
        //timers to activate the saw
        public TimeSpan spawnTimer;
        /// <summary>
        /// Counts down only after spawnTimer has reached zero, so the two timers run back to back,
        /// 3 s then 1 s.
        /// </summary>
        public TimeSpan startTimer;
        //stops the advancing 
        public bool stop;
        #endregion
        #region Properties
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

        FaceDirection direction = FaceDirection.Right;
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

        //Circle used to hit something
        public Circle BoundingCircle
        {
            get
            {
                // A new circle each call, with a fixed radius of 25 that does not depend on the
                // texture size.
                return new Circle(Position, 25);
            }

        }
        #endregion
        #region Intis
        public AdvancingBuzzsaw(Level level, Vector2 position, TileCollision collision, string spriteSet)
        {
            this.level = level;
            this.position = position;
            this.collision = collision;
            //4 seconds after level starts it activates
            spawnTimer = TimeSpan.FromSeconds(3);
            startTimer = TimeSpan.FromSeconds(1); 
            stop = false;

            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            // Turns the sprite set name into a folder path for the blade; the arm always comes
            // from the same shared path.
            spriteSet = "Tiles/" + spriteSet + "/";
            texture = Level.Content.Load<Texture2D>(spriteSet + "Buzzsaw");
            arm = Level.Content.Load<Texture2D>("Tiles/" + "AdvancingArm");
            origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
        }
        #endregion

        #region Update
        public void Update(GameTime gameTime)
        {
            //get seconds since last frame
            float elapsed =
                (float)gameTime.ElapsedGameTime.TotalSeconds;

            //count down timer
            spawnTimer -= gameTime.ElapsedGameTime;

            // Used only in the moving phase below, where it is subtracted from the angle.
            float milliseconds =
                (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            //at fist rotate slowly
            if (spawnTimer <= TimeSpan.FromSeconds(2) && spawnTimer > TimeSpan.FromSeconds(1))
            {
                // While spawnTimer falls from 3 s to 2 s, none of these branches match, so the
                // blade stays still for the first second.
                RotationAngle += 1 * elapsed;
                float circle = MathHelper.Pi * 2;
                RotationAngle %= circle;
            }
            //last second of the countdown, rotate faster
            if (spawnTimer <= TimeSpan.FromSeconds(1) && spawnTimer > TimeSpan.Zero)
            {
                RotationAngle += 2 * elapsed;
                float circle = MathHelper.Pi * 2;
                RotationAngle %= circle;
            }
            //countdown over, rotate fast
            if (spawnTimer <= TimeSpan.Zero)
            {
                // From here on, this branch runs every frame, because spawnTimer is pinned at zero
                // below.
                RotationAngle += 4 * elapsed;
                float circle = MathHelper.Pi * 2;
                RotationAngle %= circle;
                startTimer -= gameTime.ElapsedGameTime;
                // Clamping to zero stops spawnTimer from running further negative, so the two
                // timers never overlap.
                spawnTimer = TimeSpan.Zero;
            }
            if (startTimer <= TimeSpan.Zero)
            {
                // Runs in the same frame as the 4 rad/s branch above. At 1/60 s, the angle gains
                // 0.067 and then loses 16.67, a net change of about -16.6 radians before the
                // modulo.
                RotationAngle -= milliseconds;
                float circle = MathHelper.Pi * 2;
                RotationAngle %= circle;

                if (!stop)
                {
                    // The integer value of Direction multiplies the step, so its sign decides
                    // whether the saw moves left or right.
                    velocity = new Vector2((int)Direction * MoveSpeed * elapsed, 0);
                    position = position + velocity;
                }
                else
                {
                    velocity = new Vector2(0.0f, 0.0f);
                }  
                // Pinned at zero so that this branch keeps running every later frame.
                startTimer = TimeSpan.Zero;
            }
        }

        #endregion

        #region Drawing
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, null, Color.White, RotationAngle, origin, 1.0f, SpriteEffects.None, 0f);
            // The arm is not rotated and uses the blade's origin. For a 64-pixel-wide blade, it is
            // drawn 1280 - 32 - 8 = 1240 pixels left of Position and 32 + 15 pixels above it.
            spriteBatch.Draw(arm, new Vector2(Position.X - (1280 - (texture.Width/2) - 8), Position.Y - (texture.Height/2) - 15), null, Color.White, 0, origin, 1.0f, SpriteEffects.None, 0f);
            
        }
        #endregion
    }
}
