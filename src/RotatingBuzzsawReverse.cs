/*
 * Moves and draws a saw that orbits a fixed pivot at the end of an arm. Update advances the arm
 * angle and the blade's own spin by the elapsed time, then recomputes bladePosition, which
 * BoundingCircle and Draw both read. The constructor loads the textures through the level's
 * content manager before either can be used.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    /// <summary>
    /// Saw that circles a fixed pivot at the end of a 120 pixel arm, the opposite way to
    /// RotatingBuzzsaw, and spins the other way too.
    /// </summary>
    internal class RotatingBuzzsawReverse
    {
        Texture2D arm;
        Texture2D texture;
        Vector2 origin;
        private Level level;

        public Level Level
        {
            get { return level; }
        }

        private Vector2 position;

        /// <summary>
        /// Only Update sets this, so before the first Update the blade and its hit circle sit at
        /// the origin (0, 0).
        /// </summary>
        public Vector2 bladePosition;
        public float sawAngle;
        public float rotationAngle;

        public Circle BoundingCircle
        {
            get
            {
                // A fixed 25 pixel radius, whatever the texture's size.
                return new Circle(bladePosition, 25.0f);
            }
        }

        public RotatingBuzzsawReverse(Level level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;
            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";
            texture = Level.Content.Load<Texture2D>(spriteSet + "Buzzsaw");
            arm = Level.Content.Load<Texture2D>("Tiles/RotationArm");

            origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);
        }

        public void Update(GameTime gameTime)
        {
            float deltaMilliseconds = (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            const float radWrap = MathHelper.TwoPi;
            // Subtracting turns the arm the opposite way to RotatingBuzzsaw, one radian per 300 ms.
            rotationAngle -= deltaMilliseconds / 300.0f;
            // The remainder keeps the sign of the angle, so it stays between -2π and 0 without
            // changing its cosine or sine.
            rotationAngle %= radWrap;

            sawAngle += deltaMilliseconds * 2.0f;
            sawAngle %= radWrap;

            float x = (float)Math.Cos(rotationAngle);
            float y = (float)Math.Sin(rotationAngle);

            // At an angle of -π/2, cos is 0 and sin is -1, so the blade sits 120 pixels straight
            // above the pivot.
            bladePosition = new Vector2(position.X + 120.0f * x, position.Y + 120.0f * y);
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, bladePosition, null, Color.White, sawAngle, origin, 1f, SpriteEffects.FlipHorizontally, 0f);
            spriteBatch.Draw(arm, position, null, Color.White, rotationAngle, new Vector2(8.5f, 8.5f), 1f, SpriteEffects.None, 0f);
        }
    }
}
