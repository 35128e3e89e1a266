// Stand-in for the SunnyUI WinForms library (not served by NuGet here):
// its controls as the plain WinForms controls they stand for, an edit form with OK and Cancel,
// and BaseConfig, one settings object per type whose texts a "<type>.ini" file may set.
using System;
using System.IO;
using System.Windows.Forms;

namespace Sunny.UI
{
    public class UITabControl : TabControl { }
    public class UITextBox : TextBox { }
    public class UILabel : Label { }
    public class UISymbolButton : Button { }
    public class UICheckBox : CheckBox { }
    public class UIComboBox : ComboBox { }

    public class UIEditForm : Form
    {
        protected Button btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
        protected Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };

        public UIEditForm()
        {
            var foot = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            foot.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(foot);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }
    }

    public class BaseConfig<TConfig> where TConfig : BaseConfig<TConfig>, new()
    {
        private static TConfig current;

        public static TConfig Current
        {
            get
            {
                if (current != null) return current;
                current = new TConfig();
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, typeof(TConfig).Name + ".ini");
                if (!File.Exists(file)) return current;
                foreach (string line in File.ReadAllLines(file))
                {
                    int i = line.IndexOf('=');
                    var property = i > 0 ? typeof(TConfig).GetProperty(line.Substring(0, i).Trim()) : null;
                    if (property?.PropertyType == typeof(string)) property.SetValue(current, line.Substring(i + 1));
                }
                return current;
            }
        }
    }
}
