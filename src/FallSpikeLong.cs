using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace OCD
{
    /// <summary>
    /// Numeric values double as a vertical sign: multiplying by Right (1) moves down the screen, by
    /// Left (-1) moves up.
    /// </summary>
    enum FaceDirection
    {
        Left = -1,
        Right = 1,
    }


    /// <summary>
    /// Falling spike block. Cycle: idle facing Right until the player enters TriggerRectangle,
    /// fall, wait out waitTime after landing, flip to Left and rise until a solid tile is hit, then
    /// flip back to Right and idle.
    /// </summary>
    class FallSpikeLong
    {
        // Angle of the eye, which turns to follow the player
        private float cameraAngle = MathHelper.ToRadians(90f);
        private const float cameraTurnSpeed = 0.025f;
        // Constants for controlling vertical movement
        private const float MoveSpeedDown = 400.0f;
        /// <summary>
        /// Rising is about a third of the falling speed, so the block drops hard and climbs back
        /// slowly.
        /// </summary>
        private const float MoveSpeedUp = 130.0f;
        FaceDirection direction = FaceDirection.Right;
        // Texture2D Used For Drawing Sprite
        Texture2D texture;
        Texture2D eye;
        Vector2 origin;
        public SoundEffect thwomp; // Sound effect played when it lands

        Level level;

        // Position in world space of the center of this tile.
        Vector2 position;
        Vector2 velocity;

        // Collision type of this tile.
        TileCollision collision;

        // Bounds of this tile within its texture.
        Rectangle localBounds;
        bool falling;
        /// <summary>
        /// Countdown after landing; the sound, the vibration and the return upward are all keyed to
        /// its value, so it must be reset to 0.3s before the next fall.
        /// </summary>
        public TimeSpan waitTime;

        /// <summary>
        /// Gets the level which owns this tile.
        /// </summary>
        public Level Level
        {
            get { return level; }
        }

        /// <summary>
        /// Gets the position in world space of the center of this tile.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
        }

        /// <summary>
        /// Gets this tile's movement velocity.
        /// </summary>
        public Vector2 Velocity
        {
            get { return velocity; }
        }

        /// <summary>
        /// Gets or sets the current direction of this tile, either -1 or 1.
        /// </summary>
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
        /// <summary>
        /// Get the bounding rectangle of this tile in world space.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - origin.Y) + localBounds.Y;

                // Five pixels taller than the sprite, so the platform pass below treats tiles just
                // under the block as overlapping.
                return new Rectangle(left, top, localBounds.Width, localBounds.Height + 5);
            }
        }


        /// <summary>
        /// Get the slightly smaller bounding rectangle of this tile in world space.
        /// </summary>
        public Rectangle KillRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - origin.Y) + localBounds.Y;

                // Inset 8px on each side, 6px at the top and 18px at the bottom compared with the
                // sprite, so a graze of the outer pixels does not count as a hit.
                return new Rectangle(left + 8, top + 6, localBounds.Width - 16, localBounds.Height - 24);
            }
        }

        /// <summary>
        /// Rectangle triggering the tile.
        /// </summary>
        public Rectangle TriggerRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - origin.Y) + localBounds.Y;

                // Spans the texture width and reaches 300px down from the block's top edge. With
                // 30px tile rows that is 10 rows, and the block's own height is part of it.
                return new Rectangle(left, top, texture.Width, 300);
            }
        }

        /// <summary>
        /// Constructs a new falling spike.
        /// </summary>
        public FallSpikeLong(Level level, Vector2 position, TileCollision collision)
        {
            this.level = level;
            this.position = position;
            this.collision = collision;
            falling = false;
            waitTime = TimeSpan.FromSeconds(0.3);
            // The textures must be loaded before any rectangle property runs, since each one reads
            // texture or localBounds.
            LoadContent();
        }

        /// <summary>
        /// Loads the sprites and sounds.
        /// </summary>
        public void LoadContent()
        {
            texture = Level.Content.Load<Texture2D>("Tiles/ThwompLarge");
            eye = Level.Content.Load<Texture2D>("Tiles/ThwompEyeLarge");
            // Set origin so middle needs to be the 0,0 
            origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);

            thwomp = Level.Content.Load<SoundEffect>("Sounds/Thwomp");
            // Calculate bounds within texture size.
            int width = (int)(texture.Width * 1.0);
            // The scale factors are 1.0, so localBounds covers the whole texture with a left and
            // top of 0.
            int left = (texture.Width - width) / 2;
            int height = (int)(texture.Height * 1.0);
            int top = texture.Height - height;
            localBounds = new Rectangle(left, top, width, height);
        }


        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // The eye aims at half a jump frame above the player's Position, which keeps it
            // looking at the body rather than the feet.
            cameraAngle = TurnToFace(Position, new Vector2(
                    level.Player.Position.X, level.Player.Position.Y - level.Player.jumpAnimation.FrameHeight / 2),
                    cameraAngle, cameraTurnSpeed);

            Rectangle bounds = BoundingRectangle;
            // Tiles here are 40px wide and 30px high, so for example bounds.Left 85 gives column 2
            // and bounds.Bottom 95 gives last row ceil(95/30)-1 = 3.
            int leftTile = (int)Math.Floor((float)bounds.Left / Tile.Width);
            int rightTile = (int)Math.Ceiling((float)bounds.Right / Tile.Width) - 1;

            int topTile = (int)Math.Floor((float)bounds.Top / Tile.Height);
            int bottomTile = (int)Math.Ceiling((float)bounds.Bottom / Tile.Height) - 1;

            // Takes the block's leading edge: the bottom when it faces Right (down), the top when
            // it faces Left (up).
            float y = (Position.Y + texture.Height / 2 * (int)direction);
            // Subtracting direction and then adding it again in the checks below means the tile
            // tested is the one containing the leading edge.
            int tileY = (int)Math.Floor(y / Tile.Height) - (int)direction;
            int tileX = (int)Math.Floor(Position.X / Tile.Width);

            //Resolve collision with platforms
            for (int row = topTile; row <= bottomTile; ++row)
            {
                for (int x = leftTile; x <= rightTile; ++x)
                {

                    TileCollision collision = this.Level.GetCollision(x, row);
                    if (collision != TileCollision.Passable)
                    {
                        // Determine collision depth (with direction) and magnitude.
                        Rectangle tileBounds = this.Level.GetBounds(x, row);
                        Vector2 depth = RectangleExtensions.GetIntersectionDepth(bounds, tileBounds);

                        if (depth != Vector2.Zero)
                        {
                            // Only the vertical depth is applied, so the block is never pushed
                            // sideways.
                            position = new Vector2(position.X, position.Y + depth.Y);

                            // Perform further collisions with the new bounds.
                            bounds = BoundingRectangle;
                        }
                    }
                }
            }


            // Check if falling needs to be there because:
            // if not then when in air direction stays the same
            if (level.Player.BoundingRectangle.Intersects(TriggerRectangle) && falling == false && direction == FaceDirection.Right)
            {
                falling = true;
            }


            if (falling == true && direction == FaceDirection.Right)
            {
                velocity = new Vector2(0.0f, (float)direction * MoveSpeedDown * elapsed);
                position += velocity;
                // Reaction tiles do not stop the fall; they only stop the rise below.
                if (this.Level.GetCollision(tileX, tileY + (int)direction) == TileCollision.Impassable ||
                    this.Level.GetCollision(tileX, tileY + (int)direction) == TileCollision.Platform)
                {
                    waitTime = waitTime - gameTime.ElapsedGameTime;
                    velocity = new Vector2(0.0f, 0.0f);
                    // The 0.28–0.30 window means the sound plays only on the first landed frame or
                    // two. A frame longer than 20ms skips it entirely.
                    if (waitTime >= TimeSpan.FromSeconds(0.28) && waitTime < TimeSpan.FromSeconds(0.30))
                    {
                        thwomp.Play();
                    }
                }

                // Vibration covers roughly the first half of the pause after landing. Checking
                // waitTime rather than the landing state means the rumble turns off even if the
                // block is moved.
                if (waitTime < TimeSpan.FromSeconds(0.30) && waitTime >= TimeSpan.FromSeconds(0.15))
                {
                    PressStartScreen.vibration = true;
                }
                if (waitTime < TimeSpan.FromSeconds(0.15))
                {
                    PressStartScreen.vibration = false;
                }

                if (waitTime <= TimeSpan.Zero)
                {
                    falling = false;
                    // Flips Right to Left, and the rise branch below can then run on this same
                    // frame.
                    direction = (FaceDirection)(-(int)direction);
                    waitTime = TimeSpan.FromSeconds(0.3);
                }
            }

            if (falling == false && direction == FaceDirection.Left)
            {
                velocity = new Vector2(0.0f, (float)direction * MoveSpeedUp * elapsed);
                position += velocity;
                if (this.Level.GetCollision(tileX, tileY + (int)direction) == TileCollision.Impassable ||
                   this.Level.GetCollision(tileX, tileY + (int)direction) == TileCollision.Platform ||
                   this.Level.GetCollision(tileX, tileY + (int)direction) == TileCollision.Reaction)
                {
                    velocity = new Vector2(0.0f, 0.0f);
                    // Flips back to Right, leaving falling false, so the block sits idle until the
                    // trigger fires again.
                    direction = (FaceDirection)(-(int)direction);
                }
            }
        }


        /// <summary>
        /// Returns an angle that is the result of turning a certain amount toward
        /// a specific angle.
        /// </summary>
        /// <param name="position">Position based on which to calculate desiredAngle</param>
        /// <param name="faceThis">Position at which this sprite should face</param>
        /// <param name="currentAngle">Current angle of the sprite</param>
        /// <param name="turnSpeed">Max amount to turn this sprite in radians</param>
        /// <returns></returns>
        static float TurnToFace(Vector2 position, Vector2 faceThis,
            float currentAngle, float turnSpeed)
        {
            // consider this diagram:
            //         c  a
            //         | /
            //         |/_
            //        b
            // We need to gradually bring the value of currentAngle to match desiredAngle
            // first, figure out what the appropriate desiredAngle is. Based on the 
            // diagram, the desired angle would be: 
            // -atan(a/b)
            float x = faceThis.X - position.X;
            float y = faceThis.Y - position.Y;
            // Atan2 handles every quadrant and a zero x, so the result always lies in [-π, π].
            float desiredAngle = (float)Math.Atan2(y, x);

            // make sure that the angle value stays between -pi and pi
            float difference = WrapAngle(desiredAngle - currentAngle);

            // Limits the turn to 0.025 rad per update. At 60 updates per second a half circle (π)
            // takes about 2.1 seconds.
            difference = MathHelper.Clamp(difference, -turnSpeed, turnSpeed);
            return WrapAngle(currentAngle + difference);
        }

        /// <summary>
        /// Returns the angle expressed in radians between -Pi and Pi.
        /// </summary>
        /// <param name="radians">Angle to wrap</param>
        /// <returns></returns>
        static float WrapAngle(float radians)
        {
            // A loop rather than a single step, so angles several turns out of range still end up
            // in [-π, π].
            while (radians < -MathHelper.Pi)
            {
                radians += MathHelper.TwoPi;
            }
            while (radians > MathHelper.Pi)
            {
                radians -= MathHelper.TwoPi;
            }
            return radians;
        }


        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            // The eye is drawn 5px above the block's centre and rotated about a pivot measured
            // back from its bottom-right corner, so cameraAngle turns it around that point.
            spriteBatch.Draw(eye, new Vector2(position.X, position.Y - 5), null, Color.White, cameraAngle, new Vector2(eye.Width - 60.5f, eye.Height - 51.5f), 1.0f, SpriteEffects.None, 0.0f);
        }

    }
}
