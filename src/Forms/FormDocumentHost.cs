/*
 * Hosts one document view produced by a DocumentHandler inside panelHost and runs it as a modal
 * dialog. CreateDocument or OpenDocument loads the document, adds the handler's FormView to
 * panelHost, and calls RefreshState, which locks the view when the state is neither New nor Edit;
 * then the form is shown modally. Save, print and image export all go through SalveazaDocument,
 * which first writes the focused control's pending binding values and then asks the handler to
 * save; print and export then call PrintDocument and close the form once output was sent. A
 * 30-second autosave timer is on only while the document is New or Edit, and it is paused during
 * each explicit save or close attempt. For "DPE" templates a second timer watches scroll activity
 * and forces a full repaint once scrolling has been idle for more than a second.
 */
using System;
using System.Windows.Forms;
using Pelnero.Dematerializare.Storage;
using Pelnero.Dematerializare.Code;
using Pelnero.Dematerializare.DocumentHandling;
using System.Diagnostics;
using System.Threading;
using System.Xml;
using static Pelnero.Dematerializare.Storage.DataSetCont;

namespace Pelnero.Dematerializare.Forms
{
    /// <summary>
    /// Clasa pentru fereastra de creare/vizualizare documente
    /// </summary>
    public partial class FormDocumentHost : FormBase, IMarcheazaDocumentNemodificat
    {
        #region Fields

        /// <summary>
        /// Created once in the constructor with this form as argument and never replaced; every
        /// load, save, print and state check goes through it, and its FormView is the control
        /// placed in panelHost.
        /// </summary>
        private readonly DocumentHandler documentHandler;
        /// <summary>
        /// Time of the last Scroll event forwarded from the "scrollDocument" panel; the DPE refresh
        /// timer compares it with the current time to detect that scrolling has stopped.
        /// </summary>
        private DateTime dateLastScroll = DateTime.Now;

        /// <summary>
        /// Template-ul curent cu care se lucreaza.
        /// </summary>
        private Template CurrentTemplate;

        /// <summary>
        /// Snapshot of documentHandler.HasChanges taken at the start of FormClosing;
        /// CanCloseDocument reads only this field, so it must be set before CanCloseDocument is
        /// called.
        /// </summary>
        private bool documentHandlerHasChanges;

        /// <summary>
        /// Timer pentru autorefresh in pagina principala
        /// </summary>
        System.Windows.Forms.Timer timerRefresh;
        /// <summary>
        /// Set true by panelHost_Scroll and cleared by the DPE timer when it triggers a repaint, so
        /// each burst of scrolling causes one repaint rather than one per tick.
        /// </summary>
        bool isScrolling = false;
        
        #endregion

        #region Constructors

        public FormDocumentHost()
        {
            // Must run first: the buttons styled below and the panels used by the key handlers are
            // created here.
            this.InitializeComponent();

            this.documentHandler = new DocumentHandler(this);
            this.ApplyButtonStyle(buttonSalvare);
            this.ApplyButtonStyle(buttonTiparire);
            this.ApplyButtonStyle(buttonCancel);
            this.ApplyButtonStyle(buttonSalvareImagine);

            // Ctrl+S, Ctrl+P and Escape are mapped to the Save, Print and Back buttons. Each
            // branch checks and then sets e.Handled, so once one branch takes the key, the later
            // branches skip it.
            FormUtils.AddEventsKeys(this, delegate(KeyEventArgs e)
            {
                if (e.KeyCode == Keys.S
                    && e.Modifiers == Keys.Control
                    && !e.Handled)
                {

                    EventHandler invoker = delegate(object s1, EventArgs e1)
                    {
                        this.buttonSalvare.PerformClick();
                    };

                    e.Handled = true;
                    // The click is queued with BeginInvoke, so it runs from the message loop after
                    // this key event has been fully processed.
                    this.BeginInvoke(invoker, this.buttonSalvare, EventArgs.Empty);
                }

                if (e.KeyCode == Keys.P
                    && e.Modifiers == Keys.Control
                    && !e.Handled)
                {
                    EventHandler invoker = delegate(object s1, EventArgs e1)
                    {
                        this.buttonTiparire.PerformClick();
                    };

                    e.Handled = true;
                    this.BeginInvoke(invoker, this.buttonTiparire, EventArgs.Empty);
                }

                // No modifier is checked here, so Escape with Shift or Ctrl also triggers Back,
                // which closes the form through FormClosing.
                if (e.KeyCode == Keys.Escape
                    && !e.Handled)
                {
                    EventHandler invoker = delegate(object s1, EventArgs e1)
                    {
                        this.buttonCancel.PerformClick();
                    };

                    e.Handled = true;
                    this.BeginInvoke(invoker, this.buttonCancel, EventArgs.Empty);
                }
            });
        }

