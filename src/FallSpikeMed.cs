using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OCD
{
    /// <summary>
    /// This is a crushing block. When the player enters the area below it, the block drops at 400
    /// px/s. It rests 0.3 s after landing, then rises at 130 px/s until a tile above stops it, and
    /// is then ready again.
    /// </summary>
    class FallSpikeMed
    {
        #region Fields

        Texture2D texture;
        Texture2D eye;

        Vector2 origin;
        public SoundEffect thwomp;

        const float MoveSpeedDown = 400.0f;
        const float MoveSpeedUp = 130.0f;

        /// <summary>
        /// The eye starts out pointing straight down, since y grows downward. It turns at most
        /// 0.025 rad per update, about 1.5 rad/s at 60 fps.
        /// </summary>
        private float cameraAngle = MathHelper.PiOver2;
        const float cameraTurnSpeed = 0.025f;

        Level level;
        Vector2 position;

        private FaceDirection direction = FaceDirection.Right;

        Vector2 velocity;

        TileCollision collision;

        Rectangle localBounds;
        bool falling;
        /// <summary>
        /// This is the landing timer. The sound, the rumble and the return upward are all keyed off
        /// how far it has run down from 0.3 s.
        /// </summary>
        public TimeSpan waitTime;
        #endregion

        #region Properties

        public Level Level { get { return level; } }
        public Vector2 Position { get { return position; } }
        public Vector2 Velocity { get { return velocity; } }

        public FaceDirection Direction { get { return direction; } set { direction = value; } }
        public TileCollision Collision { get{ return collision; } set{ collision = value; }}

        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - origin.Y) + localBounds.Y;

                // The extra 5 pixels let the box reach past the sprite's bottom edge into the
                // floor it lands on.
                return new Rectangle(left, top, localBounds.Width, localBounds.Height + 5);
            }
        }

        public Rectangle KillRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - origin.Y) + localBounds.Y;

                // The lethal area is inset 6 px on each side and 4 px from the top, and ends 16 px
                // above the sprite's bottom. For a 64×64 texture that gives a 52×44 area.
                return new Rectangle(left + 6, top + 4, localBounds.Width - 12, localBounds.Height - 20);
            }
        }

        public Rectangle TriggerRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - origin.Y) + localBounds.Y;

                // The trigger covers the block's width and reaches 300 px down from its top edge.
                return new Rectangle(left, top, texture.Width, 300);
            }
        }

        #endregion

        public FallSpikeMed(Level level, Vector2 position, TileCollision collision)
        {
            this.level = level;
            this.position = position;
            this.collision = collision;
            falling = false;
            waitTime = TimeSpan.FromSeconds(0.30f);

            LoadContent();
        }

        public void LoadContent()
        {
            texture = Level.Content.Load<Texture2D>("Tiles/ThwompMed");
            eye = Level.Content.Load<Texture2D>("Tiles/ThwompEyeMed");

            origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
            thwomp = Level.Content.Load<SoundEffect>("Sounds/ThwompMed");

            // Calculate bounds within texture size.
            int displacement = (int)Math.Round(1.0f * texture.Width);
            int sideOffset = (texture.Width - displacement) / 2;
            int width = (int)Math.Round(1.0f * texture.Width);
            int height = (int)Math.Round((1.0f/1) * texture.Height);
            localBounds = new Rectangle(sideOffset, texture.Height - height, width, height);
        }

        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            
            // The eye aims at the player's position raised by half a jump frame, which is roughly
            // the middle of the body.
            cameraAngle = TurnToFace( Position,
                                        new Vector2(level.Player.Position.X, level.Player.Position.Y - level.Player.jumpAnimation.FrameHeight/2),
                                        cameraAngle, cameraTurnSpeed);
                              

            #region Position Fall
            Rectangle bounds = BoundingRectangle;
            int leftTile = (int)Math.Floor((float)bounds.Left / Tile.Width);
            int rightTile = (int)Math.Ceiling((float)bounds.Right / Tile.Width) - 1;
            int topTile = (int)Math.Floor((float)bounds.Top / Tile.Height);
            int bottomTile = (int)Math.Ceiling(((float)bounds.Bottom / Tile.Height)) - 1;
            // Adding direction back to y gives floor(yOffset / TileHeight). That is the tile
            // holding the leading edge: the bottom edge when falling, the top edge when rising.
            float yOffset = Position.Y + (texture.Height * (int)this.direction)/2;
            int y = (int)Math.Floor(yOffset / Tile.Height) - (int)this.direction;
            int x = (int)Math.Floor((Position.X) / Tile.Width);


            //Collision with platforms
            for (int tileY = topTile; tileY <= bottomTile; ++tileY)
            {
                for (int tileX = leftTile; tileX <= rightTile; ++tileX)
                {
                    TileCollision tileCollision = this.Level.GetCollision(tileX, tileY);
                    if (tileCollision != TileCollision.Passable)
                    {
                        Rectangle tileBounds = this.Level.GetBounds(tileX, tileY);
                        Vector2 depth = RectangleExtensions.GetIntersectionDepth(bounds, tileBounds);
                        if (depth != Vector2.Zero)
                        {
                            // The block is pushed out only vertically. Bounds are recomputed after
                            // each push so later tiles test against the moved box.
                            position = new Vector2(position.X, position.Y + depth.Y);
                            bounds = BoundingRectangle;
                        }
                    }
                }
            }
            #endregion


            //### Do thwomp

            if (level.Player.BoundingRectangle.Intersects(TriggerRectangle) && !falling && direction == FaceDirection.Right)
            {
                falling = true;
            }

            if (falling && direction == FaceDirection.Right)
            {
                velocity = new Vector2(0.0f, (int)this.direction  * MoveSpeedDown * elapsed);
                position += velocity;

                // The timer runs only while the leading edge is in solid or platform tile. This
                // frame's move has already been applied; the collision pass on the next update
                // pushes the block back out.
                if (this.Level.GetCollision(x, y + (int)this.direction) == TileCollision.Impassable ||
                    this.Level.GetCollision(x, y + (int)this.direction) == TileCollision.Platform)
                {
                    waitTime -= gameTime.ElapsedGameTime;
                    velocity = new Vector2(0.0f, 0.0f);
                    // The sound window is the first 20 ms of the timer. The first landing frame
                    // hits it only if that frame takes under 20 ms.
                    if ((waitTime >= TimeSpan.FromSeconds(0.28f)) && (waitTime < TimeSpan.FromSeconds(0.30f)))
                    {
                        thwomp.Play();
                    }
                }

                // Rumble starts during the first 0.1 s of the landing and is cleared below 0.15 s.
                // Between those points it keeps whatever it was. Before landing the timer is
                // exactly 0.30, so this stays off while falling.
                if (waitTime < TimeSpan.FromSeconds(0.30f) && waitTime >= TimeSpan.FromSeconds(0.20f))
                {
                    PressStartScreen.vibration = true;
                }
                if (waitTime < TimeSpan.FromSeconds(0.15f))
                {
                    PressStartScreen.vibration = false;
                }

                if (waitTime <= TimeSpan.Zero)
                {
                    falling = false;
                    // Negating the enum's integer value switches between Right and Left. This
                    // starts the rise and re-arms the timer.
                    direction = (FaceDirection)(-(int)direction);
                    waitTime = TimeSpan.FromSeconds(0.3f);
                }
            }

            if (!falling && direction == FaceDirection.Left)
            {
                velocity = new Vector2(0.0f, (int)this.direction * MoveSpeedUp * elapsed);
                position += velocity;

                // A Reaction tile also stops the rise, but it does not stop the fall.
                if (this.Level.GetCollision(x, y + (int)this.direction) == TileCollision.Impassable ||
                    this.Level.GetCollision(x, y + (int)this.direction) == TileCollision.Platform ||
                    (this.Level.GetCollision(x, y + (int)this.direction) == TileCollision.Reaction))
                {
                    velocity = new Vector2(0.0f, 0.0f);
                    direction = (FaceDirection)(-(int)direction);
                }
            }
        }

        /// <summary>
        /// This calculates the angle we need to face in order to look from the position at the target point using the
        /// turn speed given.  The turn speed is limited to that speed so we can always just look directly at the target
        /// position when the camera is controlled by scripts.
        /// </summary>
        /// <param name="position">Where we are.</param>
        /// <param name="faceThis">That we want to face.</param>
        /// <param name="currentAngle">Our current angle.</param>
        /// <param name="turnSpeed">The fastest we want to allow it to turn.</param>
        /// <returns></returns>
        private static float TurnToFace(Vector2 position, Vector2 faceThis,
            float currentAngle, float turnSpeed)
        {
            // consider this diagram:
            //         C/P
            // A ------+--------> x
            //         |\ 
            //       B | \ Dif
            //         V  \
            //         y   F
            // 
            // where C is the position of the camera, F is where we want it to face
            // and P is the positions of the player (which the camera is attached to).
            // we need to find the angle between Dif and Cx, at point C, since that's
            // the direction the camera is facing.  since y - C = F, we have to:
            //   (F - C) = (xCy - xCA) = xCy
            //  and since atan2(F - C) = atan2(F) - atan2(C),
            //   atan2(xCy) = atan2(Fy - Cy, Fx - Cx) - atan2(Cy - Cy, Cx - Cx)
            //              = atan2(Fy - Cy, Fx - Cx) - 0
            //              = desiredAngle - 0 = desiredAngle
            // so desiredAngle is the angle we're looking for.  the problem is that
            // angles wrap around, so if we want to turn from 3 to 1 we want to move
            // counterclockwise, but if we want to turn from 1 to 3 we want to move
            // clockewise.  In general, we want to move the shortest path which will
            // reach our new angle, and we can determine that by comparing to 0.
            // for now, unless the difference was zero or halfway around the circle, there
            // are multiple possible ways to go, but we want to go the shortest
            // way.  since we've mapped the angle to the -pi..pi range, we can
            // compare to determine the rotation we need to perform.

            // determine the desired angle
            float deltaX = faceThis.X - position.X;
            float deltaY = faceThis.Y - position.Y;
            float desiredAngle = (float)Math.Atan2(deltaY, deltaX);

            // wrap them around to the -pi..pi range.  this is just the turning
            // delta, though, so the turning is clamped between -pi..pi.
            float angleDelta = WrapAngle(desiredAngle - currentAngle);
            // Limiting each step to turnSpeed means a large gap is closed over several updates
            // instead of at once.
            angleDelta = MathHelper.Clamp(angleDelta, -turnSpeed, turnSpeed);

            // return the new angle
            return WrapAngle(currentAngle + angleDelta);
        }


        /// <summary>
        /// Wraps an angle to the -pi..pi range.
        /// </summary>
        /// <param name="radians">The angle to wrap.</param>
        /// <returns>The -pi..pi value or the given angle.</returns>
        private static float WrapAngle(float radians)
        {
            while (radians < -MathHelper.Pi)
            {
                radians += MathHelper.TwoPi;
            }
            // Example: 4 rad becomes 4 - 2π ≈ -2.28 rad.
            while (radians > MathHelper.Pi)
            {
                radians -= MathHelper.TwoPi;
            }
            return radians;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);
            // The eye sits 4 px above the block centre. It rotates about a pivot inside the eye
            // texture, not about the eye's own centre.
            spriteBatch.Draw(eye, new Vector2(position.X, position.Y - 4.0f), null, Color.White, cameraAngle,
                new Vector2(eye.Width - 40.5f, eye.Height - 34.5f), 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
