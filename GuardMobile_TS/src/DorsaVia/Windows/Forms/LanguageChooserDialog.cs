using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DorsaVia.Updater;

namespace DorsaVia.Windows.Forms
{
    /// <summary>
    /// Lets the user choose one of the given languages; SelectedLanguage is its ID.
    /// </summary>
    public class LanguageChooserDialog : System.Windows.Forms.Form
    {
        private string[] langIDs;
        private System.Windows.Forms.Label LBL_header;
        private System.Windows.Forms.ListBox LB_languages;
        private System.Windows.Forms.Panel PNL_bottom;
        private System.Windows.Forms.Button BTN_action1;

        public LanguageChooserDialog(string[] langIDs)
        {
            this.langIDs = langIDs;
            InitializeComponent();
            foreach (string langID in langIDs)
            {
                // Items are added in langIDs order, so a list index is also an index into langIDs.
                // An ID that CultureInfo does not know throws here.
                LB_languages.Items.Add(new CultureInfo(langID.ToLower()).NativeName);
            }
        }

        /// <summary>
        /// The chosen language's ID; the current language while none is chosen.
        /// </summary>
        public string SelectedLanguage
        {
            get
            {
                if (LB_languages.SelectedIndex >= 0)
                {
                    return langIDs[LB_languages.SelectedIndex];
                }
                return LanguageManagerClass.lang;
            }
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.LBL_header = new System.Windows.Forms.Label();
            this.LB_languages = new System.Windows.Forms.ListBox();
            this.PNL_bottom = new System.Windows.Forms.Panel();
            this.BTN_action1 = new System.Windows.Forms.Button();
            this.PNL_bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // LBL_header
            // 
            this.LBL_header.Dock = System.Windows.Forms.DockStyle.Top;
            this.LBL_header.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.LBL_header.ForeColor = System.Drawing.Color.White;
            this.LBL_header.Name = "LBL_header";
            this.LBL_header.Size = new System.Drawing.Size(240, 36);
            this.LBL_header.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LB_languages
            // 
            this.LB_languages.BackColor = System.Drawing.Color.White;
            this.LB_languages.ForeColor = System.Drawing.Color.Black;
            this.LB_languages.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
            this.LB_languages.Location = new System.Drawing.Point(20, 50);
            this.LB_languages.Name = "LB_languages";
            this.LB_languages.Size = new System.Drawing.Size(200, 100);
            this.LB_languages.TabIndex = 1;
            this.LB_languages.DoubleClick += new System.EventHandler(this.BTN_action1_Click);
            // 
            // PNL_bottom
            // 
            this.PNL_bottom.BackColor = System.Drawing.Color.Black;
            this.PNL_bottom.Controls.Add(this.BTN_action1);
            this.PNL_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PNL_bottom.Name = "PNL_bottom";
            this.PNL_bottom.Size = new System.Drawing.Size(240, 36);
            // 
            // BTN_action1
            // 
            this.BTN_action1.BackColor = System.Drawing.Color.Black;
            this.BTN_action1.ForeColor = System.Drawing.Color.White;
            this.BTN_action1.Location = new System.Drawing.Point(3, 3);
            this.BTN_action1.Name = "BTN_action1";
            this.BTN_action1.Size = new System.Drawing.Size(118, 30);
            this.BTN_action1.TabIndex = 2;
            this.BTN_action1.Text = "OK";
            this.BTN_action1.Click += new System.EventHandler(this.BTN_action1_Click);
            // 
            // LanguageChooserDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(240, 240);
            this.ControlBox = false;
            this.Controls.Add(this.LB_languages);
            this.Controls.Add(this.PNL_bottom);
            this.Controls.Add(this.LBL_header);
            this.Name = "LanguageChooserDialog";
            this.Text = "GuardMobile";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.LanguageChooserDialog_Load);
            this.PNL_bottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void LanguageChooserDialog_Load(object sender, EventArgs e)
        {
            LBL_header.Text = LanguageManagerClass.GetText("Language");
            BTN_action1.Text = LanguageManagerClass.GetText("OK");
            // IndexOf gives -1 when the current language is not among the IDs. That selects
            // nothing, so SelectedLanguage falls back to the current language.
            LB_languages.SelectedIndex = Array.IndexOf(langIDs, LanguageManagerClass.lang);
        }

        private void BTN_action1_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
