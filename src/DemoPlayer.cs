using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OCD
{
    /// <summary>
    /// Our fearless adventurer!
    /// </summary>
    class DemoPlayer
    {
        // Animations
        public Animation idleAnimation;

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
        float previousLeft;
        float previousRight;

        public Vector2 velocity;

        SpriteEffects flip = SpriteEffects.None;

        // Constants for controling horizontal movement
        public const float MoveAcceleration = 28000.0f;
        /// <summary>
        /// MaxMoveSpeed, JumpLaunchVelocity and MaxFallSpeed are assigned in ApplyPhysics after the
        /// clamps that use them. Each step therefore uses the values from the step before, and on
        /// the very first physics step all three are still zero.
        /// </summary>
        public float MaxMoveSpeed;
        public const float GroundDragFactor = 0.85f;
        public const float AirDragFactor = 0.85f;

        // Constants for controlling vertical movement
        public const float MaxJumpTime = 0.35f;
        public float JumpLaunchVelocity;
        public const float GravityAcceleration = 4500;
        public float MaxFallSpeed;
        public const float JumpControlPower = 0.14f;
        public const float MaxJumpSpeed = 3000;
        private bool isOnGround;

        // demo variables
        public float movement;
        bool demogoleft = false;
        public bool isJumping;

        public bool wasJumping;
        public float jumpTime;

        //run
        public bool isRunning;

        Rectangle localBounds;

        // spawn timer
        public TimeSpan spawnTimer;

        /// <summary>
        /// Gets whether or not the player's feet are on the ground.
        /// </summary>
        public bool IsOnGround
        {
            get { return isOnGround; }
        }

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
        /// Gets the player's current position in the world
        /// </summary>        
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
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
        /// Constructors a new player.
        /// </summary>
        public DemoPlayer(Level level, Vector2 position)
        {
            this.level = level;

            // For the first second after construction, no input or physics runs; only the
            // animation choice in Update does.
            spawnTimer = TimeSpan.FromSeconds(1);

            LoadContent();

            Reset(position);
        }
        /// <summary>
        /// Loads the player sprite sheet and sounds.
        /// </summary>
        public void LoadContent()
        {
            // Load animated textures.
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
        /// Resets the player to life.
        /// </summary>
        /// <param name="position">The position to come to life at.</param>
        public void Reset(Vector2 position)
        {
            Position = position;
            Velocity = Vector2.Zero;
            isAlive = true;
            sprite.PlayAnimation(idleAnimation);
            isRunning = false;
        }

        /// <summary>
        /// Drives the attract-mode runner with no player input. It walks in the direction GetInput
        /// picks, jumps when it touches a reaction block while grounded, and sprints between a demo
        /// run block and a demo stop-run block.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            spawnTimer -= gameTime.ElapsedGameTime;

            if (spawnTimer <= TimeSpan.Zero)
            {
                GetInput();
                ApplyPhysics(gameTime);
            }
            
            // IsOnGround comes from this step's collision pass, or from the last one while the
            // spawn delay is still running.
            if (IsAlive && IsOnGround)
            {
                if (isRunning)
                {
                    sprite.PlayAnimation(sprinting);
                }
                else if (Math.Abs(Velocity.X) - 0.02f > 0)
                {
                    sprite.PlayAnimation(runAnimation);
                }
                else
                {
                    sprite.PlayAnimation(idleAnimation);
                }
            }
            
            if (!isOnGround)
            {
                // Positive Y is downward, so the jump pose appears only once the runner falls at
                // 200 or more. Short airborne moments keep the previous animation.
                if (Velocity.Y >= 200)
                {
                    sprite.PlayAnimation(jumpAnimation);
                }
            }
            

            for (int i = 0; i < level.reactionBlocks.Count; ++i)
            {
                ReactionBlock block = level.reactionBlocks[i];
                // if you run into them
               
                if (BoundingRectangle.Intersects(block.BoundingRectangle)  && isOnGround)
                {
                    // This is the scripted jump: vertical velocity is set directly instead of
                    // going through DoJump. It applies only while grounded, so the runner is not
                    // relaunched in mid-air while it still overlaps the block.
                    velocity.Y = -1175;
                    sprite.PlayAnimation(jumpAnimation);
                }
                
            }

            for (int i = 0; i < level.demoRunBlocks.Count; ++i)
            {
                ReactionBlock block = level.demoRunBlocks[i];
                if (BoundingRectangle.Intersects(block.BoundingRectangle))
                {
                    isRunning = true;
                }
            }
            // The stop-run loop runs after the run loop, so overlapping both kinds of block leaves
            // the runner not sprinting.
            for (int i = 0; i < level.demoStopRunBlocks.Count; ++i)
            {
                ReactionBlock block = level.demoStopRunBlocks[i];
                if (BoundingRectangle.Intersects(block.BoundingRectangle))
                {
                    isRunning = false;
                }
            }

            // Cleared on every update. GetInput sets movement again before physics on the next
            // one, so during the spawn delay movement stays zero.
            movement = 0.0f;
            isJumping = false;
        }

        public void GetInput()
        {
                // Only the direction is decided here. demogoleft is flipped in HandleCollisions
                // when the runner's edge lines up with a tile edge.
                if (!demogoleft)
                    movement = 1.0f;
                else
                    movement = -1.0f;
        }

        /// <summary>
        /// Updates the player's velocity and position based on input, 
        /// gravity, etc.
        /// </summary>
        public void ApplyPhysics(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            Vector2 previousPosition = Position;

            // Base velocity is a combination of horizontal movement control and
            // acceleration downward due to gravity.
            velocity.X += movement * MoveAcceleration * elapsed;
            // Gravity adds 4500 × 0.0167 = 75 per step at 60 updates per second.
            velocity.Y = MathHelper.Clamp(velocity.Y + GravityAcceleration * elapsed, -MaxJumpSpeed, MaxFallSpeed);

            velocity.Y = DoJump(velocity.Y, gameTime);

            // Apply pseudo-drag horizontally.
            if (IsOnGround)
                velocity.X *= GroundDragFactor;
            else
                velocity.X *= AirDragFactor;

            // Prevent the player from running faster than his top speed.            
            velocity.X = MathHelper.Clamp(velocity.X, -MaxMoveSpeed, MaxMoveSpeed);

            // Apply velocity.
            Position += velocity * elapsed;
            // Rounding to whole pixels makes the equality tests below and the edge tests in
            // HandleCollisions exact. It also means a step that moves less than half a pixel
            // leaves Position unchanged, which zeroes that velocity component.
            Position = new Vector2((float)Math.Round(Position.X), (float)Math.Round(Position.Y));

            // If the player is now colliding with the level, separate them.
            HandleCollisions();

            if (isRunning)
            {
                MaxMoveSpeed = 400;
                JumpLaunchVelocity = -3500;
                MaxFallSpeed = 750;
            }
            else
            {
                MaxMoveSpeed = 290;
                JumpLaunchVelocity = -3500;
                MaxFallSpeed = 750;

            }

            // If the collision stopped us from moving, reset the velocity to zero.
            if (Position.X == previousPosition.X)
                velocity.X = 0;

            // When standing, gravity adds about 1.25 pixels and the position rounds one pixel
            // down. The collision then pushes it back, so Y matches and velocity.Y and jumpTime
            // return to zero. The same happens against a ceiling.
            if (Position.Y == previousPosition.Y)
            {
                velocity.Y = 0;
                jumpTime = 0;
            }
        }

        /// <summary>
        /// Calculates the Y velocity accounting for jumping and
        /// animates accordingly.
        /// </summary>
        /// <remarks>
        /// During the accent of a jump, the Y velocity is completely
        /// overridden by a power curve. During the decent, gravity takes
        /// over. The jump velocity is controlled by the jumpTime field
        /// which measures time into the accent of the current jump.
        /// </remarks>
        /// <param name="velocityY">
        /// The player's current velocity along the Y axis.
        /// </param>
        /// <returns>
        /// A new Y velocity if beginning or continuing a jump.
        /// Otherwise, the existing Y velocity.
        /// </returns>
        public float DoJump(float velocityY, GameTime gameTime)
        {

            // If the player wants to jump
            if (isJumping)
            {
                // Begin or continue a jump 
                if ((!wasJumping && IsOnGround) || jumpTime > 0.0f)
                {
                    // jumpTime advances only when a jump starts from the ground (isJumping was
                    // false on the previous call) or while an ascent is in progress. With
                    // JumpLaunchVelocity -3500 and MaxJumpTime 0.35, the curve gives about -1214
                    // after one 0.0167 s step and reaches 0 at 0.35 s. After that, jumpTime
                    // resets.
                    jumpTime += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    sprite.PlayAnimation(jumpAnimation);
                }


                // If we are in the ascent of the jump
                if (0.0f < jumpTime && jumpTime <= MaxJumpTime)
                {
                    // Fully override the vertical velocity with a power curve that gives players more control over the top of the jump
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
            

            // Holding jump does not start a new jump on landing; isJumping must be false for at
            // least one call first.
            wasJumping = isJumping;

            return velocityY;
        }


       

        /// <summary>
        /// Detects and resolves all collisions between the player and his neighboring
        /// tiles. When a collision is detected, the player is pushed away along one
        /// axis to prevent overlapping. There is some special logic for the Y axis to
        /// handle platforms which behave differently depending on direction of movement.
        /// </summary>
        private void HandleCollisions()
        {
            // Get the player's bounding rectangle and find neighboring tiles.
            Rectangle bounds = BoundingRectangle;
            // Tiles are 40 wide and 30 high. Right and Bottom are exclusive, hence the -1 after
            // Ceiling: bounds spanning x 85 to 120 cover tile 2 only.
            int leftTile = (int)Math.Floor((float)bounds.Left / Tile.Width);
            int rightTile = (int)Math.Ceiling(((float)bounds.Right / Tile.Width)) - 1;
            int topTile = (int)Math.Floor((float)bounds.Top / Tile.Height);
            int bottomTile = (int)Math.Ceiling(((float)bounds.Bottom / Tile.Height)) - 1;

            // Reset flag to search for ground collision.
            isOnGround = false;

            // Movable tiles are resolved before the grid, and bounds carries their correction into
            // the grid pass.
            foreach (MovableTile mT in level.movableTiles)
            {
                mT.PlayerIsOn = false;

                // Bottom is exclusive, so Bottom == Top + 1 means the runner overlaps the tile by
                // exactly one pixel row. Horizontally it may hang up to half its width past either
                // tile edge.
                if (BoundingRectangle.Bottom == mT.BoundingRectangle.Top + 1 &&
                    (BoundingRectangle.Left >= mT.BoundingRectangle.Left - BoundingRectangle.Width / 2 &&
                    BoundingRectangle.Right <= mT.BoundingRectangle.Right + BoundingRectangle.Width / 2))
                {
                    mT.PlayerIsOn = true;
                }

                bounds = HandleCollision(bounds, mT.Collision, mT.BoundingRectangle);
            }

            // For each potentially colliding tile,
            for (int y = topTile; y <= bottomTile; ++y)
            {
                for (int x = leftTile; x <= rightTile; ++x)
                {
                    // If this tile is collidable,
                    TileCollision collision = Level.GetCollision(x, y);
                    // The runner passes through reaction tiles here.
                    if (collision != TileCollision.Passable && collision != TileCollision.Reaction)
                    {
                        // Determine collision depth (with direction) and magnitude.
                        Rectangle tileBounds = Level.GetBounds(x, y);
                        Vector2 depth = RectangleExtensions.GetIntersectionDepth(bounds, tileBounds);
                        if (depth != Vector2.Zero)
                        {
                            float absDepthX = Math.Abs(depth.X);
                            float absDepthY = Math.Abs(depth.Y);

                            // Resolve the collision along the shallow axis.
                            if (absDepthY <= absDepthX && jumpTime == 0 || absDepthY <= absDepthX - 4 && jumpTime > 0 || collision == TileCollision.Platform || (velocity.Y > 75 && previousBottom <= tileBounds.Top && collision == TileCollision.Impassable))
                            {
                                // If we crossed the top of a tile, we are on the ground.
                                if (previousBottom <= tileBounds.Top)
                                    isOnGround = true;

                                // The edge test uses the previous step's whole-pixel bounds. If
                                // the runner's right edge lined up with the tile's right edge, it
                                // turns left; if the left edges lined up, it turns right. It is
                                // only checked when resolving vertically.
                                if (tileBounds.Right == previousRight)
                                    demogoleft = true;
                                if (tileBounds.Left == previousLeft)
                                    demogoleft = false;

                                // Ignore platforms, unless we are on the ground.
                                if (collision == TileCollision.Impassable
                                    || IsOnGround)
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
            // Saved for the next step's crossed-the-top and edge-alignment tests.
            previousLeft = bounds.Left;
            previousRight = bounds.Right;
        }

        /// <summary>
        /// Single-rectangle version used for movable tiles. Unlike the grid pass, it uses a strict
        /// shallow-axis test with no jump margin and never changes direction.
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
                    if (collision == TileCollision.Impassable || IsOnGround)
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

            return bounds;
        }

        public void OnReachedExit()
        {
            sprite.PlayAnimation(blank);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Zero X velocity keeps the last facing.
            if (Velocity.X < 0)
            {
                flip = SpriteEffects.FlipHorizontally;
            }
            else if (Velocity.X > 0)
            {
                flip = SpriteEffects.None;
            }

            sprite.Draw(gameTime, spriteBatch, Position, flip, Color.White);

            
        }
    }
}
