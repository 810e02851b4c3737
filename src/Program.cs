/*
 * Creates the game, runs its loop until the game exits, then disposes it.
 */
namespace OCD
{
    /// <summary>
    /// The program's start.
    /// </summary>
    internal static class Program
    {
        static void Main(string[] args)
        {
            using (OCDGame game = new OCDGame())
            {
                game.Run();
            }
        }
    }
}
