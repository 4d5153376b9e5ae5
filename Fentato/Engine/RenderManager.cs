/*
 * Render manager whose private constructor means only the class itself can create one. Its begin
 * and end hooks for editor rendering do nothing.
 */
#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;
using Microsoft.Xna.Framework.GamerServices;

using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;
using SynapseGaming.LightingSystem.Editor;
using SynapseGaming.LightingSystem.Editor.Picking;
using SynapseGaming.LightingSystem.Editor.Rendering;
#endregion

namespace Fentato.Engine
{
	public class RenderManager
	{
		#region Constructor
		private RenderManager()
		{
            
		}
		#endregion

		#region Editor Methods
		public void BeginEditorRendering()
		{
		}
        
		public void EndEditorRendering()
		{
		}
		#endregion
	}
}
