using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorsaVia.Updater
{
	/// <summary>
	/// Form für den Fortschritt des Downloads.
	/// </summary>
	public class DownloadInstallDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button BTN_cancel;
		private System.Windows.Forms.ProgressBar PRB_download;
		private System.Windows.Forms.Label LBL_status;
		private System.Windows.Forms.Label LBL_header;
		private System.Windows.Forms.Panel PNL_content;
		private System.Windows.Forms.Panel PNL_main;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public DownloadInstallDialog()
		{
			InitializeComponent();

			LBL_header.Text	= LanguageManagerClass.GetText("Downloading update");
			BTN_cancel.Text	= LanguageManagerClass.GetText("Cancel");
		}

		/// <summary>
		/// Der kleinste Wert des Fortschrittsbalkens.
		/// </summary>
		public int Minimum
		{
			get { return PRB_download.Minimum; }
			set { PRB_download.Minimum = value; }
		}

		/// <summary>
		/// Der größte Wert des Fortschrittsbalkens.
		/// </summary>
		public int Maximum
		{
			get { return PRB_download.Maximum; }
			set { PRB_download.Maximum = value; }
		}

		/// <summary>
		/// Der aktuelle Wert des Fortschrittsbalkens.
		/// </summary>
		public int Value
		{
			get { return PRB_download.Value; }
			// ProgressBar rejects a value outside Minimum..Maximum, so set the bounds first.
			set { PRB_download.Value = value; }
		}

		/// <summary>
		/// Die Statuszeile.
		/// </summary>
		public string StatusText
		{
			get { return LBL_status.Text; }
			// Update repaints at once, because the download loop only yields through DoEvents
			// between chunks.
			set { LBL_status.Text = value; LBL_status.Update(); }
		}

		#region Vom Windows Form Designer generierter Code
		private void InitializeComponent()
		{
			this.BTN_cancel = new System.Windows.Forms.Button();
			this.PRB_download = new System.Windows.Forms.ProgressBar();
			this.LBL_status = new System.Windows.Forms.Label();
			this.LBL_header = new System.Windows.Forms.Label();
			this.PNL_content = new System.Windows.Forms.Panel();
			this.PNL_main = new System.Windows.Forms.Panel();
			this.PNL_content.SuspendLayout();
			this.PNL_main.SuspendLayout();
			this.SuspendLayout();
			// 
			// BTN_cancel
			// 
			this.BTN_cancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(125)), ((System.Byte)(150)), ((System.Byte)(150)));
			this.BTN_cancel.ForeColor = System.Drawing.Color.Black;
			this.BTN_cancel.Location = new System.Drawing.Point(60, 80);
			this.BTN_cancel.Name = "BTN_cancel";
			this.BTN_cancel.Size = new System.Drawing.Size(112, 25);
			this.BTN_cancel.TabIndex = 1;
			this.BTN_cancel.Text = "Cancel";
			this.BTN_cancel.Click += new System.EventHandler(this.BTN_cancel_Click);
			// 
			// PRB_download
			// 
			this.PRB_download.Location = new System.Drawing.Point(5, 30);
			this.PRB_download.Name = "PRB_download";
			this.PRB_download.Size = new System.Drawing.Size(221, 20);
			// 
			// LBL_status
			// 
			this.LBL_status.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.LBL_status.Location = new System.Drawing.Point(5, 55);
			this.LBL_status.Name = "LBL_status";
			this.LBL_status.Size = new System.Drawing.Size(221, 15);
			this.LBL_status.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// LBL_header
			// 
			this.LBL_header.Dock = System.Windows.Forms.DockStyle.Top;
			this.LBL_header.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
			this.LBL_header.Name = "LBL_header";
			this.LBL_header.Size = new System.Drawing.Size(231, 25);
			this.LBL_header.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// PNL_content
			// 
			this.PNL_content.BackColor = System.Drawing.Color.White;
			this.PNL_content.Controls.Add(this.BTN_cancel);
			this.PNL_content.Controls.Add(this.LBL_status);
			this.PNL_content.Controls.Add(this.PRB_download);
			this.PNL_content.Controls.Add(this.LBL_header);
			this.PNL_content.Location = new System.Drawing.Point(1, 1);
			this.PNL_content.Name = "PNL_content";
			this.PNL_content.Size = new System.Drawing.Size(231, 113);
			// 
			// PNL_main
			// 
			this.PNL_main.BackColor = System.Drawing.Color.Black;
			this.PNL_main.Controls.Add(this.PNL_content);
			this.PNL_main.Location = new System.Drawing.Point(3, 60);
			this.PNL_main.Name = "PNL_main";
			this.PNL_main.Size = new System.Drawing.Size(233, 115);
			// 
			// DownloadInstallDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.DimGray;
			this.ClientSize = new System.Drawing.Size(240, 240);
			this.ControlBox = false;
			this.Controls.Add(this.PNL_main);
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "DownloadInstallDialog";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Resize += new System.EventHandler(this.DownloadInstallDialog_Resize);
			this.PNL_content.ResumeLayout(false);
			this.PNL_main.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private void DownloadInstallDialog_Resize(object sender, System.EventArgs e)
		{
			// Centres the framed panel on the primary screen, not on the form; on a 240x320 screen
			// the 233x115 panel lands at (4, 103).
			PNL_main.Location = new System.Drawing.Point( (Screen.PrimaryScreen.Bounds.Width/2 - PNL_main.Width/2), (Screen.PrimaryScreen.Bounds.Height/2 - PNL_main.Height/2) );
		}

		private void BTN_cancel_Click(object sender, System.EventArgs e)
		{
			// This only sets a flag, and the download loop stops at its next check after a chunk.
			UpdateManager.CancelUpdate();
		}
	}
}
