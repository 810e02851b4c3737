/*
 * Represents a fixed spike hazard hung from a roof: it loads one SpikesRoof texture from the
 * level's tile set, plays it through an AnimationPlayer and reports a world-space collision box.
 * Update is empty, so the spike never moves after construction.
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
    class SpikeRoof
    {

        private Level level;
        public Level Level
        {
            get { return level; }
        }

        private Vector2 position;
        public Vector2 Position
        {
            get { return position; }
        }

        private Rectangle localBounds;

        private Animation spike;
        private AnimationPlayer sprite;
       
        /// <summary>
        /// Gets a rectangle which bounds this spike in world space.
        /// </summary>
        public Rectangle BoundingRectangle
        {
            get
            {
                // The box starts at the rounded draw position minus the sprite origin, shifted by
                // localBounds. It keeps the full frame width but is 18 pixels shorter than the
                // frame; since top is unchanged, the cut is taken from the bottom. For example,
                // Position.X 100.4 with origin X 16 gives left = round(84.4) + 0 = 84.
                int left = (int)Math.Round(Position.X - sprite.Origin.X)
                              + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y)
                              + localBounds.Y;
                
                return new Rectangle(left, top, localBounds.Width, localBounds.Height - 18);
            }
        }

        
        
        /// <summary>
        /// The level must be stored before LoadContent runs, because the texture is loaded through
        /// Level.Content.
        /// </summary>
        public SpikeRoof(Level level, Vector2 position, String spriteSet)
        {
            this.level = level;
            this.position = position;

            LoadContent(spriteSet);
        }

       
        
        
        public void LoadContent(String spriteSet)
        {
            // spriteSet names a folder under Tiles, so the texture path becomes
            // Tiles/<set>/SpikesRoof.
            spriteSet = "Tiles/" + spriteSet + "/";
            
            spike = new Animation(Level.Content.Load<Texture2D>(spriteSet + "SpikesRoof"), 0.1f, true, 1);
            sprite.PlayAnimation(spike);
        
            // The scale is 1.0 and top uses the full height, so localBounds covers the whole frame
            // with left and top both 0; a 32 by 32 frame gives (0, 0, 32, 32).
            int width = (int)(spike.FrameWidth * 1.0);
            int left = (spike.FrameWidth - width) / 2;
            int height = spike.FrameHeight;
            int top = (spike.FrameHeight - height);
            localBounds = new Rectangle(left, top, width, height);
     
        }

        
        public void Update(GameTime gameTime)
        {
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
                sprite.PlayAnimation(spike);
            

            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);

         
        }
    }
}
