/*
 * A turret hazard that slowly turns toward the player and fires from a pool of five bullets.
 * Update counts down the hit-effect timer and turns the barrel by at most a fixed step. It then
 * waits out a three-second start delay and afterwards fires once per second, flagging a short
 * window around each shot so that Draw shows the firing sprite. UpdateBullets moves live bullets,
 * kills the player on contact and retires bullets that reach impassable tiles, recording the
 * impact point for a short hit animation.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace OCD
{
    class RotatingCannon
    {
        // Animations
        private Animation hitLanded;
        private Animation blank;

        // Constants
        private const float cannonTurnSpeed = 0.025f;
        //Camera & Pos Details
        Vector2 Origin = new Vector2();
        /// <summary>
        /// Angles are in radians from Atan2 of screen coordinates, so with Y growing downward this
        /// starting value of π/2 points down.
        /// </summary>
        private float cannonAngle = MathHelper.PiOver2;
        // Loaded Texture
        private Texture2D cannonTexture;
        private Texture2D cannonFiring;

        public AnimationPlayer sprite;

        /// <summary>
        /// Time left to show the hit animation. Update clamps it at zero, and Draw swaps back to
        /// the blank animation once it reaches zero.
        /// </summary>
        public TimeSpan hitReset;

        private Bullet[] bullets;

        private bool isFiring;
        /// <summary>
        /// Seconds until the next shot. It starts at 0.05, so the first shot comes just after the
        /// start delay, and then resets to 1 after each shot.
        /// </summary>
        private float fireTime;
        private float spawnTime;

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
                // Origin is the texture centre and localBounds spans the whole texture, so the
                // rectangle is centred on Position.
                int left = (int)Math.Round(Position.X - Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        private Level level;

        public Level Level
        {
            get { return level; }
        }

        private Vector2 hit;

        public Vector2 Hit
        {
            get { return hit; }
        }

        //Constructor
        public RotatingCannon(Level level, Vector2 position)
        {
            this.level = level;
            this.position = position;
            this.fireTime = 0.05f;
            this.spawnTime = 3;
            this.isFiring = false;
            hitReset = TimeSpan.FromSeconds(0);

            LoadContent();

        }

        public void LoadContent()
        {
            cannonTexture = Level.Content.Load<Texture2D>("Tiles/RotatingCannon");

            cannonFiring = Level.Content.Load<Texture2D>("Tiles/RotatingCannonFire");

            hitLanded = new Animation(Level.Content.Load<Texture2D>("Tiles/Hit"), 0.1f, false, 5);

            blank = new Animation(Level.Content.Load<Texture2D>("Sprites/Player/Blank"), 0.1f, false, 1);

            sprite.PlayAnimation(blank);

            // Calculate bounds within texture size.            
            int width = (int)(cannonTexture.Width * 1.0);
            int left = (cannonTexture.Width - width) / 2;
            int height = (int)(cannonTexture.Height * 1.0);
            int top = cannonTexture.Height - height;
            localBounds = new Rectangle(left, top, width, height);

            Origin.X = (cannonTexture.Width / 2);
            Origin.Y = (cannonTexture.Height / 2);

            // The five bullets are created once, and FireBullet revives a dead one instead of
            // allocating a new bullet.
            bullets = new Bullet[5];

            for (int i = 0; i < 5; i++)
            {
                bullets[i] = new Bullet(Level.Content.Load<Texture2D>("Tiles/Bullet"));
            }
        }

        public void Update(GameTime gameTime)
        {
            hitReset -= gameTime.ElapsedGameTime;

            if (hitReset < TimeSpan.Zero)
            {
                hitReset = TimeSpan.Zero;
            }

            // Update the cannon to chase the new target.
            cannonAngle = TurnToFace(Position, new Vector2(level.Player.Position.X, level.Player.Position.Y - (level.Player.BoundingRectangle.Height / 2)), cannonAngle, cannonTurnSpeed);

            // During the start delay nothing is fired, and isFiring keeps the false value set by
            // the constructor.
            if (spawnTime > 0)
            {
                spawnTime = Math.Max(0.0f, spawnTime - (float)gameTime.ElapsedGameTime.TotalSeconds);
            }
            else
            {
                spawnTime = 0;

                if (fireTime >= 0)
                {
                    fireTime = Math.Max(0.0f, fireTime - (float)gameTime.ElapsedGameTime.TotalSeconds);
                }

                // The sound plays and the timer resets even when every pooled bullet is alive and
                // FireBullet spawns nothing.
                if (fireTime <= 0)
                {
                    FireBullet();
                    fireTime = 1;
                    AudioManager.PlaySound("RotatingFire");
                }

                // With a one-second interval this marks about 0.05 s on each side of a shot. For
                // example, fireTime is 0.97 just after a shot and 0.03 just before the next one.
                if (fireTime <= 0.05 || fireTime >= 0.95)
                {
                    isFiring = true;
                }
                else 
                { 
                    isFiring = false;
                }
            }

            UpdateBullets();
        }

        private void FireBullet()
        {
            // Takes the first dead bullet in array order and centres it on the cannon. With all
            // five alive, the shot is skipped.
            foreach(Bullet bullet in bullets)
            {
                if (!bullet.alive)
                {
                    bullet.alive = true;
                    bullet.position = new Vector2(Position.X - (bullet.sprite.Width / 2), Position.Y - (bullet.sprite.Height / 2));
                    // The bullet moves 10 pixels along the barrel direction per update, not scaled
                    // by elapsed time, so at angle 0 the velocity is (10, 0).
                    bullet.velocity = new Vector2((float)Math.Cos(cannonAngle), (float)Math.Sin(cannonAngle)) * 10.0f;
                    break;
                }
            }
        }

        private void UpdateBullets()
        {
            foreach (Bullet bullet in bullets)
            {
                if (bullet.alive)
                {
                    bullet.position += bullet.velocity;

                    Rectangle bounds = new Rectangle((int)bullet.position.X, (int)bullet.position.Y, bullet.sprite.Width, bullet.sprite.Height);

                    // When the bullet touches a living player, the level's kill handler is called
                    // and a 0.5 s hit effect starts below the bullet. The bullet is retired, but
                    // the tile check below still runs for it in this update.
                    if (bounds.Intersects(level.Player.BoundingRectangle) && level.Player.isAlive)
                    {
                        level.OnPlayerKilled(null);
                        hit = new Vector2(bullet.position.X + bullet.sprite.Width / 2, bullet.position.Y + (bullet.sprite.Height * 2));
                        sprite.PlayAnimation(hitLanded);
                        hitReset = TimeSpan.FromSeconds(0.5);
                        bullet.alive = false;
                    }

                    //Checking for collisions
                    Rectangle bulletBounds = new Rectangle(bounds.Center.X - 2, bounds.Center.Y - 2, 4, 4);
                    // These are the tile indices covered by the 4x4 box at the bullet's centre.
                    // For a tile width of 40 and a box from x 70 to 74, floor(70/40)=1 and
                    // ceil(74/40)-1=1, so only column 1 is checked.
                    int leftTile = (int)Math.Floor((float)bulletBounds.Left / Tile.Width);
                    int rightTile = (int)Math.Ceiling((float)bulletBounds.Right / Tile.Width) - 1;
                    int topTile = (int)Math.Floor((float)bulletBounds.Top / Tile.Height);
                    int bottomTile = (int)Math.Ceiling((float)bulletBounds.Bottom / Tile.Height) - 1;

                    for (int y = topTile; y <= bottomTile; ++y)
                    {
                        for (int x = leftTile; x <= rightTile; ++x)
                        {
                           // Any impassable tile under that box retires the bullet and moves the
                           // hit animation to the impact point.
                           TileCollision collision = Level.GetCollision(x, y);

                            // Collision impassable
                            if (collision == TileCollision.Impassable)
                                {
                                    if (bounds.Intersects(bulletBounds))
                                    {
                                        hit = new Vector2(bullet.position.X + bullet.sprite.Width / 2, bullet.position.Y + (bullet.sprite.Height * 2));
                                        sprite.PlayAnimation(hitLanded);
                                        hitReset = TimeSpan.FromSeconds(0.5);
                                        bullet.alive = false;
                                    }
                        
                                }
                            }
                        }                                                  
                    }
                }
        }

        //local implementation of Math helper method
        private static float TurnToFace(Vector2 position, Vector2 faceThis, float currentAngle, float turnSpeed)
        {
            // Moves currentAngle toward the direction from position to faceThis by at most
            // turnSpeed per call. From π/2 (1.571) toward a target straight right (0), the
            // difference of -1.571 is clamped to -0.025, giving 1.546, so a quarter turn takes
            // about 63 updates.
            float x = faceThis.X - position.X;
            float y = faceThis.Y - position.Y;

            // Angle towards the target
            float desiredAngle = (float)Math.Atan2(y, x);

            // Wrapping the difference makes the cannon turn the short way round. Going from 3 to
            // -3 radians, the raw difference of -6 wraps to about 0.28.
            float difference = WrapAngle(desiredAngle - currentAngle);

            difference = MathHelper.Clamp(difference, -turnSpeed, turnSpeed);

            return WrapAngle(currentAngle + difference);
        }

        //local implementation of Math helper method
        private static float WrapAngle(float radians)
        {
            // Shifts the value by whole turns into the range -π to π, so 4 becomes 4 - 2π, about
            // -2.28.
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
            foreach (Bullet bullet in bullets)
            {
                if (bullet.alive)
                {
                    spriteBatch.Draw(bullet.sprite, bullet.position, Color.White);
                }
            }

            if (isFiring)
            {
                // Firing sprite assigned.
                spriteBatch.Draw(cannonFiring, Position, null, Color.White, cannonAngle, Origin, 1.0f, SpriteEffects.None, 0.0f);

            }

            if (!isFiring)
            {
                // Turret sprite assigned.
                spriteBatch.Draw(cannonTexture, Position, null, Color.White, cannonAngle, Origin, 1.0f, SpriteEffects.None, 0.0f);

            }

            // The hit effect is drawn every frame at the last impact point. Once hitReset reaches
            // zero, the blank animation is swapped in so nothing visible shows.
            sprite.Draw(gameTime, spriteBatch, hit, SpriteEffects.None, Color.White);

            if (hitReset <= TimeSpan.Zero)
            {
                sprite.PlayAnimation(blank);
            }                  
        }


    }
}
