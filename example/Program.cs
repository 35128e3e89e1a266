// The host program's part: a session whose settings dialog is shown again after each OK, until Cancel.
using System;
using System.Windows.Forms;
using Obsalin;

static class Program
{
    [STAThread]
    static void Main()
    {
        var session = new AppSession("indonetwork", "indonetwork.co.id", new AppSettings());
        while (new FrmIndonetworkCoIdSetting(session).ShowDialog() == DialogResult.OK)
            foreach (var property in typeof(AppSettings).GetProperties())
                Console.WriteLine("{0} = {1}", property.Name, property.GetValue(session.Cfg));
    }
}
