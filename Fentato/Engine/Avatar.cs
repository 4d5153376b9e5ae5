#region Using Statements


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Content;

using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;

using DPSF.DPSFComponentsXbox360;

using Jitter.Collision.Shapes;

using AvatarCustomAnimation;
#endregion

namespace Fentato.Engine
{
}
