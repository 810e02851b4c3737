/*
 * Runs a falling block that drops when the player walks under it, pauses on landing and then
 * climbs back to its start. Update first rotates an eye sprite a little toward the player and
 * pushes the block vertically out of any solid tile it overlaps. It then runs one of two phases: a
 * fast fall, then a rising climb. Direction selects the phase: Right is the fall and Left the
 * climb, and the falling flag marks a fall in progress. The pause on landing is timed by waitTime,
 * which also plays the landing sound and switches controller vibration on, then off.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OCD
{
    internal class FallSpike
    {
        /// <summary>
        /// Largest change in eye angle per update, in radians.
        /// </summary>
        private const float cameraTurnSpeed = 0.025f;
        /// <summary>
        /// The eye starts at π/2 and turns toward the player from there.
        /// </summary>
        private float cameraAngle = MathHelper.Pi / 2;

        FaceDirection direction = FaceDirection.Right;
        /// <summary>
        /// Falling speed in pixels per second, much faster than the climb back up.
        /// </summary>
        private const float MoveSpeedDown = 450.0f;
        private const float MoveSpeedUp = 130.0f;
        Texture2D texture;
        Texture2D eye;
        Vector2 origin;
        public SoundEffect thwomp;

        private Level level;
        public Level Level { get { return level; } }

        private Vector2 position;
        public Vector2 Position { get { return position; } }

        private Vector2 velocity;
        public Vector2 Velocity { get { return velocity; } }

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

        private Rectangle localBounds;
        /// <summary>
        /// Five pixels taller than the texture, so the collision pass in Update keeps the block
        /// about that far above a floor tile.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width,localBounds.Height+5);
            }
        }

        /// <summary>
        /// Inset by two pixels on every side, so a touch at the very edge does not count.
        /// </summary>
        public Rectangle KillRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - origin.Y) + localBounds.Y;

                return new Rectangle(left+2, top+2, localBounds.Width-4, localBounds.Height-4);
            }
        }

        bool falling;
        /// <summary>
        /// Extends 12 pixels past each side of the block and 300 pixels down from its top, so a
        /// player anywhere in that column below sets off the fall.
        /// </summary>
        public Rectangle TriggerRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - origin.Y) + localBounds.Y;

                return new Rectangle(left-12, top, texture.Width +24, 300);
            }
        }
        public TimeSpan waitTime;

        public FallSpike(Level level, Vector2 position, TileCollision collision)
        {
            this.level = level;
            this.position = position;
            this.collision = collision;

            falling = false;
            // Landing pause of 0.3 s. The sound and vibration windows in Update are measured
            // against this starting value.
            waitTime = TimeSpan.FromSeconds(0.3);

            LoadContent();
        }

        public void LoadContent()
        {
            texture = this.Level.Content.Load<Texture2D>("Tiles/FallSpike");
            eye = this.Level.Content.Load<Texture2D>("Tiles/ThwompEye");
            origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);
            thwomp = this.Level.Content.Load<SoundEffect>("Sounds/ThwompShort");

            int width = (int)(texture.Width * 1.0);
            int left = (texture.Width - width) / 2;
            int height = (int)(texture.Height * 1.0);
            int top = texture.Height - height;

            localBounds = new Rectangle(left, top, width, height);
        }

        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // The target is the player's position lifted by half a jump frame height, so the eye
            // aims near the player's middle rather than the feet.
            cameraAngle = TurnToFace(Position,
                                     new Vector2(Level.Player.Position.X, Level.Player.Position.Y - Level.Player.jumpAnimation.FrameHeight / 2),
                                     cameraAngle, cameraTurnSpeed);

            Rectangle bounds = BoundingRectangle;
            int leftTile = (int)Math.Floor((float)bounds.Left / Tile.Width);
            int rightTile = (int)Math.Ceiling((float)bounds.Right / Tile.Width) - 1;
            int topTile = (int)Math.Floor((float)bounds.Top / Tile.Height);
            int bottomTile = (int)Math.Ceiling((float)bounds.Bottom / Tile.Height) - 1;

            // Picks the leading edge of the block: half a texture height below the centre when
            // falling and above it when climbing, since (int)direction sets the sign.
            float bottom = Position.Y + texture.Height / 2 * (int)direction;
            // Subtracting the direction here and adding it back in the checks below means the tile
            // tested is the row that holds the leading edge.
            int findTileY = (int)Math.Floor(bottom / Tile.Height) - (int)direction;
            int findTileX = (int)Math.Floor(Position.X / Tile.Width);

            for (int y = topTile; y <= bottomTile; ++y)
            {
                for (int x = leftTile; x <= rightTile; ++x)
                {
                    TileCollision collision = Level.GetCollision(x, y);

                    if (collision != TileCollision.Passable)
                    {
                        Rectangle otherTileBounds = Level.GetBounds(x, y);
                        Vector2 depth = RectangleExtensions.GetIntersectionDepth(bounds, otherTileBounds);
                        // Only the vertical depth is used, so the block is pushed up or down but
                        // never sideways. Bounds is recomputed after each push so the next tile
                        // sees the new position.
                        if (depth != Vector2.Zero)
                        {
                            position = new Vector2(Position.X, Position.Y + depth.Y);
                            bounds = BoundingRectangle;
                        }
                    }
                }
            }

            // Only an idle block, one not falling and facing Right, can be triggered, so the
            // player cannot retrigger it while it is falling or climbing.
            if (Level.Player.BoundingRectangle.Intersects(TriggerRectangle) && !falling && direction == FaceDirection.Right)
            {
                falling = true;
            }

            // down code
            if (falling && direction == FaceDirection.Right)
            {
                // Speed times elapsed seconds gives a distance for this frame, so the fall is
                // frame-rate independent.
                velocity = new Vector2(0, (int)direction * MoveSpeedDown) * elapsed;
                position = position + velocity;
                // Floors and platforms both stop the fall; the pause counts down only while the
                // leading edge is in such a tile.
                if (Level.GetCollision(findTileX, findTileY + (int)direction) == TileCollision.Impassable ||
                   (Level.GetCollision(findTileX, findTileY + (int)direction) == TileCollision.Platform))
                {
                    waitTime -= gameTime.ElapsedGameTime;
                    velocity = new Vector2(0, 0);
                    // The sound plays only in the first 0.02 s of the pause.
                    if (waitTime >= TimeSpan.FromSeconds(0.28) && waitTime < TimeSpan.FromSeconds(0.3))
                    {
                        thwomp.Play();
                    }
                }
                // Vibration is on for the first half of the pause, from 0.3 down to 0.15 s left,
                // and off for the rest. Another class reads the flag and drives the gamepad.
                if (waitTime < TimeSpan.FromSeconds(0.3) && waitTime >= TimeSpan.FromSeconds(0.15))
                {
                    PressStartScreen.vibration = true;
                }
                if (waitTime < TimeSpan.FromSeconds(0.15))
                {
                    PressStartScreen.vibration = false;
                }

                // When the pause is over, direction flips to the climb, and the timer is reset for
                // the next landing.
                if (waitTime <= TimeSpan.Zero)
                {
                    falling = false;
                    direction = (FaceDirection)(-(int)direction);
                    waitTime = TimeSpan.FromSeconds(0.3);
                }
            }

            // up code
            if (!falling && direction == FaceDirection.Left)
            {
                // Direction is negative here, so the velocity points up at MoveSpeedUp.
                velocity = new Vector2(0, (int)direction * MoveSpeedUp) * elapsed;
                position = position + velocity;
                // The climb also stops at Reaction tiles. The fall does not stop there.
                if (Level.GetCollision(findTileX, findTileY + (int)direction) == TileCollision.Impassable ||
                   (Level.GetCollision(findTileX, findTileY + (int)direction) == TileCollision.Platform ||
                    Level.GetCollision(findTileX, findTileY + (int)direction) == TileCollision.Reaction))
                {
                    velocity = new Vector2(0, 0);
                    // Flipping back to Right while falling is false returns the block to the idle
                    // state, which waits for the trigger.
                    direction = (FaceDirection)(-(int)direction);
                }
            }
        }

        /// <summary>
        /// Turns currentAngle toward the direction of faceThis by at most turnSpeed. For example,
        /// from 0 toward a desired 3 radians with speed 0.025, the result is 0.025.
        /// </summary>
        private static float TurnToFace(Vector2 position, Vector2 faceThis,float currentAngle, float turnSpeed)
        {
            float x = faceThis.X - position.X;
            float y = faceThis.Y - position.Y;

            float desiredAngle = (float)Math.Atan2(y, x);
            // Wrapping the difference makes the turn take the shorter way round, rather than the
            // long way across ±π.
            float difference = WrapAngle(desiredAngle - currentAngle);

            difference = MathHelper.Clamp(difference, -turnSpeed, turnSpeed);

            return WrapAngle(currentAngle + difference);
        }

        /// <summary>
        /// Brings an angle into the range −π to π by adding or subtracting 2π. For example, 4
        /// becomes about −2.28.
        /// </summary>
        private static float WrapAngle(float radians)
        {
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
            // The texture is drawn centred on Position through its origin, which matches how
            // BoundingRectangle is placed.
            spriteBatch.Draw(texture, Position, null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);

            // The eye is drawn two pixels above the centre and rotated by cameraAngle around a
            // pivot inside the eye texture.
            spriteBatch.Draw(eye, new Vector2(position.X, position.Y-2),
                             null, Color.White,this.cameraAngle, new Vector2(eye.Width - 20, eye.Height - 17.5f), 1.0f, SpriteEffects.None, 0f);
        }
    }
}
