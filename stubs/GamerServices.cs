// Stand-in for Microsoft.Xna.Framework.GamerServices (Xbox sign-in and marketplace), which MonoGame
// does not have. Only the members the game calls. Nothing can be bought here: the game stays a trial.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The system guide: the game's trial state and the marketplace.
    /// </summary>
    public static class Guide
    {
        /// <summary>
        /// True always: the game is unpaid. The setter is internal so that only a test
        /// (OCD.Tests) can set it false.
        /// </summary>
        public static bool IsTrialMode { get; internal set; } = true;

        /// <summary>
        /// No marketplace is reachable, so this always throws and the game shows its own PurchaseBox.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            throw new GamerPrivilegeException();
        }
    }

    /// <summary>
    /// Thrown when the player may not use a service, here the marketplace.
    /// </summary>
    public class GamerPrivilegeException : Exception
    {
        public GamerPrivilegeException()
            : base("No marketplace here: nothing can be bought.")
        {
        }
    }

    /// <summary>
    /// The component that ran the sign-in and marketplace services; here it does nothing.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }
}
