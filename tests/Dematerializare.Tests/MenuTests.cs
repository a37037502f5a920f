using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Pelnero.Dematerializare.Forms;
using Xunit;

namespace Pelnero.Dematerializare.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// The version link hands its address to xdg-open only on Yes; the manual link hands it
        /// the manual. A script named xdg-open, first on the PATH, records what it is given.
        /// </summary>
        [Fact]
        public void Links_OpenWithXdgOpen()
        {
            string dir = TestStore.Fresh();
            string deschise = Path.Combine(dir, "deschise.txt");
            string script = Path.Combine(dir, "xdg-open");
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" >> \"" + deschise + "\"\n");
            Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            try
            {
                using (var menu = new FormMenu())
                {
                    Action<string> click = name => typeof(FormMenu).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(menu, new object[] { null, EventArgs.Empty });
                    Modal.Run(() => click("buttonCheckVersion_Click"), Modal.Answer(DialogResult.No));
                    Modal.Run(() => click("buttonCheckVersion_Click"), Modal.Answer(DialogResult.Yes));
                    click("buttonManual_Click");
                    for (int i = 0; i < 100 && (!File.Exists(deschise) || File.ReadAllLines(deschise).Length < 2); i++)
                        Thread.Sleep(100);
                    Assert.Equal(
                        new[] { "https://www.bank.example/smartop#cum-functioneaza", menu.UserManualPath },
                        File.ReadAllLines(deschise).OrderBy(l => l.StartsWith("/")).ToArray());
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        /// <summary>
        /// A cancelled import imports nothing, so no restart is tried: the file dialog is the only
        /// window (a refused restart would show its message as a second one).
        /// </summary>
        [Fact]
        public void Import_CancelledDoesNotRestart()
        {
            TestStore.Fresh();
            var ferestre = new HashSet<Form>();
            using (var menu = new FormMenu())
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && ferestre.Add(f)).ToList())
                        form.DialogResult = DialogResult.Cancel;
                };
                timer.Start();

                typeof(FormMenu).GetMethod("linkLabelImport_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(menu, new object[] { null, EventArgs.Empty });

                Assert.Single(ferestre);
                Assert.False((bool)typeof(FormMenu).GetField("applicationIsForcedRestart", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu));
            }
        }
    }
}
