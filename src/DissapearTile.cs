/*
 * A floor tile that cycles among its Appear, AppearHalf and FloorPassable0 images on a 4-second
 * loop. Update counts appearTime down and picks the animation from the window it falls in each
 * frame, and Draw shows whichever animation was chosen. BoundingRectangle places the full frame at
 * the tile's position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OCD
{
    class DissapearTile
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

        //animation
        Animation appear;
        Animation disappear;
        Animation appearHalf;
        AnimationPlayer sprite;

        /// <summary>
        /// Starts at 3.9 s, inside the Appear window, and is reset to 4.0 s on reaching zero, so
        /// each cycle lasts 4 s.
        /// </summary>
        public TimeSpan appearTime;

        private TileCollision collision;

        public TileCollision Collision
        {
            get { return collision; }

            set { collision = value;  }
        }


        Rectangle localBounds;

        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - sprite.Origin.X) +
                    localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) +
                    localBounds.Y;
                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        public DissapearTile(Level level, Vector2 position, TileCollision collision)
        {
            this.level = level;
            this.position = position;
            appearTime = TimeSpan.FromSeconds(3.9f);

            this.collision = collision;

            LoadContent();
        }


        public void LoadContent()
        {
            //animation
            appear = new Animation(Level.Content.Load<Texture2D>("Tiles/Appear"), 0.01f, false, 1);
            disappear = new Animation(Level.Content.Load<Texture2D>("Tiles/FloorPassable0"), 0.01f, false, 1);
            appearHalf = new Animation(Level.Content.Load<Texture2D>("Tiles/AppearHalf"), 0.01f, false, 1);
            sprite.PlayAnimation(appear);

            // Calculate bounds within texture size.            
            int width = (int)(appear.FrameWidth * 1.0);
            // A scale of 1.0 makes the bounds the whole Appear frame; a 40×32 frame gives left 0,
            // top 0, size 40×32.
            int left = (appear.FrameWidth - width) / 2;
            int height = (int)(appear.FrameHeight * 1.0);
            int top = appear.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);

        }

        public void Update(GameTime gameTime)
        {
            appearTime -= gameTime.ElapsedGameTime;
            // The windows are bounded so each value picks one animation: Appear for 3.95–2.05 s,
            // AppearHalf for 0.1 s around 2 s, FloorPassable0 for 1.95–0.05 s, and AppearHalf
            // again for 0.1 s around the wrap.
            if (appearTime >= TimeSpan.FromSeconds(2.05f) && appearTime <= TimeSpan.FromSeconds(3.95f))
            {
                sprite.PlayAnimation(appear);
            }
            if(appearTime > TimeSpan.FromSeconds(1.95f) && appearTime < TimeSpan.FromSeconds(2.05f))
            {
                sprite.PlayAnimation(appearHalf);
            }
            if (appearTime < TimeSpan.FromSeconds(0.05f) || appearTime > TimeSpan.FromSeconds(3.95f))
            {
                sprite.PlayAnimation(appearHalf);
            }
            if (appearTime <= TimeSpan.FromSeconds(1.95f) && appearTime >= TimeSpan.FromSeconds(0.05f))
            {
                sprite.PlayAnimation(disappear);
            }
            // A frame that lands at or below zero has already chosen AppearHalf above before the
            // reset. The following frames from 4.0 s stay on AppearHalf until 3.95 s.
            if(appearTime <= TimeSpan.Zero)
            {
                appearTime = TimeSpan.FromSeconds(4.0f);
            }


        }
        
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
                sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);

        }
    }
}
