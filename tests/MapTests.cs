/*
 * Builds a compiled map file by hand and loads it through a ContentManager, so TiledLib's map
 * reader parses it. The tests then check the loaded map, the object layer's naming rules, and how
 * a tile and its clone draw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using TiledLib;
using Xunit;

namespace Tests
{
	[Collection("Game")]
	public class MapTests
	{
		readonly GameFixture fixture;

		public MapTests(GameFixture fixture)
		{
			this.fixture = fixture;
		}

		/// <summary>
		/// Writes a compiled map the way Map reads it, and loads it as a game does.
		/// </summary>
		Map LoadMap()
		{
			MemoryStream body = new MemoryStream();
			BinaryWriter w = new BinaryWriter(body);
			// The body starts with one type reader, its name including the assembly name, and
			// version 0. Next comes a count of no shared resources, then 1 to mark the root object
			// as read by that first reader.
			w.Write7BitEncodedInt(1);
			w.Write("TiledLib.MapReader, " + typeof(Map).Assembly.GetName().Name);
			w.Write(0);
			w.Write7BitEncodedInt(0);
			w.Write7BitEncodedInt(1);
			// These are read back as map width, height, tile width and tile height, followed by
			// one property, music = calm.
			w.Write(20); w.Write(15); w.Write(32); w.Write(16);
			w.Write(1); w.Write("music"); w.Write("calm");
			w.Write(1);
			// For the Spawns layer, the test reads back the name, visibility true and opacity 0.5
			// from these values.
			w.Write("Spawns"); w.Write(20); w.Write(15); w.Write(true); w.Write(0.5f); w.Write(0);
			w.Write(2);
			// Two objects follow, each with a name, a type, four bounds values and a property
			// count. Start carries team = red, and Exit carries none.
			w.Write("Start"); w.Write("Spawn"); w.Write(1); w.Write(2); w.Write(3); w.Write(4);
			w.Write(1); w.Write("team"); w.Write("red");
			w.Write("Exit"); w.Write("Door"); w.Write(5); w.Write(6); w.Write(7); w.Write(8); w.Write(0);
			w.Flush();

			using (BinaryWriter file = new BinaryWriter(File.Create(Path.Combine(AppContext.BaseDirectory, "Content", "TestMap.xnb"))))
			{
				// The six header bytes are followed by the total file length. That length counts
				// the 6 header bytes, the 4 length bytes and the body, hence 10 + body.Length.
				file.Write(new byte[] { (byte)'X', (byte)'N', (byte)'B', (byte)'d', 5, 0 });
				file.Write((uint)(10 + body.Length));
				file.Write(body.ToArray());
			}
			// A new ContentManager reads the file just written, not an asset cached by an earlier
			// load.
			return new ContentManager(fixture.Game.Services, "Content").Load<Map>("TestMap");
		}

		[Fact]
		public void MapLoadsThroughMapReader()
		{
			Map map = LoadMap();

			Assert.Equal(new[] { 20, 15, 32, 16 }, new[] { map.Width, map.Height, map.TileWidth, map.TileHeight });
			Assert.Equal("calm", map.Properties["music"]);
			MapObjectLayer layer = Assert.IsType<MapObjectLayer>(Assert.Single(map.Layers));
			Assert.Equal("Spawns", layer.Name);
			Assert.Equal(0.5f, layer.Opacity);
			Assert.True(layer.Visible);
			Assert.Equal(2, layer.Objects.Count);
			MapObject start = layer.GetObject("Start");
			Assert.Equal("Spawn", start.Type);
			Assert.Equal(new Rectangle(1, 2, 3, 4), start.Bounds);
			Assert.Equal("red", start.Properties["team"]);
		}

		[Fact]
		public void ObjectLayerKeepsNamesUnique()
		{
			MapObjectLayer layer = (MapObjectLayer)LoadMap().Layers[0];
			MapObject start = layer.GetObject("Start");

			// Adding the very same object again is accepted without creating a second entry. A
			// different object with a name already taken throws.
			layer.AddObject(start);
			Assert.Throws<ArgumentException>(() => layer.AddObject(new MapObject("Start", "Other")));
			Assert.Equal(2, layer.Objects.Count);
			Assert.Throws<KeyNotFoundException>(() => layer.GetObject("Nowhere"));

			// Objects can be removed by object or by name, and removal reports false once the name
			// is gone.
			Assert.True(layer.RemoveObject(start));
			Assert.True(layer.RemoveObject("Exit"));
			Assert.False(layer.RemoveObject("Exit"));
			Assert.Empty(layer.Objects);
			layer.AddObject(new MapObject("Start", "Other"));
			Assert.Equal("Other", layer.GetObject("Start").Type);

			Assert.Throws<ArgumentException>(() => new MapObject("", "Spawn"));
		}

		[Fact]
		public void TileClonesAndDrawsWithTheTintAlphaTimesOpacity()
		{
			GraphicsDevice device = fixture.Game.GraphicsDevice;
			Texture2D texture = new Texture2D(device, 2, 1);
			texture.SetData(new[] { Color.Black, Color.White });
			Tile tile = new Tile(texture, null, new Rectangle(1, 0, 1, 1), Vector2.One, Vector2.Zero);
			tile.Properties["solid"] = "yes";
			tile.Color = new Color(128, 255, 255, 128);

			Tile clone = tile.Clone();
			// The clone shares the Properties dictionary but starts with a white tint.
			Assert.Same(tile.Properties, clone.Properties);
			Assert.Equal(Color.White, clone.Color);

			RenderTarget2D target = new RenderTarget2D(device, 4, 1);
			SpriteBatch spriteBatch = new SpriteBatch(device);
			device.SetRenderTarget(target);
			device.Clear(Color.Transparent);
			spriteBatch.Begin(samplerState: SamplerState.PointClamp);
			// The tile's one-pixel source is stretched over two pixels, so pixels 0 and 1 match.
			tile.DrawOrthographic(spriteBatch, new Rectangle(0, 0, 2, 1), 0.5f);
			clone.DrawOrthographic(spriteBatch, new Rectangle(2, 0, 1, 1), 0.5f);
			spriteBatch.End();
			device.SetRenderTarget(null);

			Color[] pixels = new Color[4];
			target.GetData(pixels);
			// Alpha is the tint's 128 times opacity 0.5, about 64, while red stays near the tint's
			// 128.
			Assert.InRange(pixels[0].A, 63, 65);
			Assert.InRange(pixels[0].R, 127, 129);
			Assert.Equal(pixels[0], pixels[1]);
			// The clone's white tint gives 255 times 0.5, about 128. Pixel 3 was never drawn and
			// stays cleared.
			Assert.InRange(pixels[2].A, 127, 129);
			Assert.Equal(0, pixels[3].A);
		}
	}
}
