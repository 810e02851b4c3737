using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OCD
{
    /// <summary>
    /// The player's runner: DemoPlayer's twin, moved by the keyboard and the gamepad instead of a
    /// script.
    /// </summary>
    class Player
    {
        // Animations
        private Animation idleAnimation;

        private Animation runAnimation;

        public Animation jumpAnimation;

        private Animation sprinting;

        private Animation blank;

        public AnimationPlayer sprite;

        private Level level;

        public bool isAlive;

        // Physics state
        Vector2 position;
        float previousBottom;

        public Vector2 velocity;

        SpriteEffects flip = SpriteEffects.None;

        // Constants for controling horizontal movement
        public const float MoveAcceleration = 28000.0f;
        public const float MaxMoveSpeed = 290.0f;
        public const float MaxSprintSpeed = 400.0f;
        public const float GroundDragFactor = 0.85f;
        public const float AirDragFactor = 0.85f;

        // Constants for controlling vertical movement
        public const float MaxJumpTime = 0.35f;
        public const float JumpLaunchVelocity = -3500.0f;
        public const float GravityAcceleration = 4500;
        public const float MaxFallSpeed = 750.0f;
        public const float JumpControlPower = 0.14f;
        public const float MaxJumpSpeed = 3000;

        // Input configuration
        private const float MoveStickScale = 1.0f;

        public bool isOnGround;

        // Input state
        float movement;
        bool isJumping;
        bool wasJumping;
        public float jumpTime;
        bool isSprinting;

        Rectangle localBounds;

        /// <summary>
        /// Gets the level this player is in.
        /// </summary>
        public Level Level
        {
            get { return level; }
        }

        /// <summary>
        /// Gets whether or not the player is alive.
        /// </summary>
        public bool IsAlive
        {
            get { return isAlive; }
        }

        /// <summary>
        /// Gets the player's current position in the world: the middle of his feet.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// Gets a rectangle which bounds this player in world space.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        /// <summary>
        /// Constructs a new player standing at position.
        /// </summary>
        public Player(Level level, Vector2 position)
        {
            this.level = level;

            LoadContent();

            this.position = position;
            isAlive = true;
            sprite.PlayAnimation(idleAnimation);
        }

        /// <summary>
        /// Loads the player sprite sheets.
        /// </summary>
        public void LoadContent()
        {
            idleAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Player/Idle"), 0.1f, true, 1);
            runAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Player/Run"), 0.05f, true, 6);
            jumpAnimation = new Animation(Level.Content.Load<Texture2D>("Sprites/Player/Jump"), 0.1f, true, 1);
            sprinting = new Animation(Level.Content.Load<Texture2D>("Sprites/Player/Sprint"), 0.05f, true, 7);
            blank = new Animation(Level.Content.Load<Texture2D>("Sprites/Player/Blank"), 0.1f, false, 1);

            // Calculate bounds within texture size.
            int width = (int)(idleAnimation.FrameWidth * 0.4);
            int left = (idleAnimation.FrameWidth - width) / 2;
            int height = (int)(idleAnimation.FrameHeight * 0.8);
            int top = idleAnimation.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }

        /// <summary>
        /// Reads the input, moves the player and picks the animation for this frame.
        /// </summary>
        public void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState)
        {
            GetInput(keyboardState, gamePadState);

            ApplyPhysics(gameTime);

            if (IsAlive && isOnGround)
            {
                if (Math.Abs(velocity.X) - 0.02f > 0)
                {
                    sprite.PlayAnimation(isSprinting ? sprinting : runAnimation);
                }
                else
                {
                    sprite.PlayAnimation(idleAnimation);
                }
            }
            else if (velocity.Y >= 200)
            {
                sprite.PlayAnimation(jumpAnimation);
            }

            // Clear input.
            movement = 0.0f;
            isJumping = false;
        }

        /// <summary>
        /// Arrows or A/D, the d-pad or the left thumbstick run; Space, Up or W, or the A button
        /// jump; a Shift key, the X button or the right trigger held sprints.
        /// </summary>
        private void GetInput(KeyboardState keyboardState, GamePadState gamePadState)
        {
            movement = gamePadState.ThumbSticks.Left.X * MoveStickScale;

            // Ignore small movements to prevent running in place.
            if (Math.Abs(movement) < 0.5f)
                movement = 0.0f;

            if (gamePadState.IsButtonDown(Buttons.DPadLeft) ||
                keyboardState.IsKeyDown(Keys.Left) ||
                keyboardState.IsKeyDown(Keys.A))
            {
                movement = -1.0f;
            }
            else if (gamePadState.IsButtonDown(Buttons.DPadRight) ||
                     keyboardState.IsKeyDown(Keys.Right) ||
                     keyboardState.IsKeyDown(Keys.D))
            {
                movement = 1.0f;
            }

            isJumping =
                gamePadState.IsButtonDown(Buttons.A) ||
                keyboardState.IsKeyDown(Keys.Space) ||
                keyboardState.IsKeyDown(Keys.Up) ||
                keyboardState.IsKeyDown(Keys.W);

            isSprinting =
                gamePadState.IsButtonDown(Buttons.X) ||
                gamePadState.IsButtonDown(Buttons.RightTrigger) ||
                keyboardState.IsKeyDown(Keys.LeftShift) ||
                keyboardState.IsKeyDown(Keys.RightShift);
        }

        /// <summary>
        /// Updates the player's velocity and position based on input, gravity, etc.
        /// </summary>
        public void ApplyPhysics(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            float maxMoveSpeed = isSprinting ? MaxSprintSpeed : MaxMoveSpeed;

            Vector2 previousPosition = Position;

            // Base velocity is a combination of horizontal movement control and
            // acceleration downward due to gravity.
            velocity.X += movement * MoveAcceleration * elapsed;
            velocity.Y = MathHelper.Clamp(velocity.Y + GravityAcceleration * elapsed, -MaxJumpSpeed, MaxFallSpeed);

            velocity.Y = DoJump(velocity.Y, gameTime);

            // Apply pseudo-drag horizontally.
            if (isOnGround)
                velocity.X *= GroundDragFactor;
            else
                velocity.X *= AirDragFactor;

            // Prevent the player from running faster than his top speed.
            velocity.X = MathHelper.Clamp(velocity.X, -maxMoveSpeed, maxMoveSpeed);

            // Apply velocity, to whole pixels as DemoPlayer does.
            Position += velocity * elapsed;
            Position = new Vector2((float)Math.Round(Position.X), (float)Math.Round(Position.Y));

            // If the player is now colliding with the level, separate them.
            HandleCollisions();

            // If the collision stopped us from moving, reset the velocity to zero.
            if (Position.X == previousPosition.X)
                velocity.X = 0;

            if (Position.Y == previousPosition.Y)
            {
                velocity.Y = 0;
                jumpTime = 0;
            }
        }

        /// <summary>
        /// Calculates the Y velocity accounting for jumping: during the ascent, which lasts while
        /// the jump is held up to MaxJumpTime, a power curve overrides the Y velocity; after it,
        /// gravity takes over.
        /// </summary>
        private float DoJump(float velocityY, GameTime gameTime)
        {
            // If the player wants to jump
            if (isJumping)
            {
                // Begin or continue a jump
                if ((!wasJumping && isOnGround) || jumpTime > 0.0f)
                {
                    jumpTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    sprite.PlayAnimation(jumpAnimation);
                }

                // If we are in the ascent of the jump
                if (0.0f < jumpTime && jumpTime <= MaxJumpTime)
                {
                    velocityY = JumpLaunchVelocity * (1.0f - (float)Math.Pow(jumpTime / MaxJumpTime, JumpControlPower));
                }
                else
                {
                    // Reached the apex of the jump
                    jumpTime = 0.0f;
                }
            }
            else
            {
                // Continues not jumping or cancels a jump in progress
                jumpTime = 0.0f;
            }

            // Holding jump does not start a new jump on landing.
            wasJumping = isJumping;

            return velocityY;
        }

        /// <summary>
        /// Whether the player stands on top of the rectangle: one pixel into it, as gravity leaves
        /// him each frame, with his feet over it.
        /// </summary>
        private bool StandsOn(Rectangle bounds, Rectangle tileBounds)
        {
            return bounds.Bottom == tileBounds.Top + 1 && Position.X >= tileBounds.Left && Position.X < tileBounds.Right;
        }

        /// <summary>
        /// Whether the player stands on a moving platform, after which he is separated from it.
        /// </summary>
        private bool Ride(ref Rectangle bounds, TileCollision collision, Rectangle tileBounds)
        {
            bool standsOn = StandsOn(bounds, tileBounds);
            bounds = HandleCollision(bounds, collision, tileBounds);
            return standsOn;
        }

        /// <summary>
        /// Detects and resolves all collisions between the player and the moving platforms, the
        /// shown disappearing tiles and the neighbouring grid tiles, and tells each platform and
        /// travelator whether the player stands on it so the level carries him.
        /// </summary>
        private void HandleCollisions()
        {
            // Get the player's bounding rectangle and find neighboring tiles.
            Rectangle bounds = BoundingRectangle;
            int leftTile = (int)Math.Floor((float)bounds.Left / Tile.Width);
            int rightTile = (int)Math.Ceiling(((float)bounds.Right / Tile.Width)) - 1;
            int topTile = (int)Math.Floor((float)bounds.Top / Tile.Height);
            int bottomTile = (int)Math.Ceiling(((float)bounds.Bottom / Tile.Height)) - 1;

            // Reset flag to search for ground collision.
            isOnGround = false;

            foreach (MovableTile tile in level.movableTiles)
                tile.PlayerIsOn = Ride(ref bounds, tile.Collision, tile.BoundingRectangle);
            foreach (MovableRightTile tile in level.movableRightTiles)
                tile.PlayerIsOn = Ride(ref bounds, tile.Collision, tile.BoundingRectangle);
            foreach (MovableVertical tile in level.movableVerticalTiles)
                tile.PlayerIsOn = Ride(ref bounds, tile.Collision, tile.BoundingRectangle);
            foreach (FallingTile tile in level.fallingTiles)
                tile.PlayerIsOn = Ride(ref bounds, tile.Collision, tile.BoundingRectangle);
            foreach (FallingTileLarge tile in level.fallingTilesLarge)
                tile.PlayerIsOn = Ride(ref bounds, tile.Collision, tile.BoundingRectangle);

            // Travelators are solid in the grid; here they only learn who rides them.
            foreach (TravelatorLeft tile in level.travelatorLeftTiles)
                tile.PlayerIsOn = StandsOn(bounds, tile.BoundingRectangle);
            foreach (TravelatorLeft tile in level.travelatorLeftEndLeftTiles)
                tile.PlayerIsOn = StandsOn(bounds, tile.BoundingRectangle);
            foreach (TravelatorRight tile in level.travelatorRightTiles)
                tile.PlayerIsOn = StandsOn(bounds, tile.BoundingRectangle);
            foreach (TravelatorRight tile in level.travelatorRightEndRightTiles)
                tile.PlayerIsOn = StandsOn(bounds, tile.BoundingRectangle);

            // Disappearing tiles are solid while their full frame shows: from 3.95 s down to
            // 2.05 s of their cycle, and the reverse ones from 1.95 s down to 0.05 s.
            foreach (DissapearTile tile in level.dissapearTiles)
            {
                if (tile.appearTime >= TimeSpan.FromSeconds(2.05f) && tile.appearTime <= TimeSpan.FromSeconds(3.95f))
                    bounds = HandleCollision(bounds, TileCollision.Impassable, tile.BoundingRectangle);
            }
            foreach (DissapearReverseTile tile in level.dissapearReverseTiles)
            {
                if (tile.appearTime >= TimeSpan.FromSeconds(0.05) && tile.appearTime <= TimeSpan.FromSeconds(1.95))
                    bounds = HandleCollision(bounds, TileCollision.Impassable, tile.BoundingRectangle);
            }

            // For each potentially colliding tile,
            for (int y = topTile; y <= bottomTile; ++y)
            {
                for (int x = leftTile; x <= rightTile; ++x)
                {
                    // Reaction markers are passed through, and disappearing tiles were handled above.
                    TileCollision collision = Level.GetCollision(x, y);
                    if (collision == TileCollision.Impassable || collision == TileCollision.Platform)
                    {
                        // Determine collision depth (with direction) and magnitude.
                        Rectangle tileBounds = Level.GetBounds(x, y);
                        Vector2 depth = RectangleExtensions.GetIntersectionDepth(bounds, tileBounds);
                        if (depth != Vector2.Zero)
                        {
                            float absDepthX = Math.Abs(depth.X);
                            float absDepthY = Math.Abs(depth.Y);

                            // Resolve the collision along the shallow axis, as DemoPlayer does.
                            if (absDepthY <= absDepthX && jumpTime == 0 || absDepthY <= absDepthX - 4 && jumpTime > 0 || collision == TileCollision.Platform || (velocity.Y > 75 && previousBottom <= tileBounds.Top && collision == TileCollision.Impassable))
                            {
                                // If we crossed the top of a tile, we are on the ground.
                                if (previousBottom <= tileBounds.Top)
                                    isOnGround = true;

                                // Ignore platforms, unless we are on the ground.
                                if (collision == TileCollision.Impassable || isOnGround)
                                {
                                    // Resolve the collision along the Y axis.
                                    Position = new Vector2(Position.X, Position.Y + depth.Y);

                                    // Perform further collisions with the new bounds.
                                    bounds = BoundingRectangle;
                                }
                            }
                            else if (collision == TileCollision.Impassable) // Ignore platforms.
                            {
                                // Resolve the collision along the X axis.
                                Position = new Vector2(Position.X + depth.X, Position.Y);

                                // Perform further collisions with the new bounds.
                                bounds = BoundingRectangle;
                            }
                        }
                    }
                }
            }

            // Save the new bounds bottom.
            previousBottom = bounds.Bottom;
        }

        /// <summary>
        /// Single-rectangle version used for moving platforms and disappearing tiles.
        /// </summary>
        private Rectangle HandleCollision(Rectangle bounds, TileCollision collision, Rectangle tileBounds)
        {
            Vector2 depth = RectangleExtensions.GetIntersectionDepth(bounds, tileBounds);
            if (depth != Vector2.Zero)
            {
                float absDepthX = Math.Abs(depth.X);
                float absDepthY = Math.Abs(depth.Y);

                // Resolve the collision along the shallow axis.
                if (absDepthY < absDepthX || collision == TileCollision.Platform)
                {
                    // If we crossed the top of a tile, we are on the ground.
                    if (previousBottom <= tileBounds.Top)
                        isOnGround = true;

                    // Ignore platforms, unless we are on the ground.
                    if (collision == TileCollision.Impassable || isOnGround)
                    {
                        Position = new Vector2(Position.X, Position.Y + depth.Y);
                        bounds = BoundingRectangle;
                    }
                }
                else if (collision == TileCollision.Impassable) // Ignore platforms.
                {
                    Position = new Vector2(Position.X + depth.X, Position.Y);
                    bounds = BoundingRectangle;
                }
            }

            return bounds;
        }

        /// <summary>
        /// Called when the player has been killed.
        /// </summary>
        /// <param name="killedBy">
        /// The enemy who killed the player, or null when something else did.
        /// </param>
        public void OnKilled(Enemy killedBy)
        {
            isAlive = false;
            sprite.PlayAnimation(blank);
        }

        /// <summary>
        /// Called when the player collects the last gem: he leaves the stage.
        /// </summary>
        public void OnReachedExit()
        {
            sprite.PlayAnimation(blank);
        }

        /// <summary>
        /// Draws the player, facing the way he last moved.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (velocity.X < 0)
                flip = SpriteEffects.FlipHorizontally;
            else if (velocity.X > 0)
                flip = SpriteEffects.None;

            sprite.Draw(gameTime, spriteBatch, Position, flip);
        }
    }
}
