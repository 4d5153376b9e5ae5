using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Graphics;

using System.Xml.Serialization;

namespace Fentato.Engine
{
 }
