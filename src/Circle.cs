using Microsoft.Xna.Framework;

namespace OCD
{
    /// <summary>
    /// Circle used to test collisions against axis-aligned rectangles.
    /// </summary>
    struct Circle
    {

        public Vector2 Center;
        public float Radius;

        public Circle(Vector2 position, float radius)
        {
            Center = position;
            Radius = radius;
        }

        public bool Intersects(Rectangle rectangle)
        {
            // Clamp the Circle center to the Rectangle bounds. This does
            // a reflection of any portion outside the rectangle back into
            // a point within the rectangle.
            Vector2 v = new Vector2(
                MathHelper.Clamp(Center.X, rectangle.Left, rectangle.Right),
                MathHelper.Clamp(Center.Y, rectangle.Top, rectangle.Bottom));

            // v - Center = direction vector distance to the center for
            // potential collision.
            // If it intersects it should be within the Circle radius.
            Vector2 direction = v - Center;

            // Get the squared length.
            float distanceSquared = direction.LengthSquared();

            // A centre inside the rectangle gives distance zero and so intersects; touching at
            // exactly the radius does not count.
            return distanceSquared < (Radius * Radius);
        }
    }
}
