// Stand-in for the SunBurn lighting and rendering system, which no package registry serves.
// Only the names the project uses are declared; the renderer itself is not rebuilt.
namespace SynapseGaming.LightingSystem.Core
{
	/// <summary>
	/// Vertex format of the renderer's instanced geometry; the project keeps arrays of it.
	/// </summary>
	public struct VertexPositionNormalTextureBump
	{
	}
}

namespace SynapseGaming.LightingSystem.Rendering
{
}

namespace SynapseGaming.LightingSystem.Editor
{
}

namespace SynapseGaming.LightingSystem.Editor.Picking
{
}

namespace SynapseGaming.LightingSystem.Editor.Rendering
{
}

namespace SynapseGaming.LightingSystem.Effects.Deferred
{
	/// <summary>
	/// The renderer's lit material; tiles keep a reference to one, which may be null.
	/// </summary>
	public class DeferredObjectEffect
	{
	}
}