        #endregion

        #region Event handlers

        private void FormDocumentHost_Load(object sender, EventArgs e)
        {
            // Adaugarea keypress event handler-ului ptr toate controalele din forma.
            FormUtils.AddEventsKeys(this, delegate(KeyEventArgs e1)
            {
                // Ctrl+F10 is passed to FormUtils.AddHandled together with a callback that shows
                // the template name and version.
                FormUtils.AddHandled(e1, 
                    (e1.KeyCode == Keys.F10 && e1.Modifiers == Keys.Control),
                    delegate { this.ShowTemplateVersion();});
            });
        }

        /// <summary>
        /// Under Mono every close validates all the controls, so their bindings write the values
        /// they show (an empty text for a null, 0.000 for 0). Those values are written once the
        /// document is shown, and the document is marked unchanged then.
        /// </summary>
        private void FormDocumentHost_Shown(object sender, EventArgs e)
        {
            this.ValidateChildren();
            // Must follow ValidateChildren: the values written by validation would otherwise count
            // as changes and trigger the unsaved-changes question on close.
            this.MarcheazaDocumentNemodificat();
        }

        public void MarcheazaDocumentNemodificat()
        {
            // Does nothing while documentHandler is still null; otherwise the handler itself
            // resets its change tracking.
            if (this.documentHandler != null)
            {
                this.documentHandler.MarcheazaDocumentNemodificat();
            }
        }
        
        private void ShowTemplateVersion()
        {
            // Reads the handler's CurrentTemplate, not this form's CurrentTemplate field, which
            // only CreateDocument assigns.
            MessageBoxUtil.ShowInformation(
                this,
                this.documentHandler.CurrentTemplate.DisplayName,
                "Versiunea curenta a controlului: " + this.documentHandler.CurrentTemplate.TemplateVersion);
        }

        private void FormDocumentHost_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The previous timer state is kept so a cancelled close can restore it exactly; when
            // the close goes ahead the timer stays off.
            bool autoSaveEnabled = timerAutoSave.Enabled;

            timerAutoSave.Enabled = false;

            // Captured on every close (button, Escape or close box), so CanCloseDocument always asks
            // when the document has changes.
            this.documentHandlerHasChanges = this.documentHandler.HasChanges;

            // Declining the question sets e.Cancel, keeping the form open, and restores the
            // autosave state, so a timer that was off for a read-only document stays off.
            if (!CanCloseDocument())
            {
                e.Cancel = true;
                timerAutoSave.Enabled = autoSaveEnabled;
                return;
            }

            // Only a close that goes ahead stops the scroll redraw timer of a "DPE" document. For
            // other document types timerRefresh is null and the empty catch absorbs the failure.
            try
            {
                timerRefresh.Stop();
                timerRefresh = null;
            }
            catch { }
            
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Only calls Close; the unsaved-changes question is asked in FormClosing.
            this.Close();
        }

