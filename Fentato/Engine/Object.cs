/*
 * Base for engine objects, holding a render position that subclasses set and other code only
 * reads.
 */
using Microsoft.Xna.Framework;

namespace Fentato.Engine
{
    public abstract partial class Object
    {
        protected Vector3 renderPosition;

        public Vector3 RenderPosition
        {
            get { return renderPosition; }
        }
    }
}
