/*
 * Lets the user pick a route width in metres through a borderless dialog with a TrackBar.
 * InitRoutePanel replaces the designer's range with 1 to 2000, a step of 20 and a default of 20,
 * and labels the minimum, middle and maximum. The plus and minus labels move the bar by one step
 * within the range. TrbarRoute_ValueChanged snaps every value to a multiple of 20, except 1. OK
 * sets DialogResult and closes, and the caller then reads TrBarRouteValue.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using CommonLib;

namespace DllGoogleMapViewerMan
{
    public class AddRouteForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelRoute;
        private System.Windows.Forms.Label lblRouteMax;
        private System.Windows.Forms.Label lblRouteMid;
        private System.Windows.Forms.Label lblRouteMin;
        private System.Windows.Forms.Label lblRoutePlus;
        private System.Windows.Forms.Label lblRouteMinus;
        private System.Windows.Forms.Panel panelRouteButton;
        private System.Windows.Forms.Button btnRouteCancel;
        private System.Windows.Forms.Button btnRouteOK;
        private TrackBar trbarRoute;

        private Language CommonLanguage = Language.GetInstance();

        /// <summary>
        /// These four values override the designer's range of 0 to 40 and its step of 5.
        /// </summary>
        private int m_nRouteMinWidth = 1;
        private int m_nRouteMaxWidth = 2000;
        private int m_nRouteSmallChange = 20;
        private int m_nRouteDefaultWidth = 20;

        public AddRouteForm()
        {
            InitializeComponent();

            this.InitRoutePanel();
            this.SetLanguage();
        }

        public void Release()
        {
            CommonLanguage = null;
        }

        private void InitRoutePanel()
        {
            this.trbarRoute.Minimum = this.m_nRouteMinWidth;
            this.trbarRoute.Maximum = this.m_nRouteMaxWidth;
            this.trbarRoute.SmallChange = this.m_nRouteSmallChange;
            this.trbarRoute.Value = this.m_nRouteDefaultWidth;

            this.lblRouteMin.Text = this.m_nRouteMinWidth.ToString() + "m";
            this.lblRouteMax.Text = this.m_nRouteMaxWidth.ToString() + "m";
            // This uses integer division, so 2000 / 2 gives "1000m".
            this.lblRouteMid.Text = (this.m_nRouteMaxWidth / 2).ToString() + "m";
        }

        public void SetLanguage()
        {
            this.btnRouteOK.Text = CommonLanguage.GetText("IDS_CMS_CONFIRM");
            this.btnRouteCancel.Text = CommonLanguage.GetText("IDS_CMS_CANCEL");
        }
        

        private void lblRouteMinus_Click(object sender, EventArgs e)
        {
            // A step down is taken only when it stays at or above the minimum; otherwise the value
            // drops to 1. For example, 40 becomes 20, and 20 becomes 1 because 20 is less than 21.
            if (this.trbarRoute.Value >= this.m_nRouteMinWidth + this.m_nRouteSmallChange)
            {
                this.trbarRoute.Value -= this.m_nRouteSmallChange;
            }
            else
            {
                this.trbarRoute.Value = this.m_nRouteMinWidth;
            }
        }

        private void lblRoutePlus_Click(object sender, EventArgs e)
        {
            // A step up is taken only when it stays at or below 2000; otherwise the value becomes
            // 2000. Starting from 1, the value becomes 21, which ValueChanged then snaps back to
            // 20.
            if (this.trbarRoute.Value <= this.m_nRouteMaxWidth - this.m_nRouteSmallChange)
            {
                this.trbarRoute.Value += this.m_nRouteSmallChange;
            }
            else
            {
                this.trbarRoute.Value = this.m_nRouteMaxWidth;
            }
        }

        public int TrBarRouteValue
        {
            get { return this.trbarRoute.Value; }
        }

        private void TrbarRoute_ValueChanged(object sender, EventArgs e)
        {
            int n = this.trbarRoute.Value;
            int remainder = n % this.m_nRouteSmallChange;

            // Math.Round on a decimal rounds halves to even, so an exact half rounds down. For
            // example, 31 leaves remainder 11, and 0.55 rounds to 1, giving 40. The value 30
            // leaves 10, and 0.5 rounds to 0, giving 20. The value 1999 gives 2000.
            if (Math.Round((decimal)remainder / (decimal)this.m_nRouteSmallChange) == 1)
            {
                n = n - (n % m_nRouteSmallChange);
                n = n + this.m_nRouteSmallChange;
            }
            else
            {
                n = n - (n % m_nRouteSmallChange);
            }
            

            // Snapping a value from 1 to 9 gives 0, which is raised back to the minimum of 1.
            if (n < this.m_nRouteMinWidth)
            {
                n = this.m_nRouteMinWidth;
            }
            else if (n > this.m_nRouteMaxWidth)
            {
                n = this.m_nRouteMaxWidth;
            }

            // Writing a different value raises ValueChanged again. That second call finds a value
            // that is already snapped and writes it unchanged, so no further event is raised.
            this.trbarRoute.Value = n;
        }

        private void btnRouteOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Release();
            Close();
        }

        private void btnRouteCancel_Click(object sender, EventArgs e)
        {
            Release();
            Close();
        }        

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // After base disposal, each child control is disposed again and its field is set to
            // null.
            base.Dispose(disposing);
           

            if (this.panelRoute != null)
            {
                this.panelRoute.Dispose();
                this.panelRoute = null;
            }

            if (this.lblRouteMax != null)
            {
                this.lblRouteMax.Dispose();
                this.lblRouteMax = null;
            }

            if (this.lblRouteMid != null)
            {
                this.lblRouteMid.Dispose();
                this.lblRouteMid = null;
            }

            if (this.lblRouteMin != null)
            {
                this.lblRouteMin.Dispose();
                this.lblRouteMin = null;
            }

            if (this.lblRoutePlus != null)
            {
                this.lblRoutePlus.Dispose();
                this.lblRoutePlus = null;
            }

            if (this.lblRouteMinus != null)
            {
                this.lblRouteMinus.Dispose();
                this.lblRouteMinus = null;
            }

            if (this.panelRouteButton != null)
            {
                this.panelRouteButton.Dispose();
                this.panelRouteButton = null;
            }

            if (this.btnRouteCancel != null)
            {
                this.btnRouteCancel.Dispose();
                this.btnRouteCancel = null;
            }

            if (this.btnRouteOK != null)
            {
                this.btnRouteOK.Dispose();
                this.btnRouteOK = null;
            }

            if (this.trbarRoute != null)
            {
                this.trbarRoute.Dispose();
                this.trbarRoute = null;
            }
        }

        private void InitializeComponent()
        {
            this.panelRoute = new System.Windows.Forms.Panel();
            this.lblRouteMax = new System.Windows.Forms.Label();
            this.lblRouteMid = new System.Windows.Forms.Label();
            this.lblRouteMin = new System.Windows.Forms.Label();
            this.lblRoutePlus = new System.Windows.Forms.Label();
            this.lblRouteMinus = new System.Windows.Forms.Label();
            this.panelRouteButton = new System.Windows.Forms.Panel();
            this.btnRouteCancel = new System.Windows.Forms.Button();
            this.btnRouteOK = new System.Windows.Forms.Button();
            this.trbarRoute = new System.Windows.Forms.TrackBar();
            this.panelRoute.SuspendLayout();
            this.panelRouteButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trbarRoute)).BeginInit();
            this.SuspendLayout();
            // 
            // panelRoute
            // 
            this.panelRoute.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelRoute.Controls.Add(this.lblRouteMax);
            this.panelRoute.Controls.Add(this.lblRouteMid);
            this.panelRoute.Controls.Add(this.lblRouteMin);
            this.panelRoute.Controls.Add(this.lblRoutePlus);
            this.panelRoute.Controls.Add(this.lblRouteMinus);
            this.panelRoute.Controls.Add(this.panelRouteButton);
            this.panelRoute.Controls.Add(this.trbarRoute);
            this.panelRoute.ForeColor = System.Drawing.Color.White;
            this.panelRoute.Location = new System.Drawing.Point(0, 0);
            this.panelRoute.Name = "panelRoute";
            this.panelRoute.Size = new System.Drawing.Size(227, 86);
            this.panelRoute.TabIndex = 34;
            // 
            // lblRouteMax
            // 
            this.lblRouteMax.AutoSize = true;
            this.lblRouteMax.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRouteMax.Location = new System.Drawing.Point(168, 36);
            this.lblRouteMax.Name = "lblRouteMax";
            this.lblRouteMax.Size = new System.Drawing.Size(21, 14);
            this.lblRouteMax.TabIndex = 6;
            this.lblRouteMax.Text = "40";
            // 
            // lblRouteMid
            // 
            this.lblRouteMid.AutoSize = true;
            this.lblRouteMid.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRouteMid.Location = new System.Drawing.Point(99, 36);
            this.lblRouteMid.Name = "lblRouteMid";
            this.lblRouteMid.Size = new System.Drawing.Size(21, 14);
            this.lblRouteMid.TabIndex = 5;
            this.lblRouteMid.Text = "20";
            // 
            // lblRouteMin
            // 
            this.lblRouteMin.AutoSize = true;
            this.lblRouteMin.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRouteMin.Location = new System.Drawing.Point(39, 36);
            this.lblRouteMin.Name = "lblRouteMin";
            this.lblRouteMin.Size = new System.Drawing.Size(14, 14);
            this.lblRouteMin.TabIndex = 4;
            this.lblRouteMin.Text = "1";
            // 
            // lblRoutePlus
            // 
            this.lblRoutePlus.AutoSize = true;
            this.lblRoutePlus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblRoutePlus.Location = new System.Drawing.Point(189, 14);
            this.lblRoutePlus.Name = "lblRoutePlus";
            this.lblRoutePlus.Size = new System.Drawing.Size(22, 19);
            this.lblRoutePlus.TabIndex = 3;
            this.lblRoutePlus.Text = "+";
            this.lblRoutePlus.Click += new System.EventHandler(this.lblRoutePlus_Click);
            // 
            // lblRouteMinus
            // 
            this.lblRouteMinus.AutoSize = true;
            this.lblRouteMinus.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.lblRouteMinus.Location = new System.Drawing.Point(17, 14);
            this.lblRouteMinus.Name = "lblRouteMinus";
            this.lblRouteMinus.Size = new System.Drawing.Size(16, 19);
            this.lblRouteMinus.TabIndex = 2;
            this.lblRouteMinus.Text = "-";
            this.lblRouteMinus.Click += new System.EventHandler(this.lblRouteMinus_Click);
            // 
            // panelRouteButton
            // 
            this.panelRouteButton.Controls.Add(this.btnRouteCancel);
            this.panelRouteButton.Controls.Add(this.btnRouteOK);
            this.panelRouteButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelRouteButton.Location = new System.Drawing.Point(0, 55);
            this.panelRouteButton.Name = "panelRouteButton";
            this.panelRouteButton.Size = new System.Drawing.Size(225, 29);
            this.panelRouteButton.TabIndex = 1;
            // 
            // btnRouteCancel
            // 
            this.btnRouteCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRouteCancel.ForeColor = System.Drawing.Color.White;
            this.btnRouteCancel.Location = new System.Drawing.Point(119, 3);
            this.btnRouteCancel.Name = "btnRouteCancel";
            this.btnRouteCancel.Size = new System.Drawing.Size(75, 23);
            this.btnRouteCancel.TabIndex = 0;
            this.btnRouteCancel.Text = "Cancel";
            this.btnRouteCancel.UseVisualStyleBackColor = true;
            this.btnRouteCancel.Click += new System.EventHandler(this.btnRouteCancel_Click);
            // 
            // btnRouteOK
            // 
            this.btnRouteOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRouteOK.ForeColor = System.Drawing.Color.White;
            this.btnRouteOK.Location = new System.Drawing.Point(29, 3);
            this.btnRouteOK.Name = "btnRouteOK";
            this.btnRouteOK.Size = new System.Drawing.Size(75, 23);
            this.btnRouteOK.TabIndex = 0;
            this.btnRouteOK.Text = "OK";
            this.btnRouteOK.UseVisualStyleBackColor = true;
            this.btnRouteOK.Click += new System.EventHandler(this.btnRouteOK_Click);
            // 
            // trbarRoute
            // 
            this.trbarRoute.Location = new System.Drawing.Point(42, 3);
            this.trbarRoute.Maximum = 40;
            this.trbarRoute.Name = "trbarRoute";
            this.trbarRoute.Size = new System.Drawing.Size(141, 45);
            this.trbarRoute.SmallChange = 5;
            this.trbarRoute.TabIndex = 0;
            this.trbarRoute.TickFrequency = 5;
            this.trbarRoute.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trbarRoute.Value = 20;
            this.trbarRoute.ValueChanged += new System.EventHandler(this.TrbarRoute_ValueChanged);
            // 
            // AddRouteForm
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ClientSize = new System.Drawing.Size(227, 85);
            this.Controls.Add(this.panelRoute);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AddRouteForm";
            this.panelRoute.ResumeLayout(false);
            this.panelRoute.PerformLayout();
            this.panelRouteButton.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trbarRoute)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
