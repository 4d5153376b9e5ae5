namespace TiledLib
{
	/// <summary>
	/// The values every layer of a map shares.
	/// </summary>
	public abstract class Layer
	{
		/// <summary>
		/// Gets the name of the layer.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the width of the layer, in tiles.
		/// </summary>
		public int Width { get; private set; }

		/// <summary>
		/// Gets the height of the layer, in tiles.
		/// </summary>
		public int Height { get; private set; }

		/// <summary>
		/// Gets whether the layer is shown.
		/// </summary>
		public bool Visible { get; private set; }

		/// <summary>
		/// Gets the opacity the layer is drawn with, from 0 to 1.
		/// </summary>
		public float Opacity { get; private set; }

		/// <summary>
		/// Gets the data attached to this layer.
		/// </summary>
		public PropertyCollection Properties { get; private set; }

		protected Layer( string name, int width, int height, bool visible, float opacity, PropertyCollection properties ) {
			this.Name = name;
			this.Width = width;
			this.Height = height;
			this.Visible = visible;
			this.Opacity = opacity;
			this.Properties = properties;
		}
	}
}
