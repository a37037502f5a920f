using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Pelnero.Dematerializare.Tests
{
    /// <summary>
    /// Points Mono's isolated storage (below XDG_CONFIG_HOME) at a new folder: a store of the
    /// test's own.
    /// </summary>
    internal static class TestStore
    {
        public static string Fresh()
        {
            string dir = Path.Combine(Path.GetTempPath(), "demat-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            return dir;
        }
    }

    /// <summary>
    /// Answers the modal windows that open while a body runs, in order: each answer gets the
    /// topmost modal form not yet answered and returns true once it has dealt with it.
    /// </summary>
    internal static class Modal
    {
        public static void Run(Action body, params Func<Form, bool>[] answers)
        {
            int next = 0;
            Exception failure = null;
            var done = new HashSet<Form>();
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !done.Contains(f));
                if (form == null || next >= answers.Length)
                {
                    return;
                }
                done.Add(form);
                int index = next++;
                try
                {
                    if (!answers[index](form))
                    {
                        done.Remove(form);
                        next = index;
                    }
                }
                catch (Exception ex)
                {
                    // A failed check must not stay inside the message loop: the window is closed
                    // and the failure is thrown once the body has returned.
                    failure = failure ?? ex;
                    form.DialogResult = DialogResult.Cancel;
                }
            };
            timer.Start();
            try
            {
                body();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            if (failure != null)
            {
                throw new Exception("An answer to a modal window failed", failure);
            }
            Assert.True(next == answers.Length, string.Format("{0} of {1} modal windows were answered", next, answers.Length));
        }

        /// <summary>The text of a MessageBox (Mono's MessageBoxForm), else the form's caption.</summary>
        public static string Message(Form form)
        {
            FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field != null ? (string)field.GetValue(form) : form.Text;
        }

        /// <summary>Closes the window with the given result, e.g. OK for a MessageBox.</summary>
        public static Func<Form, bool> Answer(DialogResult result, Action<Form> check = null)
        {
            return form =>
            {
                if (check != null)
                {
                    check(form);
                }
                form.DialogResult = result;
                return true;
            };
        }
    }
}
