using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>Drives the programs' forms as a user would: calls their handlers and answers their modal dialogs.</summary>
    public static class Ui
    {
        /// <summary>Calls a (private) member of a form by name.</summary>
        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>The lines of a reader dialog's log list (ListBox1).</summary>
        public static List<string> Log(Form dialog)
        {
            return Field<ListBox>(dialog, "ListBox1").Items.Cast<object>().Select(i => i.ToString()).ToList();
        }

        /// <summary>Clicks a handler with no sender, as the forms' own code does.</summary>
        public static void Click(object form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>Hands the next modal dialog, once shown, to answer; answer closes it (e.g. with Press).</summary>
        public static void OnDialog(Action<Form> answer)
        {
            var open = Application.OpenForms.Cast<Form>().ToList();
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (!f.Modal || !f.Visible || open.Contains(f)) continue;
                    timer.Dispose();
                    answer(f);
                    return;
                }
            };
            timer.Start();
        }

        /// <summary>Presses the button with this text (e.g. "Yes", "OK") in a form.</summary>
        public static void Press(Control parent, string text)
        {
            foreach (Control c in parent.Controls)
            {
                if (c is Button && c.Text.Replace("&", "") == text) { ((Button)c).PerformClick(); return; }
                Press(c, text);
            }
        }

    }
}
