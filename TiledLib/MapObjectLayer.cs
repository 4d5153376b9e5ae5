using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TiledLib
{
	/// <summary>
	/// A <see cref="Layer"/> type that contains <see cref="MapObject"/>s.
	/// </summary>
	public class MapObjectLayer : Layer
	{
		/// <summary>
		/// Gets or sets the color of objects on this layer.
		/// </summary>
		/// <value>The color.</value>
        public Color Color { get; set; }

		/// <summary>
		/// Gets the collection of objects in this layer.
		/// </summary>
		/// <value>The objects.</value>
		public ReadOnlyCollection<MapObject> Objects { get; private set; }

        /// <summary>
        /// The list keeps insertion order and the dictionary indexes by name; every add and remove
        /// must update both.
        /// </summary>
        private readonly List<MapObject> objects = new List<MapObject>();
		private readonly Dictionary<string, MapObject> namedObjects = new Dictionary<string, MapObject>();

		internal MapObjectLayer( string name, int width, int height, bool visible, float opacity, PropertyCollection properties, List<MapObject> initialObjects )
			: base( name, width, height, visible, opacity, properties ) {
			// Wraps the live list, so callers see later adds and removes but cannot change the
			// list themselves.
			this.Objects = new ReadOnlyCollection<MapObject>(this.objects);
			// Each initial object goes through AddObject, so repeated instances are skipped and
			// names are indexed.
			initialObjects.ForEach( this.AddObject );
		}
		
		/// <summary>
		/// Adds the specified object to this layer if it doesn't already exist.
		/// </summary>
		/// <param name="mapObject">The object to add.</param>
		public void AddObject( MapObject mapObject ) {
			// Only the same instance is skipped; a different object with an existing name still
			// reaches the next line.
			if( this.objects.Contains( mapObject ) )
				return;

			// Added to the dictionary first, so a duplicate name throws before the list is
			// changed.
			this.namedObjects.Add( mapObject.Name, mapObject );
			this.objects.Add( mapObject );
		}

		/// <summary>
		/// Retrieves an existing object by name.
		/// </summary>
		/// <returns>The object.</returns>
		/// <param name="objectName">The name of the object to find.</param>
		/// <exception cref="KeyNotFoundException">The requested object does not exist.</exception>
		public MapObject GetObject( string objectName ) {
			return this.namedObjects[objectName];
		}

		/// <summary>
		/// Removes the specified object from this layer.
		/// </summary>
		/// <returns><c>true</c> if the object existed and was removed, <c>false</c> if the object did not exist.</returns>
		/// <param name="mapObject">The object to remove.</param>
		public bool RemoveObject( MapObject mapObject ) {
			// Removal is by name, once this instance is known to be in the layer.
			if( !this.objects.Contains( mapObject ) )
				return false;
			return this.RemoveObject( mapObject.Name );
		}

		/// <summary>
		/// Removes the specified object by name from this layer.
		/// </summary>
		/// <returns><c>true</c> if the object existed and was removed, <c>false</c> if the object did not exist.</returns>
		/// <param name="objectName">The name of the object to remove.</param>
		public bool RemoveObject( string objectName ) {
			MapObject instance;
			if( this.namedObjects.TryGetValue( objectName, out instance ) ) {
				this.objects.Remove( instance );
				this.namedObjects.Remove( objectName );
				return true;
			}

			return false;
		}
	}
}
