using System;
using System.Windows.Forms;
using System.Drawing;
using DorsaVia.OnlineMaps;


namespace GuardMobile_TS
{
    /// <summary>
    /// Shows a map around one position with a red dot on it, zoom by buttons or F1/F2, and panning
    /// by dragging the stylus.
    /// </summary>
    public class OnlineMap : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label LBL_subheader;
        private System.Windows.Forms.Panel PNL_bottom;
        private System.Windows.Forms.Button BTN_action2;
        private System.Windows.Forms.Button BTN_action1;
        private System.Windows.Forms.Button BTN_close;
        private System.Windows.Forms.Panel PNL_top;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label LBL_header;
        private GoogleMapSession mySession = null;
        private double latitude = 0.0;
        private double longitude = 0.0;

        /// <summary>
        /// Screen position of the previous stylus point; each move pans by the difference from it.
        /// </summary>
        private Point lastMP = Point.Empty;

        /// <summary>
        /// Off-screen buffer: the whole frame is drawn here, then copied to the screen in one call.
        /// </summary>
        Image offi = null;

        public OnlineMap()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            if (mySession == null)
            {
                mySession = new GoogleMapSession();
            }
            // The map session is released when the form is disposed, not in Dispose(bool).
            this.Disposed += new EventHandler(OnlineMap_Disposed);
        }


        void OnlineMap_Disposed(object sender, EventArgs args)
        {
            if (mySession != null)
            {
                mySession.Dispose();
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Summary description for InitializeComponent.
        /// </summary>
        private void InitializeComponent()
        {
            this.LBL_subheader = new System.Windows.Forms.Label();
            this.PNL_bottom = new System.Windows.Forms.Panel();
            this.BTN_action2 = new System.Windows.Forms.Button();
            this.BTN_action1 = new System.Windows.Forms.Button();
            this.BTN_close = new System.Windows.Forms.Button();
            this.PNL_top = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LBL_header = new System.Windows.Forms.Label();
            this.PNL_bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // LBL_subheader
            // 
            this.LBL_subheader.Dock = System.Windows.Forms.DockStyle.Top;
            this.LBL_subheader.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.LBL_subheader.ForeColor = System.Drawing.Color.White;
            this.LBL_subheader.Location = new System.Drawing.Point(0, 20);
            this.LBL_subheader.Name = "LBL_subheader";
            this.LBL_subheader.Size = new System.Drawing.Size(240, 16);
            this.LBL_subheader.Text = "Locator";
            // 
            // PNL_bottom
            // 
            this.PNL_bottom.BackColor = System.Drawing.Color.Black;
            this.PNL_bottom.Controls.Add(this.BTN_action2);
            this.PNL_bottom.Controls.Add(this.BTN_action1);
            this.PNL_bottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PNL_bottom.Location = new System.Drawing.Point(0, 284);
            this.PNL_bottom.Name = "PNL_bottom";
            this.PNL_bottom.Size = new System.Drawing.Size(240, 36);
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
            this.BTN_action2.Text = "Zoom OUT";
            this.BTN_action2.Click += new System.EventHandler(this.BTN_action2_Click);
            // 
            // BTN_action1
            // 
            this.BTN_action1.BackColor = System.Drawing.Color.Black;
            this.BTN_action1.ForeColor = System.Drawing.Color.White;
            this.BTN_action1.Location = new System.Drawing.Point(3, 3);
            this.BTN_action1.Name = "BTN_action1";
            this.BTN_action1.Size = new System.Drawing.Size(118, 30);
            this.BTN_action1.TabIndex = 12;
            this.BTN_action1.Text = "Zoom IN";
            this.BTN_action1.Click += new System.EventHandler(this.BTN_action1_Click);
            // 
            // BTN_close
            // 
            this.BTN_close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_close.BackColor = System.Drawing.Color.Black;
            this.BTN_close.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
            this.BTN_close.ForeColor = System.Drawing.Color.White;
            this.BTN_close.Location = new System.Drawing.Point(203, 1);
            this.BTN_close.Name = "BTN_close";
            this.BTN_close.Size = new System.Drawing.Size(36, 36);
            this.BTN_close.TabIndex = 10;
            this.BTN_close.Text = "X";
            this.BTN_close.Click += new System.EventHandler(this.BTN_close_Click);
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
            this.panel2.Location = new System.Drawing.Point(0, 283);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 1);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(0, 267);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(240, 16);
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 266);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 1);
            // 
            // LBL_header
            // 
            this.LBL_header.Dock = System.Windows.Forms.DockStyle.Top;
            this.LBL_header.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.LBL_header.ForeColor = System.Drawing.Color.White;
            this.LBL_header.Location = new System.Drawing.Point(0, 0);
            this.LBL_header.Name = "LBL_header";
            this.LBL_header.Size = new System.Drawing.Size(240, 20);
            this.LBL_header.Text = "Locator";
            // 
            // OnlineMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.PNL_top);
            this.Controls.Add(this.BTN_close);
            this.Controls.Add(this.PNL_bottom);
            this.Controls.Add(this.LBL_subheader);
            this.Controls.Add(this.LBL_header);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "OnlineMap";
            this.Text = "GuardMobile";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Deactivate += new System.EventHandler(this.OnlineMap_Deactivate);
            this.Activated += new System.EventHandler(this.OnlineMap_Activated);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnlineMap_MouseDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnlineMap_KeyUp);
            this.Resize += new System.EventHandler(this.OnlineMap_Resize);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnlineMap_MouseMove);
            this.PNL_bottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion


        protected override void OnPaint(PaintEventArgs e)
        {
            // Created here as well in case a paint comes before any Resize.
            if (offi == null)
            {
                offi = new Bitmap(ClientSize.Width, ClientSize.Height);
            }

            Graphics myGraphics = Graphics.FromImage(offi);

            if (mySession == null)
            {
                mySession = new GoogleMapSession();
            }

            // The callback moves Invalidate onto the UI thread through Invoke, so it can be raised
            // from any thread.
            mySession.DrawMap(myGraphics, 0, 0, ClientSize.Width, ClientSize.Height,
                delegate(object o)
                {
                    Invoke(new EventHandler(delegate(object sender, EventArgs args)
                    {
                        Invalidate();
                    }));
                }, null);

            // The point is relative to the map centre, so half the client size is added. Example:
            // offset (10, -5) on a 240x320 client gives (130, 155).
            Point p = mySession.GeocodeToCenterRelativePoint(new Geocode(latitude, longitude));
            p.X += ClientSize.Width / 2;
            p.Y += ClientSize.Height / 2;
            myGraphics.FillEllipse(Brushes.Red, p.X - 4, p.Y - 4, 8, 8);
            myGraphics.DrawEllipse(Pens.Black, p.X - 4, p.Y - 4, 8, 8);

            Font myFont = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
            // Placed just below the top labels and line: 1 + 20 + 16 = 37 pixels down at design
            // size.
            myGraphics.DrawString("Zoom " + mySession.Zoom, myFont, Brushes.Black, 0, PNL_top.Height + LBL_header.Height + LBL_subheader.Height);
            myFont.Dispose();

            // Copied only after the dot and zoom text are drawn, so both appear on top of the map.
            e.Graphics.DrawImage(offi, 0, 0);

            myGraphics.Dispose();
            myGraphics = null;
        }

        /// <summary>
        /// Left empty because OnPaint covers the whole client area from the buffer; erasing first
        /// would only cause flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {

        }

        public void SetCenter(double lat, double lon)
        {
            if (mySession == null)
            {
                mySession = new GoogleMapSession();
            }
            latitude = lat;
            longitude = lon;

            // Every new position resets the zoom to 10 before centring.
            mySession.Zoom = 10;
            mySession.CenterMap(new Geocode(lat, lon));
            this.Invalidate();
        }

        public void SetText(string header, string subheader, string status)
        {
            LBL_header.Text = header;
            LBL_subheader.Text = subheader;
            label1.Text = status;
        }

        private void BTN_action1_Click(object sender, EventArgs e)
        {
            if (mySession == null)
            {
                mySession = new GoogleMapSession();
            }

            if (mySession.CanZoomIn)
            {
                mySession.ZoomIn();
                // Re-centres on the marked position after the zoom, so it is back in the middle of
                // the map.
                mySession.CenterMap(new Geocode(latitude, longitude));
                this.Invalidate();


                // Button states are updated only after a zoom succeeds; before the first zoom both
                // buttons stay enabled.
                if (mySession.CanZoomIn)
                {
                    BTN_action1.Enabled = true;
                }
                else
                {
                    BTN_action1.Enabled = false;
                }

                if (mySession.CanZoomOut)
                {
                    BTN_action2.Enabled = true;
                }
                else
                {
                    BTN_action2.Enabled = false;
                }
            }
        }
        private void BTN_action2_Click(object sender, EventArgs e)
        {
            if (mySession == null)
            {
                mySession = new GoogleMapSession();
            }

            if (mySession.CanZoomOut)
            {
                mySession.ZoomOut();
                mySession.CenterMap(new Geocode(latitude, longitude));
                this.Invalidate();

                if (mySession.CanZoomIn)
                {
                    BTN_action1.Enabled = true;
                }
                else
                {
                    BTN_action1.Enabled = false;
                }

                if (mySession.CanZoomOut)
                {
                    BTN_action2.Enabled = true;
                }
                else
                {
                    BTN_action2.Enabled = false;
                }
            }
        }

        private void BTN_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OnlineMap_MouseDown(object sender, MouseEventArgs e)
        {
            lastMP = MousePosition;
            Invalidate();
        }

        private void OnlineMap_MouseMove(object sender, MouseEventArgs e)
        {
            // Example: a move from (100, 100) to (110, 95) pans by (10, -5). A stylus moves only
            // while it is down; a mouse also moves without a button, which is no drag.
            if (e.Button == MouseButtons.None)
            {
                return;
            }
            mySession.Pan(MousePosition.X - lastMP.X, MousePosition.Y - lastMP.Y);
            lastMP = MousePosition;
            Invalidate();
        }

        private void OnlineMap_Resize(object sender, EventArgs e)
        {
            if (offi != null)
            {
                offi.Dispose();
            }
            // The buffer must match the new client size; the old one is disposed first.
            offi = new Bitmap(ClientSize.Width, ClientSize.Height);
        }

        private void OnlineMap_KeyUp(object sender, KeyEventArgs e)
        {
            // F1 and F2 do the same as the zoom buttons; KeyPreview routes the keys to the form.
            if (e.KeyCode == Keys.F1)
            {
                BTN_action1_Click(sender, e);
                e.Handled = true;
            }
            if (e.KeyCode == Keys.F2)
            {
                BTN_action2_Click(sender, e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same caption and task bar handling as the PIN dialog.
        /// </summary>
        private void OnlineMap_Deactivate(object sender, EventArgs e)
        {
            this.Text = "";
            DorsaVia.TaskBarHelper.Show();
        }

        private void OnlineMap_Activated(object sender, EventArgs e)
        {
            this.Text = "GuardMobile";
            DorsaVia.TaskBarHelper.Hide();
            this.Refresh();
        }
    }
}
