using System;
using System.IO;
using System.Media;

namespace DorsaVia.Updater
{
	/// <summary>
	/// Spielt einen WAV-Sound aus einem Stream ab.
	/// </summary>
	public class Sound
	{
		private SoundPlayer player;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="stream">Stream mit den WAV-Daten</param>
		public Sound( Stream stream )
		{
			player = new SoundPlayer( stream );
		}

		/// <summary>
		/// Spielt den Sound im Hintergrund ab.
		/// </summary>
		public void Play()
		{
			player.Play();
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
