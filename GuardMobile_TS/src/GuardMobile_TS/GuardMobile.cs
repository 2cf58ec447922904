/*
 * This form is the main screen of a PIN-guarded device app. It toggles SMS interception, opens
 * settings, client control, language and update dialogs, and arms a countdown "wiggle alarm". Exit
 * while active, settings, client control, activation, clearing the fail log and stopping the alarm
 * all pass through CheckForProceedAllowed, which closes the form after three wrong PINs. A
 * one-second timer repaints the form and drives the countdown, while OnPaint composes the
 * background, fail log and countdown in an off-screen bitmap. Activation hides the taskbar,
 * deactivation shows it, and closing saves the configuration and stops the client interceptor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DorsaVia;
using DorsaVia.Windows.Forms;
using DorsaVia.Updater;
using InTheHand.Windows.Forms;

namespace GuardMobile_TS
{
	public class GuardMobile : System.Windows.Forms.Form
	{
		/// <summary>
		/// While true, OnPaint skips all custom drawing.
		/// </summary>
		bool startMinimized = false;
		/// <summary>
		/// Set only after InitializeComponent and Localize have run in the constructor, so OnPaint
		/// draws nothing before the controls and translations exist.
		/// </summary>
		bool formInitiated = false;
		/// <summary>
		/// Created on the first PIN check and reused by every later check.
		/// </summary>
		PinConfirmationDialog pcd;
		/// <summary>
		/// Counts consecutive wrong PINs across calls and is reset to 0 only by a correct PIN;
		/// reaching 3 closes the form.
		/// </summary>
		int failedPins = 0;
		/// <summary>
		/// Off-screen bitmap the size of the form: recreated on every resize, or created lazily by
		/// OnPaint if no resize has happened yet.
		/// </summary>
		Image doubleBuf;
		/// <summary>
		/// Chosen once, on the first paint, according to the screen DPI.
		/// </summary>
		Image bg;
		/// <summary>
		/// Seconds left before the wiggle alarm starts. 0 means no countdown is running; the menu
		/// sets it to 10 and each timer tick lowers it by one.
		/// </summary>
		int wiggleAlarmInXSeconds;
		/// <summary>
		/// Dialogs are created on first use and kept for reuse.
		/// </summary>
		ConfigDialog cfd;
		ClientControlDialog ccd;
		LanguageChooserDialog lcd;
		/// <summary>
		/// Tracks whether the context menu is believed open, so F2 can alternate between showing it
		/// and dismissing it with Escape.
		/// </summary>
		bool CM_show;

		/// <summary>
		/// Show command passed to ShowWindow by Minimize.
		/// </summary>
		const int SW_MINIMIZE = 6;

		/// <summary>
		/// Native calls from the Windows CE core library, used by Minimize to find this window by
		/// its caption.
		/// </summary>
		[DllImport("CoreDll")]
		public static extern IntPtr FindWindow(string className, string WindowsName);
		[DllImport("CoreDll")]
		public static extern bool ShowWindow(IntPtr hwnd, int nCmdShow);

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button BTN_close;

		private System.Windows.Forms.Label LBL_status;


		private System.Windows.Forms.Button BTN_action1;
		private System.Windows.Forms.Button BTN_action2;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem MI_about;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem MI_clientcontrol;
		private System.Windows.Forms.MenuItem MI_settings;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem MI_exit;
		private System.Windows.Forms.Panel PNL_bottom;
		private System.Windows.Forms.Panel PNL_top;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Timer myTimer;
		private System.Windows.Forms.MenuItem MI_clearfail;
		private System.Windows.Forms.MenuItem MI_lang;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem MI_wigglealarm;
		private System.Windows.Forms.Button BTN_stopwigglealarm;
		private System.Windows.Forms.MenuItem MI_checkforupdate;

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.BTN_close = new System.Windows.Forms.Button();
            this.LBL_status = new System.Windows.Forms.Label();
            this.BTN_action1 = new System.Windows.Forms.Button();
            this.BTN_action2 = new System.Windows.Forms.Button();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.MI_about = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.MI_clientcontrol = new System.Windows.Forms.MenuItem();
            this.MI_settings = new System.Windows.Forms.MenuItem();
            this.MI_lang = new System.Windows.Forms.MenuItem();
            this.MI_checkforupdate = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.MI_clearfail = new System.Windows.Forms.MenuItem();
            this.MI_wigglealarm = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.MI_exit = new System.Windows.Forms.MenuItem();
            this.PNL_bottom = new System.Windows.Forms.Panel();
            this.PNL_top = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.myTimer = new System.Windows.Forms.Timer();
            this.BTN_stopwigglealarm = new System.Windows.Forms.Button();
            this.PNL_bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // BTN_close
            // 
            this.BTN_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_close.BackColor = System.Drawing.Color.Black;
            this.BTN_close.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.BTN_close.ForeColor = System.Drawing.Color.White;
            this.BTN_close.Location = new System.Drawing.Point(204, 0);
            this.BTN_close.Name = "BTN_close";
            this.BTN_close.Size = new System.Drawing.Size(36, 36);
            this.BTN_close.TabIndex = 9;
            this.BTN_close.Text = "X";
            this.BTN_close.Click += new System.EventHandler(this.BTN_close_Click);
            // 
            // LBL_status
            // 
            this.LBL_status.Dock = System.Windows.Forms.DockStyle.Top;
            this.LBL_status.Font = new System.Drawing.Font("Tahoma", 20F, System.Drawing.FontStyle.Bold);
            this.LBL_status.ForeColor = System.Drawing.Color.Green;
            this.LBL_status.Location = new System.Drawing.Point(0, 0);
            this.LBL_status.Name = "LBL_status";
            this.LBL_status.Size = new System.Drawing.Size(240, 36);
            this.LBL_status.Text = "STATUS";
            // 
            // BTN_action1
            // 
            this.BTN_action1.BackColor = System.Drawing.Color.Black;
            this.BTN_action1.ForeColor = System.Drawing.Color.White;
            this.BTN_action1.Location = new System.Drawing.Point(3, 3);
            this.BTN_action1.Name = "BTN_action1";
            this.BTN_action1.Size = new System.Drawing.Size(118, 30);
            this.BTN_action1.TabIndex = 12;
            this.BTN_action1.Text = "button1";
            this.BTN_action1.Click += new System.EventHandler(this.BTN_action1_Click);
            // 
            // BTN_action2
            // 
            this.BTN_action2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_action2.BackColor = System.Drawing.Color.Black;
            this.BTN_action2.ForeColor = System.Drawing.Color.White;
            this.BTN_action2.Location = new System.Drawing.Point(119, 3);
            this.BTN_action2.Name = "BTN_action2";
            this.BTN_action2.Size = new System.Drawing.Size(118, 30);
            this.BTN_action2.TabIndex = 13;
            this.BTN_action2.Text = "Menu";
            this.BTN_action2.Click += new System.EventHandler(this.BTN_action2_Click);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.Add(this.MI_about);
            this.contextMenu1.MenuItems.Add(this.menuItem4);
            this.contextMenu1.MenuItems.Add(this.MI_clientcontrol);
            this.contextMenu1.MenuItems.Add(this.MI_settings);
            this.contextMenu1.MenuItems.Add(this.MI_lang);
            this.contextMenu1.MenuItems.Add(this.MI_checkforupdate);
            this.contextMenu1.MenuItems.Add(this.menuItem5);
            this.contextMenu1.MenuItems.Add(this.MI_clearfail);
            this.contextMenu1.MenuItems.Add(this.MI_wigglealarm);
            this.contextMenu1.MenuItems.Add(this.menuItem3);
            this.contextMenu1.MenuItems.Add(this.MI_exit);
            // 
            // MI_about
            // 
            this.MI_about.Text = "About";
            this.MI_about.Click += new System.EventHandler(this.MI_about_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "-";
            // 
            // MI_clientcontrol
            // 
            this.MI_clientcontrol.Text = "Client control";
            this.MI_clientcontrol.Click += new System.EventHandler(this.MI_clientcontrol_Click);
            // 
            // MI_settings
            // 
            this.MI_settings.Text = "Settings";
            this.MI_settings.Click += new System.EventHandler(this.MI_settings_Click);
            // 
            // MI_lang
            // 
            this.MI_lang.Text = "Language";
            this.MI_lang.Click += new System.EventHandler(this.MI_lang_Click);
            // 
            // MI_checkforupdate
            // 
            this.MI_checkforupdate.Text = "Check for update";
            this.MI_checkforupdate.Click += new System.EventHandler(this.MI_checkforupdate_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "-";
            // 
            // MI_clearfail
            // 
            this.MI_clearfail.Enabled = false;
            this.MI_clearfail.Text = "Clear fail log";
            this.MI_clearfail.Click += new System.EventHandler(this.MI_clearfail_Click);
            // 
            // MI_wigglealarm
            // 
            this.MI_wigglealarm.Text = "Enable wiggle alarm";
            this.MI_wigglealarm.Click += new System.EventHandler(this.MI_wigglealarm_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "-";
            // 
            // MI_exit
            // 
            this.MI_exit.Text = "Exit";
            this.MI_exit.Click += new System.EventHandler(this.MI_exit_Click);
            // 
            // PNL_bottom
            // 
            this.PNL_bottom.BackColor = System.Drawing.Color.Black;
            this.PNL_bottom.Controls.Add(this.BTN_action2);
            this.PNL_bottom.Controls.Add(this.BTN_action1);
            this.PNL_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PNL_bottom.Location = new System.Drawing.Point(0, 204);
            this.PNL_bottom.Name = "PNL_bottom";
            this.PNL_bottom.Size = new System.Drawing.Size(240, 36);
            // 
            // PNL_top
            // 
            this.PNL_top.BackColor = System.Drawing.Color.White;
            this.PNL_top.Dock = System.Windows.Forms.DockStyle.Top;
            this.PNL_top.Location = new System.Drawing.Point(0, 36);
            this.PNL_top.Name = "PNL_top";
            this.PNL_top.Size = new System.Drawing.Size(240, 1);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 203);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 1);
            // 
            // myTimer
            // 
            this.myTimer.Enabled = true;
            this.myTimer.Interval = 1000;
            this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
            // 
            // BTN_stopwigglealarm
            // 
            this.BTN_stopwigglealarm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_stopwigglealarm.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(175)), ((System.Byte)(175)), ((System.Byte)(175)));
            this.BTN_stopwigglealarm.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.BTN_stopwigglealarm.ForeColor = System.Drawing.Color.Black;
            this.BTN_stopwigglealarm.Location = new System.Drawing.Point(3, 159);
            this.BTN_stopwigglealarm.Name = "BTN_stopwigglealarm";
            this.BTN_stopwigglealarm.Size = new System.Drawing.Size(234, 39);
            this.BTN_stopwigglealarm.TabIndex = 11;
            this.BTN_stopwigglealarm.Text = "Stop wiggle alarm!";
            this.BTN_stopwigglealarm.Visible = false;
            this.BTN_stopwigglealarm.Click += new System.EventHandler(this.BTN_stopwigglealarm_Click);
            // 
            // GuardMobile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(240, 240);
            this.ControlBox = false;
            this.Controls.Add(this.BTN_stopwigglealarm);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.PNL_top);
            this.Controls.Add(this.PNL_bottom);
            this.Controls.Add(this.BTN_close);
            this.Controls.Add(this.LBL_status);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.MinimizeBox = false;
            this.Name = "GuardMobile";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Deactivate += new System.EventHandler(this.GuardMobile_Deactivate);
            this.Activated += new System.EventHandler(this.GuardMobile_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.GuardMobile_Closing);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GuardMobile_KeyUp);
            this.Resize += new System.EventHandler(this.GuardMobile_Resize);
            this.PNL_bottom.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Replaces the designer's English texts with translations from the language manager, then
		/// refreshes the status label and action button. Runs at startup and again after each
		/// language change.
		/// </summary>
		void Localize()
		{
			this.MI_about.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("About");
			this.MI_clientcontrol.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("Client control");
			this.MI_exit.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("Exit");
			this.MI_lang.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("Language");
			this.MI_settings.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("Settings");
			this.MI_clearfail.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("Clear fail log");
			this.BTN_action2.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("Menu");
			this.MI_wigglealarm.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("Start wiggle alarm");
			this.BTN_stopwigglealarm.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("Stop wiggle alarm");
			this.MI_checkforupdate.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("Check for update");
			SetStatusText();
		}

        /// <summary>
        /// The PIN is checked before any control is built. If the check fails, the form is closed
        /// without ever running InitializeComponent.
        /// </summary>
        public GuardMobile()
        {
			if(CheckForProceedAllowed())
			{
				// Interception starts here and is stopped again in the Closing handler.
				GuardMobile_TS.ClientInterceptor.StartIntercepting();
				InitializeComponent();
				Localize();
				formInitiated = true;
				// Forces a first paint now that formInitiated lets OnPaint draw.
				Refresh();
				if (!GuardMobile_core.ConfigManager.IsRegistered)
				{
					GuardMobile_core.ConfigManager.ShowUnregisteredMessage();
				}
			}
			else
			{
				Close();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			try
			{
				if (!startMinimized && formInitiated)
				{
					if (bg == null)
					{
						// A height of 192 means a double-density (VGA) screen, against the
						// designed 96; any other value selects the QVGA background.
						if (this.CurrentAutoScaleDimensions.Height == 192)
						{
							bg = global::GuardMobile_TS.Properties.Resources.GuardMobile_BG_VGA;
						}
						else
						{
							bg = global::GuardMobile_TS.Properties.Resources.GuardMobile_BG_QVGA;
						}
					}

					if (doubleBuf == null)
					{
						doubleBuf = new Bitmap(this.Width, this.Height);
					}
					Graphics g = Graphics.FromImage(doubleBuf);
					g.Clear(Color.Black);

					// Centers the background; for example, a 240x240 form and a 200x100 image
					// place it at (20,70).
					g.DrawImage(bg, (this.Width - bg.Width) / 2, (this.Height - bg.Height) / 2);
					string FailLogText = "";
					// Walks the fail log from the highest index down to 0, skipping empty entries.
					// Trim then removes the final line break.
					for (int i = GuardMobile_core.ConfigManager.FailLogCount - 1 ; i >= 0 ; i--)
					{
						if (GuardMobile_core.ConfigManager.FailLogGet(i).Length > 0)
						{
							FailLogText += GuardMobile_core.ConfigManager.FailLogGet(i) + "\r\n";
						}
					}
					FailLogText = FailLogText.Trim();
					// The Clear fail log menu item is enabled only when there is log text, so its
					// state is refreshed on every paint.
					if (FailLogText.Length > 0)
					{
						MI_clearfail.Enabled = true;
						Font myFont = new Font(System.Drawing.FontFamily.GenericSansSerif, 8, FontStyle.Bold);
						g.DrawString(FailLogText, myFont, Brushes.Red, 0, LBL_status.Height);
						myFont.Dispose();
					}
					else
					{
						MI_clearfail.Enabled = false;
					}
					// While the countdown runs, the remaining seconds are drawn large, centered
					// horizontally, just below the status label.
					if (wiggleAlarmInXSeconds > 0)
					{
						Font myFont = new Font(System.Drawing.FontFamily.GenericSansSerif, 36, FontStyle.Bold);
						string outString = "" + wiggleAlarmInXSeconds;
						SizeF stringSize = g.MeasureString(outString, myFont);
						g.DrawString(outString, myFont, Brushes.Red, (this.Width - stringSize.Width) / 2, LBL_status.Height + 5);
						myFont.Dispose();
					}
					// The finished buffer is copied to the screen in a single draw, so partial
					// drawing is never visible.
					e.Graphics.DrawImage(doubleBuf, 0, 0);
					g.Dispose();
				}

				base.OnPaint(e);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Left empty so the background is not erased, because OnPaint covers the whole client area
		/// with the buffer.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Finds the window by its current caption, which Activated sets to "GuardMobile", and
		/// minimizes it natively, since the form has no minimize box.
		/// </summary>
		public void Minimize()
		{
			IntPtr port = FindWindow(null, this.Text);
			ShowWindow(port, SW_MINIMIZE);
		}

		/// <summary>
		/// The closing is never cancelled. It saves the configuration, stops the interceptor
		/// started in the constructor, and restores the taskbar that Activated hid.
		/// </summary>
		private void GuardMobile_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			GuardMobile_core.ConfigManager.Save();
			GuardMobile_TS.ClientInterceptor.StopIntercepting();
			TaskBarHelper.Show();
		}

		/// <summary>
		/// The null check covers calls made before InitializeComponent. The label shows the
		/// interceptor state, and the first button offers the opposite action.
		/// </summary>
		void SetStatusText()
		{
			if (LBL_status != null)
			{
				if (GuardMobile_core.SMSInterceptor.IsActive)
				{
					LBL_status.ForeColor = Color.Green;
					LBL_status.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("Active").ToUpper();
					BTN_action1.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("Deactivate");
				}
				else
				{
					LBL_status.ForeColor = Color.Red;
					LBL_status.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("Inactive").ToUpper();
					BTN_action1.Text = GuardMobile_core.ConfigManager.myLanguageManager.Translate("Activate");
				}
			}
		}

		private void MI_exit_Click(object sender, System.EventArgs e)
		{
			// A PIN is required to exit only while interception is active.
			if (GuardMobile_core.SMSInterceptor.IsActive)
			{
				if (CheckForProceedAllowed())
				{
					Close();
				}
			}
			else
			{
				Close();
			}
		}

		private void MI_settings_Click(object sender, System.EventArgs e)
		{
			if (CheckForProceedAllowed())
			{
				if (cfd == null)
				{
					cfd = new ConfigDialog();
				}
				// The taskbar is visible only while the settings dialog is open. The configuration
				// is saved after every close, whatever the dialog result.
				TaskBarHelper.Show();
				cfd.ShowDialog();
				TaskBarHelper.Hide();
				GuardMobile_core.ConfigManager.Save();
			}
		}

		private void MI_clientcontrol_Click(object sender, System.EventArgs e)
		{
			if (CheckForProceedAllowed())
			{
				if (ccd == null)
				{
					ccd = new ClientControlDialog();
				}
				TaskBarHelper.Hide();
				ccd.ShowDialog();
			}
		}

		/// <summary>
		/// Restores the caption that Deactivate cleared, hides the taskbar and repaints at once.
		/// </summary>
		private void GuardMobile_Activated(object sender, System.EventArgs e)
		{
			Text = "GuardMobile";
			TaskBarHelper.Hide();
			Refresh();
		}

		private void GuardMobile_Deactivate(object sender, System.EventArgs e)
		{
			// Clears the caption and gives the taskbar back while another window is in front.
			Text = "";
			TaskBarHelper.Show();
		}

		/// <summary>
		/// Replaces the buffer at the new size so OnPaint never draws into a bitmap of the old
		/// dimensions.
		/// </summary>
		private void GuardMobile_Resize(object sender, System.EventArgs e)
		{
			if (doubleBuf != null)
			{
				doubleBuf.Dispose();
			}
			doubleBuf = new Bitmap(this.Width, this.Height);
		}

		/// <summary>
		/// Returns true only if the entered PIN equals SecretPIN. A null PIN returns false without
		/// counting a failure. A wrong PIN increments failedPins, shows "n/3" and asks again
		/// recursively. Example: wrong, wrong, then right gives counts 1 and 2, then resets to 0,
		/// and the nested call returns true.
		/// </summary>
		bool CheckForProceedAllowed()
		{
			bool result = false;
			// The unregistered notice and the default-PIN warning are shown on every call,
			// including each retry.
			if (!GuardMobile_core.ConfigManager.IsRegistered)
			{
				MessageBox.Show(GuardMobile_core.ConfigManager.myLanguageManager.Translate("You are using the unregistered version. The default PIN is 1234. Please buy an unlock key to change the default PIN."),
					GuardMobile_core.ConfigManager.myLanguageManager.Translate("PIN needed!"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk,
					MessageBoxDefaultButton.Button1);
			}

			if (GuardMobile_core.ConfigManager.IsRegistered && GuardMobile_core.ConfigManager.SecretPIN == "1234")
            {
				MessageBox.Show(GuardMobile_core.ConfigManager.myLanguageManager.Translate("You are still using default PIN 1234! We strongly recommend changing this default PIN!"),
					GuardMobile_core.ConfigManager.myLanguageManager.Translate("Please change PIN!"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Asterisk,
					MessageBoxDefaultButton.Button1);
            }
			if (pcd == null)
			{
				pcd = new PinConfirmationDialog();
			}
			TaskBarHelper.Hide();
			pcd.ShowDialog();

			if (pcd.PIN != null)
			{
				if (pcd.PIN == GuardMobile_core.ConfigManager.SecretPIN)
				{
					result = true;
					failedPins = 0;
				}
				else
				{
					failedPins++;
					MessageBox.Show(GuardMobile_core.ConfigManager.myLanguageManager.Translate("You entered the wrong PIN! Please try again."),
						failedPins + "/3",
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation,
						MessageBoxDefaultButton.Button1);
					// On the third failure the form is closed and false is returned.
					if (failedPins >= 3)
					{
						Close();
					}
					else
					{
						return CheckForProceedAllowed();
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Toggles interception after a PIN check. Deactivation stops first and then removes
		/// interception; activation installs interception first and then starts.
		/// </summary>
		private void BTN_action1_Click(object sender, System.EventArgs e)
		{
			if (CheckForProceedAllowed())
			{
				if (GuardMobile_core.SMSInterceptor.IsActive)
				{
					GuardMobile_core.SMSInterceptor.Stop();
					GuardMobile_core.SMSInterceptor.DeactivateIntercepting();
					MessageBox.Show(GuardMobile_core.ConfigManager.myLanguageManager.Translate("GuardMobile is fully deactivated now! Keep in mind, no control over this device is possible now. To reactivate, use the Activate-button."),
						GuardMobile_core.ConfigManager.myLanguageManager.Translate("GuardMobile deactivated!"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk,
						MessageBoxDefaultButton.Button1);
				}
				else
				{
					GuardMobile_core.SMSInterceptor.ActivateIntercepting();
					GuardMobile_core.SMSInterceptor.Start();
					// Offers to switch off the SMS-sent bubble; the prompt warns that this needs a
					// soft reset. Failure is only reported.
					if (GuardMobile_core.ConfigManager.SMSBubbleEnabled)
					{
						DialogResult result = MessageBox.Show(GuardMobile_core.ConfigManager.myLanguageManager.Translate("Your system has the SMS-sent-bubble notification enabled. This is not very good in conjunction with GuardMobile! Do you want me to disable it? (SoftReset)"),
							GuardMobile_core.ConfigManager.myLanguageManager.Translate("SMS Bubble enabled"),
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Question,
							MessageBoxDefaultButton.Button1);
						if (result == DialogResult.Yes)
						{
							if (!GuardMobile_core.ConfigManager.DisableSMSBubble(true))
							{
								MessageBox.Show(GuardMobile_core.ConfigManager.myLanguageManager.Translate("Cannot disable SMS-sent bubble on your system! Please refer to your manual."),
									GuardMobile_core.ConfigManager.myLanguageManager.Translate("Failed!"),
									MessageBoxButtons.OK,
									MessageBoxIcon.Exclamation,
									MessageBoxDefaultButton.Button1);

							}
						}
					}
					MessageBox.Show(GuardMobile_core.ConfigManager.myLanguageManager.Translate("GuardMobile is active now! GuardMobile has been installed persistently, which means it survives program exits or softresets. To fully deactivate GuardMobile, use the Deactivate-button."),
						GuardMobile_core.ConfigManager.myLanguageManager.Translate("GuardMobile activated!"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk,
						MessageBoxDefaultButton.Button1);
				}
				// Updates the label and the button to the new interceptor state.
				SetStatusText();
			}
		}


		private void BTN_action2_Click(object sender, System.EventArgs e)
		{
			// Opens the menu just below the status label and the one-pixel top line.
			contextMenu1.Show(this, new Point(0, LBL_status.Height + PNL_top.Height));
			CM_show = true;
		}

		private void MI_about_Click(object sender, System.EventArgs e)
		{
			// The about dialog receives whether the screen is double-density, using the same 192
			// test as OnPaint.
			if (this.CurrentAutoScaleDimensions.Height == 192)
			{
				GuardMobile_core.ConfigManager.ShowAboutDialogPocketPC(true);
			}
			else
			{
				GuardMobile_core.ConfigManager.ShowAboutDialogPocketPC(false);
			}
		}

		/// <summary>
		/// Runs once per second. When the countdown reaches 1, the alarm is started and the value
		/// drops to 0. After arming at 10, the alarm therefore starts on the tenth tick.
		/// </summary>
		private void myTimer_Tick(object sender, System.EventArgs e)
		{
			Invalidate();
			if (wiggleAlarmInXSeconds > 0)
			{
				// Resetting the idle timer keeps the device awake during the countdown and the
				// alarm.
				Core.ResetSystemIdleTimer();
				if (wiggleAlarmInXSeconds == 1)
				{
					GuardMobile_core.ActionManager.StartWiggleAlarm();
				}
				wiggleAlarmInXSeconds--;
			}
			// While the alarm runs or counts down, the stop button is shown and the start menu
			// item is disabled, so the alarm cannot be armed twice.
			if (GuardMobile_core.ActionManager.WiggleAlarmEnabled || wiggleAlarmInXSeconds > 0)
			{
				BTN_stopwigglealarm.Visible = true;
				MI_wigglealarm.Enabled = false;
				Core.ResetSystemIdleTimer();
			}
			else
			{
				BTN_stopwigglealarm.Visible = false;
				MI_wigglealarm.Enabled = true;
			}
		}

		private void MI_clearfail_Click(object sender, System.EventArgs e)
		{
			if (CheckForProceedAllowed())
			{
				// The menu item's enabled state follows on the next paint.
				GuardMobile_core.ConfigManager.FailLogClear();
			}
		}

		private void MI_lang_Click(object sender, System.EventArgs e)
		{
			if (lcd == null)
			{
				// No PIN is needed here. The selection is read and applied after every close of
				// the dialog, without checking a dialog result.
				lcd = new LanguageChooserDialog(GuardMobile_core.ConfigManager.LangIDs);
			}
			lcd.ShowDialog();
			GuardMobile_core.ConfigManager.LangID = lcd.SelectedLanguage;
			Localize();
		}

		private void GuardMobile_KeyUp(object sender, KeyEventArgs e)
		{
			// F1 acts like the first button, including its PIN check.
			if (e.KeyCode == Keys.F1)
			{
				BTN_action1_Click(sender, e);
				e.Handled = true;
			}
			if (e.KeyCode == Keys.F2)
			{
				CM_show = ! CM_show;
				if (CM_show)
				{
					contextMenu1.Show(this, new Point(0, LBL_status.Height + PNL_top.Height));
				}
				else
				{
					// Sends Escape through the InTheHand SendKeys helper to dismiss the open menu.
					InTheHand.Windows.Forms.SendKeys.Send("{ESC}");
				}
				e.Handled = true;
			}
		}

		private void BTN_close_Click(object sender, System.EventArgs e)
		{
			// The close button only minimizes the form; the app keeps running.
			Minimize();
		}

		private void BTN_stopwigglealarm_Click(object sender, System.EventArgs e)
		{
			// Stopping needs the PIN. It clears the countdown and stops an alarm that is already
			// running.
			if (CheckForProceedAllowed())
			{
				wiggleAlarmInXSeconds = 0;
				GuardMobile_core.ActionManager.StopWiggleAlarm();
			}
		}

		private void MI_wigglealarm_Click(object sender, System.EventArgs e)
		{
			if (!GuardMobile_core.ActionManager.WiggleAlarmSupported)
			{
				MessageBox.Show(GuardMobile_core.ConfigManager.myLanguageManager.Translate("Wiggle alarm is not supported by this device!"),
					GuardMobile_core.ConfigManager.myLanguageManager.Translate("Unsupported!"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button1);
				return;
			}
			// Only asks about notification when Client1 is set; otherwise the notifier keeps its
			// previous value.
			if (GuardMobile_core.ConfigManager.Client1 != null && GuardMobile_core.ConfigManager.Client1.Length > 0)
			{
				DialogResult result = MessageBox.Show(GuardMobile_core.ConfigManager.myLanguageManager.Translate("Do you want Client 1 to be notified, when wiggle alarm is activated?"),
					GuardMobile_core.ConfigManager.myLanguageManager.Translate("Notify activation?"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button1);
				if (result == DialogResult.Yes)
				{
					GuardMobile_core.ConfigManager.WiggleAlarmNotifyer = GuardMobile_core.ConfigManager.Client1;
				}
				else
				{
					GuardMobile_core.ConfigManager.WiggleAlarmNotifyer = null;
				}
			}
			// Arms the countdown only if none is running, so repeated clicks do not restart it.
			if (wiggleAlarmInXSeconds <= 0)
			{
				wiggleAlarmInXSeconds = 10;
			}
		}

		private void MI_checkforupdate_Click(object sender, System.EventArgs e)
		{
			bool AllowConnection = true;
			// Asks before dialling out, with No as the default button. Declining skips the check
			// entirely.
			if (!DorsaVia.Updater.UpdateManager.IsConnected())
			{
				DialogResult result = MessageBox.Show(GuardMobile_core.ConfigManager.myLanguageManager.Translate("Do you want to establish an internet connection? (This may cause additional charges!)"),
					GuardMobile_core.ConfigManager.myLanguageManager.Translate("Internet connection needed!"),
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2);
				if (result == DialogResult.No)
				{
					AllowConnection = false;
				}

			}
			if (AllowConnection)
			{
				Cursor.Current = Cursors.WaitCursor;
				Cursor.Show();
				// Runs synchronously behind a wait cursor. The version parts are parsed with
				// int.Parse, which throws if they are not numeric.
				UpdateManager.UpdateResult UpdateCheckResult = UpdateManager.DoUpdateCheck("YOUR_PRODUCT_ID",
					GuardMobile_core.ConfigManager.VersionCustom,
					int.Parse(GuardMobile_core.ConfigManager.major),
					int.Parse(GuardMobile_core.ConfigManager.minor),
					int.Parse(GuardMobile_core.ConfigManager.build),
					GuardMobile_core.ConfigManager.LangID,
					true,
					false);
				Cursor.Current = Cursors.Default;
				Cursor.Hide();
				// Messages are shown only for no new version and for the two connection failures;
				// any other result produces no message here.
				if (UpdateCheckResult == UpdateManager.UpdateResult.NoNewVersion)
				{
					MessageBox.Show(GuardMobile_core.ConfigManager.myLanguageManager.Translate("You are using the latest version!"),
						GuardMobile_core.ConfigManager.myLanguageManager.Translate("Hint"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Asterisk,
						MessageBoxDefaultButton.Button1);
				}
				if (UpdateCheckResult == UpdateManager.UpdateResult.FailedToConnect)
				{
					MessageBox.Show(GuardMobile_core.ConfigManager.myLanguageManager.Translate("Failed to connect!"),
						GuardMobile_core.ConfigManager.myLanguageManager.Translate("Hint"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation,
						MessageBoxDefaultButton.Button1);
				}
				if (UpdateCheckResult == UpdateManager.UpdateResult.NoInternetConnection)
				{
					MessageBox.Show(GuardMobile_core.ConfigManager.myLanguageManager.Translate("Failed to connect!"),
						GuardMobile_core.ConfigManager.myLanguageManager.Translate("Hint"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation,
						MessageBoxDefaultButton.Button1);
				}
			}
		}
	}
}
