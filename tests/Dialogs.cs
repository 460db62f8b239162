using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// One window at a time: the dialogs are found among all open forms.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlternativeToBarcodes.Tests
{
    /// <summary>
    /// Clicks a menu item of Form1 as a user would and answers each dialog it opens: the next
    /// answer goes into the dialog's text box or empty file-name box, then its AcceptButton is
    /// clicked. Returns what the message boxes said.
    /// </summary>
    static class Dialogs
    {
        public static List<string> Click(Form1 form, string menu, string item, params string[] answers)
        {
            var said = new List<string>();
            var queue = new Queue<string>(answers);
            var seen = new HashSet<Form> { form };
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (!dialog.Visible || !seen.Add(dialog))
                            continue;
                        FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        if (text != null)
                            said.Add((string)text.GetValue(dialog));
                        else if (queue.Count > 0)
                        {
                            Control box = Find(dialog, c => (c is TextBox || c is ComboBox) && c.Enabled && c.Text == "")
                                ?? Find(dialog, c => c is TextBox);
                            box.Text = queue.Dequeue();
                        }
                        ((IButtonControl)dialog.AcceptButton).PerformClick();
                    }
                };
                timer.Start();
                var top = (ToolStripMenuItem)form.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == menu);
                top.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == item).PerformClick();
            }
            return said;
        }

        static Control Find(Control parent, System.Func<Control, bool> match)
        {
            foreach (Control c in parent.Controls)
            {
                Control found = match(c) ? c : Find(c, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The image the window shows, prints and reads.</summary>
        public static Bitmap Image(Form1 form)
        {
            return (Bitmap)typeof(Form1).GetField("m_Bitmap", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }
    }
}
