using System;
using System.Windows.Forms;
using System.Drawing;
using CommonCustomControlLib;
using CommonLib;
using DllGoogleMapViewerMan.Util;

namespace DllGoogleMapViewerMan
{
    public class GoogleModifyForm : CustomForm
    {
        public delegate void Dele_Callback(string strName, string Lat, string Lng);
        public enum GoogleModifyFormStyle
        {
            NAME = 0,
            LATLNG,
        }
        private Dele_Callback MyCallback = null;

        private Language CommonLanguage = Language.GetInstance();
        private String TitleText = "";
        private Boolean bAddHeight;
        private Boolean bSubHeight = true;
        private Boolean bRadioEvent = true;

        public GoogleModifyForm(Dele_Callback callback)
        {
            InitializeComponent();

            this.MyCallback = callback;

            m_ComboBoxLat.Add(CommonLanguage.GetText("IDS_CMS_NORTH_LATITUDE"));
            m_ComboBoxLat.Add(CommonLanguage.GetText("IDS_CMS_SOUTH_LATITUDE"));
            m_comboBoxLong.Add(CommonLanguage.GetText("IDS_CMS_EAST_LONGITUDE"));
            m_comboBoxLong.Add(CommonLanguage.GetText("IDS_CMS_WEST_LONGITUDE"));

            FormHeader.Paint += new System.Windows.Forms.PaintEventHandler(this.FormHeader_Paint);
        }

        public void Release()
        {
            MyCallback = null;
            CommonLanguage = null;
        }

        public void SetTitleText(string title)
        {
            TitleText = title;
        }

        void FormHeader_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawString(TitleText
                , new Font(CommUtil.GetDefaultFont(), 12, FontStyle.Bold, GraphicsUnit.Pixel)
                , Brushes.White, new PointF(16, 10));
        }

        public void SetStyle(GoogleModifyFormStyle s)
        {
            if (s == GoogleModifyFormStyle.NAME)
            {
                m_panelDDD.Visible = false;
                m_panelDMS.Visible = false;
                m_lblPos.Visible = false;
                m_radioDDD.Visible = false;
                m_radioDMS.Visible = false;
                if (bSubHeight)
                {
                    this.Height -= m_panelDDD.Height;
                    bSubHeight = false;
                }

                bAddHeight = true;
            }
            else if (s == GoogleModifyFormStyle.LATLNG)
            {
                m_panelDDD.Visible = true;
                m_panelDMS.Visible = true;
                m_lblPos.Visible = true;
                m_radioDDD.Visible = true;
                m_radioDMS.Visible = true;
                if (bAddHeight)
                {
                    this.Height += m_panelDDD.Height;
                    bAddHeight = false;
                }

                bSubHeight = true;
                bRadioEvent = false;
                m_radioDMS.Checked = true;
                RadioDMS_CheckedChanged(null, null);
                bRadioEvent = true;
            }
        }

        public void SetLanguage()
        {
            m_lblName.Text = CommonLanguage.GetText("IDS_CMS_NAME");
            m_lblPos.Text = CommonLanguage.GetText("IDS_CMS_LOCATION");
            m_radioDDD.Text = CommonLanguage.GetText("IDS_CMS_LATITUDE_LONGTITUDE") + " (DDD)";
            m_radioDMS.Text = CommonLanguage.GetText("IDS_CMS_LATITUDE_LONGTITUDE") +" (DMS)";
            m_lblDDDLat.Text = CommonLanguage.GetText("IDS_CMS_LATITUDE");
            m_lblDDDLong.Text = CommonLanguage.GetText("IDS_CMS_LONGITUDE");
            m_lblDMSlat.Text = CommonLanguage.GetText("IDS_CMS_LATITUDE");
            m_lblDMSLong.Text = CommonLanguage.GetText("IDS_CMS_LONGITUDE");
            m_btnOK.Text = CommonLanguage.GetText("IDS_CMS_APPLY");
            m_btnCancel.Text = CommonLanguage.GetText("IDS_CMS_CANCEL");

            m_ComboBoxLat.Clear();
            m_ComboBoxLat.Add(CommonLanguage.GetText("IDS_CMS_NORTH_LATITUDE"));
            m_ComboBoxLat.Add(CommonLanguage.GetText("IDS_CMS_SOUTH_LATITUDE"));
            m_comboBoxLong.Clear();
            m_comboBoxLong.Add(CommonLanguage.GetText("IDS_CMS_EAST_LONGITUDE"));
            m_comboBoxLong.Add(CommonLanguage.GetText("IDS_CMS_WEST_LONGITUDE"));
        }

        public void SetName(string strName)
        {
            m_txtBoxName.Text = "";
            m_txtBoxName.Text = strName;
        }

        double dGotLat;
        double dGotLng;
        public void SetLatLng(double dLat, double dLng)
        {
            dGotLat = dLat;
            dGotLng = dLng;
            m_txtBoxDDDLat.Text = dLat.ToString();
            m_txtBoxDDDLong.Text = dLng.ToString();
            DecimalLocation g = new DecimalLocation();
            g.Latitude = (decimal)dLat;
            g.Longitude = (decimal)dLng;
            DmsLocation d = GMapDMSDDDConverter.Convert(g);
            SetDMS(d);
        }

        private void SetDMSToLatLng()
        {
            DmsLocation g = new DmsLocation();

            g.Latitude.Degrees = ParseIntOrZero(m_txtBoxDMSLat1.Text);
            g.Latitude.Minutes = ParseIntOrZero(m_txtBoxDMSLat2.Text);
            g.Latitude.Seconds = ParseDoubleOrZero(m_txtBoxDMSLat3.Text);
            g.Longitude.Degrees = ParseIntOrZero(m_txtBoxDMSLong1.Text);
            g.Longitude.Minutes = ParseIntOrZero(m_txtBoxDMSLong2.Text);
            g.Longitude.Seconds = ParseDoubleOrZero(m_txtBoxDMSLong3.Text);

            DecimalLocation d = GMapDMSDDDConverter.Convert(g);

            if (m_ComboBoxLat.SelectedIndex != 0)
            {
                d.Latitude = -d.Latitude;
            }
            if (m_comboBoxLong.SelectedIndex != 0)
            {
                d.Longitude = -d.Longitude;
            }

            m_txtBoxDDDLat.Text = d.Latitude.ToString();
            m_txtBoxDDDLong.Text = d.Longitude.ToString();
        }

