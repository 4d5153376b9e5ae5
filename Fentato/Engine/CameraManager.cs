/*
 * Keeps up to four active 3D cameras, one per split-screen slot. CameraIndices names each slot by
 * its screen position, so Full, Top, Left and TopLeft all share slot 0. SetupSplitScreen looks up
 * an arrangement's slots in arrangementSlots and fills them in order from the cameras it is given.
 * CurrentCamera is simply slot 0.
 */
using SynapseGaming.LightingSystem.Core;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Fentato.Engine
{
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

	/// <summary>
	/// Order matters: arrangementSlots is indexed by these values, so a new arrangement needs a row
	/// at the same position.
	/// </summary>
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
		/// Always four slots, indexed by the CameraIndices values 0 to 3; a slot no arrangement
		/// uses holds null.
		/// </summary>
		BaseCamera[] currentCameras = new BaseCamera[4];
		public BaseCamera[] CurrentCameras
		{
			get { return currentCameras; }
		}

		public BaseCamera CurrentCamera
		{
			get { return currentCameras[0]; }
			set { currentCameras[0] = value; }
		}

		public void SetupSplitScreen( CameraArrangement arrangement, BaseCamera[] cameras )
		{
			SetupSplitScreen( arrangement, cameras, true );
		}

		/// <summary>
		/// Puts the cameras, in order, into the slots the arrangement uses; clearUnused empties the
		/// other slots.
		/// </summary>
		public void SetupSplitScreen( CameraArrangement arrangement, BaseCamera[] cameras, bool clearUnused )
		{
			// cameras needs at least slots.Length entries. For ThreeWayTopSplit the slots are 0, 2
			// and 3: cameras[0] goes to slot 0, cameras[1] to slot 2 and cameras[2] to slot 3.
			// Slot 1 is then null when clearUnused is true, or keeps its old camera when it is
			// false.
			CameraIndices[] slots = arrangementSlots[(int)arrangement];
			if (clearUnused)
			{
				for (int i = 0; i < currentCameras.Length; ++i)
					currentCameras[i] = null;
			}
			for (int i = 0; i < slots.Length; ++i)
				currentCameras[(int)slots[i]] = cameras[i];
		}

		/// <summary>
		/// The slots each arrangement uses, indexed by CameraArrangement.
		/// </summary>
		static readonly CameraIndices[][] arrangementSlots = new CameraIndices[][]
		{
			new CameraIndices[] { CameraIndices.Full },
			new CameraIndices[] { CameraIndices.Top, CameraIndices.Bottom },
			new CameraIndices[] { CameraIndices.Left, CameraIndices.Right },
			new CameraIndices[] { CameraIndices.TopLeft, CameraIndices.TopRight, CameraIndices.BottomLeft, CameraIndices.BottomRight },
			new CameraIndices[] { CameraIndices.Top, CameraIndices.BottomLeft, CameraIndices.BottomRight },
			new CameraIndices[] { CameraIndices.TopLeft, CameraIndices.TopRight, CameraIndices.Bottom },
			new CameraIndices[] { CameraIndices.Left, CameraIndices.TopRight, CameraIndices.BottomRight },
			new CameraIndices[] { CameraIndices.TopLeft, CameraIndices.BottomLeft, CameraIndices.Right }
		};

		private CameraManager()
		{
		}
	}
}
