/*
 * Keeps one running copy of the program as a loopback TCP server and lets later copies hand it a
 * file path. IsFirstInstance decides the role from a process id stored through Isolated, and it
 * replaces that id when no such process exists. The first copy runs StartInstanceServer on a
 * background thread. That thread accepts connections and starts one thread per client, which reads
 * a single line and passes it to HandleOpenFile. Later copies call StartInstanceClient to send
 * their path. At shutdown the caller sets stopEvent, then calls SignalInstanceServer so the
 * blocked accept returns and sees it, and WaitWorkers ends the client threads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

using Pelnero.Dematerializare.Forms;
using Pelnero.Dematerializare.Storage;

namespace Pelnero.Dematerializare.Code
{
    public class SingleInstance
    {
        /// <summary>
        /// When set, HandleOpenFile moves its work onto this form's thread and uses the form as
        /// owner of its message boxes; while it is null, the import runs on whatever thread calls
        /// it.
        /// </summary>
        public static Form MainForm = null;

        /// <summary>
        /// Loopback port shared by the listener in StartInstanceServer and by every connection made
        /// through GetClientConnection, so both sides must use the same value.
        /// </summary>
        private static Int32 CommunicationPort = 36985;

        /// <summary>
        /// Connect timeout in seconds; GetClientConnection multiplies it by 1000, so 2 gives a wait
        /// of 2000 ms.
        /// </summary>
        private static Int32 IntervalTimeout = 2;

        /// <summary>
        /// Each worker thread the server starts is added here so that WaitWorkers can abort and
        /// join it at shutdown.
        /// </summary>
        private static List<Thread> clientThreads = new List<Thread>();

        /// <summary>
        /// Must be assigned before StartInstanceServer runs, since the accept loop reads it after
        /// every accepted connection; once it is set, the next accepted connection ends the loop.
        /// </summary>
        public static ManualResetEvent stopEvent { private get; set; }

        private static IPAddress GetLocalhost()
        {
            return IPAddress.Parse("127.0.0.1");
        }

        /// <summary>
        /// Starts an asynchronous connect and waits up to timeout seconds for its callback. It
        /// returns the client only when the callback ran in time and EndConnect succeeded;
        /// otherwise it closes the client and returns null. Callers own any non-null result and
        /// must close it.
        /// </summary>
        private static TcpClient GetClientConnection(Int32 timeout)
        {
            // The callback sets this event in finally whether EndConnect succeeds or throws, so
            // the wait ends early on both outcomes and connected tells them apart.
            ManualResetEvent timeoutEvent = new ManualResetEvent(false);
            Boolean connected = false;

            TcpClient clientConnection = new TcpClient();

            clientConnection.BeginConnect(GetLocalhost(), CommunicationPort,
                result =>
                {
                    connected = false;
                    try
                    {
                        // EndConnect throws when the connect is refused, for example when no
                        // instance listens on the port, which leaves connected false.
                        clientConnection.EndConnect(result);
                        connected = true;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.ToString());
                    }
                    finally
                    {
                        timeoutEvent.Set();
                    }
                }, null);

            // WaitOne returns false when the time runs out before the callback sets the event;
            // with IntervalTimeout at 2 that happens after 2000 ms.
            Boolean timeoutWaiting = timeoutEvent.WaitOne(timeout * 1000, false);

            if (!(timeoutWaiting && connected))
            {
                // A connect that failed or is still pending gives up its socket here.
                clientConnection.Close();
            }
            if (timeoutWaiting)
            {
                // Only once the callback has set it; a pending callback still sets it later.
                timeoutEvent.Close();
            }

            return (timeoutWaiting && connected) ? clientConnection : null;
        }

        /// <summary>
        /// Treats a stored master id of 0, or one naming no running process, as no master: it
        /// writes the current process id in its place and returns true. Any other stored id means
        /// another copy is running and gives false. Any exception also gives false, so this copy
        /// then acts as a client.
        /// </summary>
        public static Boolean IsFirstInstance()
        {
            Boolean result = false;

            try
            {
                Trace.WriteLine("Verific PID-ul master...", "IsFirstInstance");

                Int32 masterPID = Isolated.ReadMasterPID();

                if (masterPID != 0)
                {
                    Trace.WriteLine(String.Format("Verific daca PID-ul {0} este real...", masterPID), "IsFirstInstance");

                    try
                    {
                        // GetProcessById throws ArgumentException when no process has that id,
                        // which is the only signal used here; the Process is disposed at once
                        // because only its existence matters.
                        using (Process p = Process.GetProcessById(masterPID))
                        { }
                    }
                    catch (ArgumentException ex)
                    {
                        Trace.WriteLine(ex.ToString(), "IsFirstInstance");
                        masterPID = 0;
                    }
                }

                if (masterPID == 0)
                {
                    Trace.WriteLine(String.Format("Inregistrare master PID {0}!", Process.GetCurrentProcess().Id), "IsFirstInstance");
                    Isolated.WriteMasterPID(Process.GetCurrentProcess().Id);
                }

                result = (masterPID == 0);
            }
            catch (Exception ex)
            {
                result = false;
                Trace.WriteLine(ex.ToString(), "IsFirstInstance");

                Isolated.SaveException(ex);
            }

            Trace.WriteLine(String.Format("result = {0}", result), "IsFirstInstance");
            return result;
        }

        /// <summary>
        /// Opens and at once closes a connection without sending data. Its only effect is to wake
        /// the server's blocking AcceptTcpClient so the loop can see stopEvent. With no listener
        /// the connect fails within the timeout and nothing else happens.
        /// </summary>
        public static void SignalInstanceServer()
        {
            TcpClient clientConnection = null;

            try
            {
                Trace.WriteLine("Incerc conectarea la server...", "SignalInstanceServer");
                clientConnection = GetClientConnection(IntervalTimeout);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString(), "SignalInstanceServer");
                Isolated.SaveException(ex);
            }
            finally
            {
                try
                {
                    if (clientConnection != null)
                    {
                        clientConnection.Close();
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString(), "SignalInstanceServer");
                    Isolated.SaveException(ex);
                }
            }
        }

        /// <summary>
        /// Built on the first accepted connection and reused for every later thread; it captures no
        /// per-connection state, because each client arrives as the thread start argument.
        /// </summary>
        static ParameterizedThreadStart clientThreadWorker = null;

        /// <summary>
        /// Loops until stopEvent is found set after an accept. Errors for a single connection are
        /// logged and the loop goes on. A failure to start listening, such as the port already
        /// being in use, is logged and ends the method.
        /// </summary>
        public static void StartInstanceServer()
        {
            try
            {
                IPAddress localHost = GetLocalhost();
                TcpListener localHostListener = new TcpListener(localHost, CommunicationPort);

                Trace.WriteLine(String.Format("Ascult pe {0}:{1}", localHost.ToString(), CommunicationPort));
                localHostListener.Start();

                while (true)
                {
                    try
                    {
                        Trace.WriteLine("Asteptam conexiuni client...", "StartInstanceServer");
                        // Blocks until a client connects; at shutdown the connection from
                        // SignalInstanceServer is what unblocks it.
                        TcpClient clientConnection = localHostListener.AcceptTcpClient();

                        Trace.WriteLine(String.Format("Conexiune acceptata de la {0} ({1})", clientConnection.Client.LocalEndPoint, clientConnection.Client.Handle), "StartInstanceServer");

                        // Checked after the accept rather than before, since the loop spends its
                        // time blocked in AcceptTcpClient; the connection that woke it is closed
                        // and the listener is stopped.
                        if (stopEvent.WaitOne(0, false))
                        {
                            Trace.WriteLine("stopEvent este setat! Iesire fir acceptare conexiuni.", "StartInstanceServer");
                            clientConnection.Close();
                            localHostListener.Stop();
                            break;
                        }

                        if (clientThreadWorker == null)
                        {
                            clientThreadWorker = delegate(Object tcpClient)
                            {
                                try
                                {
                                    TcpClient remoteClient = (TcpClient)tcpClient;
                                    NetworkStream ns = remoteClient.GetStream();

                                    // ReadLine returns text up to a newline or the end of the
                                    // stream. The client writes the path without a newline and
                                    // then closes, so the whole path arrives as one line. Null or
                                    // empty means the client closed without writing anything.
                                    using (StreamReader sr = new StreamReader(ns))
                                    {
                                        String str = sr.ReadLine();
                                        if (String.IsNullOrEmpty(str))
                                        {
                                            Trace.WriteLine("Datele receptionate sunt incorecte!", "StartInstanceServer:clientThread");
                                        }
                                        else
                                        {
                                            HandleOpenFile(str);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Trace.WriteLine(ex.ToString(), "StartInstanceServer::clientThread");
                                    Isolated.SaveException(ex);
                                }
                            };
                        }

                        Thread clientThread = new Thread(clientThreadWorker);

                        clientThreads.Add(clientThread);

                        Trace.WriteLine(String.Format("Pornire clientThread ({0})...", clientThread.GetHashCode()), "StartInstanceServer");
                        clientThread.Start(clientConnection);

                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.ToString(), "StartInstanceServer");
                        Isolated.SaveException(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString(), "StartInstanceServer");
                Isolated.SaveException(ex);
            }
        }

        /// <summary>
        /// Callable from any thread. When MainForm lives on another thread, the call is queued to
        /// that thread with BeginInvoke and returns at once; the queued call then takes the path
        /// below. It opens the file, passes the stream to Isolated.AddTemplate, and reports success
        /// or failure in a message box.
        /// </summary>
        public static void HandleOpenFile(String fileFullPath)
        {
            if (MainForm != null && MainForm.InvokeRequired)
            {
                Trace.WriteLine("MainForm este pe alt thread. Apelam BeginInvoke...", "HandleOpenFile");
                MainForm.BeginInvoke(new System.Action<String>(HandleOpenFile), fileFullPath);
                return;
            }

            Trace.WriteLine("HandleOpenFile pe acelasi thread cu MainForm sau MainForm nu exista! Procesam...", "HandleOpenFile");

            try
            {
                // A missing path is reported here rather than thrown, so the catches below only
                // see failures while reading or importing.
                if (File.Exists(fileFullPath))
                {
                    Trace.WriteLine(String.Format("Import fisier: {0}", fileFullPath), "HandleOpenFile");

                    using (FileStream fs = new FileStream(fileFullPath, FileMode.Open, FileAccess.Read))
                    {
                        Storage.Isolated.AddTemplate(fs);
                    }

                    MessageBoxUtil.ShowInformation(MainForm, "Import template", String.Format("Fisierul '{0}' a fost importat cu succes!", fileFullPath));
                }
                else
                {
                    Trace.WriteLine(String.Format("Fisierul '{0}' nu exista!", fileFullPath), "HandleOpenFile");
                    MessageBoxUtil.ShowError(MainForm, "Import template", String.Format("Fisierul '{0}' nu exista!", fileFullPath));
                }

            }
            #region exceptions
            catch (TemplateException ex)
            {
                // This handler comes before the general one and gives the message about a file
                // that failed validation; any other exception gets the generic import failure
                // message.
                Trace.WriteLine(ex.ToString(), "HandleOpenFile");
                Isolated.SaveException(ex);
                MessageBoxUtil.ShowError(MainForm, "Import template", String.Format("Fisierul '{0}' nu a putut fi validat (semnatura invalida sau continut invalid)!", fileFullPath));
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString(), "HandleOpenFile");
                Isolated.SaveException(ex);
                MessageBoxUtil.ShowError(MainForm, "Import template", String.Format("Fisierul '{0}' nu a putut fi importat!", fileFullPath));
            }
            #endregion
        }

        /// <summary>
        /// Sends fileFullPath to the running copy as raw text with no newline, then closes, which
        /// ends the server's ReadLine. If no server accepts within IntervalTimeout, nothing is sent
        /// and the path goes nowhere.
        /// </summary>
        public static void StartInstanceClient(String fileFullPath)
        {
            TcpClient clientConnection = null;

            try
            {
                Trace.WriteLine("Incerc conectarea la server...", "StartInstanceClient");
                clientConnection = GetClientConnection(IntervalTimeout);

                if (clientConnection != null)
                {
                    NetworkStream ns = clientConnection.GetStream();

                    // Disposing the writer after Flush closes the network stream, so the server
                    // sees the end of the stream right after the path.
                    using (StreamWriter sw = new StreamWriter(ns))
                    {
                        Trace.WriteLine(String.Format("Trimitem catre instanta server fisierul '{0}'", fileFullPath), "StartInstanceClient");
                        sw.Write(fileFullPath);
                        sw.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString(), "StartInstanceClient");
                Isolated.SaveException(ex);
            }
            finally
            {
                try
                {
                    if (clientConnection != null)
                    {
                        clientConnection.Close();
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString(), "StartInstanceClient");
                    Isolated.SaveException(ex);
                }
            }
        }

        /// <summary>
        /// Aborts and then joins each recorded client thread in turn; a failure on one thread is
        /// logged and the loop moves on to the next.
        /// </summary>
        public static void WaitWorkers()
        {
            Trace.WriteLine("Opresc firele lucratoare client...", "Program::Main");

            foreach (Thread th in clientThreads)
            {
                try
                {
                    th.Abort();
                    th.Join();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString(), "Program::Main");
                    Isolated.SaveException(ex);
                }
            }
        }

    }
}
