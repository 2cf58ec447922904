using System;
using System.Windows.Forms;

namespace GuardMobile_TS
{
	static class Program
	{
		/// <summary>
		/// Starts GuardMobile, and the guard when it was left active. Ends at once when the PIN
		/// check in GuardMobile's constructor closed the form.
		/// </summary>
		[STAThread]
		static void Main()
		{
			GuardMobile guardMobile = new GuardMobile();
			if (guardMobile.IsDisposed)
			{
				return;
			}
			if (GuardMobile_core.SMSInterceptor.IsActive)
			{
				GuardMobile_core.SMSInterceptor.Start();
			}
			Application.Run(guardMobile);
		}
	}
}
