/*
 * Starts the program. A silent argument pair deletes the template storage and exits before
 * anything else; otherwise the culture is switched and the working directory is set to the
 * executable's folder. The first copy starts the single-instance server thread, clears the
 * template storage, asks for a login when a password is set, and runs the main menu form. A later
 * copy only forwards its file argument and exits. In either case the finally block stops the
 * server and worker threads, and the first copy clears the stored master id so the next start can
 * become master.
 */
using System;
using System.Windows.Forms;
using System.Threading;

using Pelnero.Dematerializare.Forms;
using Pelnero.Dematerializare.Storage;
using System.Diagnostics;

namespace Pelnero.Dematerializare
{
    class Program
    {
        /// <summary>
        /// Keeps the thread culture that was in effect before Main switches it to ro-RO.
        /// </summary>
        public static System.Globalization.CultureInfo InitialCulture;

        /// <summary>
        /// Handed to SingleInstance before the server starts; setting it in the finally block is
        /// what tells the accept loop to exit.
        /// </summary>
        public static ManualResetEvent stopEvent = new ManualResetEvent(false);

        [STAThread]
        static void Main(string[] args)
        {
            if (!PreParseArguments(args))
            {
                return;
            }

            // Read before the switch below, so the field holds the earlier culture.
            InitialCulture = System.Threading.Thread.CurrentThread.CurrentCulture;

            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("ro-RO");

            // CodeBase is a URI, so it goes through Uri.LocalPath to get a file path before its
            // folder becomes the working directory; relative paths then resolve next to the
            // executable.
            System.Environment.CurrentDirectory = System.IO.Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath);

            Thread listenThread = null;
            Boolean isFirst = false;

            try
            {
                Code.SingleInstance.stopEvent = stopEvent;

                // Must run before ParseArguments, which uses the result to either import a file in
                // this copy or forward it to the running one.
                isFirst = Code.SingleInstance.IsFirstInstance();

                ParseArguments(args, isFirst);

                if (isFirst)
                {
                    Trace.WriteLine("Pornim o instanta server!", "Program::Main");

                    listenThread = new Thread(new ThreadStart(Code.SingleInstance.StartInstanceServer));
                    // The server thread starts before the login and main form so that other copies
                    // can reach it while this copy shows its UI.
                    listenThread.Start();

                    Isolated.DeleteTemplatesStorage();

                    Storage.Password password = Isolated.LoadPassword();

                    // Login is asked only when a password other than the no-password key that the
                    // password forms write has been stored.
                    if (!String.Equals(password.Key, Isolated.NoPasswordKey))
                    {
                        using (Forms.FormLogin login = new Forms.FormLogin())
                        {
                            // Closing or cancelling the login returns from Main, but the finally
                            // block below still runs and clears the master id.
                            if (login.ShowDialog() != DialogResult.OK)
                            {
                                return;
                            }
                        }
                    }

                    Application.Run(new Forms.FormMenu());
                }
                else
                {
                    Trace.WriteLine("Pornim o instanta client!", "Program::Main");
                }
            }
            catch (Exception ex)
            {
                MessageBoxUtil.ShowError(null, "Eroare", ex.Message);
                Trace.WriteLine(ex.ToString(), "Program::Main");

                Isolated.SaveException(ex);
            }
            finally
            {
                try
                {
                    // Order matters here: the event must be set before SignalInstanceServer wakes
                    // the accept loop, or the loop would treat the wake-up connection as a client
                    // and block again.
                    stopEvent.Set();

                    Pelnero.Dematerializare.Code.SingleInstance.SignalInstanceServer();

                    Pelnero.Dematerializare.Code.SingleInstance.WaitWorkers();

                    // Only the first copy creates a listener thread; in a later copy it stays
                    // null.
                    if (listenThread != null)
                    {
                        Trace.WriteLine("Oprim thread-ul de ascultare conexiuni...", "Program:Main");
                        listenThread.Abort();
                        listenThread.Join();
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString(), "Program::Main");
                    Isolated.SaveException(ex);
                }

                try
                {
                    // Only the copy that registered itself clears the id, so a later copy leaves
                    // the master's id in place.
                    if (isFirst)
                    {
                        Trace.WriteLine("Stergem master PID...", "Program::Main");
                        Pelnero.Dematerializare.Storage.Isolated.WriteMasterPID(0);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString(), "Program::Main");
                    Isolated.SaveException(ex);
                }
            }
        }

        /// <summary>
        /// Returns false only for exactly Silent DeleteTemplatesStorage, which is how the installer
        /// runs the program; Main then returns before the culture, directory or single-instance
        /// setup.
        /// </summary>
        private static Boolean PreParseArguments(String[] args)
        {
            if (args.Length == 2 && args[0] == "Silent" && args[1] == "DeleteTemplatesStorage")
            {
                Isolated.DeleteTemplatesStorage();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Control with DeleteTemplatesStorage or BackupStorage runs a maintenance action in
        /// whichever copy receives it, and Control with any other second word does nothing. Any
        /// other first argument is taken as a file path: the first copy imports it, and a later
        /// copy sends it to the master.
        /// </summary>
        private static void ParseArguments(String[] args, Boolean isFirstInstance)
        {
            if (args.Length == 2 && args[0] == "Control")
            {
                if (args[1] == "DeleteTemplatesStorage")
                {
                    Isolated.DeleteTemplatesStorage();
                }
                else if (args[1] == "BackupStorage")
                {
                    String backupFolder = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    // The backup goes into a desktop folder named after the current local time as
                    // fourteen digits, from year down to seconds, so runs a second apart get
                    // separate folders.
                    backupFolder = System.IO.Path.Combine(backupFolder, DateTime.Now.ToString("yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture));

                    if (!System.IO.Directory.Exists(backupFolder))
                    {
                        System.IO.Directory.CreateDirectory(backupFolder);
                    }

                    Isolated.BackupStorage(backupFolder);
                }
            }
            else if (args.Length > 0)
            {
                String fileFullPath = args[0];

                try
                {
                    if (isFirstInstance)
                    {
                        Trace.WriteLine(String.Format("Incercam sa procesam fisierul '{0}'", fileFullPath), "ParseArguments");
                        Pelnero.Dematerializare.Code.SingleInstance.HandleOpenFile(fileFullPath);
                    }
                    else
                    {
                        Trace.WriteLine(String.Format("Incercam sa trimitem catre instanta server fisierul '{0}'", fileFullPath), "ParseArguments");
                        Pelnero.Dematerializare.Code.SingleInstance.StartInstanceClient(fileFullPath);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                    Isolated.SaveException(ex);
                }
            }
        }
    }
}
