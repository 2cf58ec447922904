// Stand-in for the phone's soft keyboard (Microsoft.WindowsCE.Forms.InputPanel): a desktop has
// a real keyboard, so it only keeps whether the panel is shown.
namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : System.ComponentModel.Component
	{
		private bool enabled = false;

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}
	}
}
