/*
 * Holds one bullet's state: texture, position, rotation, velocity and a live flag. The hit
 * rectangle is rebuilt on each read from the current position and the texture size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class Bullet
    {
        public Texture2D sprite;
        public Vector2 position;
        public float rotation;
        public Vector2 center;
        public Vector2 velocity;
        public bool alive;
        public Rectangle rectangle
        {
            get
            {
                return new Rectangle((int)this.position.X, (int)this.position.Y, this.sprite.Width, this.sprite.Height);
            }
        }

        public Bullet(Texture2D loadedTexture)
        {
            this.rotation = 0f;
            this.position = Vector2.Zero;
            this.sprite = loadedTexture;
            // Integer division: a 5-pixel-wide texture gives a center X of 2, not 2.5.
            this.center = new Vector2(sprite.Width / 2, sprite.Height / 2);
            this.velocity = Vector2.Zero;
            this.alive = false;
        }
    }
}
