/*
 * Shows a maximized dialog announcing a newer version, with a centred 235x235 bordered panel
 * holding version labels, release date, file size, an embedded browser for change notes and
 * Update/Cancel buttons. The caller creates it, sets the write-only properties and calls
 * ShowDialog. The Update button carries DialogResult.Yes and Cancel carries DialogResult.No, so
 * ShowDialog's return value tells the caller which was pressed. Captions are looked up through
 * LanguageManagerClass.GetText in the constructor, so the language must be set before the dialog
 * is created.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DorsaVia.Updater
{
	/// <summary>
	/// Form für Update ist verfügbar.
	/// </summary>
	public class UpdateAvailableDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button BTN_cancel;
		private System.Windows.Forms.Button BTN_update;
		private System.Windows.Forms.Panel PNL_content;
		private System.Windows.Forms.Panel PNL_sepa_middle_main;
		private System.Windows.Forms.Label LBL_releasedate;
		private System.Windows.Forms.Label LBL_filesize;
		private System.Windows.Forms.Label LBL_latestversion_value;
		private System.Windows.Forms.Label LBL_latestversion;
		private System.Windows.Forms.Label LBL_currentversion_value;
		private System.Windows.Forms.Label LBL_currentversion;
		private System.Windows.Forms.Label LBL_header;
		private System.Windows.Forms.Panel PNL_main;
		private System.Windows.Forms.Panel PNL_sepa_right;
		private System.Windows.Forms.Panel PNL_sepa_bottom;
		private System.Windows.Forms.Panel PNL_sepa_top;
		private System.Windows.Forms.Panel PNL_sepa_left;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel PNL_sepa_top_main;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.WebBrowser webBrowser1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public UpdateAvailableDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();		

			// Runs after InitializeComponent so the translated captions replace the designer's
			// placeholder texts; the colon is appended outside the lookup, so the lookup keys
			// carry no colon.
			LBL_currentversion.Text	= LanguageManagerClass.GetText("Your version")		+ ":";
			LBL_filesize.Text		= LanguageManagerClass.GetText("Filesize")			+ ":";
			LBL_header.Text			= LanguageManagerClass.GetText("New version available!");
			LBL_latestversion.Text	= LanguageManagerClass.GetText("Latest version")	+ ":";
			BTN_cancel.Text			= LanguageManagerClass.GetText("Cancel");
			BTN_update.Text			= LanguageManagerClass.GetText("UPDATE");
		}


		/// <summary>
		/// Die derzeitige Version.
		/// </summary>
		public string CurrentVersion
		{
			set
			{
				LBL_currentversion_value.Text = value;
			}
		}

		/// <summary>
		/// Die aktuellste Version.
		/// </summary>
		public string LatestVersion
		{
			set
			{
				LBL_latestversion_value.Text = value;
			}
		}

		/// <summary>
		/// URL an der Informationen zur aktuellen Version zur Verfügung stehen.
		/// </summary>
		public string ChangesURL
		{
			set
			{
				// A blank string or one that is not an absolute URI, for example a host name
				// without a scheme, is ignored and the browser is not navigated.
				if( value.Trim().Length > 0 && Uri.IsWellFormedUriString( value, UriKind.Absolute ) )
					webBrowser1.Url = new Uri(value);
			}
		}

		/// <summary>
		/// Das Releasedatum der aktuellsten Version.
		/// </summary>
		public DateTime ReleaseDate
		{
			set
			{
				// The short date pattern of the current culture is used, so the shown format
				// depends on the machine's settings.
				LBL_releasedate.Text = value.ToShortDateString();
			}
		}

		/// <summary>
		/// Die Größe der neunen Version in kB und MB.
		/// </summary>
		public int Filesize
		{
			set
			{
				// Units are decimal and switch only above each threshold: 1000 shows "1000 Bytes",
				// 1500 shows "1.5kB" and 2500000 shows "2.5MB", with up to three decimals in the
				// current culture's number format.
				if( value > 1000000 ) LBL_filesize.Text = Math.Round(((double)value)/1000000.0,3) + "MB";
				else if( value > 1000 ) LBL_filesize.Text = Math.Round(((double)value)/1000.0,3) + "kB";
				else LBL_filesize.Text = value + " Bytes";
			}
		}
		/// <summary>
		/// Dispose.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				// InitializeComponent never assigns components, so it stays null and this branch
				// is skipped.
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.BTN_cancel = new System.Windows.Forms.Button();
			this.BTN_update = new System.Windows.Forms.Button();
			this.PNL_content = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.panel1 = new System.Windows.Forms.Panel();
			this.PNL_sepa_middle_main = new System.Windows.Forms.Panel();
			this.PNL_sepa_top_main = new System.Windows.Forms.Panel();
			this.LBL_currentversion_value = new System.Windows.Forms.Label();
			this.LBL_releasedate = new System.Windows.Forms.Label();
			this.LBL_currentversion = new System.Windows.Forms.Label();
			this.LBL_filesize = new System.Windows.Forms.Label();
			this.LBL_latestversion_value = new System.Windows.Forms.Label();
			this.LBL_latestversion = new System.Windows.Forms.Label();
			this.LBL_header = new System.Windows.Forms.Label();
			this.PNL_main = new System.Windows.Forms.Panel();
			this.PNL_sepa_bottom = new System.Windows.Forms.Panel();
			this.PNL_sepa_right = new System.Windows.Forms.Panel();
			this.PNL_sepa_top = new System.Windows.Forms.Panel();
			this.PNL_sepa_left = new System.Windows.Forms.Panel();
			this.PNL_content.SuspendLayout();
			this.PNL_sepa_middle_main.SuspendLayout();
			this.PNL_main.SuspendLayout();
			this.SuspendLayout();
			// 
			// BTN_cancel
			// 
			this.BTN_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BTN_cancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(125)), ((System.Byte)(150)), ((System.Byte)(150)));
			this.BTN_cancel.DialogResult = System.Windows.Forms.DialogResult.No;
			this.BTN_cancel.ForeColor = System.Drawing.Color.Black;
			this.BTN_cancel.Location = new System.Drawing.Point(119, 206);
			this.BTN_cancel.Name = "BTN_cancel";
			this.BTN_cancel.Size = new System.Drawing.Size(112, 25);
			this.BTN_cancel.TabIndex = 6;
			this.BTN_cancel.Text = "Cancel";
			this.BTN_cancel.Click += new System.EventHandler(this.BTN_cancel_Click);
			// 
			// BTN_update
			// 
			this.BTN_update.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(125)), ((System.Byte)(150)), ((System.Byte)(150)));
			this.BTN_update.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.BTN_update.ForeColor = System.Drawing.Color.Black;
			this.BTN_update.Location = new System.Drawing.Point(2, 206);
			this.BTN_update.Name = "BTN_update";
			this.BTN_update.Size = new System.Drawing.Size(115, 25);
			this.BTN_update.TabIndex = 8;
			this.BTN_update.Text = "UPDATE";
			this.BTN_update.Click += new System.EventHandler(this.BTN_update_Click);
			// 
			// PNL_content
			// 
			this.PNL_content.BackColor = System.Drawing.Color.White;
			this.PNL_content.Controls.Add(this.panel2);
			this.PNL_content.Controls.Add(this.webBrowser1);
			this.PNL_content.Controls.Add(this.panel1);
			this.PNL_content.Controls.Add(this.PNL_sepa_middle_main);
			this.PNL_content.Controls.Add(this.BTN_cancel);
			this.PNL_content.Controls.Add(this.BTN_update);
			this.PNL_content.Controls.Add(this.LBL_header);
			this.PNL_content.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PNL_content.Location = new System.Drawing.Point(1, 1);
			this.PNL_content.Name = "PNL_content";
			this.PNL_content.Size = new System.Drawing.Size(233, 233);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.Black;
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 203);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(233, 1);
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Top;
			this.webBrowser1.Location = new System.Drawing.Point(0, 89);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(233, 114);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 88);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(233, 1);
			// 
			// PNL_sepa_middle_main
			// 
			this.PNL_sepa_middle_main.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(200)), ((System.Byte)(100)), ((System.Byte)(50)));
			this.PNL_sepa_middle_main.Controls.Add(this.PNL_sepa_top_main);
			this.PNL_sepa_middle_main.Controls.Add(this.LBL_currentversion_value);
			this.PNL_sepa_middle_main.Controls.Add(this.LBL_releasedate);
			this.PNL_sepa_middle_main.Controls.Add(this.LBL_currentversion);
			this.PNL_sepa_middle_main.Controls.Add(this.LBL_filesize);
			this.PNL_sepa_middle_main.Controls.Add(this.LBL_latestversion_value);
			this.PNL_sepa_middle_main.Controls.Add(this.LBL_latestversion);
			this.PNL_sepa_middle_main.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_sepa_middle_main.Location = new System.Drawing.Point(0, 25);
			this.PNL_sepa_middle_main.Name = "PNL_sepa_middle_main";
			this.PNL_sepa_middle_main.Size = new System.Drawing.Size(233, 63);
			// 
			// PNL_sepa_top_main
			// 
			this.PNL_sepa_top_main.BackColor = System.Drawing.Color.Black;
			this.PNL_sepa_top_main.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_sepa_top_main.Location = new System.Drawing.Point(0, 0);
			this.PNL_sepa_top_main.Name = "PNL_sepa_top_main";
			this.PNL_sepa_top_main.Size = new System.Drawing.Size(233, 1);
			// 
			// LBL_currentversion_value
			// 
			this.LBL_currentversion_value.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.LBL_currentversion_value.Location = new System.Drawing.Point(118, 2);
			this.LBL_currentversion_value.Name = "LBL_currentversion_value";
			this.LBL_currentversion_value.Size = new System.Drawing.Size(113, 15);
			this.LBL_currentversion_value.Text = "2006 (4.5)";
			// 
			// LBL_releasedate
			// 
			this.LBL_releasedate.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.LBL_releasedate.Location = new System.Drawing.Point(118, 32);
			this.LBL_releasedate.Name = "LBL_releasedate";
			this.LBL_releasedate.Size = new System.Drawing.Size(113, 15);
			this.LBL_releasedate.Text = "22.12.1933";
			// 
			// LBL_currentversion
			// 
			this.LBL_currentversion.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.LBL_currentversion.Location = new System.Drawing.Point(3, 2);
			this.LBL_currentversion.Name = "LBL_currentversion";
			this.LBL_currentversion.Size = new System.Drawing.Size(113, 15);
			this.LBL_currentversion.Text = "Your version:";
			this.LBL_currentversion.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LBL_filesize
			// 
			this.LBL_filesize.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.LBL_filesize.Location = new System.Drawing.Point(118, 47);
			this.LBL_filesize.Name = "LBL_filesize";
			this.LBL_filesize.Size = new System.Drawing.Size(113, 15);
			this.LBL_filesize.Text = "782.223 kB";
			// 
			// LBL_latestversion_value
			// 
			this.LBL_latestversion_value.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.LBL_latestversion_value.Location = new System.Drawing.Point(118, 17);
			this.LBL_latestversion_value.Name = "LBL_latestversion_value";
			this.LBL_latestversion_value.Size = new System.Drawing.Size(113, 15);
			this.LBL_latestversion_value.Text = "2006 (4.7)";
			// 
			// LBL_latestversion
			// 
			this.LBL_latestversion.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.LBL_latestversion.Location = new System.Drawing.Point(3, 17);
			this.LBL_latestversion.Name = "LBL_latestversion";
			this.LBL_latestversion.Size = new System.Drawing.Size(113, 15);
			this.LBL_latestversion.Text = "Latest version:";
			this.LBL_latestversion.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LBL_header
			// 
			this.LBL_header.Dock = System.Windows.Forms.DockStyle.Top;
			this.LBL_header.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.LBL_header.Location = new System.Drawing.Point(0, 0);
			this.LBL_header.Name = "LBL_header";
			this.LBL_header.Size = new System.Drawing.Size(233, 25);
			this.LBL_header.Text = "Neue Version verfügbar!";
			this.LBL_header.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// PNL_main
			// 
			this.PNL_main.Controls.Add(this.PNL_content);
			this.PNL_main.Controls.Add(this.PNL_sepa_bottom);
			this.PNL_main.Controls.Add(this.PNL_sepa_right);
			this.PNL_main.Controls.Add(this.PNL_sepa_top);
			this.PNL_main.Controls.Add(this.PNL_sepa_left);
			this.PNL_main.Location = new System.Drawing.Point(3, 3);
			this.PNL_main.Name = "PNL_main";
			this.PNL_main.Size = new System.Drawing.Size(235, 235);
			// 
			// PNL_sepa_bottom
			// 
			this.PNL_sepa_bottom.BackColor = System.Drawing.Color.Black;
			this.PNL_sepa_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PNL_sepa_bottom.Location = new System.Drawing.Point(1, 234);
			this.PNL_sepa_bottom.Name = "PNL_sepa_bottom";
			this.PNL_sepa_bottom.Size = new System.Drawing.Size(233, 1);
			// 
			// PNL_sepa_right
			// 
			this.PNL_sepa_right.BackColor = System.Drawing.Color.Black;
			this.PNL_sepa_right.Dock = System.Windows.Forms.DockStyle.Right;
			this.PNL_sepa_right.Location = new System.Drawing.Point(234, 1);
			this.PNL_sepa_right.Name = "PNL_sepa_right";
			this.PNL_sepa_right.Size = new System.Drawing.Size(1, 234);
			// 
			// PNL_sepa_top
			// 
			this.PNL_sepa_top.BackColor = System.Drawing.Color.Black;
			this.PNL_sepa_top.Dock = System.Windows.Forms.DockStyle.Top;
			this.PNL_sepa_top.Location = new System.Drawing.Point(1, 0);
			this.PNL_sepa_top.Name = "PNL_sepa_top";
			this.PNL_sepa_top.Size = new System.Drawing.Size(234, 1);
			// 
			// PNL_sepa_left
			// 
			this.PNL_sepa_left.BackColor = System.Drawing.Color.Black;
			this.PNL_sepa_left.Dock = System.Windows.Forms.DockStyle.Left;
			this.PNL_sepa_left.Location = new System.Drawing.Point(0, 0);
			this.PNL_sepa_left.Name = "PNL_sepa_left";
			this.PNL_sepa_left.Size = new System.Drawing.Size(1, 235);
			// 
			// UpdateAvailableDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.DimGray;
			this.ClientSize = new System.Drawing.Size(240, 240);
			this.ControlBox = false;
			this.Controls.Add(this.PNL_main);
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "UpdateAvailableDialog";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Resize += new System.EventHandler(this.UpdateAvailableDialog_Resize);
			this.PNL_content.ResumeLayout(false);
			this.PNL_sepa_middle_main.ResumeLayout(false);
			this.PNL_main.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void UpdateAvailableDialog_Resize(object sender, System.EventArgs e)
		{
			// Centres the panel on the primary screen, not on the form; a 1920x1080 screen puts
			// the 235x235 panel at (843, 423) after integer division.
			PNL_main.Location = new System.Drawing.Point( (Screen.PrimaryScreen.Bounds.Width/2 - PNL_main.Width/2), (Screen.PrimaryScreen.Bounds.Height/2 - PNL_main.Height/2) );
		}

		#region events

		private void BTN_update_Click(object sender, System.EventArgs e)
		{
			// ShowDialog returns this button's DialogResult, Yes, which the caller uses to start
			// the download.
			Close();
		}

		private void BTN_cancel_Click(object sender, System.EventArgs e)
		{
			// ShowDialog returns No here, which the caller does not act on.
			Close();
		}
		#endregion
	}
}
