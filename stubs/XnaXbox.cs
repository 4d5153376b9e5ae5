// Stand-ins for XNA's Xbox-only namespaces that MonoGame does not serve: GamerServices, Net and
// Storage. Xbox LIVE itself is not rebuilt: nobody is signed in unless a caller signs a gamer in.
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
	/// <summary>
	/// The component a game adds to use gamer services; the highscore component looks for it.
	/// </summary>
	public class GamerServicesComponent : GameComponent
	{
		public GamerServicesComponent(Game game)
			: base(game)
		{
		}
	}

	/// <summary>
	/// A gamer signed in on one pad.
	/// </summary>
	public class SignedInGamer
	{
		static readonly SignedInGamer[] signedInGamers = new SignedInGamer[4];

		public bool IsSignedInToLive { get; private set; }

		/// <summary>
		/// The gamer signed in on the pad, or null when nobody is.
		/// </summary>
		public static SignedInGamer Get(PlayerIndex player)
		{
			return signedInGamers[(int)player];
		}

		public static void SignIn(PlayerIndex player, bool signedInToLive)
		{
			signedInGamers[(int)player] = new SignedInGamer { IsSignedInToLive = signedInToLive };
		}

		public static void SignOut(PlayerIndex player)
		{
			signedInGamers[(int)player] = null;
		}
	}
}

namespace Microsoft.Xna.Framework.Net
{
	/// <summary>
	/// A gamer in a network session; the project only passes it around.
	/// </summary>
	public class NetworkGamer
	{
	}
}

namespace Microsoft.Xna.Framework.Storage
{
}
