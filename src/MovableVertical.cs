/*
 * Moves a block up and down a tile column. When the row ahead holds an impassable or platform
 * tile, the block stops, waits briefly and then reverses. It also reverses at once when it
 * overlaps another entry in the level's movable tiles. LoadContent runs from the constructor and
 * must finish before Update, Draw or BoundingRectangle are used, because they read the animation
 * and bounds it sets. The integer value of direction acts as a signed step: it scales offsets and
 * is negated to turn around. Each Update finds the tile the block's leading edge is in, then
 * either counts down the wait or tests the row ahead, and finally checks overlaps.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
   class MovableVertical
    {
       /// <summary>
       /// Pause in seconds after a blocked move. At a frame time of about 0.0167 s this is used up
       /// within one Update, so the turn comes on the next frame.
       /// </summary>
       const float MaxWaitTime = 0.01f;
       /// <summary>
       /// Speed in pixels per second. Update multiplies it by elapsed seconds to get the step added
       /// to position, e.g. 120 * 0.0167 is about 2 pixels.
       /// </summary>
       const float MoveSpeed = 120.0f;

       private Animation animation;
       private AnimationPlayer sprite;
        Vector2 origin;

        private Level level;

        private Vector2 position;
      
         private Vector2 velocity;

         private TileCollision collision;
         private Rectangle localBounds;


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

                // The left edge is centred on Position.X through origin. The top edge subtracts
                // the full frame height rather than half of it, so Position sits one frame height
                // below the box top.
                int left = (int)Math.Round(Position.X - origin.X) +
                    localBounds.X;
                int top = (int)Math.Round(Position.Y - animation.FrameHeight) +
                    localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }


        private float waitTime;

        private FaceDirection direction = FaceDirection.Left;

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


        public MovableVertical(Level level, Vector2 position, TileCollision collision)
        {
            this.level = level;
            this.position = position;
            this.collision = collision;

            LoadContent();

        }

        public void LoadContent()
        {
            animation = new Animation(Level.Content.Load<Texture2D>("Tiles/Movable"), 0.1f, false, 1);
            origin = new Vector2(animation.FrameWidth / 2.0f, animation.FrameHeight / 2.0f);

            sprite.PlayAnimation(animation);

            localBounds = new Rectangle(0, 0, animation.FrameWidth, animation.FrameHeight);
        }

        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Samples the edge of the block that faces the move, half the bounds height ahead of
            // Position. Example: Y 100, height 32, direction 1 gives 116.
            float generalYPosition = Position.Y + localBounds.Height / 2 * ((int)direction);
            // The row is shifted back one against the direction. The checks below add the
            // direction again, so they test the row that the sampled point lies in.
            int tileY =
                (int)Math.Floor(generalYPosition / Tile.Height) -
                (int)direction;

            int tileX = (int)Math.Floor(Position.X / Tile.Width);


            // Calculate velocity.
            if (waitTime > 0)
            {
                // Wait completed: turn around.
                waitTime = Math.Max(0.0f, waitTime - (float)gameTime.ElapsedGameTime.TotalSeconds);
                if (waitTime <= 0.0f)
                {
                    direction = (FaceDirection)(-(int)direction);
                }
            }
            else // Move in the current direction.
            {
                // Checks the row one step ahead in tileX and the column on either side of it;
                // Impassable and Platform tiles both make it stop.
                if (Level.GetCollision(tileX - (int)direction, tileY + (int)direction) == TileCollision.Impassable ||
                   level.GetCollision(tileX, tileY + (int)direction) == TileCollision.Impassable ||
                   level.GetCollision(tileX + (int)direction, tileY + (int)direction) == TileCollision.Impassable ||
                   Level.GetCollision(tileX - (int)direction, tileY + (int)direction) == TileCollision.Platform || 
                   Level.GetCollision(tileX, tileY + (int)direction) == TileCollision.Platform ||
                   Level.GetCollision(tileX + (int)direction, tileY + (int)direction) == TileCollision.Platform)
                {
                    // Stopping only sets the wait. The direction flips later, when the wait
                    // reaches zero in a following Update.
                    velocity = new Vector2(0, 0);
                    waitTime = MaxWaitTime;
                   
                }
                else
                {
                   
                
                    // With elapsed already folded in, velocity here is a per-frame displacement,
                    // not a per-second speed.
                    velocity = new Vector2(0, (int)direction * MoveSpeed * elapsed);
                    position = position+velocity;
                }
            }
            if (level.movableTiles.Count > 0)
            {
                foreach (MovableTile movtile in level.movableTiles)
                {
                    // A tile whose rectangle equals this block's rectangle is skipped, so an exact
                    // match is never counted as an overlap.
                    if (BoundingRectangle != movtile.BoundingRectangle)
                    {
                        if (BoundingRectangle.Intersects(movtile.BoundingRectangle))
                        {
                            // Flips once per overlapping tile, so two overlaps in one Update
                            // cancel out. The new velocity is stored, but position only moves on
                            // the next Update.
                            direction = (FaceDirection)(-(int)direction);
                            velocity = new Vector2(0, (int)direction * MoveSpeed * elapsed);
                        }
                    }
                }
            }
        }
            
    
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }
    }
}
