/*
 * Float rectangle whose edges are derived from its position and size.
 */
namespace Fentato.Engine
{
	public struct RectangleF
	{
		public float X;
		public float Y;
		public float Width;
		public float Height;
		public float Left
		{ get { return X; } }
		public float Top
		{ get { return Y; } }
		/// <summary>
		/// Example: an X of 10 and a Width of 5 give a Right of 15; Bottom works the same way from
		/// Y and Height.
		/// </summary>
		public float Right
		{ get { return X + Width; } }
		public float Bottom
		{
			get { return Y + Height; }
		}
	}
}
