/*
 * Runs a cannon that fires a bullet downward about every two seconds and shows where bullets hit.
 * Update counts down the fire timer, fires from a pool of three bullets, picks the cannon or
 * firing frame, then moves every live bullet. A bullet is removed when it touches the living
 * player, which also reports the kill to the level, or when its centre lies in an Impassable tile.
 * Each hit moves the shared hit animation to the impact point, and Draw hides it again once its
 * half-second countdown has run out.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OCD
{
    internal class CannonDown
    {
        private Level level;
        public Level Level { get { return level; } }

        Animation hitLanded;
        Animation blank;

        private Vector2 position;
        public Vector2 Position { get { return position; } }

        private Rectangle localBounds;
        /// <summary>
        /// The box is placed relative to the sprite's origin. Because localBounds spans the whole
        /// cannon frame, the result is the full frame drawn at Position.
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

        private Animation cannon;
        private Animation cannonFire;

        /// <summary>
        /// One hit effect is shared by all three bullets, so a newer hit moves it and restarts its
        /// countdown.
        /// </summary>
        public AnimationPlayer hit; //hitsprite
        public TimeSpan hitReset; //hitcountdown
        public Vector2 hitPosition; //hit position

        /// <summary>
        /// Fixed pool of three: a slot is reused only after its bullet is cleared, and with all
        /// three in flight a shot is skipped.
        /// </summary>
        private Bullet[] bullets;
        /// <summary>
        /// Seconds until the next shot. It starts at 1.9 and is reset to 2 after each shot, so the
        /// first shot comes slightly sooner than the rest.
        /// </summary>
        private float fireTime;
        private AnimationPlayer sprite;

        public CannonDown(Level level, Vector2 position)
        {
            this.level = level;
            this.position = position;
            fireTime = 1.9F;
            // Zero means no hit effect is showing, so the first Draw swaps in the blank animation.
            hitReset = TimeSpan.FromSeconds(0);

            LoadContent();
        }

        public void LoadContent()
        {
            cannon = new Animation(Level.Content.Load<Texture2D>("Tiles/CannonDown"), 0.1f, false, 1);
            cannonFire = new Animation(Level.Content.Load<Texture2D>("Tiles/CannonDownFire"), 0.1f, false, 1);
            sprite.PlayAnimation(cannon);

            hitLanded = new Animation(Level.Content.Load<Texture2D>("Tiles/Hit"), 0.1f, false,5);
            blank = new Animation(Level.Content.Load<Texture2D>("Sprites/Player/Blank"), 0.1f, false, 1);
            // The blank animation stands in for no hit effect; Update and Draw swap between it and
            // hitLanded.
            hit.PlayAnimation(blank);

            bullets = new Bullet[3];

            for (int i = 0; i < 3; i++)
            {
                bullets[i] = new Bullet(Level.Content.Load<Texture2D>("Tiles/Bullet"));
            }
            // The 1.0 scale keeps the full frame: width and height equal the frame size, and left
            // and top both come out 0.
            int width = (int)(cannon.FrameWidth * 1.0);
            int left = (cannon.FrameWidth - width) / 2;
            int height = (int)(cannon.FrameHeight * 1.0);
            int top = cannon.FrameHeight - height;

            localBounds = new Rectangle(left, top, width, height);
        }

        public void Update(GameTime gameTime)
        {
            hitReset -= gameTime.ElapsedGameTime;

            if (hitReset < TimeSpan.Zero)
            {
                hitReset = TimeSpan.Zero;
            }

            if (fireTime > 0)
            {
                // The timer is clamped at zero, so a long frame cannot push it negative.
                fireTime = Math.Max(0, fireTime - (float)gameTime.ElapsedGameTime.TotalSeconds);
            }

            if (fireTime <= 0.0f)
            {
                FireBullet();
                fireTime = 2f;
                AudioManager.PlaySound("Fire");
            }

            // Shows the firing frame in a window about 0.05 s on either side of a shot. The timer
            // is reset to 2 when it fires, so values from 1.95 to 2 are just after firing and
            // values up to 0.05 are just before it.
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
            // Uses the first free slot and returns at once, so each call launches at most one
            // bullet.
            foreach (var bullet in bullets)
            {

                if (!bullet.alive)
                {
                    bullet.alive = true;
                    // Centres the bullet horizontally on the cannon and starts it half a frame
                    // above Position, using integer division on the pixel sizes.
                    bullet.position = new Vector2(position.X - bullet.sprite.Width / 2,
                        position.Y - cannon.FrameHeight / 2 - bullet.sprite.Height / 2);
                    // Ten pixels per update, not scaled by elapsed time, so bullet speed follows
                    // the update rate.
                    bullet.velocity = new Vector2(0f, 10f);
                    return;
                }
            }
        }

        private void UpdateBullets()
        {
            foreach (var bullet in bullets)
            {
                if (bullet.alive)
                {
                    bullet.position = bullet.position + bullet.velocity;

                    Rectangle bulletBounds = new Rectangle((int)bullet.position.X,(int)bullet.position.Y,bullet.sprite.Width,bullet.sprite.Height);
                    // The player must still be alive, so a bullet cannot report a second kill
                    // while the player is already dead.
                    if (bulletBounds.Intersects(level.Player.BoundingRectangle) && level.Player.isAlive)
                    {
                        level.OnPlayerKilled(null);
                        // The effect is placed at the bullet's horizontal centre, two bullet
                        // heights below its top.
                        hitPosition = new Vector2(bullet.position.X + bullet.sprite.Width/2, bullet.position.Y + bullet.sprite.Height*2);
                        hit.PlayAnimation(hitLanded);
                        hitReset = TimeSpan.FromSeconds(0.5);
                        bullet.alive = false;
                    }
                    // Only a 4×4 box at the bullet's centre is tested against tiles. For example,
                    // a centre at x = 50 gives a box from 48 to 52, so only tile columns under
                    // those pixels are checked.
                    Rectangle tileBounds = new Rectangle(bulletBounds.Center.X - 2, bulletBounds.Center.Y - 2, 4, 4);
                    int leftTile = (int)Math.Floor((float)tileBounds.Left / Tile.Width);
                    // Subtracting one after rounding up makes the right edge exclusive, so a box
                    // that ends exactly on a tile boundary does not reach into the next tile.
                    int rightTile = (int)Math.Ceiling(((float)tileBounds.Right / Tile.Width)) - 1;
                    int topTile = (int)Math.Floor((float)tileBounds.Top / Tile.Height);
                    int bottomTile = (int)Math.Ceiling(((float)tileBounds.Bottom / Tile.Height)) - 1;
                    for (int y = topTile; y <= bottomTile; ++y)
                    {
                        for (int x = leftTile; x <= rightTile; ++x)
                        {
                            TileCollision collision = Level.GetCollision(x, y);
                            if (collision == TileCollision.Impassable )
                            {
                                // The tile box lies inside the bullet bounds, so a bullet whose
                                // centre is in an Impassable tile is always removed.
                                if (bulletBounds.Intersects(tileBounds))
                                {
                                    hitPosition = new Vector2(bullet.position.X + bullet.sprite.Width / 2, bullet.position.Y + bullet.sprite.Height * 2);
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

        /// <summary>
        /// Bullets are drawn before the cannon, so the cannon sprite covers the muzzle.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (var bullet in bullets)
            {
                if (bullet.alive)
                {
                    spriteBatch.Draw(bullet.sprite, bullet.position, Color.White);
                }
            }
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);

            hit.Draw(gameTime, spriteBatch, hitPosition, SpriteEffects.None, Color.White);
            // Hiding the effect here means it stays visible for the last frame of its countdown
            // before switching to blank.
            if(hitReset<=TimeSpan.Zero)
            {
                hit.PlayAnimation(blank);
            }
        }   


    }
}
