using SynapseGaming.LightingSystem.Core;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.Engine
{
	/// <summary>
	/// Several names share a slot number: Full, Top, Left and TopLeft are all slot 0, so the slot
	/// depends on the arrangement in use.
	/// </summary>
	public enum CameraIndices
	{
		Full = 0,
		
		Top = 0,
		Bottom = 2,
		Left = 0,
		Right = 1,
		
		TopLeft = 0,
		TopRight = 1,		
		BottomLeft = 2,
		BottomRight = 3
	}

	public enum CameraArrangement
	{
		FullScreen,
		TopBottomSplit,
		LeftRightSplit,
		QuadSplit,
		ThreeWayTopSplit,
		ThreeWayBottomSplit,
		ThreeWayLeftSplit,
		ThreeWayRightSplit
	}

	public sealed partial class CameraManager
	{
		private static readonly CameraManager instance = new CameraManager();

		public static CameraManager Instance
		{
			get { return instance;  }
		}

		/// <summary>
		/// Four slots, one per split-screen view.
		/// </summary>
		BaseCamera[] currentCameras = new BaseCamera[4];
		public BaseCamera[] CurrentCameras
		{
			get { return currentCameras; }
		}

		/// <summary>
		/// Slot 0 is the single camera in full-screen mode.
		/// </summary>
		public BaseCamera CurrentCamera
		{
			get { return currentCameras[0]; }
			set { currentCameras[0] = value; }
		}

		/// <summary>
		/// Convenience overload that always passes true as the third argument.
		/// </summary>
		public void SetupSplitScreen( CameraArrangement arrangement, BaseCamera[] cameras )
		{
			SetupSplitScreen( arrangement, cameras, true );
		}

		private CameraManager()
		{
		}
	}
}
