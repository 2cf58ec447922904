// Stand-in for InTheHand.Windows.Forms.SendKeys, the phone's key sending: hands on to
// System.Windows.Forms.SendKeys.
namespace InTheHand.Windows.Forms
{
	public static class SendKeys
	{
		public static void Send(string keys)
		{
			System.Windows.Forms.SendKeys.Send(keys);
		}
	}
}
