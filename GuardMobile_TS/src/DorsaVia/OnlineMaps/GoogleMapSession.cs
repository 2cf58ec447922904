using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;

namespace DorsaVia.OnlineMaps
{
    /// <summary>
    /// An online map of Web Mercator tiles of 256 pixels around a centre. DrawMap draws the tiles
    /// it holds and fetches the missing ones in the background, calling back as each arrives.
    /// </summary>
    public class GoogleMapSession : IDisposable
    {
        public const int TileSize = 256;
        public const int MinZoom = 1;
        public const int MaxZoom = 18;
        /// <summary>
        /// {0} is the tile column, {1} the row and {2} the zoom, the order GetTile passes them in.
        /// </summary>
        const string TileUrl = "http://mt0.google.com/vt/lyrs=m&x={0}&y={1}&z={2}";

        int myZoom = 10;
        // The centre as a share of the whole world's width and height (0 to 1), at every zoom.
        double myCenterX = 0.5;
        double myCenterY = 0.5;
        // "zoom/x/y" to its ITileBitmap; null while it is being fetched.
        Hashtable myTiles = new Hashtable();
        bool myDisposed = false;
        Queue myFetchQueue = new Queue();
        bool myFetching = false;

        public int Zoom
        {
            get { return myZoom; }
            // Out-of-range values are clamped, so ZoomIn at 18 or ZoomOut at 1 leaves the zoom
            // unchanged.
            set { myZoom = Math.Max(MinZoom, Math.Min(MaxZoom, value)); }
        }

        public bool CanZoomIn { get { return myZoom < MaxZoom; } }
        public bool CanZoomOut { get { return myZoom > MinZoom; } }

        public void ZoomIn()
        {
            Zoom = myZoom + 1;
        }

        public void ZoomOut()
        {
            Zoom = myZoom - 1;
        }

        public void CenterMap(Geocode geocode)
        {
            myCenterX = WorldX(geocode);
            myCenterY = WorldY(geocode);
        }

        /// <summary>
        /// Moves the map by dx, dy pixels, as a drag does: the centre moves the other way.
        /// </summary>
        public void Pan(int dx, int dy)
        {
            // The division is done in double because WorldSize is a double. At zoom 10 a 256-pixel
            // drag moves the centre by 256 / 262144 = 1/1024. The centre is neither wrapped nor
            // clamped.
            myCenterX -= dx / WorldSize;
            myCenterY -= dy / WorldSize;
        }

        /// <summary>
        /// The geocode's pixel position relative to the centre of the map.
        /// </summary>
        public Point GeocodeToCenterRelativePoint(Geocode geocode)
        {
            return new Point((int)Math.Round((WorldX(geocode) - myCenterX) * WorldSize),
                (int)Math.Round((WorldY(geocode) - myCenterY) * WorldSize));
        }

        public void DrawMap(Graphics graphics, int x, int y, int width, int height, WaitCallback callback, object state)
        {
            int tiles = 1 << myZoom;
            // Pixel position of the view's top-left corner within the whole world at this zoom. It
            // can be negative or lie beyond the world.
            double left = myCenterX * WorldSize - width / 2;
            double top = myCenterY * WorldSize - height / 2;
            int firstX = (int)Math.Floor(left / TileSize);
            int firstY = (int)Math.Floor(top / TileSize);
            Brush missing = new SolidBrush(Color.LightGray);
            for (int tileY = firstY; tileY * TileSize < top + height; tileY++)
            {
                for (int tileX = firstX; tileX * TileSize < left + width; tileX++)
                {
                    Rectangle dest = new Rectangle(x + (int)Math.Round(tileX * TileSize - left), y + (int)Math.Round(tileY * TileSize - top), TileSize, TileSize);
                    ITileBitmap tile = null;
                    // Rows outside the world stay grey, while columns wrap around. With 8 tiles,
                    // column -1 gives ((-1 % 8) + 8) % 8 = 7.
                    if (tileY >= 0 && tileY < tiles)
                    {
                        tile = GetTile(((tileX % tiles) + tiles) % tiles, tileY, callback, state);
                    }
                    if (tile != null)
                    {
                        tile.Draw(graphics, dest, new Rectangle(0, 0, tile.Width, tile.Height));
                    }
                    else
                    {
                        graphics.FillRectangle(missing, dest);
                    }
                }
            }
            missing.Dispose();
        }

