// Stand-in for the phone's SMS (InTheHand.WindowsMobile.PocketOutlook), on files: each number
// has a folder under the setting SMS_DIR; a message is a text file there, first line the sender,
// the rest the body. The own number is the setting SMS_NUMBER.
using System;
using System.Collections;
using System.IO;
using System.Text;

namespace InTheHand.WindowsMobile.PocketOutlook
{
	public class Recipient
	{
		private string address;

		public Recipient(string address)
		{
			this.address = address;
		}

		public string Address { get { return address; } }
	}

	public class Message
	{
		private Recipient from;

		public Recipient From
		{
			get { return from; }
			set { from = value; }
		}
	}

	public class SmsMessage : Message
	{
		private Recipient to;
		private string body;

		public SmsMessage(string recipientAddress, string body)
		{
			this.to = new Recipient(recipientAddress);
			this.body = body;
		}

		public string Body { get { return body; } }

		/// <summary>
		/// Puts the message into the recipient's folder, with the own number as sender.
		/// </summary>
		public void Send()
		{
			string folder = Phone.Folder(to.Address);
			Directory.CreateDirectory(folder);
			string name = Path.Combine(folder, DateTime.Now.Ticks + "_" + Guid.NewGuid().ToString("N"));
			File.WriteAllText(name + ".tmp", Phone.OwnNumber + "\n" + body, new UTF8Encoding(false));
			File.Move(name + ".tmp", name + ".txt");
		}

		internal static SmsMessage Read(string file)
		{
			string text = File.ReadAllText(file, Encoding.UTF8);
			int end = text.IndexOf('\n');
			if (end < 0)
			{
				end = text.Length;
			}
			SmsMessage message = new SmsMessage(Phone.OwnNumber, end < text.Length ? text.Substring(end + 1).TrimEnd('\r', '\n') : "");
			message.From = new Recipient(text.Substring(0, end).Trim());
			return message;
		}
	}

	internal static class Phone
	{
		public static string OwnNumber
		{
			get
			{
				string number = Environment.GetEnvironmentVariable("SMS_NUMBER");
				return number == null ? "0" : number.Trim();
			}
		}

		public static string Folder(string number)
		{
			string root = Environment.GetEnvironmentVariable("SMS_DIR");
			return Path.Combine(root == null ? "sms" : root, number.Trim());
		}
	}
}

namespace InTheHand.WindowsMobile.PocketOutlook.MessageInterception
{
	public enum InterceptionAction
	{
		Notify
	}

	public enum MessageProperty
	{
		Body
	}

	public enum MessagePropertyComparisonType
	{
		StartsWith
	}

	public class MessageCondition
	{
		private string value;
		private bool caseSensitive;

		/// <summary>
		/// The property and comparison type are ignored here; Meets always tests whether the body
		/// starts with the value.
		/// </summary>
		public MessageCondition(MessageProperty property, MessagePropertyComparisonType comparisonType, string value, bool caseSensitive)
		{
			this.value = value;
			this.caseSensitive = caseSensitive;
		}

		internal bool Meets(SmsMessage message)
		{
			return message.Body.StartsWith(value, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
		}
	}

	public class MessageInterceptorEventArgs : EventArgs
	{
		private Message message;

		public MessageInterceptorEventArgs(Message message)
		{
			this.message = message;
		}

		public Message Message { get { return message; } }
	}

	public delegate void MessageInterceptorEventHandler(object sender, MessageInterceptorEventArgs e);

	/// <summary>
	/// Watches the own number's folder on a WinForms timer of the thread that made it, and raises
	/// MessageReceived once for each message arriving after that which meets MessageCondition.
	/// </summary>
	public class MessageInterceptor : IDisposable
	{
		private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		private Hashtable seen = new Hashtable();
		private MessageCondition condition;
		public event MessageInterceptorEventHandler MessageReceived;

		public MessageInterceptor(InterceptionAction action)
		{
			Look(false);
			timer.Interval = 500;
			timer.Tick += new EventHandler(timer_Tick);
			timer.Start();
		}

		public MessageCondition MessageCondition
		{
			get { return condition; }
			set { condition = value; }
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			Look(true);
		}

		private void Look(bool raise)
		{
			string folder = Phone.Folder(Phone.OwnNumber);
			if (!Directory.Exists(folder))
			{
				return;
			}
			string[] files = Directory.GetFiles(folder, "*.txt");
			Array.Sort(files);
			foreach (string file in files)
			{
				if (seen.ContainsKey(file))
				{
					continue;
				}
				seen[file] = true;
				if (raise && timer.Enabled)
				{
					SmsMessage message = SmsMessage.Read(file);
					if ((condition == null || condition.Meets(message)) && MessageReceived != null)
					{
						MessageReceived(this, new MessageInterceptorEventArgs(message));
					}
				}
			}
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
		}
	}
}
