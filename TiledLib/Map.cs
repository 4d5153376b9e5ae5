using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace TiledLib
{
	/// <summary>
	/// Represents a single tile, including its source image and the area to render.
	/// </summary>
	public class Tile
	{
		/// <summary>
		/// Gets the texture containing the tile.
		/// </summary>
		/// <value>The texture.</value>
		public Texture2D Texture { get; private set; }

        /// <summary>
        /// Gets the lit effect used to render the tile.
        /// </summary>
        /// <value>The lit effect.</value>
        public SynapseGaming.LightingSystem.Effects.Deferred.DeferredObjectEffect LitTexture { get; private set; }

		/// <summary>
		/// Gets the rectangle bounds of the tile within the texture.
		/// </summary>
		/// <value>The source.</value>
		public Rectangle Source { get; private set; }

        /// <summary>
        /// Gets the size of the tile in texture coordinates.
        /// </summary>
        /// <value>The UV size.</value>
        public Vector2 UVSize { get; private set; }
        /// <summary>
        /// Gets the position of the tile in texture coordinates.
        /// </summary>
        /// <value>The UV position.</value>
        public Vector2 UVPosition { get; private set; }

		/// <summary>
		/// Gets the data attached to this tile.
		/// </summary>
		/// <value>The properties.</value>
		public PropertyCollection Properties { get; private set; }
        
        /// <summary>
        /// Gets or sets the tint color.
        /// </summary>
        /// <value>The tinting color.</value>
		public Color Color { get; set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="TiledLib.Tile"/> class.
		/// </summary>
		/// <param name="texture">The underlying texture.</param>
		/// <param name="source">The specific part of the texture to render.</param>
		public Tile( Texture2D texture, SynapseGaming.LightingSystem.Effects.Deferred.DeferredObjectEffect litTexture, Rectangle source, Vector2 uvSize, Vector2 uvPosition  )
			: this(texture, litTexture, source, uvSize, uvPosition, new PropertyCollection()) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TiledLib.Tile"/> class.
		/// </summary>
		/// <param name="texture">The underlying texture.</param>
		/// <param name="source">The specific part of the texture to render.</param>
		/// <param name="properties">The data attached to this tile.</param>
		public Tile( Texture2D texture, SynapseGaming.LightingSystem.Effects.Deferred.DeferredObjectEffect litTexture, Rectangle source, Vector2 uvSize, Vector2 uvPosition, PropertyCollection properties ) {
			// Only the texture is required; the lit effect is stored as given and may be null.
			if( texture == null )
				throw new ArgumentNullException( "texture" );

			this.Texture = texture;
            this.LitTexture = litTexture;
			this.UVSize = uvSize;
            this.UVPosition = uvPosition;
			this.Source = source;
			// A null collection becomes an empty one, so Properties is never null.
			this.Properties = properties ?? new PropertyCollection();
            // White with full alpha leaves the texture unchanged until a tint is set.
            this.Color = Color.White;
		}

		/// <summary>
		/// Returns a new instance of this tile.
		/// </summary>
		/// <returns>The clone.</returns>
		public virtual Tile Clone() {
			// The clone shares this tile's property collection, so edits to its properties show on
			// every clone. Color is not copied and starts as White again.
			return new Tile(this.Texture, this.LitTexture, this.Source, this.UVSize, this.UVPosition, this.Properties);
		}

		/// <summary>
		/// Draws this tile using the specified <see cref="SpriteBatch"/>.
		/// </summary>
		/// <param name="spriteBatch">The SpriteBatch to use.</param>
		/// <param name="destBounds">The destination rectangle bounds.</param>
		public virtual void DrawOrthographic( SpriteBatch spriteBatch, Rectangle destBounds, float opacity ) {
            // Alpha is the tint's alpha scaled by the layer opacity: a tint alpha of 255 at
            // opacity 0.5 draws at 0.5, and alpha 128 at 0.5 draws at about 0.25.
            spriteBatch.Draw(this.Texture, destBounds, this.Source, new Color(Color, (Color.A / 255.0f) * opacity));
		}
	}

	/// <summary>
	/// A generic non-tile object, containing position and dimensions.
	/// </summary>
	public class MapObject
	{
		/// <summary>
		/// Gets the name of this object.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; private set; }

        /// <summary>
        /// Gets the type/class of this object.
        /// </summary>
        /// <value>The type.</value>
        public string Type { get; private set; }

		/// <summary>
		/// Gets or sets the bounding rectangle of this object.
		/// </summary>
		/// <value>The bounds.</value>
		public Rectangle Bounds { get; set; }

		/// <summary>
		/// Gets the data associated with this object.
		/// </summary>
		/// <value>The properties.</value>
		public PropertyCollection Properties { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TiledLib.MapObject"/> class.
        /// </summary>
        /// <param name="name">The name of this map object.</param>
        /// <param name="type">The type/class of this map object.</param>
        public MapObject(string name, string type)
            : this(name, type, new Rectangle(), new PropertyCollection())
        {
        }

		/// <summary>
        /// Initializes a new instance of the <see cref="TiledLib.MapObject"/> class.
		/// </summary>
        /// <param name="name">The name of this map object.</param>
        /// <param name="type">The type/class of this map object.</param>
		/// <param name="bounds">The bounding rectangle of this object.</param>
		public MapObject( string name, string type, Rectangle bounds )
            : this(name, type, bounds, new PropertyCollection()) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TiledLib.MapObject"/> class.
		/// </summary>
        /// <param name="name">The name of this map object.</param>
        /// <param name="type">The type/class of this map object.</param>
        /// <param name="bounds">The bounding rectangle of this object.</param>
		/// <param name="properties">The data associated with this object.</param>
		public MapObject( string name, string type, Rectangle bounds, PropertyCollection properties ) {
			// A name is required because object layers index their objects by name.
			if( string.IsNullOrEmpty( name ) )
				throw new ArgumentException( null, "name" );

			this.Name = name;
            // Type is stored as given and may be null or empty.
            this.Type = type;
			this.Bounds = bounds;
			// A null collection becomes an empty one, so Properties is never null.
			this.Properties = properties ?? new PropertyCollection();
		}
	}

	/// <summary>
	/// A map read from compiled content: its size, tile size, data and object layers.
	/// </summary>
	public class Map
	{
		/// <summary>
		/// Gets the width of the map, in tiles.
		/// </summary>
		public int Width { get; private set; }

		/// <summary>
		/// Gets the height of the map, in tiles.
		/// </summary>
		public int Height { get; private set; }

		/// <summary>
		/// Gets the width of a tile, in pixels.
		/// </summary>
		public int TileWidth { get; private set; }

		/// <summary>
		/// Gets the height of a tile, in pixels.
		/// </summary>
		public int TileHeight { get; private set; }

		/// <summary>
		/// Gets the data attached to the map.
		/// </summary>
		public PropertyCollection Properties { get; private set; }

		/// <summary>
		/// Gets the layers, in the order they were read.
		/// </summary>
		public List<Layer> Layers { get; private set; }

		/// <summary>
		/// Reads the map: width, height, tile width and tile height as Int32, its properties, then
		/// an Int32 layer count and each object layer (name, width, height, visible, opacity,
		/// properties, then an Int32 object count and each object's name, type, bounds as four
		/// Int32 and properties). Properties are an Int32 count of name and value strings.
		/// </summary>
		internal Map( ContentReader input ) {
			this.Width = input.ReadInt32();
			this.Height = input.ReadInt32();
			this.TileWidth = input.ReadInt32();
			this.TileHeight = input.ReadInt32();
			this.Properties = ReadProperties( input );
			this.Layers = new List<Layer>();

			for( int layerCount = input.ReadInt32(); layerCount > 0; --layerCount ) {
				string name = input.ReadString();
				int width = input.ReadInt32();
				int height = input.ReadInt32();
				bool visible = input.ReadBoolean();
				float opacity = input.ReadSingle();
				PropertyCollection properties = ReadProperties( input );

				List<MapObject> objects = new List<MapObject>();
				for( int objectCount = input.ReadInt32(); objectCount > 0; --objectCount ) {
					string objectName = input.ReadString();
					string type = input.ReadString();
					Rectangle bounds = new Rectangle( input.ReadInt32(), input.ReadInt32(), input.ReadInt32(), input.ReadInt32() );
					objects.Add( new MapObject( objectName, type, bounds, ReadProperties( input ) ) );
				}

				this.Layers.Add( new MapObjectLayer( name, width, height, visible, opacity, properties, objects ) );
			}
		}

		static PropertyCollection ReadProperties( ContentReader input ) {
			PropertyCollection properties = new PropertyCollection();
			for( int count = input.ReadInt32(); count > 0; --count )
				properties.Add( input.ReadString(), input.ReadString() );
			return properties;
		}
	}
}
