/*
 * Moves settings between the static ConfigManager and this form's controls. On load, the label and
 * menu texts are translated and the stored values are copied into the controls, or fixed demo
 * values are shown when the device is unregistered. The two check boxes write to ConfigManager as
 * soon as they change, while the text boxes are copied back only when Save is clicked. Cancel only
 * closes the form, so check box changes made before it stay in ConfigManager.
 */
using System;
using System.Windows.Forms;
using DorsaVia.Windows.Forms;
using GuardMobile_core;

namespace GuardMobile_TS
{
    public partial class ConfigDialog : System.Windows.Forms.Form
    {
        public ConfigDialog()
        {
            InitializeComponent();
        }
        private void ConfigDialog_Load(object sender, EventArgs e)
        {            
            // The English sentence itself is passed as the key to Translate.
            label1.Text = ConfigManager.myLanguageManager.Translate("This is the PIN number for this device. This is also used as password to gain access to this device. The name is any text for identification.");
            label2.Text = ConfigManager.myLanguageManager.Translate("Here you can enter up to three client phone numbers, which are allowed to control this device. Client 1 is important! Its the number, which receives status messages!");
            // The placeholder is replaced after translating, so one translated string serves all
            // three client labels, e.g. "Client <X>" becomes "Client 2".
            LBL_allowedclient1.Text = ConfigManager.myLanguageManager.Translate("Client <X>").Replace("<X>", "1");
            LBL_allowedclient2.Text = ConfigManager.myLanguageManager.Translate("Client <X>").Replace("<X>", "2");
            LBL_allowedclient3.Text = ConfigManager.myLanguageManager.Translate("Client <X>").Replace("<X>", "3");
            MI_action1.Text = ConfigManager.myLanguageManager.Translate("Save");
            MI_action2.Text = ConfigManager.myLanguageManager.Translate("Cancel");
            CHB_allowuninstall.Text = ConfigManager.myLanguageManager.Translate("Allow uninstall");
            CHB_clientenabled.Text = ConfigManager.myLanguageManager.Translate("Client restriction enabled");




            // The device name is filled in whether or not the device is registered.
            TB_devicename.Text = ConfigManager.DeviceName;
            if (ConfigManager.IsRegistered)
            {                                
                TB_PIN.Text = ConfigManager.SecretPIN;
                TB_PIN.Enabled = true;
                TB_allowedclient1.Text = ConfigManager.Client1;
                TB_allowedclient2.Text = ConfigManager.Client2;
                TB_allowedclient3.Text = ConfigManager.Client3;
                CHB_allowuninstall.Enabled = true;
            }
            else
            {
                ConfigManager.ShowUnregisteredMessage();
            
                // When unregistered, the stored flags are overwritten here, before the check boxes
                // read them below, so the boxes show uninstall allowed and restriction off.
                TB_PIN.Text = "1234";
                TB_PIN.Enabled = false;
                TB_allowedclient1.Text = "DEMOVERSION";
                TB_allowedclient2.Text = "DEMOVERSION";
                TB_allowedclient3.Text = "DEMOVERSION";                
                ConfigManager.AllowUninstall = true;
                ConfigManager.ClientRestrictionEnabled = false;
                CHB_allowuninstall.Enabled = false;
            }

            CHB_clientenabled.Enabled = ConfigManager.IsRegistered;
            // The check state handlers are already wired by InitializeComponent, so a change here
            // runs them, and they write the same value back to ConfigManager.
            CHB_clientenabled.Checked = ConfigManager.ClientRestrictionEnabled;
            CHB_allowuninstall.Checked = ConfigManager.AllowUninstall;
            // Client 1 stays enabled in every case, and only clients 2 and 3 follow the
            // restriction setting.
            LBL_allowedclient2.Enabled = CHB_clientenabled.Checked;
            LBL_allowedclient3.Enabled = CHB_clientenabled.Checked;
            TB_allowedclient2.Enabled = CHB_clientenabled.Checked;
            TB_allowedclient3.Enabled = CHB_clientenabled.Checked;

            // Matches the text that CHB_clientenabled_CheckStateChanged sets, so label2 is right
            // even when setting Checked raised no event.
            if (ConfigManager.ClientRestrictionEnabled)
            {
                label2.Text = ConfigManager.myLanguageManager.Translate("Here you can enter up to three client phone numbers, which are allowed to control this device. Client 1 is important! Its the number, which receives status messages!");
            }
            else
            {
                label2.Text = ConfigManager.myLanguageManager.Translate("Client 1 is important! Its the number, which receives status messages!");
            }
            
        }

        private void MI_action1_Click(object sender, EventArgs e)
        {
            // After the message, the save still goes on.
            if (!ConfigManager.IsRegistered)
            {
                ConfigManager.ShowUnregisteredMessage();
            }
                       
            // The PIN is stored as typed, while the other fields are trimmed of surrounding
            // spaces.
            ConfigManager.SecretPIN = TB_PIN.Text;
            ConfigManager.Client1 = TB_allowedclient1.Text.Trim();
            ConfigManager.Client2 = TB_allowedclient2.Text.Trim();
            ConfigManager.Client3 = TB_allowedclient3.Text.Trim();
            ConfigManager.DeviceName = TB_devicename.Text.Trim();
            this.Close();

        }

        /// <summary>
        /// Text box edits are dropped, but check box changes have already been stored.
        /// </summary>
        private void MI_action2_Click(object sender, EventArgs e)
        {            
            this.Close();

        }

        private void CHB_clientenabled_CheckStateChanged(object sender, EventArgs e)
        {
            // Stored at once rather than on Save, and clients 2 and 3 are enabled only while
            // restriction is on.
            ConfigManager.ClientRestrictionEnabled = CHB_clientenabled.Checked;
            LBL_allowedclient2.Enabled = CHB_clientenabled.Checked;
            LBL_allowedclient3.Enabled = CHB_clientenabled.Checked;
            TB_allowedclient2.Enabled = CHB_clientenabled.Checked;
            TB_allowedclient3.Enabled = CHB_clientenabled.Checked;

            if (ConfigManager.ClientRestrictionEnabled)
            {
                label2.Text = ConfigManager.myLanguageManager.Translate("Here you can enter up to three client phone numbers, which are allowed to control this device. Client 1 is important! Its the number, which receives status messages!");
            }
            else
            {
                label2.Text = ConfigManager.myLanguageManager.Translate("Client 1 is important! Its the number, which receives status messages!");
            }

        }

        private void CHB_allowuninstall_CheckStateChanged(object sender, EventArgs e)
        {
            // Stored at once, like the restriction flag.
            ConfigManager.AllowUninstall = CHB_allowuninstall.Checked;
        }
    }
}
