/*
 * Runs the application executable under mono as separate processes that share one fresh HOME, to
 * check what happens when several copies start. The first copy records its process ID in the store
 * and shows the menu window without a password prompt. A later copy started with "Control
 * BackupStorage" makes one backup folder on the Desktop and exits while the first copy keeps
 * running. Another copy started with a signed template path exits, and the running copy imports
 * the template. Open windows are read from the X window tree, and the first copy is killed in a
 * finally block whatever the outcome.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Pelnero.Dematerializare.Storage;
using Xunit;

namespace Pelnero.Dematerializare.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The executable is taken from the test output folder. HOME is set to the given folder for
        /// each copy.
        /// </summary>
        private static Process Start(string home, string arguments)
        {
            var info = new ProcessStartInfo("mono", string.Format("\"{0}\" {1}", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Dematerializare.exe"), arguments))
            {
                // Redirecting output and setting EnvironmentVariables both need UseShellExecute
                // false.
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            info.EnvironmentVariables["HOME"] = home;
            return Process.Start(info);
        }

        /// <summary>
        /// Returns the text of the X window tree, where window titles appear in double quotes; the
        /// checks below search for quoted titles.
        /// </summary>
        private static string Windows()
        {
            var info = new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                // Output is read to the end before WaitForExit, so a full pipe cannot block the
                // child while this process waits.
                string tree = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return tree;
            }
        }

        [Fact]
        public void FirstCopyShowsTheMenuAndLaterCopiesBackUpTheStoreAndForwardATemplate()
        {
            string home = TestStore.Fresh();
            using (Process first = Start(home, string.Empty))
            {
                try
                {
                    // The menu's window appears once the first copy has recorded its PID.
                    for (int i = 0; i < 120 && !(Isolated.ReadMasterPID() == first.Id && Windows().Contains("\"SmartOP\"")); i++)
                    {
                        Thread.Sleep(500);
                    }
                    Assert.Equal(first.Id, Isolated.ReadMasterPID());
                    Assert.Contains("\"SmartOP\"", Windows());
                    // With a fresh store no password is set, so no login window should appear.
                    Assert.DoesNotContain("Introduceti Parola", Windows());

                    using (Process second = Start(home, "Control BackupStorage"))
                    {
                        Assert.True(second.WaitForExit(60000), "the second copy did not exit");
                    }
                    // Single requires the backup to have made exactly one folder under Desktop.
                    // Its MasterPID.txt holding the first copy's ID shows the store was copied
                    // while that copy was running.
                    string backup = Directory.GetDirectories(Path.Combine(home, "Desktop")).Single();
                    Assert.Equal(first.Id.ToString(), File.ReadAllText(Path.Combine(backup, "MasterPID.txt")).Trim());
                    Assert.False(first.HasExited);

                    // A copy started with a template hands its path to the running one, which imports it.
                    string template = Path.Combine(home, "importat.demat");
                    // Signed with the test key, so the running copy accepts the import.
                    File.WriteAllText(template, StorageTests.Sign("<Template><TemplateID>Importat</TemplateID><TipDoc>OP</TipDoc><DisplayName>Importat</DisplayName><Versiune>2</Versiune><Cod /></Template>", StorageTests.TestKey()));
                    using (Process third = Start(home, "\"" + template + "\""))
                    {
                        Assert.True(third.WaitForExit(60000), "the third copy did not exit");
                    }
                    // Polls for up to 30 s, because the import happens in the first copy, not in
                    // the third.
                    for (int i = 0; i < 60 && !Isolated.ListTemplates().Exists(t => t.TemplateID == "Importat"); i++)
                    {
                        Thread.Sleep(500);
                    }
                    // The imported template must come first in the list.
                    Assert.Equal("Importat", Isolated.ListTemplates()[0].TemplateID);
                }
                finally
                {
                    first.Kill();
                    first.WaitForExit();
                }
            }
        }
    }
}
