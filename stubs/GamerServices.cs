// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (Xbox LIVE: trial, marketplace, Guide),
// which MonoGame does not have. It answers unpaid: the game runs as a trial unless a test itself
// sets Guide.SimulateTrialMode to false. There is no Guide overlay and the marketplace sells nothing.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }
    }

    public static class Guide
    {
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static bool IsVisible
        {
            get { return false; }
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }
}
