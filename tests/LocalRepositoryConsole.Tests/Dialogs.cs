using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace LocalRepositoryConsole.Tests
{
    /// <summary>
    /// Answers the modal dialogs (message boxes and forms) that code under test opens, so that no
    /// test waits on one: a WinForms timer ticks inside the dialog's modal loop and clicks a button.
    /// </summary>
    static class Dialogs
    {
        /// <summary>
        /// Runs action; every modal dialog that opens meanwhile is answered by clicking the button
        /// with that text (one without it is closed with Cancel). Returns the message texts (the
        /// title of a form) of the dialogs shown.
        /// </summary>
        public static List<string> Answer(string button, System.Action action)
        {
            return Answer(button, action, null);
        }

        /// <summary>
        /// As Answer(button, action); fill is called with each dialog before the click (to type into it).
        /// </summary>
        public static List<string> Answer(string button, System.Action action, System.Action<Form> fill)
        {
            var texts = new List<string>();
            var answered = new HashSet<Form>();
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && answered.Add(f)).ToList())
                    {
                        // Mono's message box form keeps its message in this field.
                        FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        texts.Add(message != null ? (string)message.GetValue(form) : form.Text);
                        if (fill != null)
                            fill(form);
                        Button found = Buttons(form).FirstOrDefault(b => b.Text.Replace("&", "") == button);
                        if (found != null)
                            found.PerformClick();
                        else
                            form.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        private static IEnumerable<Button> Buttons(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => c is Button ? new[] { (Button)c } : Buttons(c));
        }
    }
}
