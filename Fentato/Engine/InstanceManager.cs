/*
 * Singleton that keeps the list of instance containers; PropCollectionInfo names a run of that
 * list by its start index and count.
 */
using System.Collections.Generic;

using Jitter;
using Jitter.Collision;
using Jitter.Collision.Shapes;
using Jitter.Dynamics;
using Jitter.Dynamics.Constraints;
using Jitter.LinearMath;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using SynapseGaming.LightingSystem.Core;
using SynapseGaming.LightingSystem.Rendering;

namespace Fentato.Engine
{
	public class PropCollectionInfo
	{
		/// <summary>
		/// Example: a start of 4 and a count of 3 cover containers 4, 5 and 6.
		/// </summary>
		public int instanceContainerStartIndex;
		public int instanceContainerCount;
	}

	public partial class InstanceManager
    {
        private static InstanceManager instance = null;

		List<InstanceContainer> containerList = new List<InstanceContainer>();

		public static InstanceManager Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Returns the list itself, so changes a caller makes change the manager's list.
		/// </summary>
		public List<InstanceContainer> ContainerList
		{
			get { return containerList; }
		}
	}
}
