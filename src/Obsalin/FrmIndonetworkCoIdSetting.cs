/*
 * Provides a two-tab settings dialog that edits the AppSettings held in an AppSession: login, a
 * save-only-with-phone option, delay ranges, the phone format, phone initials and blocked URLs.
 * Load copies Session.Cfg into the controls with SetCfg and only then sets SdhInit, so the change
 * handlers fired by that copy do not rebuild the phone preview early. Some handlers write to
 * Session.Cfg at once: the phone format, the phone initials (through SetFilterPhoneInitial) and
 * the checkbox. The OK handler writes the rest, converts the delays to numbers and stamps
 * Session.LastUpdate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Sunny.UI;

namespace Obsalin
{
    public partial class FrmIndonetworkCoIdSetting : Sunny.UI.UIEditForm
    {
        /// <summary>
        /// Shared session whose Cfg is both the source shown on Load and the target of every edit.
        /// </summary>
        private AppSession Session;

        /// <summary>
        /// False until Load has filled the controls, so the handlers that fire during that fill
        /// skip SetFilterPhoneInitial.
        /// </summary>
        private bool SdhInit = false;

        private System.ComponentModel.IContainer components = null;
        private Sunny.UI.UITabControl Tab1;
        private System.Windows.Forms.TabPage TabOptions;
        private System.Windows.Forms.TabPage TabFilters;
        private Sunny.UI.UITextBox FilterUrls;
        private Sunny.UI.UILabel LblFilterUrls;
        private Sunny.UI.UILabel LblSecond1;
        private Sunny.UI.UITextBox IntervalListMin;
        private Sunny.UI.UILabel LblIntervalList;
        private Sunny.UI.UILabel uiLabel11;
        private Sunny.UI.UITextBox IntervalListMax;
        private Sunny.UI.UILabel uiLabel7;
        private Sunny.UI.UITextBox IntervalNextPageMax;
        private Sunny.UI.UILabel LblSecond2;
        private Sunny.UI.UITextBox IntervalNextPageMin;
        private Sunny.UI.UILabel LblIntervalNextPage;
        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UITextBox IntervalDetailMax;
        private Sunny.UI.UILabel LblSecond3;
        private Sunny.UI.UITextBox IntervalDetailMin;
        private Sunny.UI.UILabel LblIntervalDetail;
        private Sunny.UI.UISymbolButton BtnReset;
        private Sunny.UI.UITextBox Password;
        private Sunny.UI.UILabel LblPassword;
        private Sunny.UI.UITextBox Username;
        private Sunny.UI.UILabel LblUsername;
        private Sunny.UI.UILabel LblLogin;
        private Sunny.UI.UILabel LblInterval;
        private Sunny.UI.UILabel LblOptions;
        private Sunny.UI.UICheckBox IsSaveOnlyHasPhone;
        private Sunny.UI.UILabel FilterPhoneInitialInfo;
        private Sunny.UI.UITextBox FilterPhoneInitial;
        private Sunny.UI.UILabel LblPhoneFormat;
        private Sunny.UI.UILabel LblFilterPhoneInitial;
        private Sunny.UI.UIComboBox PhoneFormat;

        /// <summary>
        /// Builds every control in code, places them on the two tab pages, and hooks up the event
        /// handlers once all controls exist.
        /// </summary>
        private void InitializeComponent()
        {
            Tab1 = new UITabControl { Name = "Tab1", Location = new Point(10, 10), Size = new Size(580, 380) };
            TabOptions = new TabPage { Name = "TabOptions" };
            TabFilters = new TabPage { Name = "TabFilters" };
            LblLogin = new UILabel { Name = "LblLogin", Location = new Point(10, 10), Size = new Size(300, 23) };
            LblUsername = new UILabel { Name = "LblUsername", Location = new Point(20, 40), Size = new Size(130, 23) };
            Username = new UITextBox { Name = "Username", Location = new Point(160, 40), Size = new Size(200, 23) };
            LblPassword = new UILabel { Name = "LblPassword", Location = new Point(20, 70), Size = new Size(130, 23) };
            Password = new UITextBox { Name = "Password", Location = new Point(160, 70), Size = new Size(200, 23), PasswordChar = '*' };
            LblOptions = new UILabel { Name = "LblOptions", Location = new Point(10, 105), Size = new Size(300, 23) };
            IsSaveOnlyHasPhone = new UICheckBox { Name = "IsSaveOnlyHasPhone", Location = new Point(20, 135), Size = new Size(400, 23) };
            LblInterval = new UILabel { Name = "LblInterval", Location = new Point(10, 170), Size = new Size(300, 23) };
            LblIntervalList = new UILabel { Name = "LblIntervalList", Location = new Point(20, 200), Size = new Size(130, 23) };
            IntervalListMin = new UITextBox { Name = "IntervalListMin", Location = new Point(160, 200), Size = new Size(50, 23) };
            uiLabel11 = new UILabel { Name = "uiLabel11", Location = new Point(215, 200), Size = new Size(20, 23), Text = "-" };
            IntervalListMax = new UITextBox { Name = "IntervalListMax", Location = new Point(240, 200), Size = new Size(50, 23) };
            LblSecond1 = new UILabel { Name = "LblSecond1", Location = new Point(300, 200), Size = new Size(100, 23) };
            LblIntervalNextPage = new UILabel { Name = "LblIntervalNextPage", Location = new Point(20, 230), Size = new Size(130, 23) };
            IntervalNextPageMin = new UITextBox { Name = "IntervalNextPageMin", Location = new Point(160, 230), Size = new Size(50, 23) };
            uiLabel7 = new UILabel { Name = "uiLabel7", Location = new Point(215, 230), Size = new Size(20, 23), Text = "-" };
            IntervalNextPageMax = new UITextBox { Name = "IntervalNextPageMax", Location = new Point(240, 230), Size = new Size(50, 23) };
            LblSecond2 = new UILabel { Name = "LblSecond2", Location = new Point(300, 230), Size = new Size(100, 23) };
            LblIntervalDetail = new UILabel { Name = "LblIntervalDetail", Location = new Point(20, 260), Size = new Size(130, 23) };
            IntervalDetailMin = new UITextBox { Name = "IntervalDetailMin", Location = new Point(160, 260), Size = new Size(50, 23) };
            uiLabel1 = new UILabel { Name = "uiLabel1", Location = new Point(215, 260), Size = new Size(20, 23), Text = "-" };
            IntervalDetailMax = new UITextBox { Name = "IntervalDetailMax", Location = new Point(240, 260), Size = new Size(50, 23) };
            LblSecond3 = new UILabel { Name = "LblSecond3", Location = new Point(300, 260), Size = new Size(100, 23) };
            BtnReset = new UISymbolButton { Name = "BtnReset", Location = new Point(400, 300), Size = new Size(150, 30) };
            LblPhoneFormat = new UILabel { Name = "LblPhoneFormat", Location = new Point(10, 15), Size = new Size(140, 23), Text = "Phone format" };
            PhoneFormat = new UIComboBox { Name = "PhoneFormat", Location = new Point(160, 15), Size = new Size(250, 23), DropDownStyle = ComboBoxStyle.DropDownList };
            PhoneFormat.Items.AddRange(new object[] { "(+62) 812-3456-7890", "(62) 812-3456-7890", "(0) 812-3456-7890" });
            LblFilterPhoneInitial = new UILabel { Name = "LblFilterPhoneInitial", Location = new Point(10, 50), Size = new Size(140, 23), Text = "Phone initials" };
            FilterPhoneInitial = new UITextBox { Name = "FilterPhoneInitial", Location = new Point(160, 50), Size = new Size(250, 23) };
            FilterPhoneInitialInfo = new UILabel { Name = "FilterPhoneInitialInfo", Location = new Point(160, 80), Size = new Size(400, 23) };
            LblFilterUrls = new UILabel { Name = "LblFilterUrls", Location = new Point(10, 115), Size = new Size(540, 23) };
            FilterUrls = new UITextBox { Name = "FilterUrls", Location = new Point(10, 145), Size = new Size(550, 150), Multiline = true };
            TabOptions.Controls.AddRange(new Control[] { LblLogin, LblUsername, Username, LblPassword, Password, LblOptions, IsSaveOnlyHasPhone, LblInterval,
                LblIntervalList, IntervalListMin, uiLabel11, IntervalListMax, LblSecond1, LblIntervalNextPage, IntervalNextPageMin, uiLabel7, IntervalNextPageMax, LblSecond2,
                LblIntervalDetail, IntervalDetailMin, uiLabel1, IntervalDetailMax, LblSecond3, BtnReset });
            TabFilters.Controls.AddRange(new Control[] { LblPhoneFormat, PhoneFormat, LblFilterPhoneInitial, FilterPhoneInitial, FilterPhoneInitialInfo, LblFilterUrls, FilterUrls });
            Tab1.Controls.AddRange(new Control[] { TabOptions, TabFilters });
            Controls.Add(Tab1);
            Name = "FrmIndonetworkCoIdSetting";
            ClientSize = new Size(600, 440);
            Load += FrmIndonetworkCoIdSetting_Load;
            PhoneFormat.SelectedIndexChanged += PhoneFormat_SelectedIndexChanged;
            FilterPhoneInitial.TextChanged += FilterPhoneInitial_TextChanged;
            IsSaveOnlyHasPhone.CheckedChanged += IsSaveOnlyHasPhone_CheckedChanged;
            BtnReset.Click += BtnReset_Click;
            btnOK.Click += btnOK_Click;
        }

        /// <summary>
        /// Copies the form's background onto both tab pages and registers the form in
        /// App.TranslateForms before applying the current translated texts.
        /// </summary>
        public FrmIndonetworkCoIdSetting(AppSession session)
        {
            InitializeComponent();
            Session = session;

            TabOptions.BackColor = this.BackColor;
            TabFilters.BackColor = this.BackColor;

            App.TranslateForms.Add(this);
            TranslateForm();
        }

        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This runs even before SdhInit is set, so selecting an item inside SetCfg already
            // writes it back to Session.Cfg.
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            if (SdhInit) SetFilterPhoneInitial();
        }

        private void FrmIndonetworkCoIdSetting_Load(object sender, EventArgs e)
        {
            SetCfg(Session.Cfg);
            SdhInit = true;
            SetFilterPhoneInitial();
        }

        /// <summary>
        /// Loads default AppSettings into the controls only. Because SdhInit is already true, the
        /// resulting change events also write the format, initials and checkbox into Session.Cfg.
        /// </summary>
        private void BtnReset_Click(object sender, EventArgs e)
        {
            SetCfg(new AppSettings());
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Stage marker reported in the error log: 2 while defaults are filled in, 3 while
            // values are written.
            int no = 0;
            try
            {
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                no = 2;
                // Empty delay boxes get fixed defaults so Convert.ToInt32 below does not fail on
                // blank text.
                if (IntervalListMin.Text == "") IntervalListMin.Text = "5";
                if (IntervalListMax.Text == "") IntervalListMax.Text = "10";
                if (IntervalNextPageMin.Text == "") IntervalNextPageMin.Text = "1";
                if (IntervalNextPageMax.Text == "") IntervalNextPageMax.Text = "3";
                if (IntervalDetailMin.Text == "") IntervalDetailMin.Text = "3";
                if (IntervalDetailMax.Text == "") IntervalDetailMax.Text = "5";
                // Drops a single trailing comma from the URL list.
                if (FilterUrls.Text.Right(1) == ",") FilterUrls.Text = FilterUrls.Text.Left(FilterUrls.Text.Length - 1);


                no = 3;
                // Writes happen in order, so if a later Convert.ToInt32 throws on non-numeric
                // text, the username, password and checkbox are already saved.
                Session.Cfg.Username = Username.Text;
                Session.Cfg.Password = Password.Text.EncryptRSA("");
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;
                
                Session.LastUpdate = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                App.Debug(String.Format("Error {0} FrmOptions/SaveOptions: {1}", no, ex.Message), "FrmOptions/SaveOptions");
                // Setting DialogResult to None keeps the dialog from closing with a result after a
                // failed save.
                DialogResult = DialogResult.None;
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }

        /// <summary>
        /// Fills the controls from cfg without touching Session directly. The password is decrypted
        /// for display and left empty when none is stored. The phone format is selected by exact
        /// text match.
        /// </summary>
        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            Password.Text = string.IsNullOrEmpty(cfg.Password) ? "" : cfg.Password.DecryptRSA("");
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;

            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);

            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;
        }

        /// <summary>
        /// Pulls the display texts from the current CT config. The phone format and phone initials
        /// labels keep the fixed English text set in InitializeComponent.
        /// </summary>
        public void TranslateForm()
        {
            CT CT = BaseConfig<CT>.Current;

            this.Text = CT.Options;
            TabOptions.Text = CT.Options;
            TabFilters.Text = CT.Filters;

            LblLogin.Text = CT.Login;
            LblUsername.Text = CT.Username;
            LblPassword.Text = CT.Password;

            LblOptions.Text = CT.Options;
            IsSaveOnlyHasPhone.Text = CT.IsSaveOnlyHasPhone;

            LblInterval.Text = CT.Interval;
            LblIntervalList.Text = CT.GetList;
            LblIntervalNextPage.Text = CT.NextPage;
            LblIntervalDetail.Text = CT.GetDetail;
            LblSecond1.Text = CT.Seconds;
            LblSecond2.Text = CT.Seconds;
            LblSecond3.Text = CT.Seconds;

            LblFilterUrls.Text = CT.FilterBlockedUrls;
            BtnReset.Text = CT.ResetDefault;
        }

        /// <summary>
        /// Removes underscores from the initials, stores them in Session.Cfg and shows a preview in
        /// FilterPhoneInitialInfo. The preview takes the text between the parentheses of the chosen
        /// format as a prefix, adds it to each ';'-separated initial and ends each part with "=)".
        /// Example: "(+62) 812-3456-7890" with "812;813" gives "+62812=) v +62813=)".
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            string info = "";

            try
            {
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("_", "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                if (!string.IsNullOrEmpty(PhoneFormat.Text) && !string.IsNullOrEmpty(FilterPhoneInitial.Text))
                {
                    string prefix = PhoneFormat.Text.GetBetween("(", ")");

                    if (!string.IsNullOrEmpty(FilterPhoneInitial.Text))
                    {
                        // StringSplitOptions.None keeps empty entries, so a trailing ';' adds a
                        // bare prefix item such as "+62=)".
                        string[] initialsList = FilterPhoneInitial.Text.Split(new[] { ";" }, StringSplitOptions.None);
                        List<string> result = new List<string>();
                        foreach (string initial in initialsList)
                        {
                            result.Add(prefix + initial + "=)");
                        }
                        info = string.Join(" v ", result);
                    }
                }
            }
            catch (Exception ex)
            {
                App.Debug("Error SetFilterPhoneInitial : " + ex.Message, "FrmNetworkCoId/SetFilterPhoneInitial");
            }
            // Runs even after an error, so the translated hint always shows, with an empty preview
            // in that case.
            FilterPhoneInitialInfo.Text = info + " " + BaseConfig<CT>.Current.PhoneInitial;
        }

        /// <summary>
        /// Releases the components container when disposing, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
