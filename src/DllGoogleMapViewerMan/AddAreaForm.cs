/*
 * Asks for the number of points in an area through a small borderless dialog. OK runs CheckValue,
 * and only a valid count sets DialogResult to OK, after which the caller reads PointText. Both
 * buttons call Release and then Close. Release drops the language reference, so SetLanguage cannot
 * run again after either button has been pressed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;


using CommonLib;
using CommonCustomControlLib;

using DllGoogleMapViewerMan.Common;

namespace DllGoogleMapViewerMan
{
    public class AddAreaForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Panel m_panelAreaMode;
        private CustomTextBoxEx m_txtBoxPoint;
        private Label m_lblPoint;
        private Button m_btkAreaModeCancel;
        private Button m_btkAreaModeOK;

        /// <summary>
        /// The language singleton supplies every caption and message on this form. Release sets it
        /// to null.
        /// </summary>
        private Language CommonLanguage = Language.GetInstance();

        public AddAreaForm()
        {
            InitializeComponent();
            SetLanguage();
        }

        public void Release()
        {
            CommonLanguage = null;
        }

        private void InitRoutePanel()
        {

        }

        public void SetLanguage()
        {
            m_lblPoint.Text = CommonLanguage.GetText("IDS_CMS_POINT_COUNT");
            m_btkAreaModeOK.Text = CommonLanguage.GetText("IDS_CMS_CONFIRM");
            m_btkAreaModeCancel.Text = CommonLanguage.GetText("IDS_CMS_CANCEL");
        }

        public string PointText
        {
            get
            {
                return this.m_txtBoxPoint.Text;
            }
        }

        private bool CheckValue()
        {
            string value = this.m_txtBoxPoint.Text;
            // IsNumeric rejects an empty string and any string holding a non-digit character, so
            // input such as "-5" or " 7" fails here. The box is then cleared.
            if (!GMapCommonUtil.IsNumeric(value))
            {
                MessageBox.Show(CommonLanguage.GetText("IDS_CMS_GIS_ONLY_NUMBER"));
                this.m_txtBoxPoint.Text = "";
                return false;
            }

            int n = Convert.ToInt32(value);
            // Only counts from 3 to 20 inclusive pass. For example, 2 and 21 fail and 3 and 20
            // pass. The same bounds are passed to the localized message format as its two
            // arguments.
            if (n <= 2 || n >= 21)
            {
                string strMessage = string.Format(CommonLanguage.GetText("IDS_CMS_AREA_POINT_MIN_MAX"), 3, 20);
                MessageBox.Show(strMessage);
                this.m_txtBoxPoint.Text = "";
                return false;
            }

            return true;
        }

        private void btnRouteOK_Click(object sender, EventArgs e)
        {
            if(!CheckValue())
            {
                return;
            }

            // DialogResult is set before Close so the code that opened the dialog sees OK. The
            // cancel path never sets it.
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
            base.Dispose(disposing);
           
            // After base disposal, each child control is disposed again and its field is set to
            // null.
            if (m_panelAreaMode != null)
            {
                m_panelAreaMode.Dispose();
                m_panelAreaMode = null;
            }

            if (this.m_txtBoxPoint != null)
            {
                this.m_txtBoxPoint.Dispose();
                this.m_txtBoxPoint = null;
            }

            if (this.m_lblPoint != null)
            {
                this.m_lblPoint.Dispose();
                this.m_lblPoint = null;
            }

            if (this.m_btkAreaModeCancel != null)
            {
                this.m_btkAreaModeCancel.Dispose();
                this.m_btkAreaModeCancel = null;
            }

            if (this.m_btkAreaModeOK != null)
            {
                this.m_btkAreaModeOK.Dispose();
                this.m_btkAreaModeOK = null;
            }
        }

        private void InitializeComponent()
        {
            this.m_panelAreaMode = new System.Windows.Forms.Panel();
            this.m_txtBoxPoint = new CommonCustomControlLib.CustomTextBoxEx();
            this.m_lblPoint = new System.Windows.Forms.Label();
            this.m_btkAreaModeCancel = new System.Windows.Forms.Button();
            this.m_btkAreaModeOK = new System.Windows.Forms.Button();
            this.m_panelAreaMode.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelAreaMode
            // 
            this.m_panelAreaMode.Controls.Add(this.m_txtBoxPoint);
            this.m_panelAreaMode.Controls.Add(this.m_lblPoint);
            this.m_panelAreaMode.Controls.Add(this.m_btkAreaModeCancel);
            this.m_panelAreaMode.Controls.Add(this.m_btkAreaModeOK);
            this.m_panelAreaMode.Location = new System.Drawing.Point(0, 0);
            this.m_panelAreaMode.Name = "m_panelAreaMode";
            this.m_panelAreaMode.Size = new System.Drawing.Size(200, 100);
            this.m_panelAreaMode.TabIndex = 35;
            // 
            // m_txtBoxPoint
            // 
            this.m_txtBoxPoint.BackAlpha = 10;
            this.m_txtBoxPoint.CharacterSet = "";
            this.m_txtBoxPoint.HorizontalMargin = 3;
            this.m_txtBoxPoint.Location = new System.Drawing.Point(20, 33);
            this.m_txtBoxPoint.MaxLength = 2;
            this.m_txtBoxPoint.MultiLine = false;
            this.m_txtBoxPoint.Name = "m_txtBoxPoint";
            this.m_txtBoxPoint.PasswordChar = '\0';
            this.m_txtBoxPoint.ReadOnly = false;
            this.m_txtBoxPoint.ShortcutsEnabled = true;
            this.m_txtBoxPoint.Size = new System.Drawing.Size(108, 23);
            this.m_txtBoxPoint.Style = CommonCustomControlLib.CustomTextBox.StyleRegion.Lefthand;
            this.m_txtBoxPoint.TabIndex = 4;
            this.m_txtBoxPoint.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtBoxPoint.UpperCaseOnly = false;
            this.m_txtBoxPoint.UseSystemPasswordChar = false;
            // 
            // m_lblPoint
            // 
            this.m_lblPoint.AutoSize = true;
            this.m_lblPoint.ForeColor = System.Drawing.Color.White;
            this.m_lblPoint.Location = new System.Drawing.Point(16, 16);
            this.m_lblPoint.Name = "m_lblPoint";
            this.m_lblPoint.Size = new System.Drawing.Size(69, 12);
            this.m_lblPoint.TabIndex = 3;
            this.m_lblPoint.Text = "포인트 갯수";
            // 
            // m_btkAreaModeCancel
            // 
            this.m_btkAreaModeCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_btkAreaModeCancel.ForeColor = System.Drawing.Color.White;
            this.m_btkAreaModeCancel.Location = new System.Drawing.Point(109, 74);
            this.m_btkAreaModeCancel.Name = "m_btkAreaModeCancel";
            this.m_btkAreaModeCancel.Size = new System.Drawing.Size(75, 23);
            this.m_btkAreaModeCancel.TabIndex = 2;
            this.m_btkAreaModeCancel.Text = "Cancel";
            this.m_btkAreaModeCancel.UseVisualStyleBackColor = true;
            this.m_btkAreaModeCancel.Click += new System.EventHandler(this.btnRouteCancel_Click);
            // 
            // m_btkAreaModeOK
            // 
            this.m_btkAreaModeOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.m_btkAreaModeOK.ForeColor = System.Drawing.Color.White;
            this.m_btkAreaModeOK.Location = new System.Drawing.Point(19, 74);
            this.m_btkAreaModeOK.Name = "m_btkAreaModeOK";
            this.m_btkAreaModeOK.Size = new System.Drawing.Size(75, 23);
            this.m_btkAreaModeOK.TabIndex = 2;
            this.m_btkAreaModeOK.Text = "OK";
            this.m_btkAreaModeOK.UseVisualStyleBackColor = true;
            this.m_btkAreaModeOK.Click += new System.EventHandler(this.btnRouteOK_Click);
            // 
            // AddAreaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(51)))));
            this.ClientSize = new System.Drawing.Size(200, 100);
            this.Controls.Add(this.m_panelAreaMode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AddAreaForm";
            this.Text = "AddAreaForm";
            this.m_panelAreaMode.ResumeLayout(false);
            this.m_panelAreaMode.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
