// Stand-ins for the DPSF particle system and the avatar custom animation sample, which no package
// registry serves. The project only imports their namespaces.
namespace DPSF.DPSFComponentsXbox360
{
}

namespace AvatarCustomAnimation
{
}
