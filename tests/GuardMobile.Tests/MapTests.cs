using System;
using System.Drawing;
using System.Threading;
using Xunit;
using DorsaVia.OnlineMaps;

namespace GuardMobile.Tests
{
	public class MapTests
	{
		public MapTests()
		{
			StandIn.Start();
		}

		[Fact]
		public void ProjectionIsWebMercatorInPixelsFromTheCentre()
		{
			GoogleMapSession session = new GoogleMapSession();
			session.Zoom = 1;
			session.CenterMap(new Geocode(0.0, 0.0));

			// At zoom 1 the world is 256·2 = 512 px wide. A quarter turn of longitude (90°) is
			// 512/4 = 128 px.
			Assert.Equal(new Point(0, 0), session.GeocodeToCenterRelativePoint(new Geocode(0.0, 0.0)));
			Assert.Equal(new Point(128, 0), session.GeocodeToCenterRelativePoint(new Geocode(0.0, 90.0)));
			// ±85.0511287798° is the edge of the Mercator square, half of 512 = 256 px from the
			// centre. North gives negative y.
			Assert.Equal(new Point(0, -256), session.GeocodeToCenterRelativePoint(new Geocode(85.0511287798, 0.0)));
			Assert.Equal(new Point(0, 256), session.GeocodeToCenterRelativePoint(new Geocode(-85.0511287798, 0.0)));
		}

		[Fact]
		public void ZoomStopsAtItsEnds()
		{
			GoogleMapSession session = new GoogleMapSession();
			session.Zoom = GoogleMapSession.MaxZoom;
			Assert.False(session.CanZoomIn);
			session.ZoomIn();
			Assert.Equal(GoogleMapSession.MaxZoom, session.Zoom);
			session.Zoom = GoogleMapSession.MinZoom;
			Assert.False(session.CanZoomOut);
			session.ZoomOut();
			Assert.Equal(GoogleMapSession.MinZoom, session.Zoom);
			Assert.True(session.CanZoomIn);
		}

		[Fact]
		public void PanMovesTheMapWithTheDragAndZoomKeepsTheCentre()
		{
			GoogleMapSession session = new GoogleMapSession();
			Geocode position = new Geocode(52.52, 13.405);
			session.CenterMap(position);
			// After panning, the position sits where the drag moved it.
			session.Pan(10, -5);
			Assert.Equal(new Point(10, -5), session.GeocodeToCenterRelativePoint(position));
			session.ZoomIn();
			// One zoom step doubles the pixel distance from the centre: (10,-5) becomes (20,-10).
			Assert.Equal(new Point(20, -10), session.GeocodeToCenterRelativePoint(position));
		}

		[Fact]
		public void AnArrivingTileCallsBackAndIsDrawn()
		{
			GoogleMapSession session = new GoogleMapSession();
			session.CenterMap(new Geocode(52.52, 13.405));
			Bitmap map = new Bitmap(100, 100);
			Graphics graphics = Graphics.FromImage(map);
			ManualResetEvent arrived = new ManualResetEvent(false);
			WaitCallback callback = delegate(object state) { Assert.Equal("state", state); arrived.Set(); };

			session.DrawMap(graphics, 0, 0, 100, 100, callback, "state");
			// Until its tile arrives, the area is drawn light gray.
			Assert.Equal(Color.LightGray.ToArgb(), map.GetPixel(50, 50).ToArgb());
			Assert.True(arrived.WaitOne(10000));
			// This gives the session time, after the callback, before the map is drawn again.
			Thread.Sleep(500);
			session.DrawMap(graphics, 0, 0, 100, 100, callback, "state");
			Assert.NotEqual(Color.LightGray.ToArgb(), map.GetPixel(50, 50).ToArgb());

			session.Dispose();
			session.DrawMap(graphics, 0, 0, 100, 100, callback, "state");
			// After Dispose, only the placeholder is drawn.
			Assert.Equal(Color.LightGray.ToArgb(), map.GetPixel(50, 50).ToArgb());
			graphics.Dispose();
		}
	}
}