        private static int ParseIntOrZero(string s)
        {
            int v;
            int.TryParse(s, out v);
            return v;
        }

        private static double ParseDoubleOrZero(string s)
        {
            double v;
            double.TryParse(s, out v);
            return v;
        }

        private void SetDMS(DmsLocation item)
        {
            m_txtBoxDMSLat1.Text = Math.Abs(item.Latitude.Degrees).ToString();
            m_txtBoxDMSLat2.Text = item.Latitude.Minutes.ToString();
            m_txtBoxDMSLat3.Text = item.Latitude.Seconds.ToString();
            m_txtBoxDMSLong1.Text = Math.Abs(item.Longitude.Degrees).ToString();
            m_txtBoxDMSLong2.Text = item.Longitude.Minutes.ToString();
            m_txtBoxDMSLong3.Text = item.Longitude.Seconds.ToString();

            if (item.Latitude.IsNegative)
            {
                m_ComboBoxLat.SelectedIndex = 1;
            }
            else
            {
                m_ComboBoxLat.SelectedIndex = 0;
            }
            if (item.Longitude.IsNegative)
            {
                m_comboBoxLong.SelectedIndex = 1;
            }
            else
            {
                m_comboBoxLong.SelectedIndex = 0;
            }
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            if (m_panelDMS.Visible)
            {
                SetDMSToLatLng();
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        public string GetName()
        {
            return m_txtBoxName.Text;
        }

        public string GetLat()
        {
            return m_txtBoxDDDLat.Text;
        }

        public string GetLong()
        {
            return m_txtBoxDDDLong.Text;
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void RadioDMS_CheckedChanged(object sender, EventArgs e)
        {
            if (m_radioDDD.Checked)
            {
                m_panelDMS.Visible = false;
                m_panelDDD.Visible = true;
                SetDMSToLatLng();
            }
            else
            {
                m_panelDDD.Visible = false;
                m_panelDMS.Visible = true;
                if (bRadioEvent)
                {
                    double d = 0;
                    double g = 0;
                    double.TryParse(m_txtBoxDDDLat.Text, out d);
                    double.TryParse(m_txtBoxDDDLong.Text, out g);

                    SetLatLng(d, g);
                }
            }
        }

        private void RadioDDD_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            FormHeader.Paint -= new System.Windows.Forms.PaintEventHandler(this.FormHeader_Paint);

            if (m_lblName != null)
            {
                m_lblName.Dispose();
                m_lblName = null;
            }
            if (m_lblPos != null)
            {
                m_lblPos.Dispose();
                m_lblPos = null;
            }
            if (m_txtBoxName != null)
            {
                m_txtBoxName.Dispose();
                m_txtBoxName = null;
            }
            if (m_radioDDD != null)
            {
                m_radioDDD.Dispose();
                m_radioDDD = null;
            }
            if (m_radioDMS != null)
            {
                m_radioDMS.Dispose();
                m_radioDMS = null;
            }
            if (m_panelDDD != null)
            {
                m_panelDDD.Dispose();
                m_panelDDD = null;
            }
            if (m_panelDMS != null)
            {
                m_panelDMS.Dispose();
                m_panelDMS = null;
            }
            if (m_lblDDDLong != null)
            {
                m_lblDDDLong.Dispose();
                m_lblDDDLong = null;
            }
            if (m_lblDDDLat != null)
            {
                m_lblDDDLat.Dispose();
                m_lblDDDLat = null;
            }
            if (m_lblDMSLong != null)
            {
                m_lblDMSLong.Dispose();
                m_lblDMSLong = null;
            }
            if (m_lblDMSlat != null)
            {
                m_lblDMSlat.Dispose();
                m_lblDMSlat = null;
            }
            if (m_ComboBoxLat != null)
            {
                m_ComboBoxLat.Dispose();
                m_ComboBoxLat = null;
            }
            if (m_comboBoxLong != null)
            {
                m_comboBoxLong.Dispose();
                m_comboBoxLong = null;
            }
            if (m_txtBoxDMSLong3 != null)
            {
                m_txtBoxDMSLong3.Dispose();
                m_txtBoxDMSLong3 = null;
            }
            if (m_txtBoxDMSLat3 != null)
            {
                m_txtBoxDMSLat3.Dispose();
                m_txtBoxDMSLat3 = null;
            }
            if (m_txtBoxDMSLong2 != null)
            {
                m_txtBoxDMSLong2.Dispose();
                m_txtBoxDMSLong2 = null;
            }
            if (m_txtBoxDMSLat2 != null)
            {
                m_txtBoxDMSLat2.Dispose();
                m_txtBoxDMSLat2 = null;
            }
            if (m_txtBoxDMSLong1 != null)
            {
                m_txtBoxDMSLong1.Dispose();
                m_txtBoxDMSLong1 = null;
            }
            if (m_txtBoxDMSLat1 != null)
            {
                m_txtBoxDMSLat1.Dispose();
                m_txtBoxDMSLat1 = null;
            }
            if (m_lblConstant1 != null)
            {
                m_lblConstant1.Dispose();
                m_lblConstant1 = null;
            }
            if (m_lblConstant5 != null)
            {
                m_lblConstant5.Dispose();
                m_lblConstant5 = null;
            }
            if (m_lblConstant4 != null)
            {
                m_lblConstant4.Dispose();
                m_lblConstant4 = null;
            }
            if (m_lblConstant2 != null)
            {
                m_lblConstant2.Dispose();
                m_lblConstant2 = null;
            }
            if (m_lblConstant6 != null)
            {
                m_lblConstant6.Dispose();
                m_lblConstant6 = null;
            }
            if (m_lblConstant3 != null)
            {
                m_lblConstant3.Dispose();
                m_lblConstant3 = null;
            }
            if (m_txtBoxDDDLong != null)
            {
                m_txtBoxDDDLong.Dispose();
                m_txtBoxDDDLong = null;
            }
            if (m_txtBoxDDDLat != null)
            {
                m_txtBoxDDDLat.Dispose();
                m_txtBoxDDDLat = null;
            }
            if (m_btnOK != null)
            {
                m_btnOK.Dispose();
                m_btnOK = null;
            }
            if (m_btnCancel != null)
            {
                m_btnCancel.Dispose();
                m_btnCancel = null;
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DllGoogleMapViewerMan.GoogleModifyForm));
            this.m_lblName = new System.Windows.Forms.Label();
            this.m_txtBoxName = new CommonCustomControlLib.CustomTextBoxEx();
            this.m_lblPos = new System.Windows.Forms.Label();
            this.m_radioDMS = new CommonCustomControlLib.CustomRadioButtonEx();
            this.m_radioDDD = new CommonCustomControlLib.CustomRadioButtonEx();
            this.m_panelDMS = new System.Windows.Forms.Panel();
            this.m_lblConstant6 = new System.Windows.Forms.Label();
            this.m_lblConstant3 = new System.Windows.Forms.Label();
            this.m_lblConstant2 = new System.Windows.Forms.Label();
            this.m_lblConstant5 = new System.Windows.Forms.Label();
            this.m_lblConstant4 = new System.Windows.Forms.Label();
            this.m_lblConstant1 = new System.Windows.Forms.Label();
            this.m_txtBoxDMSLong3 = new CommonCustomControlLib.CustomTextBoxEx();
            this.m_txtBoxDMSLat3 = new CommonCustomControlLib.CustomTextBoxEx();
            this.m_txtBoxDMSLong2 = new CommonCustomControlLib.CustomTextBoxEx();
            this.m_txtBoxDMSLat2 = new CommonCustomControlLib.CustomTextBoxEx();
            this.m_txtBoxDMSLong1 = new CommonCustomControlLib.CustomTextBoxEx();
            this.m_txtBoxDMSLat1 = new CommonCustomControlLib.CustomTextBoxEx();
            this.m_comboBoxLong = new CommonCustomControlLib.CustomComboBoxEx();
            this.m_ComboBoxLat = new CommonCustomControlLib.CustomComboBoxEx();
            this.m_lblDMSLong = new System.Windows.Forms.Label();
            this.m_lblDMSlat = new System.Windows.Forms.Label();
            this.m_panelDDD = new System.Windows.Forms.Panel();
            this.m_txtBoxDDDLong = new CommonCustomControlLib.CustomTextBoxEx();
            this.m_txtBoxDDDLat = new CommonCustomControlLib.CustomTextBoxEx();
            this.m_lblDDDLong = new System.Windows.Forms.Label();
            this.m_lblDDDLat = new System.Windows.Forms.Label();
            this.m_btnOK = new CommonCustomControlLib.CustomTextButtonEx();
            this.m_btnCancel = new CommonCustomControlLib.CustomTextButtonEx();
            this.FormHeader.SuspendLayout();
            this.FormBody.SuspendLayout();
            this.m_panelDMS.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_comboBoxLong)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ComboBoxLat)).BeginInit();
            this.m_panelDDD.SuspendLayout();
            this.SuspendLayout();
            // 
            // FormHeader
            // 
            this.FormHeader.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("FormHeader.BackgroundImage")));
            this.FormHeader.Location = new System.Drawing.Point(0, 0);
            this.FormHeader.Size = new System.Drawing.Size(466, 29);
            // 
            // FormBody
            // 
            this.FormBody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(216)))), ((int)(((byte)(216)))));
            this.FormBody.Controls.Add(this.m_btnCancel);
            this.FormBody.Controls.Add(this.m_btnOK);
            this.FormBody.Controls.Add(this.m_panelDDD);
            this.FormBody.Controls.Add(this.m_panelDMS);
            this.FormBody.Controls.Add(this.m_radioDDD);
            this.FormBody.Controls.Add(this.m_radioDMS);
            this.FormBody.Controls.Add(this.m_lblPos);
            this.FormBody.Controls.Add(this.m_txtBoxName);
            this.FormBody.Controls.Add(this.m_lblName);
            this.FormBody.Location = new System.Drawing.Point(0, 29);
            this.FormBody.Size = new System.Drawing.Size(466, 214);
            // 
            // CloseButton
            // 
            this.CloseButton.Location = new System.Drawing.Point(439, 5);
            // 
            // MaximizeButton
            // 
            this.MaximizeButton.Location = new System.Drawing.Point(418, 5);
            this.MaximizeButton.Size = new System.Drawing.Size(17, 20);
            this.MaximizeButton.Visible = false;
            // 
            // RestoreButton
            // 
            this.RestoreButton.Location = new System.Drawing.Point(418, 5);
            this.RestoreButton.Size = new System.Drawing.Size(17, 21);
            // 
            // MinimizeButton
            // 
            this.MinimizeButton.Location = new System.Drawing.Point(418, 5);
            this.MinimizeButton.Size = new System.Drawing.Size(17, 20);
            // 
            // m_lblName
            // 
            this.m_lblName.AutoSize = true;
            this.m_lblName.Location = new System.Drawing.Point(28, 28);
            this.m_lblName.Name = "m_lblName";
            this.m_lblName.Size = new System.Drawing.Size(31, 14);
            this.m_lblName.TabIndex = 0;
            this.m_lblName.Text = "이름";
            // 
            // m_txtBoxName
            // 
            this.m_txtBoxName.BackAlpha = ((ushort)(10));
            this.m_txtBoxName.CharacterSet = "";
            this.m_txtBoxName.HorizontalMargin = 3;
            this.m_txtBoxName.Location = new System.Drawing.Point(72, 19);
            this.m_txtBoxName.MaxLength = 64;
            this.m_txtBoxName.MultiLine = false;
            this.m_txtBoxName.Name = "m_txtBoxName";
            this.m_txtBoxName.PasswordChar = '\0';
            this.m_txtBoxName.ReadOnly = false;
            this.m_txtBoxName.ShortcutsEnabled = true;
            this.m_txtBoxName.Size = new System.Drawing.Size(357, 23);
            this.m_txtBoxName.Style = CommonCustomControlLib.CustomTextBox.ControlStyle.Style1;
            this.m_txtBoxName.TabIndex = 1;
            this.m_txtBoxName.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtBoxName.UpperCaseOnly = false;
            this.m_txtBoxName.UseSystemPasswordChar = false;
            // 
            // m_lblPos
            // 
            this.m_lblPos.AutoSize = true;
            this.m_lblPos.Location = new System.Drawing.Point(28, 68);
            this.m_lblPos.Name = "m_lblPos";
            this.m_lblPos.Size = new System.Drawing.Size(31, 14);
            this.m_lblPos.TabIndex = 2;
            this.m_lblPos.Text = "위치";
            // 
            // m_radioDMS
            // 
            this.m_radioDMS.AutoSize = true;
            this.m_radioDMS.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_radioDMS.Location = new System.Drawing.Point(72, 66);
            this.m_radioDMS.Name = "m_radioDMS";
            this.m_radioDMS.Size = new System.Drawing.Size(116, 18);
            this.m_radioDMS.Style = CommonCustomControlLib.CustomRadioButton.RadioButtonStyle.Style1;
            this.m_radioDMS.TabIndex = 3;
            this.m_radioDMS.TabStop = true;
            this.m_radioDMS.Text = "위도/경도 (DMS)";
            this.m_radioDMS.UseVisualStyleBackColor = true;
            this.m_radioDMS.CheckedChanged += new System.EventHandler(this.RadioDMS_CheckedChanged);
            // 
            // m_radioDDD
            // 
            this.m_radioDDD.AutoSize = true;
            this.m_radioDDD.Font = new System.Drawing.Font("Tahoma", 9F);
            this.m_radioDDD.Location = new System.Drawing.Point(230, 68);
            this.m_radioDDD.Name = "m_radioDDD";
            this.m_radioDDD.Size = new System.Drawing.Size(116, 18);
            this.m_radioDDD.Style = CommonCustomControlLib.CustomRadioButton.RadioButtonStyle.Style1;
            this.m_radioDDD.TabIndex = 4;
            this.m_radioDDD.TabStop = true;
            this.m_radioDDD.Text = "위도/경도 (DDD)";
            this.m_radioDDD.UseVisualStyleBackColor = true;
            this.m_radioDDD.CheckedChanged += new System.EventHandler(this.RadioDDD_CheckedChanged);
            // 
            // m_panelDMS
            // 
            this.m_panelDMS.Controls.Add(this.m_lblConstant6);
            this.m_panelDMS.Controls.Add(this.m_lblConstant3);
            this.m_panelDMS.Controls.Add(this.m_lblConstant2);
            this.m_panelDMS.Controls.Add(this.m_lblConstant5);
            this.m_panelDMS.Controls.Add(this.m_lblConstant4);
            this.m_panelDMS.Controls.Add(this.m_lblConstant1);
            this.m_panelDMS.Controls.Add(this.m_txtBoxDMSLong3);
            this.m_panelDMS.Controls.Add(this.m_txtBoxDMSLat3);
            this.m_panelDMS.Controls.Add(this.m_txtBoxDMSLong2);
            this.m_panelDMS.Controls.Add(this.m_txtBoxDMSLat2);
            this.m_panelDMS.Controls.Add(this.m_txtBoxDMSLong1);
            this.m_panelDMS.Controls.Add(this.m_txtBoxDMSLat1);
            this.m_panelDMS.Controls.Add(this.m_comboBoxLong);
            this.m_panelDMS.Controls.Add(this.m_ComboBoxLat);
            this.m_panelDMS.Controls.Add(this.m_lblDMSLong);
            this.m_panelDMS.Controls.Add(this.m_lblDMSlat);
            this.m_panelDMS.Location = new System.Drawing.Point(31, 92);
            this.m_panelDMS.Name = "m_panelDMS";
            this.m_panelDMS.Size = new System.Drawing.Size(423, 80);
            this.m_panelDMS.TabIndex = 5;
            // 
            // m_lblConstant6
            // 
            this.m_lblConstant6.AutoSize = true;
            this.m_lblConstant6.Location = new System.Drawing.Point(400, 45);
            this.m_lblConstant6.Name = "m_lblConstant6";
            this.m_lblConstant6.Size = new System.Drawing.Size(13, 14);
            this.m_lblConstant6.TabIndex = 15;
            this.m_lblConstant6.Text = "″";
            // 
            // m_lblConstant3
            // 
            this.m_lblConstant3.AutoSize = true;
            this.m_lblConstant3.Location = new System.Drawing.Point(400, 14);
            this.m_lblConstant3.Name = "m_lblConstant3";
            this.m_lblConstant3.Size = new System.Drawing.Size(13, 14);
            this.m_lblConstant3.TabIndex = 14;
            this.m_lblConstant3.Text = "″";
            // 
            // m_lblConstant2
            // 
            this.m_lblConstant2.AutoSize = true;
            this.m_lblConstant2.Location = new System.Drawing.Point(321, 13);
            this.m_lblConstant2.Name = "m_lblConstant2";
            this.m_lblConstant2.Size = new System.Drawing.Size(10, 14);
            this.m_lblConstant2.TabIndex = 13;
            this.m_lblConstant2.Text = "'";
            // 
            // m_lblConstant5
            // 
            this.m_lblConstant5.AutoSize = true;
            this.m_lblConstant5.Location = new System.Drawing.Point(321, 42);
            this.m_lblConstant5.Name = "m_lblConstant5";
            this.m_lblConstant5.Size = new System.Drawing.Size(10, 14);
            this.m_lblConstant5.TabIndex = 12;
            this.m_lblConstant5.Text = "'";
            // 
            // m_lblConstant4
            // 
            this.m_lblConstant4.AutoSize = true;
            this.m_lblConstant4.Location = new System.Drawing.Point(242, 45);
            this.m_lblConstant4.Name = "m_lblConstant4";
            this.m_lblConstant4.Size = new System.Drawing.Size(13, 14);
            this.m_lblConstant4.TabIndex = 11;
            this.m_lblConstant4.Text = "°";
            // 
            // m_lblConstant1
            // 
            this.m_lblConstant1.AutoSize = true;
            this.m_lblConstant1.Location = new System.Drawing.Point(242, 13);
            this.m_lblConstant1.Name = "m_lblConstant1";
            this.m_lblConstant1.Size = new System.Drawing.Size(13, 14);
            this.m_lblConstant1.TabIndex = 10;
            this.m_lblConstant1.Text = "°";
            // 
            // m_txtBoxDMSLong3
            // 
            this.m_txtBoxDMSLong3.BackAlpha = ((ushort)(10));
            this.m_txtBoxDMSLong3.CharacterSet = "";
            this.m_txtBoxDMSLong3.DigitOnly = true;
            this.m_txtBoxDMSLong3.HorizontalMargin = 3;
            this.m_txtBoxDMSLong3.Location = new System.Drawing.Point(337, 41);
            this.m_txtBoxDMSLong3.MaxLength = 32767;
            this.m_txtBoxDMSLong3.MultiLine = false;
            this.m_txtBoxDMSLong3.Name = "m_txtBoxDMSLong3";
            this.m_txtBoxDMSLong3.PasswordChar = '\0';
            this.m_txtBoxDMSLong3.ReadOnly = false;
            this.m_txtBoxDMSLong3.ShortcutsEnabled = true;
            this.m_txtBoxDMSLong3.Size = new System.Drawing.Size(61, 23);
            this.m_txtBoxDMSLong3.Style = CommonCustomControlLib.CustomTextBox.ControlStyle.Style1;
            this.m_txtBoxDMSLong3.TabIndex = 3;
            this.m_txtBoxDMSLong3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtBoxDMSLong3.UpperCaseOnly = false;
            this.m_txtBoxDMSLong3.UseSystemPasswordChar = false;
            // 
            // m_txtBoxDMSLat3
            // 
            this.m_txtBoxDMSLat3.BackAlpha = ((ushort)(10));
            this.m_txtBoxDMSLat3.CharacterSet = "";
            this.m_txtBoxDMSLat3.DigitOnly = true;
            this.m_txtBoxDMSLat3.HorizontalMargin = 3;
            this.m_txtBoxDMSLat3.Location = new System.Drawing.Point(337, 10);
            this.m_txtBoxDMSLat3.MaxLength = 32767;
            this.m_txtBoxDMSLat3.MultiLine = false;
            this.m_txtBoxDMSLat3.Name = "m_txtBoxDMSLat3";
            this.m_txtBoxDMSLat3.PasswordChar = '\0';
            this.m_txtBoxDMSLat3.ReadOnly = false;
            this.m_txtBoxDMSLat3.ShortcutsEnabled = true;
            this.m_txtBoxDMSLat3.Size = new System.Drawing.Size(61, 23);
            this.m_txtBoxDMSLat3.Style = CommonCustomControlLib.CustomTextBox.ControlStyle.Style1;
            this.m_txtBoxDMSLat3.TabIndex = 3;
            this.m_txtBoxDMSLat3.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtBoxDMSLat3.UpperCaseOnly = false;
            this.m_txtBoxDMSLat3.UseSystemPasswordChar = false;
            // 
            // m_txtBoxDMSLong2
            // 
            this.m_txtBoxDMSLong2.BackAlpha = ((ushort)(10));
            this.m_txtBoxDMSLong2.CharacterSet = "";
            this.m_txtBoxDMSLong2.DigitOnly = true;
            this.m_txtBoxDMSLong2.HorizontalMargin = 3;
            this.m_txtBoxDMSLong2.Location = new System.Drawing.Point(257, 41);
            this.m_txtBoxDMSLong2.MaxLength = 32767;
            this.m_txtBoxDMSLong2.MultiLine = false;
            this.m_txtBoxDMSLong2.Name = "m_txtBoxDMSLong2";
            this.m_txtBoxDMSLong2.PasswordChar = '\0';
            this.m_txtBoxDMSLong2.ReadOnly = false;
            this.m_txtBoxDMSLong2.ShortcutsEnabled = true;
            this.m_txtBoxDMSLong2.Size = new System.Drawing.Size(61, 23);
            this.m_txtBoxDMSLong2.Style = CommonCustomControlLib.CustomTextBox.ControlStyle.Style1;
            this.m_txtBoxDMSLong2.TabIndex = 3;
            this.m_txtBoxDMSLong2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtBoxDMSLong2.UpperCaseOnly = false;
            this.m_txtBoxDMSLong2.UseSystemPasswordChar = false;
            // 
            // m_txtBoxDMSLat2
            // 
            this.m_txtBoxDMSLat2.BackAlpha = ((ushort)(10));
            this.m_txtBoxDMSLat2.CharacterSet = "";
            this.m_txtBoxDMSLat2.DigitOnly = true;
            this.m_txtBoxDMSLat2.HorizontalMargin = 3;
            this.m_txtBoxDMSLat2.Location = new System.Drawing.Point(257, 10);
            this.m_txtBoxDMSLat2.MaxLength = 32767;
            this.m_txtBoxDMSLat2.MultiLine = false;
            this.m_txtBoxDMSLat2.Name = "m_txtBoxDMSLat2";
            this.m_txtBoxDMSLat2.PasswordChar = '\0';
            this.m_txtBoxDMSLat2.ReadOnly = false;
            this.m_txtBoxDMSLat2.ShortcutsEnabled = true;
            this.m_txtBoxDMSLat2.Size = new System.Drawing.Size(61, 23);
            this.m_txtBoxDMSLat2.Style = CommonCustomControlLib.CustomTextBox.ControlStyle.Style1;
            this.m_txtBoxDMSLat2.TabIndex = 3;
            this.m_txtBoxDMSLat2.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtBoxDMSLat2.UpperCaseOnly = false;
            this.m_txtBoxDMSLat2.UseSystemPasswordChar = false;
            // 
            // m_txtBoxDMSLong1
            // 
            this.m_txtBoxDMSLong1.BackAlpha = ((ushort)(10));
            this.m_txtBoxDMSLong1.CharacterSet = "";
            this.m_txtBoxDMSLong1.DigitOnly = true;
            this.m_txtBoxDMSLong1.HorizontalMargin = 3;
            this.m_txtBoxDMSLong1.Location = new System.Drawing.Point(180, 41);
            this.m_txtBoxDMSLong1.MaxLength = 32767;
            this.m_txtBoxDMSLong1.MultiLine = false;
            this.m_txtBoxDMSLong1.Name = "m_txtBoxDMSLong1";
            this.m_txtBoxDMSLong1.PasswordChar = '\0';
            this.m_txtBoxDMSLong1.ReadOnly = false;
            this.m_txtBoxDMSLong1.ShortcutsEnabled = true;
            this.m_txtBoxDMSLong1.Size = new System.Drawing.Size(61, 23);
            this.m_txtBoxDMSLong1.Style = CommonCustomControlLib.CustomTextBox.ControlStyle.Style1;
            this.m_txtBoxDMSLong1.TabIndex = 3;
            this.m_txtBoxDMSLong1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtBoxDMSLong1.UpperCaseOnly = false;
            this.m_txtBoxDMSLong1.UseSystemPasswordChar = false;
            // 
            // m_txtBoxDMSLat1
            // 
            this.m_txtBoxDMSLat1.BackAlpha = ((ushort)(10));
            this.m_txtBoxDMSLat1.CharacterSet = "";
            this.m_txtBoxDMSLat1.DigitOnly = true;
            this.m_txtBoxDMSLat1.HorizontalMargin = 3;
            this.m_txtBoxDMSLat1.Location = new System.Drawing.Point(180, 10);
            this.m_txtBoxDMSLat1.MaxLength = 32767;
            this.m_txtBoxDMSLat1.MultiLine = false;
            this.m_txtBoxDMSLat1.Name = "m_txtBoxDMSLat1";
            this.m_txtBoxDMSLat1.PasswordChar = '\0';
            this.m_txtBoxDMSLat1.ReadOnly = false;
            this.m_txtBoxDMSLat1.ShortcutsEnabled = true;
            this.m_txtBoxDMSLat1.Size = new System.Drawing.Size(61, 23);
            this.m_txtBoxDMSLat1.Style = CommonCustomControlLib.CustomTextBox.ControlStyle.Style1;
            this.m_txtBoxDMSLat1.TabIndex = 2;
            this.m_txtBoxDMSLat1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtBoxDMSLat1.UpperCaseOnly = false;
            this.m_txtBoxDMSLat1.UseSystemPasswordChar = false;
            // 
            // m_comboBoxLong
            // 
            this.m_comboBoxLong.BackgroundImageSet = new System.Drawing.Image[] {
                ((System.Drawing.Image)(resources.GetObject("m_comboBoxLong.BackgroundImageSet"))),
                ((System.Drawing.Image)(resources.GetObject("m_comboBoxLong.BackgroundImageSet1")))};
            this.m_comboBoxLong.Direction = CommonCustomControlLib.CustomComboBox.ControlDirection.Direction1;
            this.m_comboBoxLong.DropDownAreaImageSet = new System.Drawing.Image[] {
                null,
                ((System.Drawing.Image)(resources.GetObject("m_comboBoxLong.DropDownAreaImageSet")))};
            this.m_comboBoxLong.DropDownListColor = new System.Drawing.Color[] {
                System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(177)))), ((int)(((byte)(177))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(141)))), ((int)(((byte)(226)))))};
            this.m_comboBoxLong.EditAbleIndex = 0;
            this.m_comboBoxLong.ForeColorSet = new System.Drawing.Color[] {
                System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))))};
            this.m_comboBoxLong.HorizontalMargin = 10;
            this.m_comboBoxLong.Location = new System.Drawing.Point(60, 39);
            this.m_comboBoxLong.Name = "m_comboBoxLong";
            this.m_comboBoxLong.nMaxDefaultViewer = 0;
            this.m_comboBoxLong.ScrollAreaImage = ((System.Drawing.Image)(resources.GetObject("m_comboBoxLong.ScrollAreaImage")));
            this.m_comboBoxLong.SearchEnabled = true;
            this.m_comboBoxLong.SelectedIndex = 0;
            this.m_comboBoxLong.Size = new System.Drawing.Size(100, 23);
            this.m_comboBoxLong.Style = CommonCustomControlLib.CustomComboBox.ControlStyle.Style2;
            this.m_comboBoxLong.TabIndex = 9;
            this.m_comboBoxLong.TabStop = false;
            this.m_comboBoxLong.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("m_comboBoxLong.ThumbBottomImage")));
            this.m_comboBoxLong.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("m_comboBoxLong.ThumbBottomSpanImage")));
            this.m_comboBoxLong.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("m_comboBoxLong.ThumbMiddleImage")));
            this.m_comboBoxLong.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("m_comboBoxLong.ThumbTopImage")));
            this.m_comboBoxLong.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("m_comboBoxLong.ThumbTopSpanImage")));
            // 
            // m_ComboBoxLat
            // 
            this.m_ComboBoxLat.BackgroundImageSet = new System.Drawing.Image[] {
                ((System.Drawing.Image)(resources.GetObject("m_ComboBoxLat.BackgroundImageSet"))),
                ((System.Drawing.Image)(resources.GetObject("m_ComboBoxLat.BackgroundImageSet1")))};
            this.m_ComboBoxLat.Direction = CommonCustomControlLib.CustomComboBox.ControlDirection.Direction1;
            this.m_ComboBoxLat.DropDownAreaImageSet = new System.Drawing.Image[] {
                null,
                ((System.Drawing.Image)(resources.GetObject("m_ComboBoxLat.DropDownAreaImageSet")))};
            this.m_ComboBoxLat.DropDownListColor = new System.Drawing.Color[] {
                System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(205))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(177)))), ((int)(((byte)(177)))), ((int)(((byte)(177))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(220))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(31)))), ((int)(((byte)(141)))), ((int)(((byte)(226)))))};
            this.m_ComboBoxLat.EditAbleIndex = 0;
            this.m_ComboBoxLat.ForeColorSet = new System.Drawing.Color[] {
                System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0))))),
                System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))))};
            this.m_ComboBoxLat.HorizontalMargin = 10;
            this.m_ComboBoxLat.Location = new System.Drawing.Point(60, 8);
            this.m_ComboBoxLat.Name = "m_ComboBoxLat";
            this.m_ComboBoxLat.nMaxDefaultViewer = 0;
            this.m_ComboBoxLat.ScrollAreaImage = ((System.Drawing.Image)(resources.GetObject("m_ComboBoxLat.ScrollAreaImage")));
            this.m_ComboBoxLat.SearchEnabled = true;
            this.m_ComboBoxLat.SelectedIndex = 0;
            this.m_ComboBoxLat.Size = new System.Drawing.Size(100, 25);
            this.m_ComboBoxLat.Style = CommonCustomControlLib.CustomComboBox.ControlStyle.Style2;
            this.m_ComboBoxLat.TabIndex = 8;
            this.m_ComboBoxLat.TabStop = false;
            this.m_ComboBoxLat.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("m_ComboBoxLat.ThumbBottomImage")));
            this.m_ComboBoxLat.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("m_ComboBoxLat.ThumbBottomSpanImage")));
            this.m_ComboBoxLat.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("m_ComboBoxLat.ThumbMiddleImage")));
            this.m_ComboBoxLat.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("m_ComboBoxLat.ThumbTopImage")));
            this.m_ComboBoxLat.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("m_ComboBoxLat.ThumbTopSpanImage")));
            // 
            // m_lblDMSLong
            // 
            this.m_lblDMSLong.AutoSize = true;
            this.m_lblDMSLong.Location = new System.Drawing.Point(16, 43);
            this.m_lblDMSLong.Name = "m_lblDMSLong";
            this.m_lblDMSLong.Size = new System.Drawing.Size(31, 14);
            this.m_lblDMSLong.TabIndex = 7;
            this.m_lblDMSLong.Text = "경도";
            // 
            // m_lblDMSlat
            // 
            this.m_lblDMSlat.AutoSize = true;
            this.m_lblDMSlat.Location = new System.Drawing.Point(16, 12);
            this.m_lblDMSlat.Name = "m_lblDMSlat";
            this.m_lblDMSlat.Size = new System.Drawing.Size(31, 14);
            this.m_lblDMSlat.TabIndex = 7;
            this.m_lblDMSlat.Text = "위도";
            // 
            // m_panelDDD
            // 
            this.m_panelDDD.Controls.Add(this.m_txtBoxDDDLong);
            this.m_panelDDD.Controls.Add(this.m_txtBoxDDDLat);
            this.m_panelDDD.Controls.Add(this.m_lblDDDLong);
            this.m_panelDDD.Controls.Add(this.m_lblDDDLat);
            this.m_panelDDD.Location = new System.Drawing.Point(31, 90);
            this.m_panelDDD.Name = "m_panelDDD";
            this.m_panelDDD.Size = new System.Drawing.Size(382, 82);
            this.m_panelDDD.TabIndex = 6;
            // 
            // m_txtBoxDDDLong
            // 
            this.m_txtBoxDDDLong.BackAlpha = ((ushort)(10));
            this.m_txtBoxDDDLong.CharacterSet = "";
            this.m_txtBoxDDDLong.DigitOnly = true;
            this.m_txtBoxDDDLong.HorizontalMargin = 3;
            this.m_txtBoxDDDLong.Location = new System.Drawing.Point(52, 48);
            this.m_txtBoxDDDLong.MaxLength = 32767;
            this.m_txtBoxDDDLong.MultiLine = false;
            this.m_txtBoxDDDLong.Name = "m_txtBoxDDDLong";
            this.m_txtBoxDDDLong.PasswordChar = '\0';
            this.m_txtBoxDDDLong.ReadOnly = false;
            this.m_txtBoxDDDLong.ShortcutsEnabled = true;
            this.m_txtBoxDDDLong.Size = new System.Drawing.Size(200, 23);
            this.m_txtBoxDDDLong.Style = CommonCustomControlLib.CustomTextBox.ControlStyle.Style1;
            this.m_txtBoxDDDLong.TabIndex = 2;
            this.m_txtBoxDDDLong.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtBoxDDDLong.UpperCaseOnly = false;
            this.m_txtBoxDDDLong.UseSystemPasswordChar = false;
            // 
            // m_txtBoxDDDLat
            // 
            this.m_txtBoxDDDLat.BackAlpha = ((ushort)(10));
            this.m_txtBoxDDDLat.CharacterSet = "";
            this.m_txtBoxDDDLat.DigitOnly = true;
            this.m_txtBoxDDDLat.HorizontalMargin = 3;
            this.m_txtBoxDDDLat.Location = new System.Drawing.Point(52, 10);
            this.m_txtBoxDDDLat.MaxLength = 32767;
            this.m_txtBoxDDDLat.MultiLine = false;
            this.m_txtBoxDDDLat.Name = "m_txtBoxDDDLat";
            this.m_txtBoxDDDLat.PasswordChar = '\0';
            this.m_txtBoxDDDLat.ReadOnly = false;
            this.m_txtBoxDDDLat.ShortcutsEnabled = true;
            this.m_txtBoxDDDLat.Size = new System.Drawing.Size(200, 23);
            this.m_txtBoxDDDLat.Style = CommonCustomControlLib.CustomTextBox.ControlStyle.Style1;
            this.m_txtBoxDDDLat.TabIndex = 2;
            this.m_txtBoxDDDLat.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.m_txtBoxDDDLat.UpperCaseOnly = false;
            this.m_txtBoxDDDLat.UseSystemPasswordChar = false;
            // 
            // m_lblDDDLong
            // 
            this.m_lblDDDLong.AutoSize = true;
            this.m_lblDDDLong.Location = new System.Drawing.Point(8, 48);
            this.m_lblDDDLong.Name = "m_lblDDDLong";
            this.m_lblDDDLong.Size = new System.Drawing.Size(31, 14);
            this.m_lblDDDLong.TabIndex = 8;
            this.m_lblDDDLong.Text = "경도";
            // 
            // m_lblDDDLat
            // 
            this.m_lblDDDLat.AutoSize = true;
            this.m_lblDDDLat.Location = new System.Drawing.Point(8, 19);
            this.m_lblDDDLat.Name = "m_lblDDDLat";
            this.m_lblDDDLat.Size = new System.Drawing.Size(31, 14);
            this.m_lblDDDLat.TabIndex = 7;
            this.m_lblDDDLat.Text = "위도";
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnOK.ButtonState = CommonCustomControlLib.CustomTextButton.STATE_TYPE.STATE_NORMAL;
            this.m_btnOK.ButtonToggled = false;
            this.m_btnOK.Location = new System.Drawing.Point(106, 179);
            this.m_btnOK.ManualStateChange = false;
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new System.Drawing.Size(85, 30);
            this.m_btnOK.Style = CommonCustomControlLib.CustomButton.ControlStyle.Style1;
            this.m_btnOK.TabIndex = 7;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.TextBounds = new System.Drawing.Rectangle(0, 5, 20, 15);
            this.m_btnOK.TransparentColor = System.Drawing.Color.Empty;
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.m_btnCancel.ButtonState = CommonCustomControlLib.CustomTextButton.STATE_TYPE.STATE_NORMAL;
            this.m_btnCancel.ButtonToggled = false;
            this.m_btnCancel.Location = new System.Drawing.Point(276, 179);
            this.m_btnCancel.ManualStateChange = false;
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new System.Drawing.Size(94, 30);
            this.m_btnCancel.Style = CommonCustomControlLib.CustomButton.ControlStyle.Style1;
            this.m_btnCancel.TabIndex = 8;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.TextBounds = new System.Drawing.Rectangle(0, 5, 39, 15);
            this.m_btnCancel.TransparentColor = System.Drawing.Color.Empty;
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            // 
            // GoogleModifyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(466, 243);
            this.CloseButtonImageSet = ((System.Drawing.Image)(resources.GetObject("$this.CloseButtonImageSet")));
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GoogleModifyForm";
            this.Text = "GoogleModifyForm";
            this.FormHeader.ResumeLayout(false);
            this.FormBody.ResumeLayout(false);
            this.FormBody.PerformLayout();
            this.m_panelDMS.ResumeLayout(false);
            this.m_panelDMS.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_comboBoxLong)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_ComboBoxLat)).EndInit();
            this.m_panelDDD.ResumeLayout(false);
            this.m_panelDDD.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private Label m_lblName;
        private Label m_lblPos;
        private CustomTextBoxEx m_txtBoxName;
        private CustomRadioButtonEx m_radioDDD;
        private CustomRadioButtonEx m_radioDMS;
        private Panel m_panelDDD;
        private Panel m_panelDMS;
        private Label m_lblDDDLong;
        private Label m_lblDDDLat;
        private Label m_lblDMSLong;
        private Label m_lblDMSlat;
        private CustomComboBoxEx m_ComboBoxLat;
        private CustomComboBoxEx m_comboBoxLong;
        private CustomTextBoxEx m_txtBoxDMSLong3;
        private CustomTextBoxEx m_txtBoxDMSLat3;
        private CustomTextBoxEx m_txtBoxDMSLong2;
        private CustomTextBoxEx m_txtBoxDMSLat2;
        private CustomTextBoxEx m_txtBoxDMSLong1;
        private CustomTextBoxEx m_txtBoxDMSLat1;
        private Label m_lblConstant1;
        private Label m_lblConstant5;
        private Label m_lblConstant4;
        private Label m_lblConstant2;
        private Label m_lblConstant6;
        private Label m_lblConstant3;
        private CustomTextBoxEx m_txtBoxDDDLong;
        private CustomTextBoxEx m_txtBoxDDDLat;
        private CustomTextButtonEx m_btnOK;
        private CustomTextButtonEx m_btnCancel;
    }
}
