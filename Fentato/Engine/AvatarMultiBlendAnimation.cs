/*
 * Keeps the name of a default avatar animation and the names of the animations it can blend to.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Fentato.Engine
{
	public class AvatarMultiBlendAnimation
	{
		string defaultAnimationName;
		string[] blendToAnimationNames;
	}
}
