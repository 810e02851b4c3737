/*
 * A saw blade swung around a fixed pivot at the end of a 200-pixel arm. Update turns the arm angle
 * backwards, spins the blade separately, then places the blade from the arm angle. Draw and
 * BoundingCircle both read the bladePosition that Update last computed, so before the first Update
 * the blade sits at the zero vector.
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
    class RotatingBuzzsawLargeReverse
    {
        #region Fields

        Texture2D arm;
        Texture2D texture;

        Vector2 origin;

        Level level;
        Vector2 position;
        public Vector2 bladePosition;
        public float sawAngle = 0;
        public float rotationAngle = 0;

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
        public Circle BoundingCircle
        {
            get
            {
                return new Circle(this.bladePosition , 40.0f);
            }
        }

        #endregion

        public RotatingBuzzsawLargeReverse(Level level, Vector2 position, string spriteSet)
        {
            this.level = level;
            // This assigns the parameter, not the field, so the pivot stored on the next line is
            // 30 pixels above the given position.
            position = new Vector2(position.X,position.Y - 30);
            this.position = position;

            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";
            texture = Level.Content.Load<Texture2D>(spriteSet + "BuzzsawLarge");
            arm = Level.Content.Load<Texture2D>("Tiles/RotationArmLarge");

            origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
        }

        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            float rad = MathHelper.TwoPi;

            // Elapsed is in milliseconds, so the arm turns 1/600 rad per ms: about 1.67 rad/s, or
            // one revolution every 3.8 s. C# % keeps the negative sign, so the angle stays in
            // (-2π, 0].
            rotationAngle -= elapsed / 600f;
            rotationAngle %= rad;
            // The blade spins one radian per millisecond, about 16.7 rad in a 60 fps frame, before
            // being wrapped to one turn.
            sawAngle += elapsed;
            sawAngle %= rad;

            float x = (float)Math.Cos(rotationAngle);
            float y = (float)Math.Sin(rotationAngle);
            // At angle 0 the blade sits 200 pixels right of the pivot; at -π/2 it sits 200 pixels
            // above, since screen Y grows downward.
            bladePosition = new Vector2(position.X + 200f * x, position.Y + 200f * y);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, bladePosition, null, Color.White, sawAngle, origin, 1.0f, SpriteEffects.FlipHorizontally, 0.0f);
            spriteBatch.Draw(arm, position, null, Color.White, rotationAngle, new Vector2(8.5f, 13.5f), 1.0f, SpriteEffects.None, 0.0f);

        }
    }
}
