/*
 * Drives the settings dialog with xUnit the way the host does. Each dialog test opens
 * FrmIndonetworkCoIdSetting modally for an AppSession. Once the form is shown, it edits controls
 * found by name, then clicks OK or Cancel. Afterwards it checks the session's settings, the
 * dialog's texts or LastUpdate. Two further tests cover AppSession.SetData and the JSON
 * deserialization of IndonetworkUser.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Obsalin;
using Sunny.UI;
using Xunit;

public class ObsalinTests
{
    /// <summary>
    /// Searches child controls recursively, and Single throws unless exactly one control has the
    /// name, so every name used here must be unique on the form.
    /// </summary>
    private static Control Find(Form form, string name) => form.Controls.Find(name, true).Single();

    private static string[] Texts(Form form, params string[] names) => names.Select(name => Find(form, name).Text).ToArray();

    // Shows the dialog as the host does, runs act once it is shown, then clicks the button.
    private static DialogResult Run(AppSession session, string button, Action<Form> act)
    {
        Exception error = null;
        using (var form = new FrmIndonetworkCoIdSetting(session))
        {
            form.Shown += (s, e) =>
            {
                // A failing assertion is caught here so that the button is still clicked and the
                // modal loop ends; the error is rethrown once ShowDialog returns.
                try { act(form); } catch (Exception ex) { error = ex; }
                ((Button)Find(form, button)).PerformClick();
            };
            // Blocks until the click made in the Shown handler closes the dialog.
            var result = form.ShowDialog();
            if (error != null) throw error;
            return result;
        }
    }

    private static AppSession NewSession(AppSettings cfg = null) => new AppSession("indonetwork", "indonetwork.co.id", cfg ?? new AppSettings());

    [Fact]
    public void Dialog_ShowsTheSessionSettingsAndTheTexts()
    {
        // The password is stored encrypted with the empty key, so the dialog must decrypt it and
        // show "secret".
        var cfg = new AppSettings { Username = "user", Password = "secret".EncryptRSA(""), IntervalListMin = 2, IntervalListMax = 3,
            IntervalNextPageMin = 4, IntervalNextPageMax = 6, IntervalDetailMin = 7, IntervalDetailMax = 8, FilterUrls = "a.com,b.com" };
        CT ct = BaseConfig<CT>.Current;
        Run(NewSession(cfg), "btnCancel", form =>
        {
            Assert.Contains(form, App.TranslateForms);
            Assert.Equal(new[] { "user", "secret", "2", "3", "4", "6", "7", "8", "a.com,b.com" }, Texts(form, "Username", "Password",
                "IntervalListMin", "IntervalListMax", "IntervalNextPageMin", "IntervalNextPageMax", "IntervalDetailMin", "IntervalDetailMax", "FilterUrls"));
            // ct.Options appears twice because both the form title and the TabOptions tab show it.
            Assert.Equal(new[] { ct.Options, ct.Options, ct.Filters, ct.Login, ct.Password, ct.IsSaveOnlyHasPhone, ct.NextPage, ct.Seconds, ct.FilterBlockedUrls, ct.ResetDefault },
                new[] { form.Text }.Concat(Texts(form, "TabOptions", "TabFilters", "LblLogin", "LblPassword", "IsSaveOnlyHasPhone", "LblIntervalNextPage", "LblSecond3", "LblFilterUrls", "BtnReset")));
        });
    }

    [Fact]
    public void Ok_SavesTheFields_AndTheDialogOpenedAgainShowsThePassword()
    {
        var session = NewSession();
        var before = session.LastUpdate;
        // The pause lets the clock advance, so a LastUpdate set on OK compares strictly greater
        // than before.
        Thread.Sleep(20);
        var result = Run(session, "btnOK", form =>
        {
            ((TabControl)Find(form, "Tab1")).SelectedIndex = 1;
            ((ComboBox)Find(form, "PhoneFormat")).SelectedIndex = 1;
            Find(form, "FilterPhoneInitial").Text = "8;21";
            // The trailing comma is expected to be dropped on save, giving "a.com,b.com".
            Find(form, "FilterUrls").Text = "a.com,b.com,";
            Find(form, "Username").Text = "user";
            Find(form, "Password").Text = "secret";
            Find(form, "IntervalListMin").Text = "2";
            // The blank interval fields save as 10, 1, 3, 3 and 5, while IntervalListMin keeps the
            // typed 2.
            foreach (var name in new[] { "IntervalListMax", "IntervalNextPageMin", "IntervalNextPageMax", "IntervalDetailMin", "IntervalDetailMax" })
                Find(form, name).Text = "";
        });
        var cfg = session.Cfg;
        Assert.Equal(DialogResult.OK, result);
        // PhoneFormat index 1 is expected to save as "(62) 812-3456-7890".
        Assert.Equal(new[] { "user", "a.com,b.com", "(62) 812-3456-7890", "8;21" }, new[] { cfg.Username, cfg.FilterUrls, cfg.PhoneFormat, cfg.FilterPhoneInitial });
        Assert.Equal(new[] { 2, 10, 1, 3, 3, 5 }, new[] { cfg.IntervalListMin, cfg.IntervalListMax, cfg.IntervalNextPageMin, cfg.IntervalNextPageMax, cfg.IntervalDetailMin, cfg.IntervalDetailMax });
        // The password must be kept encrypted in the settings, not as typed.
        Assert.NotEqual("secret", cfg.Password);
        Assert.True(session.LastUpdate > before && session.LastUpdate.Kind == DateTimeKind.Utc);
        // Reopening the dialog on the same session must decrypt the saved password back into the
        // field.
        Run(session, "btnCancel", form => Assert.Equal("secret", Find(form, "Password").Text));
    }

    [Fact]
    public void Ok_WithAFieldThatIsNotANumber_ReportsError3AndDoesNotAnswerOk()
    {
        var output = new StringWriter();
        var console = Console.Out;
        // Captures the console to read the error line; the finally block restores the console even
        // if Run throws.
        Console.SetOut(output);
        try
        {
            Run(NewSession(), "btnCancel", form =>
            {
                Find(form, "IntervalDetailMax").Text = "x";
                ((Button)Find(form, "btnOK")).PerformClick();
                // A non-numeric field makes OK leave DialogResult at None, so the form stays open
                // until Run clicks Cancel.
                Assert.Equal(DialogResult.None, form.DialogResult);
            });
        }
        finally { Console.SetOut(console); }
        // The reported line must carry this error number and source.
        Assert.Contains("Error 3 FrmOptions/SaveOptions: ", output.ToString());
    }

    [Fact]
    public void ResetDefault_PutsTheValuesOfANewAppSettingsIntoTheFields()
    {
        var cfg = new AppSettings { Username = "user", PhoneFormat = "(0) 812-3456-7890", FilterPhoneInitial = "8", IntervalListMax = 9, FilterUrls = "a.com", IsSaveOnlyHasPhone = true };
        var defaults = new AppSettings();
        // Reset must take its values from a fresh AppSettings and ignore the values that differ in
        // cfg.
        Run(NewSession(cfg), "btnCancel", form =>
        {
            ((Button)Find(form, "BtnReset")).PerformClick();
            Assert.Equal(new[] { defaults.Username, defaults.PhoneFormat, defaults.FilterPhoneInitial, defaults.IntervalListMax.ToString(), defaults.FilterUrls },
                Texts(form, "Username", "PhoneFormat", "FilterPhoneInitial", "IntervalListMax", "FilterUrls"));
            Assert.False(((CheckBox)Find(form, "IsSaveOnlyHasPhone")).Checked);
        });
    }

    [Fact]
    public void PhoneInitialHint_ShowsThePatternOfEachInitialOnceAFormatIsChosen()
    {
        var session = NewSession();
        string phoneInitial = BaseConfig<CT>.Current.PhoneInitial;
        Run(session, "btnCancel", form =>
        {
            ((TabControl)Find(form, "Tab1")).SelectedIndex = 1;
            Find(form, "FilterPhoneInitial").Text = "8;2_1";
            // The underscore is stripped from "8;2_1". With no format chosen yet, the hint is a
            // space followed by the PhoneInitial text.
            Assert.Equal(new[] { "8;21", " " + phoneInitial }, Texts(form, "FilterPhoneInitial", "FilterPhoneInitialInfo"));
            ((ComboBox)Find(form, "PhoneFormat")).SelectedIndex = 0;
            // With format 0, the initials 8 and 21 each become +62, the initial and "=)", joined
            // by " v ", then a space and the PhoneInitial text.
            Assert.Equal("+628=) v +6221=) " + phoneInitial, Find(form, "FilterPhoneInitialInfo").Text);
            // Editing the initials writes the session at once, before OK is clicked.
            Assert.Equal("8;21", session.Cfg.FilterPhoneInitial);
        });
    }

    [Fact]
    public void SaveOnlyHasPhone_WritesTheSessionAtOnce()
    {
        var session = NewSession();
        Run(session, "btnCancel", form =>
        {
            ((CheckBox)Find(form, "IsSaveOnlyHasPhone")).Checked = true;
            // Checking the box alone, without OK, must already update the session.
            Assert.True(session.Cfg.IsSaveOnlyHasPhone);
        });
    }

    [Fact]
    public void SetData_ReplacesResultsAndLogsAndMovesLastUpdate()
    {
        var session = NewSession();
        var before = session.LastUpdate;
        var results = new List<Lead> { new Lead() };
        var logs = new List<Log> { new Log() };
        Thread.Sleep(20);
        session.SetData(results, logs);
        // SetData keeps the very lists it is given, so Assert.Same checks identity rather than
        // equal contents.
        Assert.Same(results, session.Results);
        Assert.Same(logs, session.Logs);
        Assert.True(session.LastUpdate > before);
    }

    [Fact]
    public void IndonetworkUser_IsFilledByPropertyName()
    {
        // JavaScriptSerializer matches JSON keys to member names, so the snake_case keys fill the
        // like-named members.
        var user = new JavaScriptSerializer().Deserialize<IndonetworkUser>(
            "{\"data\":{\"id\":7,\"name\":\"Toko\",\"has_phone\":true,\"images\":[{}],\"showroom_address\":{}}}");
        Assert.Equal(7, user.data.id);
        Assert.Equal("Toko", user.data.name);
        Assert.True(user.data.has_phone);
        Assert.Single(user.data.images);
        Assert.NotNull(user.data.showroom_address);
    }
}
