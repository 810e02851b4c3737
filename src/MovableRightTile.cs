/*
 * A moving platform that slides horizontally at MoveSpeed. It checks the tile just past its
 * leading edge; when that tile is impassable or a platform, it halts, waits MaxWaitTime and then
 * reverses. It also reverses whenever it overlaps a tile in level.movableTiles whose rectangle
 * differs from its own. Setting stop freezes it in place without changing its direction.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace OCD
{
    class MovableRightTile
    {
        #region Fields
        /// <summary>
        /// Seconds, and short enough that the turn usually happens on the next Update.
        /// </summary>
        const float MaxWaitTime = .01f;
        const float MoveSpeed = 120.0f;
        public bool stop;
        
        Texture2D texture;
        Vector2 origin;

        Level level;

        Vector2 position;
        public Vector2 velocity;

        TileCollision collision;
        Rectangle localBounds;
        /// <summary>
        /// Greater than zero while the platform is paused at a wall; the reversal happens when it
        /// reaches zero.
        /// </summary>
        float waitTime;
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
        public bool PlayerIsOn { get; set; }

        public Rectangle BoundingRectangle
        {
            get
            {
                // localBounds covers the whole texture, so this is the texture rectangle centred
                // on Position.
                int left = (int)Math.Round(Position.X - origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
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
        #endregion

        #region Initialisation
        public MovableRightTile(Level level, Vector2 position, TileCollision collision)
        {
            this.level = level;
            this.position = position;
            this.collision = collision;
            LoadContent();
        }

        public void LoadContent()
        {
            texture = Level.Content.Load<Texture2D>("Tiles/Movable");
            origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);
            localBounds = new Rectangle(0, 0, texture.Width, texture.Height);

        }
        #endregion

        #region Update
        public void Update(GameTime gameTime)
        {
            float elapsed =
                (float)gameTime.ElapsedGameTime.TotalSeconds;

            //MOVE TO OTHER END OF THE PLATFORM
            //get our current position
            float positionX = Position.X + localBounds.Width / 2 * (int)Direction;
            //figure out where we are and where we are going
            int tileX = (int)Math.Floor(positionX / Tile.Width) - (int)Direction;
            // The row is taken from the platform's centre Y.
            int tileY = (int)Math.Floor(Position.Y / Tile.Height);
            if (waitTime > 0)
            {
                // waiting has a timer, loose one and  when it hit 0 witch direction
                waitTime = Math.Max(0.0f, waitTime - (float)gameTime.ElapsedGameTime.TotalSeconds);
                if (waitTime <= 0.0f)
                {
                    // Negating the integer value flips the direction.
                    Direction = (FaceDirection)(-(int)Direction);
                }
            } // only when wait timer does is not runing
            else
            {
                //there is a wall in the direection we are walking
                if (level.GetCollision(tileX + (int)Direction, tileY) == TileCollision.Impassable || level.GetCollision(tileX + (int)Direction, tileY) == TileCollision.Platform)
                {
                    // No movement this frame; the pause starts here.
                    velocity = new Vector2(0.0f, 0.0f);
                    //start the wait timer to turn around
                    waitTime = MaxWaitTime;                                  
                }
                else
                {
                    if (!stop)
                    {
                        velocity = new Vector2((int)Direction * MoveSpeed * elapsed, 0);
                        position = position + velocity;
                    }
                    else
                    {
                        velocity = new Vector2(0.0f, 0.0f);
                    }
                }
            }

            // Other tiles with exactly the same rectangle as this one are skipped by the
            // inequality check.
            if (level.movableTiles.Count > 0)
            {
                foreach (MovableTile other in level.movableTiles)
                {
                    if (BoundingRectangle != other.BoundingRectangle)
                    {
                        if (BoundingRectangle.Intersects(other.BoundingRectangle))
                        {
                            // Each overlapping tile flips the direction once, so two overlaps in
                            // the same frame cancel out. Position is not changed here; the new
                            // velocity only applies to the movement on the next Update.
                            Direction = (FaceDirection)(-(int)Direction);
                            velocity = new Vector2((int)Direction * MoveSpeed * elapsed, 0);
                        }
                    }
                }
            }
        }
        #endregion

        #region Drawing
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Drawn unrotated and centred on Position.
            spriteBatch.Draw(texture, Position, null, Color.White, 0.0f, origin, 1.0f, SpriteEffects.None, 0f);

        }
        #endregion
    }
}
