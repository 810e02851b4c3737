#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace OCD
{
    /// <summary>
    /// The Dissapearing Tile that is on a timer
    /// </summary>
    class DissapearReverseTile
    {
        #region Fields

        Level level;

        Vector2 position;
        Rectangle localBounds;

        Animation appear;
        Animation disappear;
        Animation appearHalf;

        AnimationPlayer sprite;
        TileCollision collision;
        public TimeSpan appearTime;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the level which owns this platform.
        /// </summary>
        public Level Level
        {
            get { return level; }
        }

        /// <summary>
        /// Gets the position of the platform.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
        }

        /// <summary>
        /// Gets or sets the collision behaviour of the tile.
        /// </summary>
        public TileCollision Collision
        {
            get { return collision; }
            set { collision = value; }
        }

        /// <summary>
        /// Get the bounding rectangle for the platform.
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

        #endregion

        public DissapearReverseTile(Level level, Vector2 position, TileCollision collision)
        {
            this.level = level;
            this.position = position;
            // Starts at 3.9 s, not the 4 s reset value, so the first cycle skips the opening
            // half-faded frame.
            appearTime = TimeSpan.FromSeconds(3.9);
            this.collision = collision;

            LoadContent();
        }
        #region Content
        /// <summary>
        /// Loads the tile animations and calculates the bounds.
        /// </summary>
        public void LoadContent()
        {
            // Load animations.
            appear = new Animation(Level.Content.Load<Texture2D>("Tiles/Appear"), 0.01f, false, 1);
            disappear = new Animation(Level.Content.Load<Texture2D>("Tiles/FloorPassable0"), 0.01f, false, 1);
            appearHalf = new Animation(Level.Content.Load<Texture2D>("Tiles/AppearHalf"), 0.01f, false, 1);

            // Shows the passable floor texture until Update picks a frame.
            sprite.PlayAnimation(disappear);

            // Calculate bounds within texture size.
            int width = (int)(appear.FrameWidth * 1);
            // Width and height equal the full frame, so the bounds cover the whole frame from 0,0.
            int left = (appear.FrameWidth - width) / 2;

            int height = (int)(appear.FrameHeight * 1);
            int top = appear.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }
        #endregion

        #region Update and Draw

        /// <summary>
        /// Called when the DissappearingTile goes on and off in a timed pattern.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Frames by remaining time in each 4 s cycle: above 3.95 s half, 3.95–2.05 s gone,
            // 2.05–1.95 s half, 1.95–0.05 s solid, below 0.05 s half. The half frames bridge each
            // change.
            appearTime -= gameTime.ElapsedGameTime;

            // This method only swaps animations. The collision value is left unchanged here.
            if (appearTime >= TimeSpan.FromSeconds(2.05) && appearTime <= TimeSpan.FromSeconds(3.95))
            {
                sprite.PlayAnimation(disappear);
            }

            if (appearTime > TimeSpan.FromSeconds(1.95) && appearTime < TimeSpan.FromSeconds(2.05))
            {
                sprite.PlayAnimation(appearHalf);
            }

            if (appearTime < TimeSpan.FromSeconds(0.05) || appearTime > TimeSpan.FromSeconds(3.95))
            {
                sprite.PlayAnimation(appearHalf);
            }

            if (appearTime <= TimeSpan.FromSeconds(1.95) && appearTime >= TimeSpan.FromSeconds(0.05))
            {
                sprite.PlayAnimation(appear);
            }

            // Resets to 4 s after the checks, so one frame at or below zero shows the half frame
            // first.
            if (appearTime <= TimeSpan.Zero)
            {
                appearTime = TimeSpan.FromSeconds(4);
            }
        }

        /// <summary>
        /// Draws the platform.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }

        #endregion
    }
}
