using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    /// <summary>
    /// A liquefier that patrols its platform, waiting a moment and turning back at the platform's
    /// edge or at a wall. Touching it kills the player.
    /// </summary>
    class Enemy
    {
        #region Fields
        const float MaxWaitTime = 0.5f;
        const float MoveSpeed = 64.0f;

        Level level;
        Vector2 position;
        Rectangle localBounds;

        Animation runAnimation;
        Animation idleAnimation;
        AnimationPlayer sprite;

        /// <summary>
        /// The way it walks; EnemyReverse starts it the other way.
        /// </summary>
        protected WalkDirection direction = WalkDirection.Left;
        float waitTime;
        bool isAlive = true;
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

        public bool IsAlive
        {
            get { return isAlive; }
        }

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

        #region Initialisation
        public Enemy(Level level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;

            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            spriteSet = "Sprites/" + spriteSet + "/";
            runAnimation = new Animation(Level.Content.Load<Texture2D>(spriteSet + "Run"), 0.1f, true, 4);
            idleAnimation = new Animation(Level.Content.Load<Texture2D>(spriteSet + "Idle"), 0.15f, true, 1);
            sprite.PlayAnimation(idleAnimation);

            // The hit box is the middle 40% of the frame width and its bottom 80%, as the player's.
            int width = (int)(idleAnimation.FrameWidth * 0.4);
            int left = (idleAnimation.FrameWidth - width) / 2;
            int height = (int)(idleAnimation.FrameHeight * 0.8);
            int top = idleAnimation.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }
        #endregion

        #region Update
        /// <summary>
        /// Walks along the platform. When the tile ahead is a wall, or the floor ahead is gone, it
        /// stops, waits MaxWaitTime and turns around.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // The tile the leading edge is in; Position is the enemy's feet, so tileY is the
            // floor row under it.
            float positionX = Position.X + localBounds.Width / 2 * (int)direction;
            int tileX = (int)Math.Floor(positionX / Tile.Width) - (int)direction;
            int tileY = (int)Math.Floor(Position.Y / Tile.Height);

            if (waitTime > 0)
            {
                waitTime = Math.Max(0.0f, waitTime - elapsed);
                if (waitTime <= 0.0f)
                {
                    direction = (WalkDirection)(-(int)direction);
                }
            }
            else
            {
                if (Level.GetCollision(tileX + (int)direction, tileY - 1) == TileCollision.Impassable ||
                    Level.GetCollision(tileX + (int)direction, tileY) == TileCollision.Passable)
                {
                    waitTime = MaxWaitTime;
                }
                else
                {
                    Vector2 velocity = new Vector2((int)direction * MoveSpeed * elapsed, 0.0f);
                    position = position + velocity;
                }
            }
        }
        #endregion

        #region Drawing
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (waitTime > 0)
            {
                sprite.PlayAnimation(idleAnimation);
            }
            else
            {
                sprite.PlayAnimation(runAnimation);
            }

            // The art faces left, so it is flipped while walking right.
            SpriteEffects flip = direction > 0 ? SpriteEffects.FlipHorizontally : SpriteEffects.None;
            sprite.Draw(gameTime, spriteBatch, Position, flip);
        }
        #endregion
    }
}
