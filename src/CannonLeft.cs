/*
 * Left-facing cannon hazard that fires one bullet every two seconds, moves live bullets leftward
 * and kills the player on contact. Update counts down the fire timer, takes a bullet from a fixed
 * pool of three, switches between idle and firing frames, then advances the bullets; UpdateBullets
 * tests each one against the player and impassable tiles. On any impact it records hitPosition,
 * starts the hit animation and sets hitReset to half a second, which Update counts down and Draw
 * uses to swap the effect back to a blank animation. LoadContent must run before Update or Draw,
 * since it creates the pool and animations.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class CannonLeft
    {
        Level level;

        public Level Level
        {
            get { return level; }
        }

        Vector2 position;

        public Vector2 Position
        {
            get { return position; }
        }

        private Rectangle localBounds;

        /// <summary>
        /// World-space box: the position minus the sprite's origin, rounded to whole pixels, then
        /// offset by localBounds. Because localBounds covers the full frame, the box matches the
        /// drawn frame.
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


        Animation cannon;
        Animation cannonFire;
        /// <summary>
        /// Shows either the impact animation at hitPosition or the blank animation when nothing has
        /// been hit recently.
        /// </summary>
        public AnimationPlayer hit;
        AnimationPlayer sprite;


        Animation hitLanded;
        Animation blank;


        /// <summary>
        /// Fixed pool of three reusable bullets, where alive marks the ones in flight, so at most
        /// three can be on screen at once.
        /// </summary>
        private Bullet[] bullets = null;

        /// <summary>
        /// Seconds until the next shot. It starts at 1.9, so the first shot comes 1.9 s after
        /// spawning, and it is reset to 2 after each shot.
        /// </summary>
        private float fireTime;

        /// <summary>
        /// Time left to show the impact effect. A hit sets it to 0.5 s, Update counts it down, and
        /// it never goes below zero.
        /// </summary>
        public TimeSpan hitReset;
        public Vector2 hitPosition;


        public CannonLeft(Level level, Vector2 position)
        {
            this.level = level;
            this.position = position;
            fireTime = 1.9f;
            hitReset = TimeSpan.FromSeconds(0d);

            LoadContent();
        }


        public void LoadContent()
        {
            cannon = new Animation(Level.Content.Load<Texture2D>("Tiles/CannonLeft"), 0.1f, false, 1);
            cannonFire = new Animation(Level.Content.Load<Texture2D>("Tiles/CannonLeftFire"), 0.1f, false, 1);

            sprite.PlayAnimation(cannon);

            hitLanded = new Animation(Level.Content.Load<Texture2D>("Tiles/Hit"), 0.1f, false, 5);
            blank = new Animation(Level.Content.Load<Texture2D>("Sprites/Player/Blank"), 0.1f, false, 1);

            hit.PlayAnimation(blank);

            //create the bullet array
            bullets = new Bullet[3];

            //for each bullet in the array, create a new bullet object
            for (int i = 0; i < 3; i++)
            {
                bullets[i] = new Bullet(Level.Content.Load<Texture2D>("Tiles/Bullet"));
            }

            // The 1.0 multiplier makes the collision box the whole frame, so left and top both
            // come out as 0.
            int width = (int)(cannon.FrameWidth * 1.0);
            int left = (cannon.FrameWidth - width) / 2;
            int height = (int)(cannon.FrameHeight * 1.0);
            int top = cannon.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }

        public void Update(GameTime gameTime)
        {
            hitReset -= gameTime.ElapsedGameTime;

            // Clamping holds the timer at zero instead of letting it grow negative, and Draw
            // checks it with <= zero.
            if (hitReset < TimeSpan.Zero)
            {
                hitReset = TimeSpan.Zero;
            }

            if (fireTime > 0)
            {
                // Math.Max stops the countdown at zero, so the fire check below sees exactly 0.
                fireTime = Math.Max(0f, fireTime - (float)gameTime.ElapsedGameTime.TotalSeconds);
            }

            if (fireTime <= 0f)
            {
                // If all three pool bullets are still alive, FireBullet finds none free and no
                // bullet appears, but the timer still resets and the sound still plays.
                FireBullet();
                fireTime = 2f;
                AudioManager.PlaySound("Fire");
            }

            // Shows the firing frame in a window around each shot: the last 0.05 s before firing
            // and the first 0.05 s after the reset to 2. The starting value 1.9 falls in neither,
            // so the cannon begins idle.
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
            //for each bullet in the bullet array...
            foreach (Bullet bullet in bullets)
            {
                //find the first bullet that is not alive
                if (!bullet.alive)
                {
                    //set it to be alive, set it's starting position and velocity,
                    //and stop looping
                    bullet.alive = true;
                    // Centres the bullet horizontally on the cannon frame, half a frame above
                    // position. Integer division drops odd pixels: for example, a frame 40 wide
                    // and a bullet 9 wide give an offset of 20 - 4 = 16.
                    bullet.position = new Vector2(position.X + cannon.FrameWidth / 2 - bullet.sprite.Width / 2,
                                                    position.Y - cannon.FrameHeight / 2 - bullet.sprite.Height / 2);
                    // UpdateBullets subtracts the velocity, so (10, 0) moves the bullet 10 pixels
                    // left per update.
                    bullet.velocity = new Vector2(10, 0); 
                    break;
                }
            }
        }

        private void UpdateBullets()
        {
            //for each bullet in the bullet array...
            foreach (Bullet bullet in bullets)
            {
                //if the bullet is active (alive), update position and check collisions
                if (bullet.alive)
                {
                    bullet.position -= bullet.velocity;

                    Rectangle bulletBoundingBox = new Rectangle((int)bullet.position.X, (int)bullet.position.Y, bullet.sprite.Width, bullet.sprite.Height);

                    // The bullet is used up only when it kills a living player; otherwise it
                    // passes through.
                    if (bulletBoundingBox.Intersects(level.Player.BoundingRectangle))
                    {
                        if (level.Player.isAlive)
                        {
                            level.OnPlayerKilled(null);                            
                            hitPosition = new Vector2(bullet.position.X + bullet.sprite.Width / 2, bullet.position.Y + hitLanded.FrameHeight / 2);
                            hit.PlayAnimation(hitLanded);
                            hitReset = TimeSpan.FromSeconds(0.5);

                            bullet.alive = false;
                        }
                    }

                    // The tile test uses a 4x4 box around the bullet's centre rather than the
                    // whole sprite.
                    Rectangle tileBounds = new Rectangle(bulletBoundingBox.Center.X - 2, 
                                                         bulletBoundingBox.Center.Y - 2,
                                                         4, 4);

                    // Flooring the left edge and taking the ceiling of the right edge minus one
                    // gives the tiles the box overlaps. With a tile width of 40, Left 38 and Right
                    // 42 give tiles 0 and 1, while a Right of exactly 40 gives only tile 0.
                    int leftTile = (int)Math.Floor((float)tileBounds.Left / Tile.Width);
                    int rightTile = (int)Math.Ceiling(((float)tileBounds.Right / Tile.Width)) - 1;
                    int topTile = (int)Math.Floor((float)tileBounds.Top / Tile.Height);
                    int bottomTile = (int)Math.Ceiling(((float)tileBounds.Bottom / Tile.Height)) - 1;


                    for (int y = topTile; y <= bottomTile; ++y)
                    {
                        for (int x = leftTile; x <= rightTile; ++x)
                        {
                            TileCollision collision = Level.GetCollision(x, y);
                            // Only an Impassable tile stops a bullet.
                            if (collision == TileCollision.Impassable)
                            {
                                // For a bullet sprite at least 4 pixels across, its box contains
                                // tileBounds, so an impassable tile under the centre ends the
                                // bullet.
                                if (bulletBoundingBox.Intersects(tileBounds))
                                {
                                    hitPosition = new Vector2(bullet.position.X + bullet.sprite.Width / 2, bullet.position.Y + hitLanded.FrameHeight / 2);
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
            // Bullets are drawn before the cannon, so the cannon sprite covers them where they
            // overlap, as at spawn.
            foreach (var bullet in bullets)
            {
                if (bullet.alive)
                {
                    spriteBatch.Draw(bullet.sprite, bullet.position, Color.White);
                }
            }

            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
            hit.Draw(gameTime, spriteBatch, hitPosition, SpriteEffects.None, Color.White);


            // Once hitReset has run out, the hit effect switches to blank here, after it has been
            // drawn this frame.
            if (hitReset <= TimeSpan.Zero)
            {
                hit.PlayAnimation(blank);
            }

        }
    }
}
