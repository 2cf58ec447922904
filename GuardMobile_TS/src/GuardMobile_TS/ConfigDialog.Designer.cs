using System;
using System.Drawing;
using System.Windows.Forms;
using DorsaVia.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace GuardMobile_TS
{
    partial class ConfigDialog : System.Windows.Forms.Form
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem MI_action1;
        private Label LBL_pin;
        private TextBox TB_PIN;
        private MenuItem MI_action2;
        private Label LBL_allowedclient1;
        private TextBox TB_allowedclient1;
        private TextBox TB_allowedclient3;
        private TextBox TB_allowedclient2;
        private Label LBL_allowedclient3;
        private Label LBL_allowedclient2;
        private Label label1;
        private Label label2;
        private TextBox TB_devicename;
        private CheckBox CHB_clientenabled;
        private CheckBox CHB_allowuninstall;        
        
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.MI_action1 = new System.Windows.Forms.MenuItem();
            this.MI_action2 = new System.Windows.Forms.MenuItem();
            this.LBL_pin = new System.Windows.Forms.Label();
            this.TB_PIN = new System.Windows.Forms.TextBox();
            this.LBL_allowedclient1 = new System.Windows.Forms.Label();
            this.TB_allowedclient1 = new System.Windows.Forms.TextBox();
            this.TB_allowedclient3 = new System.Windows.Forms.TextBox();
            this.TB_allowedclient2 = new System.Windows.Forms.TextBox();
            this.LBL_allowedclient3 = new System.Windows.Forms.Label();
            this.LBL_allowedclient2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TB_devicename = new System.Windows.Forms.TextBox();
            this.CHB_clientenabled = new System.Windows.Forms.CheckBox();
            this.CHB_allowuninstall = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.Add(this.MI_action1);
            this.mainMenu1.MenuItems.Add(this.MI_action2);
            // 
            // MI_action1
            // 
            this.MI_action1.Text = "Save";
            this.MI_action1.Click += new System.EventHandler(this.MI_action1_Click);
            // 
            // MI_action2
            // 
            this.MI_action2.Text = "Cancel";
            this.MI_action2.Click += new System.EventHandler(this.MI_action2_Click);
            // 
            // LBL_pin
            // 
            this.LBL_pin.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.LBL_pin.Location = new System.Drawing.Point(2, 43);
            this.LBL_pin.Name = "LBL_pin";
            this.LBL_pin.Size = new System.Drawing.Size(102, 20);
            this.LBL_pin.Text = "PIN/Name:";
            // 
            // TB_PIN
            // 
            this.TB_PIN.Location = new System.Drawing.Point(104, 43);
            this.TB_PIN.MaxLength = 4;
            this.TB_PIN.Name = "TB_PIN";
            this.TB_PIN.Size = new System.Drawing.Size(50, 21);
            this.TB_PIN.TabIndex = 1;
            this.TB_PIN.Text = "1234";
            // 
            // LBL_allowedclient1
            // 
            this.LBL_allowedclient1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_allowedclient1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LBL_allowedclient1.Location = new System.Drawing.Point(2, 172);
            this.LBL_allowedclient1.Name = "LBL_allowedclient1";
            this.LBL_allowedclient1.Size = new System.Drawing.Size(102, 20);
            this.LBL_allowedclient1.Text = "Client 1:";
            // 
            // TB_allowedclient1
            // 
            this.TB_allowedclient1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_allowedclient1.Location = new System.Drawing.Point(104, 172);
            this.TB_allowedclient1.Name = "TB_allowedclient1";
            this.TB_allowedclient1.Size = new System.Drawing.Size(136, 21);
            this.TB_allowedclient1.TabIndex = 4;
            // 
            // TB_allowedclient3
            // 
            this.TB_allowedclient3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_allowedclient3.Location = new System.Drawing.Point(104, 218);
            this.TB_allowedclient3.Name = "TB_allowedclient3";
            this.TB_allowedclient3.Size = new System.Drawing.Size(136, 21);
            this.TB_allowedclient3.TabIndex = 5;
            // 
            // TB_allowedclient2
            // 
            this.TB_allowedclient2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_allowedclient2.Location = new System.Drawing.Point(104, 195);
            this.TB_allowedclient2.Name = "TB_allowedclient2";
            this.TB_allowedclient2.Size = new System.Drawing.Size(136, 21);
            this.TB_allowedclient2.TabIndex = 6;
            // 
            // LBL_allowedclient3
            // 
            this.LBL_allowedclient3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_allowedclient3.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LBL_allowedclient3.Location = new System.Drawing.Point(2, 218);
            this.LBL_allowedclient3.Name = "LBL_allowedclient3";
            this.LBL_allowedclient3.Size = new System.Drawing.Size(102, 20);
            this.LBL_allowedclient3.Text = "Client 3:";
            // 
            // LBL_allowedclient2
            // 
            this.LBL_allowedclient2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LBL_allowedclient2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LBL_allowedclient2.Location = new System.Drawing.Point(2, 195);
            this.LBL_allowedclient2.Name = "LBL_allowedclient2";
            this.LBL_allowedclient2.Size = new System.Drawing.Size(102, 20);
            this.LBL_allowedclient2.Text = "Client 2:";
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(235, 42);
            this.label1.Text = "This is the PIN number for this device. This is also used as password to gain acc" +
                "ess to this device. The name is any text for identification.";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(3, 119);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(235, 53);
            this.label2.Text = "Here you can enter up to three client phone numbers, which are allowed to control" +
                " this device. Client 1 is important! Its the number, which receives status messa" +
                "ges!";
            // 
            // TB_devicename
            // 
            this.TB_devicename.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TB_devicename.Location = new System.Drawing.Point(155, 43);
            this.TB_devicename.MaxLength = 30;
            this.TB_devicename.Name = "TB_devicename";
            this.TB_devicename.Size = new System.Drawing.Size(85, 21);
            this.TB_devicename.TabIndex = 8;
            // 
            // CHB_clientenabled
            // 
            this.CHB_clientenabled.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CHB_clientenabled.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.CHB_clientenabled.Location = new System.Drawing.Point(2, 99);
            this.CHB_clientenabled.Name = "CHB_clientenabled";
            this.CHB_clientenabled.Size = new System.Drawing.Size(238, 20);            
            this.CHB_clientenabled.TabIndex = 15;
            this.CHB_clientenabled.Text = "checkBox1";
            this.CHB_clientenabled.CheckStateChanged += new System.EventHandler(this.CHB_clientenabled_CheckStateChanged);
            // 
            // CHB_allowuninstall
            // 
            this.CHB_allowuninstall.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CHB_allowuninstall.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.CHB_allowuninstall.Location = new System.Drawing.Point(2, 71);
            this.CHB_allowuninstall.Name = "CHB_allowuninstall";
            this.CHB_allowuninstall.Size = new System.Drawing.Size(238, 20);            
            this.CHB_allowuninstall.TabIndex = 16;
            this.CHB_allowuninstall.Text = "checkBox1";
            this.CHB_allowuninstall.CheckStateChanged += new System.EventHandler(this.CHB_allowuninstall_CheckStateChanged);
            // 
            // ConfigDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
            this.Controls.Add(this.CHB_allowuninstall);
            this.Controls.Add(this.CHB_clientenabled);
            this.Controls.Add(this.TB_devicename);
            this.Controls.Add(this.TB_PIN);
            this.Controls.Add(this.LBL_pin);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LBL_allowedclient2);
            this.Controls.Add(this.LBL_allowedclient3);
            this.Controls.Add(this.TB_allowedclient2);
            this.Controls.Add(this.TB_allowedclient3);
            this.Controls.Add(this.TB_allowedclient1);
            this.Controls.Add(this.LBL_allowedclient1);
            this.Menu = this.mainMenu1;
            this.Name = "ConfigDialog";
            this.Text = "GuardMobile";
            this.Load += new System.EventHandler(this.ConfigDialog_Load);
            this.ResumeLayout(false);
        }
    }
}
