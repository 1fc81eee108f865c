// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (sign-in and Marketplace; not rebuilt).
// Nobody is signed in and nobody can buy: the game stays in trial mode. Only a test's own call
// sets Guide.IsTrialMode.
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public static class Guide
    {
        public static bool IsTrialMode { get; set; } = true;

        public static bool IsVisible { get { return false; } }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string Gamertag { get; protected set; }
    }

    public class SignedInGamer : Gamer
    {
        public bool IsSignedInToLive { get; private set; }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class GamerPrivileges
    {
        public bool AllowOnlineSessions { get { return false; } }
        public bool AllowPurchaseContent { get { return false; } }
    }

    /// <summary>
    /// The signed-in gamer of each player: none.
    /// </summary>
    public class SignedInGamerCollection
    {
        public SignedInGamer this[PlayerIndex index] { get { return null; } }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }
}
