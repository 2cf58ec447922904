// Stand-in for the vendor's update server and for the online map's tile server, which can't be
// had here. Reached through http_proxy: every request arrives with its whole URL.
//   /updater/check.php?pid=..&custom=..  newest release of pid, from the releases file
//   /updater/updateinfo.php?pid=..&lang=.. a small HTML page about that release
//   <url><filename> of a release            the release file itself
//   /vt/...&x=..&y=..&z=..                 a map tile drawn from zoom, x and y (PNG)
// Releases file: one line per product id, "pid;major;minor;patch;yyyymmdd;url;filename;path",
// path being the release file, relative to the releases file. It is read at every request.
// Start: mono UpdateServer.exe PORT RELEASES_FILE
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace Stubs
{
	public class UpdateServer
	{
		private TcpListener listener;
		private string releasesFile;
		private static object drawing = new object();

		public static void Main(string[] args)
		{
			UpdateServer server = new UpdateServer(Int32.Parse(args[0]), args[1]);
			Console.WriteLine("Stand-in server on 127.0.0.1:" + args[0]);
			server.Run();
		}

		public UpdateServer(int port, string releasesFile)
		{
			this.releasesFile = Path.GetFullPath(releasesFile);
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
		}

		public int Port
		{
			get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
		}

		/// <summary>
		/// Serves on a background thread; returns at once.
		/// </summary>
		public void Start()
		{
			Thread thread = new Thread(new ThreadStart(Run));
			thread.IsBackground = true;
			thread.Start();
		}

		public void Run()
		{
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				ThreadPool.QueueUserWorkItem(new WaitCallback(Serve), client);
			}
		}

		private void Serve(object state)
		{
			TcpClient client = (TcpClient)state;
			try
			{
				NetworkStream stream = client.GetStream();
				StreamReader reader = new StreamReader(stream, Encoding.ASCII);
				string requestLine = reader.ReadLine();
				string line;
				while ((line = reader.ReadLine()) != null && line.Length > 0) { }

				string url = requestLine.Split(' ')[1];
				if (url.StartsWith("http://"))
				{
					int slash = url.IndexOf('/', 7);
					url = slash < 0 ? "/" : url.Substring(slash);
				}
				string path = url;
				string query = "";
				if (url.IndexOf('?') >= 0)
				{
					path = url.Substring(0, url.IndexOf('?'));
					query = url.Substring(url.IndexOf('?') + 1);
				}
				if (path.StartsWith("/vt/"))
				{
					query = path.Substring(4) + "&" + query;
				}
				NameValueCollection args = HttpUtility.ParseQueryString(query);

				int status = 200;
				string type = "text/plain";
				byte[] body = Answer(path, args, ref status, ref type);
				if (body == null)
				{
					status = 404;
					body = Encoding.ASCII.GetBytes("Not found");
				}
				string head = "HTTP/1.0 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n"
					+ "Content-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
				byte[] headBytes = Encoding.ASCII.GetBytes(head);
				stream.Write(headBytes, 0, headBytes.Length);
				stream.Write(body, 0, body.Length);
				stream.Flush();
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
			client.Close();
		}

		private byte[] Answer(string path, NameValueCollection args, ref int status, ref string type)
		{
			if (path.StartsWith("/vt/"))
			{
				type = "image/png";
				// libgdiplus draws text through pango, which is not thread-safe: one tile at a time.
				lock (drawing)
				{
					return DrawTile(Int32.Parse(args["z"]), Int32.Parse(args["x"]), Int32.Parse(args["y"]));
				}
			}
			string[] release = null;
			foreach (string line in File.ReadAllLines(releasesFile))
			{
				string[] fields = line.Split(';');
				if (fields.Length == 8 && (fields[0] == args["pid"] || path == new Uri(fields[5] + fields[6]).AbsolutePath))
				{
					release = fields;
				}
			}
			if (release == null)
			{
				return null;
			}
			string file = Path.Combine(Path.GetDirectoryName(releasesFile), release[7]);
			if (path == "/updater/check.php")
			{
				string answer = release[1] + ";" + release[2] + ";" + release[3] + ";" + release[4] + ";"
					+ release[5] + ";" + release[6] + ";" + new FileInfo(file).Length;
				return Encoding.ASCII.GetBytes(answer);
			}
			if (path == "/updater/updateinfo.php")
			{
				type = "text/html";
				string page = "<html><body><h3>" + release[6] + "</h3><p>Version " + release[1] + "." + release[2] + "."
					+ release[3] + " (" + release[4] + ")</p><p>Language: " + HttpUtility.HtmlEncode(args["lang"]) + "</p></body></html>";
				return Encoding.UTF8.GetBytes(page);
			}
			type = "application/octet-stream";
			return File.ReadAllBytes(file);
		}

		/// <summary>
		/// Draws a 256 pixel tile: a grid, the tile's frame and its zoom/x/y.
		/// </summary>
		public static byte[] DrawTile(int zoom, int x, int y)
		{
			Bitmap tile = new Bitmap(256, 256);
			Graphics g = Graphics.FromImage(tile);
			g.Clear(Color.FromArgb(235, 230, 220));
			Pen grid = new Pen(Color.FromArgb(200, 200, 190));
			for (int i = 32; i < 256; i += 32)
			{
				g.DrawLine(grid, i, 0, i, 255);
				g.DrawLine(grid, 0, i, 255, i);
			}
			g.DrawRectangle(new Pen(Color.SteelBlue, 2), 1, 1, 253, 253);
			Font font = new Font(FontFamily.GenericSansSerif, 10);
			g.DrawString("z" + zoom + " x" + x + " y" + y, font, Brushes.SteelBlue, 6, 6);
			font.Dispose();
			g.Dispose();
			MemoryStream png = new MemoryStream();
			tile.Save(png, ImageFormat.Png);
			tile.Dispose();
			return png.ToArray();
		}
	}
}
