using System;
using System.Drawing;
using System.Windows.Forms;
using InTheHand.WindowsMobile.PocketOutlook;
using GuardMobile_core;

namespace GuardMobile_TS
{
    /// <summary>
    /// The client side: asks another guarded phone by SMS for its position. Its answer opens the
    /// device locator map through ClientInterceptor.
    /// </summary>
    public class ClientControlDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem MI_action1;
        private System.Windows.Forms.MenuItem MI_action2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label LBL_number;
        private System.Windows.Forms.TextBox TB_number;
        private System.Windows.Forms.Label LBL_pin;
        private System.Windows.Forms.TextBox TB_pin;
        private System.Windows.Forms.RadioButton RB_locate;

        public ClientControlDialog()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.MI_action1 = new System.Windows.Forms.MenuItem();
            this.MI_action2 = new System.Windows.Forms.MenuItem();
            this.label1 = new System.Windows.Forms.Label();
            this.LBL_number = new System.Windows.Forms.Label();
            this.TB_number = new System.Windows.Forms.TextBox();
            this.LBL_pin = new System.Windows.Forms.Label();
            this.TB_pin = new System.Windows.Forms.TextBox();
            this.RB_locate = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.MI_action1);
            this.mainMenu1.MenuItems.Add(this.MI_action2);
            // 
            // MI_action1
            // 
            this.MI_action1.Text = "Send";
            this.MI_action1.Click += new System.EventHandler(this.MI_action1_Click);
            // 
            // MI_action2
            // 
            this.MI_action2.Text = "Cancel";
            this.MI_action2.Click += new System.EventHandler(this.MI_action2_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(235, 42);
            this.label1.Text = "Enter the phone number and the PIN of the guarded device you want to control.";
            // 
            // LBL_number
            // 
            this.LBL_number.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.LBL_number.Location = new System.Drawing.Point(2, 50);
            this.LBL_number.Name = "LBL_number";
            this.LBL_number.Size = new System.Drawing.Size(102, 20);
            this.LBL_number.Text = "Number:";
            // 
            // TB_number
            // 
            this.TB_number.Location = new System.Drawing.Point(104, 50);
            this.TB_number.Name = "TB_number";
            this.TB_number.Size = new System.Drawing.Size(134, 21);
            this.TB_number.TabIndex = 1;
            // 
            // LBL_pin
            // 
            this.LBL_pin.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.LBL_pin.Location = new System.Drawing.Point(2, 76);
            this.LBL_pin.Name = "LBL_pin";
            this.LBL_pin.Size = new System.Drawing.Size(102, 20);
            this.LBL_pin.Text = "PIN:";
            // 
            // TB_pin
            // 
            this.TB_pin.Location = new System.Drawing.Point(104, 76);
            this.TB_pin.MaxLength = 4;
            this.TB_pin.Name = "TB_pin";
            this.TB_pin.PasswordChar = '*';
            this.TB_pin.Size = new System.Drawing.Size(50, 21);
            this.TB_pin.TabIndex = 2;
            // 
            // RB_locate
            // 
            this.RB_locate.Checked = true;
            this.RB_locate.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.RB_locate.Location = new System.Drawing.Point(2, 110);
            this.RB_locate.Name = "RB_locate";
            this.RB_locate.Size = new System.Drawing.Size(236, 20);
            this.RB_locate.TabIndex = 3;
            this.RB_locate.Text = "Locate";
            // 
            // ClientControlDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.RB_locate);
            this.Controls.Add(this.TB_pin);
            this.Controls.Add(this.LBL_pin);
            this.Controls.Add(this.TB_number);
            this.Controls.Add(this.LBL_number);
            this.Controls.Add(this.label1);
            this.Menu = this.mainMenu1;
            this.Name = "ClientControlDialog";
            this.Text = "GuardMobile";
            this.Load += new System.EventHandler(this.ClientControlDialog_Load);
            this.ResumeLayout(false);
        }
        #endregion

        private void ClientControlDialog_Load(object sender, EventArgs e)
        {
            label1.Text = ConfigManager.myLanguageManager.Translate("Enter the phone number and the PIN of the guarded device you want to control.");
            LBL_number.Text = ConfigManager.myLanguageManager.Translate("Number:");
            RB_locate.Text = ConfigManager.myLanguageManager.Translate("Locate");
            MI_action1.Text = ConfigManager.myLanguageManager.Translate("Send");
            MI_action2.Text = ConfigManager.myLanguageManager.Translate("Cancel");
            TB_pin.Text = "";
        }

        /// <summary>
        /// Sends the command in the layout the guard obeys: "GM#01 PIN#" asks for the position.
        /// </summary>
        private void MI_action1_Click(object sender, EventArgs e)
        {
            // Nothing is sent for a blank number or when Locate is not checked; the dialog closes
            // in every case.
            if (TB_number.Text.Trim().Length > 0 && RB_locate.Checked)
            {
                // Number and PIN are trimmed first. PIN 5678 gives "GM#01 5678#", and a blank PIN
                // still sends "GM#01 #".
                new SmsMessage(TB_number.Text.Trim(), "GM#01 " + TB_pin.Text.Trim() + "#").Send();
                MessageBox.Show(ConfigManager.myLanguageManager.Translate("The command has been sent. The answer opens the device locator map."),
                    ConfigManager.myLanguageManager.Translate("Client control"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk,
                    MessageBoxDefaultButton.Button1);
            }
            this.Close();
        }

        private void MI_action2_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
