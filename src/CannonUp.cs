/*
 * A fixed cannon that fires bullets straight up from a pool of three on a two-second cycle. A
 * bullet kills the player on contact and leaves a short impact animation where it stops. Update
 * counts down the fire timer, fires and plays the sound at zero, and picks the firing or idle
 * frame. It then moves live bullets and tests them against the player and the level's impassable
 * tiles. Impacts set hitPosition and hitReset, and Draw uses them to show the hit animation,
 * switching back to blank once hitReset reaches zero.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    internal class CannonUp
    {
        private Level level;

        public Level Level
        {
            get { return level; }
        }

        Animation hitLanded;
        Animation blank;
        public AnimationPlayer hit;
        /// <summary>
        /// Set to 0.5 s on each impact; Update runs it down to zero, and Draw then hides the hit
        /// animation.
        /// </summary>
        public TimeSpan hitReset;
        public Vector2 hitPosition;

        Bullet[] bullets;
        /// <summary>
        /// Seconds until the next shot; the first shot comes 1.9 s after creation and later ones
        /// every 2.0 s.
        /// </summary>
        float fireTime;

        private Vector2 position;
        public Vector2 Position
        {
            get { return position; }
        }

        private Rectangle localBounds;

        public Rectangle BoundingRectangle
        {
            get
            {
                // Positions localBounds relative to Position minus the sprite's Origin, rounded to
                // whole pixels.
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        Animation cannon;
        Animation cannonFire;
        AnimationPlayer sprite;

        public CannonUp(Level level, Vector2 position)
        {
            this.level = level;
            this.position = position;
            fireTime = 1.9f;
            hitReset = TimeSpan.FromSeconds(0);
            LoadContent();
        }
        
        public void LoadContent()
        {
            cannon = new Animation(Level.Content.Load<Texture2D>("Tiles/CannonUp"), 0.1f, false,1);
            cannonFire = new Animation(Level.Content.Load<Texture2D>("Tiles/CannonUpFire"), 0.1f, false,1);

            sprite.PlayAnimation(cannon);

            hitLanded = new Animation(Level.Content.Load<Texture2D>("Tiles/Hit"), 0.1f, false, 5);

            blank = new Animation(Level.Content.Load<Texture2D>("Sprites/Player/Blank"), 0.1f, false, 1);

            hit.PlayAnimation(blank);
            // Bullets are reused through their alive flag, so no more than three are in flight at
            // once.
            bullets = new Bullet[3];

            for (int i = 0; i < 3; ++i)
            {
                bullets[i] = new Bullet(Level.Content.Load<Texture2D>("Tiles/Bullet"));
            }

            // The 1.00 factor makes the box exactly one frame, with left and top both 0.
            int width = (int)(cannon.FrameWidth * 1.00);
            int left = (cannon.FrameWidth - width) / 2;
            int height = (int)(cannon.FrameHeight * 1.00);
            int top = (cannon.FrameHeight - height);
            localBounds = new Rectangle(left, top, width, height);

        }

        public void Update(GameTime gameTime)
        {
            hitReset -= gameTime.ElapsedGameTime;
            if (hitReset < TimeSpan.Zero)
                hitReset = TimeSpan.Zero;

            // The clamp at zero guarantees the check below sees the timer run out rather than
            // skipping past it.
            if(fireTime > 0.0f)
            {
                fireTime = Math.Max(0.0f, fireTime - (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
            if (fireTime <= 0.0f)
            {
                FireBullet();
                fireTime = 2.0f;
                // The timer resets and the sound plays even when FireBullet had no free bullet to
                // launch.
                AudioManager.PlaySound("Fire");
            }
            // The fire frame shows for roughly 0.05 s before and after each shot, since the timer
            // jumps from 0 to 2.0.
            if (fireTime <= 0.05 || fireTime >= 1.95)
            {
                sprite.PlayAnimation(cannonFire);
            }
            else
            {
                sprite.PlayAnimation(cannon);
            }
            UpdateBullets();
        }

        private void FireBullet()
        {
            // The first dead bullet is launched; with all three alive, the shot is dropped.
            foreach (Bullet bullet in bullets)
            {
                if (!bullet.alive)
                {
                    bullet.alive = true;
                    // The bullet is centred horizontally on Position.X, and its centre sits half a
                    // cannon frame above Position.Y.
                    bullet.position = new Vector2(position.X - (bullet.sprite.Width / 2),
                        position.Y - cannon.FrameHeight / 2 - bullet.sprite.Height / 2);
                    // Stored as positive Y, but UpdateBullets subtracts it, so the bullet climbs
                    // 10 px per update.
                    bullet.velocity = new Vector2(0.0f, 10.0f);
                    return;
                }
            }
        }

        private void UpdateBullets()
        {
            foreach (Bullet bullet in bullets)
            {
                if (bullet.alive)
                {
                    
                    bullet.position -= bullet.velocity;
                    Rectangle bulletBounds = new Rectangle((int)bullet.position.X, (int)bullet.position.Y, bullet.sprite.Width, bullet.sprite.Height);
                    

                    // The isAlive test keeps an already dead player from being reported killed
                    // again by an overlapping bullet.
                    if (bulletBounds.Intersects(Level.Player.BoundingRectangle) &&
                        Level.Player.isAlive == true)
                    {
                        // Kill the player when the bullet touches them
                        Level.OnPlayerKilled(null);
                        // Places the impact effect at the bullet's horizontal centre and two
                        // bullet heights below its top.
                        hitPosition = new Vector2(bullet.position.X + bullet.sprite.Width / 2,
                        bullet.position.Y + bullet.sprite.Height * 2);
                        hit.PlayAnimation(hitLanded);
                        hitReset = TimeSpan.FromSeconds(0.5);
                        bullet.alive = false;
                    }

                    // Tests only a 4x4 square at the bullet's middle, so the bullet stops once its
                    // centre is inside a solid tile.
                    Rectangle tileBounds = new Rectangle(bulletBounds.Center.X - 2, bulletBounds.Center.Y - 2, 4, 4);
                    // Tile columns come from floor of the left edge and ceiling of the right edge
                    // minus one; x 118 to 122 gives columns 2 and 3.
                    int leftTile = (int)Math.Floor((float)tileBounds.Left / Tile.Width);
                    int rightTile = (int)Math.Ceiling(((float)tileBounds.Right / Tile.Width)) - 1;
                    // Rows follow the same rule with 30 px tiles; y 88 to 92 gives rows 2 and 3.
                    int topTile = (int)Math.Floor((float)tileBounds.Top / Tile.Height);
                    int bottomTile = (int)Math.Ceiling(((float)tileBounds.Bottom / Tile.Height)) - 1;

                    for (int y = topTile; y <= bottomTile; ++y)
                    {
                        for (int x = leftTile; x <= rightTile; ++x)
                        {
                            TileCollision collision = Level.GetCollision(x, y);
                            if (collision == TileCollision.Impassable)
                            {
                                if (bulletBounds.Intersects(tileBounds))
                                {
                                    hitPosition = new Vector2(bullet.position.X + bullet.sprite.Width / 2,
                                        bullet.position.Y + bullet.sprite.Height * 2);
                                    hit.PlayAnimation(hitLanded);
                                    hitReset = TimeSpan.FromSeconds(0.5);
                                    bullet.alive = false;
                                }
                            }

                        }
                    }
                }
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Bullets go down first, so the cannon is drawn over them.
            foreach (Bullet bullet in bullets)
            {
                if (bullet.alive)
                {
                    spriteBatch.Draw(bullet.sprite, bullet.position, Color.White);
                }
            }

            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
            hit.Draw(gameTime, spriteBatch, hitPosition, SpriteEffects.None, Color.White);
            // The hit animation stays until hitReset has run out, then goes back to blank.
            if (hitReset <= TimeSpan.Zero)
            {
                hit.PlayAnimation(blank);
            }
        }
    }
}