        public void Dispose()
        {
            // myDisposed is set under the tile lock, so a fetch that finishes later discards its
            // bitmap instead of storing it. The fetch thread stops at its next dequeue.
            lock (myTiles)
            {
                myDisposed = true;
                foreach (ITileBitmap tile in myTiles.Values)
                {
                    if (tile != null)
                    {
                        tile.Dispose();
                    }
                }
                myTiles.Clear();
            }
        }

        double WorldSize
        {
            // 256 times 2 to the power of the zoom, e.g. 262144 pixels at zoom 10.
            get { return (double)TileSize * (1 << myZoom); }
        }

        static double WorldX(Geocode geocode)
        {
            // Maps -180 to 0, 0 to 0.5 and 180 to 1.
            return (geocode.Longitude + 180.0) / 360.0;
        }

        static double WorldY(Geocode geocode)
        {
            double latitude = geocode.Latitude * Math.PI / 180.0;
            // Mercator: latitude 0 gives 0.5 and north goes towards 0. Near ±90 the value runs far
            // outside 0 to 1.
            return (1.0 - Math.Log(Math.Tan(latitude) + 1.0 / Math.Cos(latitude)) / Math.PI) / 2.0;
        }

        /// <summary>
        /// The tile when it is held; otherwise starts fetching it and gives null.
        /// </summary>
        ITileBitmap GetTile(int tileX, int tileY, WaitCallback callback, object state)
        {
            // The zoom is part of the key, so tiles of different zooms never mix.
            string key = myZoom + "/" + tileX + "/" + tileY;
            lock (myTiles)
            {
                if (myTiles.ContainsKey(key))
                {
                    return (ITileBitmap)myTiles[key];
                }
                // The null placeholder keeps later DrawMap calls from queueing the same tile again
                // while it is being fetched.
                myTiles[key] = null;
            }
            string url = String.Format(TileUrl, tileX, tileY, myZoom);
            lock (myFetchQueue)
            {
                myFetchQueue.Enqueue(new object[] { key, url, callback, state });
                if (!myFetching)
                {
                    // One thread fetches the tiles in turn: mono's web requests stall when many
                    // run at once.
                    myFetching = true;
                    Thread fetcher = new Thread(new ThreadStart(FetchTiles));
                    fetcher.IsBackground = true;
                    fetcher.Start();
                }
            }
            return null;
        }

        void FetchTiles()
        {
            while (true)
            {
                object job;
                lock (myFetchQueue)
                {
                    if (myFetchQueue.Count == 0 || myDisposed)
                    {
                        // myFetching is reset under the same lock that GetTile checks. A job
                        // queued after this point therefore starts a new thread.
                        myFetching = false;
                        return;
                    }
                    job = myFetchQueue.Dequeue();
                }
                FetchTile(job);
            }
        }

        void FetchTile(object job)
        {
            object[] parts = (object[])job;
            string key = (string)parts[0];
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create((string)parts[1]);
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream stream = response.GetResponseStream();
                MemoryStream data = new MemoryStream();
                byte[] buffer = new byte[4096];
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    data.Write(buffer, 0, read);
                }
                response.Close();
                data.Position = 0;
                Bitmap source = new Bitmap(data);
                // The copy does not depend on the memory stream, which GDI+ needs for the whole
                // lifetime of a Bitmap made from a stream.
                Bitmap bitmap = new Bitmap(source);
                source.Dispose();
                lock (myTiles)
                {
                    // Checked under the lock that Dispose takes, so no tile is stored after
                    // Dispose has cleared the table.
                    if (myDisposed)
                    {
                        bitmap.Dispose();
                        return;
                    }
                    // The callback then runs on this fetch thread, outside the lock, not on the UI
                    // thread.
                    myTiles[key] = new TileBitmap(bitmap);
                }
                ((WaitCallback)parts[2])(parts[3]);
            }
            catch (Exception)
            {
                // A tile that did not arrive is asked for again at the next DrawMap.
                lock (myTiles)
                {
                    // If the callback throws after the tile was stored, that tile is kept. Only a
                    // null placeholder is removed, so the tile is fetched again.
                    if (myTiles.ContainsKey(key) && myTiles[key] == null)
                    {
                        myTiles.Remove(key);
                    }
                }
            }
        }
    }
}