        /// <summary>
        /// Functia de creare a unui document nou
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="template"></param>
        /// <returns></returns>
        public DialogResult CreateDocument(Form parent, Template template)
        {
            try
            {
                // Stored here only; panelLogo_Click reads this field to decide whether the DPE
                // repaint applies.
                this.CurrentTemplate = template;

                // Crearea unui document nou
                this.documentHandler.CreateDocument(template);
                this.documentHandler.FormView.Dock = DockStyle.Fill;

                // Afisarea documentului
                this.panelHost.Controls.Add(this.documentHandler.FormView);
                // Starts the depth-limited search at level 0; the bool result is ignored, so a
                // view without a "scrollDocument" panel just never sets isScrolling.
                AssignScrollEventRec(this.documentHandler.FormView, 0);

                this.RefreshState();

                if (this.CurrentTemplate.TipDoc == "DPE")
                {
                    timerRefresh = new System.Windows.Forms.Timer();
                    // Ticks every 200 ms. Example: last scroll at t = 0 ms; the ticks at 200 to
                    // 1000 ms do not qualify because the test is strictly greater than one second,
                    // and the tick at 1200 ms clears isScrolling and calls panelLogo_Click with
                    // null arguments.
                    timerRefresh.Interval = 200;
                    timerRefresh.Tick += delegate(object s, EventArgs e)
                    {
                        if (DateTime.Now > this.dateLastScroll.AddSeconds(1) && isScrolling)
                        {
                            isScrolling = false;
                            this.panelLogo_Click(null, null);
                        }
                    };
                    timerRefresh.Start();
                }

                // Blocks until the form closes and returns its modal result to the caller.
                return DialogUtil.ShowDialog(parent, this);
            }
            catch (DocumentHandlerException exc)
            {
                // Handler errors are logged, stored and shown, then the method falls through to
                // DialogResult.None; any other exception is logged, stored and rethrown.
                Trace.WriteLine(exc.ToString(), "FormDocumentHost");
                Isolated.SaveException(exc);
                MessageBoxUtil.ShowError(this, this.TitleText, exc.Message);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.ToString(), "FormDocumentHost");
                Isolated.SaveException(exc);
                throw;
            }

