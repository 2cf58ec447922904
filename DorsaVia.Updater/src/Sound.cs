using System;
using System.IO;
using System.Media;
using System.Threading;

namespace DorsaVia.Updater
{
	/// <summary>
	/// Spielt einen WAV-Sound aus einem Stream ab.
	/// </summary>
	public class Sound
	{
		private SoundPlayer player;
		private Thread playing = null;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="stream">Stream mit den WAV-Daten</param>
		public Sound( Stream stream )
		{
			player = new SoundPlayer( stream );
		}

		/// <summary>
		/// Spielt den Sound im Hintergrund ab, auf einem eigenen Thread und nicht zweimal zugleich:
		/// mono's SoundPlayer.Play belegt sonst einen Pool-Thread, solange kein Audiogerät antwortet.
		/// </summary>
		public void Play()
		{
			if( playing != null && playing.IsAlive ) return;
			playing = new Thread( new ThreadStart( player.PlaySync ) );
			playing.IsBackground = true;
			playing.Start();
		}

		/// <summary>
		/// Beendet das Abspielen.
		/// </summary>
		public void Stop()
		{
			player.Stop();
		}
	}
}