            return DialogResult.None;
        }

        /// <summary>
        /// This searches the control tree depth first for a control named "scrollDocument" and
        /// forwards its Scroll events to panelHost_Scroll. The level counter starts at 0 and is
        /// incremented on entry, so controls deeper than ten levels are never searched. Hitting
        /// that limit returns false, so the search goes on in the remaining sibling branches.
        /// </summary>
        private bool AssignScrollEventRec(Control control, int level)
        {
            level++;
            if (level > 10)
                return false;

            if (control.Name == "scrollDocument")
            {
                Panel scrollDocument = control as Panel;
                scrollDocument.Scroll += new ScrollEventHandler(
                    (s1, e1) =>
                    {
                        this.panelHost_Scroll(null, null);
                    });
                return true;
            }
            else
                foreach (Control c in control.Controls)
                {
                    if (AssignScrollEventRec(c, level))
                        return true;
                }
                
            return false;
        }
        /// <summary>
        /// Deschide un document
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="idDocument"></param>
        /// <returns></returns>
        public DialogResult OpenDocument(Form parent, string idDocument)
        {
            try
            {
                // Incarcarea documentului
                this.documentHandler.LoadDocument(idDocument);
                // Both OpenDocument overloads differ only in how the handler loads; display and
                // error handling are the same as in CreateDocument.
                return this.ShowDocument(parent);
            }
            catch (DocumentHandlerException exc)
            {
                Trace.WriteLine(exc.ToString(), "FormDocumentHost");
                Isolated.SaveException(exc);
                MessageBoxUtil.ShowError(this, this.TitleText, exc.Message);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.ToString(), "FormDocumentHost");
                Isolated.SaveException(exc);
                throw;
            }

            return DialogResult.None;
        }

        /// <summary>
        /// Deschide un document
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="xmlDocument"> Documentul xml creat de client.</param>
        /// <returns></returns>
        public DialogResult OpenDocument(Form parent, XmlDocument xmlDocument)
        {
            try
            {
                // Incarcarea documentului
                this.documentHandler.LoadDocument(xmlDocument);
                return this.ShowDocument(parent);
            }
            catch (DocumentHandlerException exc)
            {
                Trace.WriteLine(exc.ToString(), "FormDocumentHost");
                Isolated.SaveException(exc);
                MessageBoxUtil.ShowError(this, this.TitleText, exc.Message);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.ToString(), "FormDocumentHost");
                Isolated.SaveException(exc);
                throw;
            }

            return DialogResult.None;
        }

        /// <summary>
        /// Afiseaza documentul deja incarcat.
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private DialogResult ShowDocument(Form parent)
        {
            // Afisarea documentului
            this.panelHost.Controls.Add(this.documentHandler.FormView);
            // RefreshState must come after the view is added, because it reads
            // panelHost.Controls[0] to lock a read-only document.
            this.RefreshState();
            return DialogUtil.ShowDialog(parent, this);
        }

        private void SetReadOnly(Control control)
        {
            // Recursively locks a control tree through reflection. The exact-type test leaves
            // plain Panel and Label untouched, though their children are still visited; a subclass
            // of Panel is not excluded. Example: a TextBox has a public ReadOnly property, so it
            // is set to true; a ComboBox or Button has none, so Enabled is set to false. Every
            // Control has a public Enabled property, so that second lookup finds it.
            if (!(
                (control.GetType() == typeof(Panel))
                ||
                (control.GetType() == typeof(Label))
                ))
            {
                System.Reflection.PropertyInfo pi;
                pi = control.GetType().GetProperty("ReadOnly", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty);
                if (pi != null)
                {

                    pi.SetValue(control, true, null);
                }
                else
                {
                    pi = control.GetType().GetProperty("Enabled", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty);
                    if (pi != null)
                    {
                        pi.SetValue(control, false, null);
                    }
                }
            }
            
            foreach (Control ctrl in control.Controls)
            {
                SetReadOnly(ctrl);
            }
        }

        private void RefreshState()
        {
            // Afisarea butonului de salvare doar daca documentul e editabil sau nou
            bool isReadonly = !(this.documentHandler.CurrentState == DocumentState.Edit
                || this.documentHandler.CurrentState == DocumentState.New);

            if (isReadonly)
            {
                // Locks the children of the first control in panelHost, the handler's FormView,
                // not the view itself. Locking is one-way: nothing here re-enables controls, so
                // they stay locked for the life of the view.
                foreach (Control c in this.panelHost.Controls[0].Controls)
                {
                    SetReadOnly(c);
                }
            }

            // Hiding Save still leaves Ctrl+S, which clicks it programmatically; SalveazaDocument
            // then returns true without saving for such states.
            this.buttonSalvare.Visible = !isReadonly;

            // Every RefreshState also decides autosave, so a save that leaves New or Edit stops
            // the timer.
            this.ConfigureAutoSave();
        }

        private void buttonSalvare_Click(object sender, EventArgs e)
        {
            try
            {
                // Autosave is paused for the save; on success RefreshState inside SalveazaDocument
                // decides it again.
                this.timerAutoSave.Enabled = false;
                if (!this.SalveazaDocument(false))
                {
                    // A refused or failed save leaves the document editable, so autosave resumes.
                    this.ConfigureAutoSave();
                }
            }
            catch (Exception exc)
            {
                // Exceptions are only logged here; user-facing messages come from
                // SalveazaDocument.
                Trace.WriteLine(exc.ToString(), "DocumentHost");
                Isolated.SaveException(exc);
            }
        }

        /// <summary>
        /// This returns true without saving when the document is neither New nor Edit, so printing
        /// and image export can still go ahead on finished documents. flagFinalizat is passed on to
        /// the handler; printing and image export pass true and the Save button passes false. The
        /// two callbacks let the user store a new payer or beneficiary through the edit form opened
        /// with EDIT_FROM_OUTSIDE_INDEX.
        /// </summary>
        private bool SalveazaDocument(bool flagFinalizat)
        {
            bool result = false;

            try
            {
                if (this.documentHandler.CurrentState != DocumentState.Edit
                    && this.documentHandler.CurrentState != DocumentState.New)
                {
                    return true;
                }

                // Ctrl+S and Ctrl+P click without validating, so the value still being typed is
                // written first, as for the autosave.
                this.ApplyChangesFocusedControl();

                // The handler receives one callback for a new payer and one for a new beneficiary;
                // each asks the user and, on yes, opens the edit form for that row marked as
                // modified. When the handler calls them is decided inside SaveDocument.
                this.documentHandler.SaveDocument(delegate(ContRow platitorNou)
                {
                    bool save = MessageBoxUtil.AskQuestion(this,
                        "SmartOP",
                        "Doriti salvarea datelor platitorului?",
                        MessageBoxDefaultButton.Button1);
                    if (save)
                    {
                        using (FormBeneficiariPlatitoriEdit form = new FormBeneficiariPlatitoriEdit(FormBeneficiariPlatitoriEdit.EDIT_FROM_OUTSIDE_INDEX, platitorNou))
                        {
                            form.IsModified = true;
                            DialogUtil.ShowDialog(this, form);
                        }
                    }

                }, delegate(ContRow beneficiarNou)
                {
                    bool save = MessageBoxUtil.AskQuestion(this,
                        "SmartOP", 
                        "Doriti salvarea datelor beneficiarului?",
                        MessageBoxDefaultButton.Button1);
                    if (save)
                    {
                        using (FormBeneficiariPlatitoriEdit form = new FormBeneficiariPlatitoriEdit(FormBeneficiariPlatitoriEdit.EDIT_FROM_OUTSIDE_INDEX, beneficiarNou))
                        {
                            form.IsModified = true;
                            DialogUtil.ShowDialog(this, form);
                        }
                    }

                }, flagFinalizat);

                // The success message is shown before RefreshState, so the view is locked only
                // after the user closes the message.
                MessageBoxUtil.ShowInformation(this, this.TitleText, "          Documentul a fost salvat cu succes!");

                this.RefreshState();

                result = true;
            }
            catch (DocumentHandlerValidareException exc)
            {
                // Validation errors are only shown, not logged; handler errors are logged and
                // shown with their own message, any other error with a generic one. Every failure
                // returns false.
                MessageBoxUtil.ShowError(this, this.TitleText, exc.Message);
                result = false;
            }
            catch (DocumentHandlerException exc)
            {
                Trace.WriteLine(exc.ToString(), "FormDocumentHost");
                Isolated.SaveException(exc);
                MessageBoxUtil.ShowError(this, this.TitleText, exc.Message);
                result = false;
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.ToString(), "FormDocumentHost");
                Isolated.SaveException(exc);
                MessageBoxUtil.ShowError(this, this.TitleText, "A aparut o eroare in procesul de salvare a documentului!");
                result = false;
            }

            return result;
        }

        private void buttonTiparire_Click(object sender, EventArgs e)
        {
            try
            {
                this.timerAutoSave.Enabled = false;

                // Saves with flagFinalizat true first; a failed or refused save resumes autosave
                // and prints nothing.
                if (this.SalveazaDocument(true))
                {
                    // The first callback runs when no printer can be found; no file-name callback
                    // is given.
                    PrintResult result = this.documentHandler.PrintDocument(delegate {
                        MessageBoxUtil.ShowInformation(
                            this, 
                            this.TitleText, 
                            "Nu au putut fi identificate imprimante instalate in sistem! Tiparirea nu poate continua.");
                    }, 
                        null, true);
                    // Either outcome closes the form, but only printing shows the printed message.
                    // Close still goes through FormClosing, whose HasChanges check decides whether
                    // the user is asked.
                    bool flagSent = result == PrintResult.SentToPrinter
                        || result == PrintResult.SentToImageFile;
                    
                    if (result == PrintResult.SentToPrinter)
                    {
                        MessageBoxUtil.ShowInformation(this, this.TitleText, "          Documentul a fost tiparit cu succes!");
                    }

                    // Runs for every result, so the view reflects the state the handler left after
                    // printing even when nothing was sent.
                    this.RefreshState();

                    if (flagSent)
                    {
                        this.Close();
                    }
                }
                else
                {
                    this.ConfigureAutoSave();
                }
            }
            catch (DocumentHandlerException exc)
            {
                Trace.WriteLine(exc.ToString(), "FormDocumentHost");
                Isolated.SaveException(exc);
                MessageBoxUtil.ShowError(this, this.TitleText, exc.Message);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.ToString(), "FormDocumentHost");
                Isolated.SaveException(exc);
                MessageBoxUtil.ShowError(this, this.TitleText, "A aparut o eroare in procesul de tiparire a documentului!");
            }
        }

        private bool CanCloseDocument()
        {
            bool canClose = true;

            // No changes means close at once. With changes, yes discards them through
            // CancelChanges and allows the close; no keeps the form open.
            if (this.documentHandlerHasChanges)
            {
                canClose = false;
                
                if (MessageBoxUtil.AskQuestion(this, TitleText, "Documentul a fost modificat. \r\nDoriti sa inchideti fara a salva modificarile?"))
                {
                    this.documentHandler.CancelChanges();
                    canClose = true;
                }
            }

            return canClose;
        }

        #endregion

        #region AutoSave

        private void ConfigureAutoSave()
        {
            // The only place that turns autosave on: enabled for New or Edit, disabled for any
            // other state.
            this.timerAutoSave.Enabled = this.documentHandler.CurrentState == DocumentState.New ||
                this.documentHandler.CurrentState == DocumentState.Edit;
        }

        private void timerAutoSave_Tick(object sender, EventArgs e)
        {
            try
            {
                // Pending values of the focused control are written first, so text still being
                // typed is included in the autosave.
                this.ApplyChangesFocusedControl();
                this.documentHandler.AutoSaveDocument();
            }
            catch (Exception exc)
            {
                // Failures are only logged and the timer stays enabled, so the next tick 30 s
                // later tries again.
                Trace.WriteLine(exc.ToString(), "FormDocumentHost");
                Isolated.SaveException(exc);
            }
        }

        /// <summary>
        /// This is called before every autosave and save: the bindings of the focused control and
        /// of its parents write their values first, so the value still being edited is saved too.
        /// </summary>
        private void ApplyChangesFocusedControl()
        {
            // Walks from the focused control up through each Parent to the form, writing every
            // binding on each control; with no focused control the loop body never runs.
            for (Control c = GetFocusedControl(this.Controls); c != null; c = c.Parent)
            {
                foreach (Binding binding in c.DataBindings)
                {
                    binding.WriteValue();
                }
            }
        }

        private Control GetFocusedControl(Control.ControlCollection controls)
        { 
            // Depth-first search returning the first control whose Focused is true, or null when
            // none has input focus.
            foreach(Control c in controls)
            {
                if (c.Focused)
                {
                    return c;
                }

                if (c.Controls.Count > 0)
                {
                    Control control = GetFocusedControl(c.Controls);
                    if (control != null)
                    {
                        return control;
                    }
                }
            }

            return null;
        }

        #endregion

        #region Butonul de salvare imagine

        /// <summary>
        /// Salvare in format de imagine.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonSalvareImagine_Click(object sender, EventArgs e)
        {
            try
            {
                this.timerAutoSave.Enabled = false;

                // Same pattern as printing: save as finalized first, and on failure resume
                // autosave.
                if (this.SalveazaDocument(true))
                {
                    // No no-printer callback is given; the second callback supplies the target
                    // file name from a save dialog.
                    PrintResult result = this.documentHandler.PrintDocument(null, 
                        delegate
                            {
                                // Stays empty when the user cancels the dialog, and that empty
                                // name is what the callback returns.
                                string fileName = string.Empty;

                                using (SaveFileDialog fileDialog = new SaveFileDialog())
                                {
                                    fileDialog.AddExtension = true;
                                    fileDialog.CheckFileExists = false;
                                    fileDialog.CheckPathExists = true;
                                    fileDialog.DefaultExt = ".png";
                                    fileDialog.Filter = "Imagine jpeg (*.jpeg)|*.jpeg|Imagine gif (*.gif)|*.gif|Imagine png (*.png)|*.png|Imagine bmp (*.bmp)|*.bmp|Imagine tiff (*.tiff)|*.tiff";
                                    // FilterIndex is 1-based in Windows Forms, so 3 selects png,
                                    // the filter of DefaultExt.
                                    fileDialog.FilterIndex = 3;
                                    fileDialog.Title = "SmartOP - Salvare imagine";

                                    if (fileDialog.ShowDialog() == DialogResult.OK)
                                    {
                                        fileName = fileDialog.FileName;
                                    }
                                }

                                return fileName;
                            }
                            
                        , false);

                    // Either outcome closes the form, but only an image file shows the saved
                    // message.
                    bool flagSent = result == PrintResult.SentToPrinter
                        || result == PrintResult.SentToImageFile;

                    if (result == PrintResult.SentToImageFile)
                    {
                        MessageBoxUtil.ShowInformation(this, this.TitleText, "          Documentul a fost salvat cu succes!");
                    }
                    this.RefreshState();

                    if (flagSent)
                    {
                        this.Close();
                    }
                }
                else
                {
                    this.ConfigureAutoSave();
                }
            }
            catch (DocumentHandlerException exc)
            {
                Trace.WriteLine(exc.ToString(), "FormDocumentHost");
                Isolated.SaveException(exc);
                MessageBoxUtil.ShowError(this, this.TitleText, exc.Message);
            }
            catch (Exception exc)
            {
                Trace.WriteLine(exc.ToString(), "FormDocumentHost");
                Isolated.SaveException(exc);
                MessageBoxUtil.ShowError(this, this.TitleText, "A aparut o eroare in procesul de tiparire a documentului!");
            }
        }

        #endregion

        private void FormDocumentHost_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Reached only when FormClosing did not cancel, so the document was either unchanged,
            // saved, or had its changes discarded.
            Isolated.SaveCurrentDocument(null);
        }

        private void panelLogo_Click(object sender, EventArgs e)
        {
            // Wired to the logo click and called by the DPE timer; for any template other than
            // "DPE", or before CreateDocument sets the template, it does nothing.
            if (CurrentTemplate == null || CurrentTemplate.TipDoc != "DPE")
                return;

            RefreshControls(); 
            this.Invalidate();
            // Each Refresh repaints synchronously, so the form and all four panels are redrawn
            // before this method returns.
            this.Refresh();
            this.panelFill.Invalidate();
            this.panelFill.Refresh();
            this.panelHost.Invalidate();
            this.panelHost.Refresh();
            this.panelOptions.Invalidate();
            this.panelOptions.Refresh();
            this.panelTitle.Invalidate();
            this.panelTitle.Refresh();
        }

        private void panelHost_Scroll(object sender, ScrollEventArgs e)
        {
            // Not wired to panelHost in the designer; reached only through the "scrollDocument"
            // forwarder with null arguments. The DPE timer reads both fields.
            this.dateLastScroll = DateTime.Now;
            this.isScrolling = true;
        }
    }
}
