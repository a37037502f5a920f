/*
 * Drives one document at a time for a Windows Forms host. A document is loaded from storage by ID
 * or from XML, or created from a template; its template is compiled into an assembly, and
 * reflection creates the typed data set, the editing control and the print control from that
 * assembly. Loading and creating run the same fixed sequence of steps, and the resulting state
 * (New, Edit or View) then decides whether saving does anything. Saving serializes the data set
 * into a Document element in isolated storage, and finalizing also passes newly typed payer and
 * beneficiary accounts to caller callbacks and reloads the document. Printing and image export
 * render the print control to bitmaps, toggling which copy's controls are visible between renders,
 * and several fields carry page-by-page state across PrintPage events.
 */
namespace Pelnero.Dematerializare.DocumentHandling
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Diagnostics;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Drawing.Imaging;
  using System.Drawing.Printing;
  using System.IO;
  using System.Reflection;
  using System.Threading;
  using System.Windows.Forms;
  using System.Xml;

  using Pelnero.Dematerializare.Code;
  using Pelnero.Dematerializare.Forms;
  using Pelnero.Dematerializare.Resources;
  using Pelnero.Dematerializare.Storage;

  /// <summary>
  /// Holds the compiled template types, their live instances and the loaded data, so every public
  /// operation assumes LoadDocument or CreateDocument has already completed successfully.
  /// </summary>
  public class DocumentHandler
  {
    #region Private Constants

    /// <summary>
    /// These names are passed to Assembly.GetType on the compiled template assembly, so the
    /// template must define classes with exactly these names, without a namespace prefix.
    /// </summary>
    private const string ClassName_DocumentData = "DocumentData";
    private const string ClassName_FormView = "UserControlFormular";
    private const string ClassName_PrintView = "UserControlPrintFormular";
    /// <summary>
    /// Optional method on the form view type; when the template does not define it,
    /// ValidateDocument treats the document as valid.
    /// </summary>
    private const string Method_ValidateForm = "ValidateForm";

    #endregion Private Constants

    #region Private Globals

    /// <summary>
    /// XML snapshot of the data set taken by MarcheazaDocumentNemodificat; HasChanges compares the
    /// current XML against it with an ordinal comparison.
    /// </summary>
    private string xmlDocumentInitial;
    
    /// <summary>
    /// Selects which copy PrintProcessingNormalForm makes visible; PrintDocument sets it before
    /// each of the two print jobs.
    /// </summary>
    private TipExemplar exemplarCurent;
    /// <summary>
    /// Page counter passed to the print control's HasMorePages during multi-page printing; it
    /// starts at 1 because the first page is printed before any check is made.
    /// </summary>
    private int currentPage = 1;
    /// <summary>
    /// Cursor over PrintView.Controls during a multi-page print job; null means the next PrintPage
    /// starts again from the first child control.
    /// </summary>
    private Control pageControlToPrint = null;

    private readonly PrintDocument CurrentPrintDocument;
    /// <summary>
    /// Bitmaps drawn during a print job are collected here and disposed only in EndPrint, after the
    /// whole job has finished.
    /// </summary>
    private readonly List<Bitmap> bitmapsToDispose = new List<Bitmap>();
    private Assembly CurrentAssembly;

    // document handling globals
    private ComboBox comboBoxPlatitorExistent;
    private ComboBox comboBoxBeneficiarExistent;
    /// <summary>
    /// Currency managers behind the two account combo boxes; their Current row tells SaveDocument
    /// which account the user selected and whether it is a newly added one.
    /// </summary>
    private CurrencyManager cmgrPlatitori;
    private CurrencyManager cmgrBeneficiari;

    #endregion Private Globals

    #region Construction

    /// <summary>
    /// The parent must derive from FormBase, because loading a document sets its TitleText through
    /// a cast.
    /// </summary>
    public DocumentHandler(Form parent)
    {
      Parent = parent;

      // A single PrintDocument is reused for every print job, so its handlers are wired once here
      // and its page state lives in this class's fields.
      CurrentPrintDocument = new PrintDocument();
      CurrentPrintDocument.PrintPage += new PrintPageEventHandler(CurrentPrintDocument_PrintPage);
      CurrentPrintDocument.EndPrint += new PrintEventHandler(CurrentPrintDocument_EndPrint);
    }

    #endregion Construction

    #region Handler de Document

    /// <summary>
    /// Looks up the stored document by ID; an empty ID and an unknown ID both end in an exception,
    /// never in a partly loaded handler.
    /// </summary>
    public void LoadDocument(string idDocument)
    {
      if (String.IsNullOrEmpty(idDocument))
      {
        throw new ArgumentNullException("idDocument");
      }

      // Throws rather than returning a default, because the remaining load steps need a real
      // document.
      var document = Isolated.FindDocument(idDocument);

      if (document == null)
      {
        throw new DocumentHandlerException("Documentul selectat nu a putut fi incarcat!");
      }

      LoadDocument(document);
    }

    /// <summary>
    /// Wraps the root Document element of the given XML and runs the same load sequence as the ID
    /// overload.
    /// </summary>
    public void LoadDocument(XmlDocument xmlDocument)
    {
      if (xmlDocument == null)
      {
        throw new ArgumentNullException("xmlDocument");
      }

      // SelectSingleNode returns null when there is no root "Document" element; Document then
      // receives that null.
      var document = new Document(xmlDocument.SelectSingleNode("Document"));

      if (document == null)
      {
        throw new DocumentHandlerException("Documentul recuperat nu a putut fi incarcat!");
      }

      LoadDocument(document);
    }

    /// <summary>
    /// The order of these steps matters: the template is needed to compile, compiling yields the
    /// types, static data and types must exist before the views are created, and the views must
    /// exist before the combo boxes are read.
    /// </summary>
    private void LoadDocument(Document document)
    {
      if (document == null)
      {
        throw new ArgumentNullException("document");
      }
      
      CurrentDocument = document;  // must be invoked first, as it's need by the following call
      // Every later step depends on this template, so a missing template stops the load here.
      CurrentTemplate = CurrentDocument.GetDocumentTemplate();

      if (CurrentTemplate == null)
      {
        throw new DocumentHandlerException("Template-ul documentului nu a putut fi identificat!");
      }

      // Sets CurrentAssembly, FormViewType and PrintViewType, which InstantiereTipuri uses next.
      CompilareTemplate();

      ((FormBase)Parent).TitleText = string.Format("Creare Documente - {0}", CurrentTemplate.DisplayName);

      IncarcareDateStatice();

      // Needs Conturi and CommonInstances from the previous call, because both are passed to the
      // form view's constructor.
      InstantiereTipuri();

      // Only the exact ordinal value "Nefinalizat" reopens the document for editing; "Finalizat"
      // or any other stored value opens it read-only.
      if (String.CompareOrdinal(CurrentDocument.StareDocument, "Nefinalizat") == 0)
      {
        CurrentState = DocumentState.Edit;
      }
      else
      {
        CurrentState = DocumentState.View;
      }

      // Runs after CurrentState is set, since it searches for the saved IBANs only when the state
      // is not New.
      InitBeneficiariPlatitoriHandling();

      DocumentDataDetailsCorectGrid(false);

      // Marks the freshly read data as unchanged, so a later CancelChanges reverts to exactly this
      // loaded state.
      DocumentData.AcceptChanges();

      // The snapshot is taken last, so HasChanges reports false right after a load.
      MarcheazaDocumentNemodificat();
    }

    /// <summary>
    /// The two combo boxes are fields of the compiled form view, so they are fetched by reflection,
    /// and their currency managers come from the form view's own BindingContext, which keeps them
    /// in step with what the user sees.
    /// </summary>
    private void InitBeneficiariPlatitoriHandling()
    {
      // prepare currency managers
      comboBoxPlatitorExistent = (ComboBox)this.FormViewType.InvokeMember(
        "comboBoxPlatitorExistent",
        BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static,
        null,
        this.FormView,
        null);
      comboBoxBeneficiarExistent = (ComboBox)this.FormViewType.InvokeMember(
        "comboBoxBeneficiarExistent",
        BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static,
        null,
        this.FormView,
        null);
      // The BindingContext indexer is keyed on the same DataSource object that the combo box binds
      // to; using any other key would return a different manager.
      this.cmgrPlatitori = (CurrencyManager)this.FormView.BindingContext[comboBoxPlatitorExistent.DataSource];
      this.cmgrBeneficiari = (CurrencyManager)this.FormView.BindingContext[comboBoxBeneficiarExistent.DataSource];

      // initialize platitor
      this.cmgrPlatitori.Position = this.cmgrPlatitori.Count;
      // CurrencyManager clamps a position past the end to the last item, so the Position = Count
      // assignment above selects the last list item; a New document keeps that selection.
      if (this.CurrentState != DocumentState.New)
      {
        // Searches the bound view for the payer IBAN stored in the first row of the first table;
        // the comparison is an exact string match.
        DataView dv = (DataView)this.cmgrPlatitori.List;
        string ibanExistent = this.DocumentData.Tables[0].Rows[0]["IBANPlatitor"].ToString();
        bool searchSucceeded = false;
        for (int i = 0; i < dv.Count; i++)
        {
          if (dv[i]["IBAN"].ToString() == ibanExistent)
          {
            this.cmgrPlatitori.Position = i;
            searchSucceeded = true;
            break;
          }
        }
        // If no account matches, for example with 5 items and no matching IBAN, the position is
        // set to 4, the last item.
        if (!searchSucceeded)
        {
          this.cmgrPlatitori.Position = dv.Count - 1;
        }
      }

      // initialize beneficiar
      this.cmgrBeneficiari.Position = this.cmgrBeneficiari.Count;
      // Same matching as for the payer, using the IBANBeneficiar column of the first data row.
      if (this.CurrentState != DocumentState.New)
      {
        DataView dv = (DataView)this.cmgrBeneficiari.List;
        string ibanExistent = this.DocumentData.Tables[0].Rows[0]["IBANBeneficiar"].ToString();
        bool searchSucceeded = false;
        for (int i = 0; i < dv.Count; i++)
        {
          if (dv[i]["IBAN"].ToString() == ibanExistent)
          {
            this.cmgrBeneficiari.Position = i;
            searchSucceeded = true;
            break;
          }
        }
        if (!searchSucceeded)
        {
          this.cmgrBeneficiari.Position = dv.Count - 1;
        }
      }
    }

    /// <summary>
    /// Creates the typed data set and both views from the compiled assembly; Activator picks the
    /// constructor that matches the argument list, so the template classes must accept these
    /// arguments in this order.
    /// </summary>
    private void InstantiereTipuri()
    {
      System.Type tDataSet = CurrentAssembly.GetType(DocumentHandler.ClassName_DocumentData);

      DocumentData = (DataSet)Activator.CreateInstance(tDataSet);

      // Only the inner XML of the document node is read, so the Document wrapper element itself is
      // not loaded as a table.
      using (StringReader sr = new StringReader(CurrentDocument.DocumentNode.InnerXml))
      {
        // IgnoreSchema keeps the compiled data set's own schema and drops any XML that does not
        // fit it.
        DocumentData.ReadXml(sr, XmlReadMode.IgnoreSchema);
      }

      // The form view receives the template node, the shared data set, the account list, the
      // common instances and an icon; both views bind to the same DocumentData instance.
      FormView = (UserControl)Activator.CreateInstance(FormViewType, CurrentTemplate.TemplateNode, DocumentData, Conturi, CommonInstances, ResourceHandler.InfoIconGray);
      PrintView = (UserControl)Activator.CreateInstance(PrintViewType, CurrentTemplate.TemplateNode, DocumentData);
    }

    /// <summary>
    /// Reloads the account list and common system data for every document that is loaded or
    /// created.
    /// </summary>
    private void IncarcareDateStatice()
    {
      Conturi = Isolated.LoadConturiOrdered();
      // AcceptChanges runs before the two placeholder "NU" rows are added, so those rows remain in
      // the Added state; SaveDocument treats a selected Added row as a new account to report
      // through its callbacks.
      Conturi.AcceptChanges();

      // adauga cont platitor si beneficiar NU
      Conturi.Cont.AddContRow("NU", "NU", "Platitor", String.Empty, String.Empty, 0, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, 0);
      Conturi.Cont.AddContRow("NU", "NU", "Beneficiar", String.Empty, String.Empty, 0, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, String.Empty, 0);

      // preia date sistem
      CommonInstances = DataSetCommonInstances.Create();
    }

    /// <summary>
    /// Compiles the template's view code and resolves the two view types by their fixed class
    /// names.
    /// </summary>
    private void CompilareTemplate()
    {
      // compile documents controls
      try
      {
        CurrentAssembly = TypeFactory.TypeEngine.GetFormsViewType(CurrentTemplate.TemplateNode);

        // view data stored types
        FormViewType = CurrentAssembly.GetType(DocumentHandler.ClassName_FormView);
        PrintViewType = CurrentAssembly.GetType(DocumentHandler.ClassName_PrintView);
      }
      catch (NotSupportedException ex)
      {
        // Only NotSupportedException is logged, stored and wrapped here; any other exception from
        // compilation reaches the caller unchanged.
        Trace.WriteLine(ex.ToString(), "DocumentHandler");
        Isolated.SaveException(ex);

        throw new DocumentHandlerException("Template-ul documentului nu a putut fi procesat!", ex);
      }
    }

    /// <summary>
    /// Builds a new document from a template by the same steps as loading, except that the state is
    /// always New and no saved IBANs are searched.
    /// </summary>
    public void CreateDocument(Pelnero.Dematerializare.Storage.Template template)
    {
      if (template == null)
      {
        throw new ArgumentNullException("template");
      }

      // The template ID is checked before Document.Create uses the template.
      if (template.TemplateID == null)
      {
        throw new DocumentHandlerException("Template-ul selectat nu poate fi utilizat deoarece nu contine toate informatiile necesare!");
      }

      CurrentDocument = Document.Create(template);    // must be invoked first, as it's need by the following call
      CurrentTemplate = CurrentDocument.GetDocumentTemplate();

      if (CurrentTemplate == null)
      {
        throw new DocumentHandlerException("Template-ul documentului nu a putut fi identificat!");
      }

      CompilareTemplate();

      ((FormBase)Parent).TitleText = string.Format("Creare Documente - {0}", CurrentTemplate.DisplayName);

      IncarcareDateStatice();

      InstantiereTipuri();

      // Set before InitBeneficiariPlatitoriHandling, so both combo boxes stay on their last item
      // instead of searching for saved IBANs.
      CurrentState = DocumentState.New;

      InitBeneficiariPlatitoriHandling();

      DocumentData.AcceptChanges();

      MarcheazaDocumentNemodificat();
    }

    /// <summary>
    /// RejectChanges returns the data set to its last accepted state, which is the state at load,
    /// creation or the last save.
    /// </summary>
    public void CancelChanges()
    {
      try
      {
        DocumentData.RejectChanges();
        // Passing null clears the auto-saved copy, so it is not offered again after the user
        // cancels.
        Isolated.SaveCurrentDocument(null);
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.ToString(), "DocumentHandler");
        Isolated.SaveException(ex);
      }
    }

    /// <summary>
    /// Calls the template's ValidateForm through reflection and returns its result and message;
    /// when the method is absent the result stays true and the message stays empty.
    /// </summary>
    private bool ValidateDocument(out string message)
    {
      bool result = true;

      message = string.Empty;

      // The message travels through the args array because reflection writes a by-reference
      // parameter back into the array slot, which is read after the call.
      object[] args = new object[] { message };

      MethodInfo method = FormViewType.GetMethod(Method_ValidateForm, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod);
      // GetMethod returning null is the signal that the template defines no validation.
      if (method != null)
      {
        result = (bool)FormViewType.InvokeMember(Method_ValidateForm,
          BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod,
          null,
          FormView,
          args);
        message = (string)args[0];
      }

      return result;
    }

    /// <summary>
    /// Both callbacks are required even when the document is saved without finalizing; in View
    /// state the method returns without saving anything.
    /// </summary>
    public void SaveDocument(Action<DataSetCont.ContRow> OnPlatitorNou, Action<DataSetCont.ContRow> OnBeneficiarNou, bool flagFinalizat)
    {
      if (OnPlatitorNou == null)
      {
        throw new ArgumentNullException("OnPlatitorNou");
      }
      
      if (OnBeneficiarNou == null)
      {
        throw new ArgumentNullException("OnBeneficiarNou");
      }

      if ((CurrentState != DocumentState.New) && (CurrentState != DocumentState.Edit))
      {
        return;
      }

      try
      {
        // All header values are read from and written to the first row of the first table.
        DataRow row = DocumentData.Tables[0].Rows[0];

        // The amount-in-words conversion is best effort: if it fails, the text fields keep their
        // previous values and saving continues.
        try
        {
          string tip = CurrentDocument.TipDoc;  // OP, OPT sau DPE
          if (tip.ToUpper() == "OPT")
          {
            // For OPT the converted amount goes to SumaText with a currency word, while DPE writes
            // SumaInLitere without one.
            decimal suma = Convert.ToDecimal(row["Suma"]);
            row["SumaText"] = NumberToStringRO.Convert(suma, true, "lei");
          }
          else if (tip.ToUpper() == "DPE")
          {
            decimal suma = Convert.ToDecimal(row["Suma"]);
            row["SumaInLitere"] = NumberToStringRO.Convert(suma, true, String.Empty);
          }
        }
        catch
        {
        }

        // Save time and status are written and accepted before validation, so a failed validation
        // must undo the status below.
        row["DataSalvarii"] = DateTime.Now;

        row["StareDocument"] = flagFinalizat ? "Finalizat" : "Nefinalizat";
        
        // Only the first table is accepted here; the rest of the data set is accepted after
        // storage.
        DocumentData.Tables[0].AcceptChanges();

        DocumentDataDetailsCorectGrid(true);

        // ValidationConstraints.None validates every child control of the form view, so pending
        // edits are pushed into the data set before it is serialized.
        FormView.ValidateChildren(System.Windows.Forms.ValidationConstraints.None);

        if (flagFinalizat)
        {
          // invoke document validation routine
          string message = string.Empty;
          // Validation runs only when finalizing, so a draft can always be saved.
          if (!ValidateDocument(out message))
          {
            // Puts the document back to draft, accepts that change and moves the save time one
            // second earlier before reporting the validation message.
            row["StareDocument"] = "Nefinalizat";
            DocumentData.Tables[0].AcceptChanges();
            DocumentData.Tables[0].Rows[0]["DataSalvarii"] = DateTime.Now.AddSeconds(-1);

            throw new DocumentHandlerValidareException(message);
          }
        }

        // The data set's XML becomes the inner XML of a new Document element, the same shape that
        // LoadDocument(XmlDocument) expects.
        string savedata = String.Empty;
        using (StringWriter sw = new StringWriter())
        {
          DocumentData.WriteXml(sw);
          savedata = sw.ToString();
        }
        XmlDocument xmldoc = new XmlDocument();
        XmlNode node = xmldoc.CreateNode(XmlNodeType.Element, "Document", String.Empty);
        node.InnerXml = savedata;
        xmldoc.AppendChild(node);

        // salveaza in storage
        Isolated.AddDocument(xmldoc);
        // The stored document replaces the auto-save, so the auto-saved copy is cleared.
        Isolated.SaveCurrentDocument(null);

        // actualizeaza lista de beneficiari date platitori pentru caz document finalizat
        if (flagFinalizat)
        {
          // A finalized document becomes read-only, and a draft stays editable.
          CurrentState = DocumentState.View;
        }
        else
        {
          CurrentState = DocumentState.Edit;
        }

        if (flagFinalizat)
        {
          // An Added row here means the selection is not an account loaded from storage, such as
          // the placeholder row, so the payer typed into the document is reported as a new
          // account.
          if (((DataRowView)this.cmgrPlatitori.Current).Row.RowState == DataRowState.Added)
          {
            // The new row is filled from the document header; the address, CAEN and contact fields
            // are copied only for DPE documents.
            DataSetCont.ContRow noulPlatitor = FormBeneficiariPlatitoriEdit.NewContRow;
            noulPlatitor.Denumire = row["NumePlatitor"] as string;
            noulPlatitor.Tip = "Platitor";
            noulPlatitor.IBAN = row["IBANPlatitor"] as string;
            noulPlatitor["Rezident"] = row["PlatitorRezident"];
            noulPlatitor.CUICNP = row["CUICNPPlatitor"] as string;
            if (CurrentDocument.TipDoc.ToUpper().Equals("DPE"))
            {
              noulPlatitor.CodCAEN = row["OrdonatorCodCAEN"] as string;
              noulPlatitor.Localitate = row["OrdonatorLocalitate"] as string;
              noulPlatitor.Strada = row["OrdonatorStrada"] as string;
              noulPlatitor.Numar = row["OrdonatorNr"] as string;
              noulPlatitor.Telefon = row["OrdonatorTelefon"] as string;
              noulPlatitor.Fax = row["OrdonatorFax"] as string;
              noulPlatitor.Email = row["OrdonatorEmail"] as string;
            }

            // Ownership of the new row passes to the caller, who decides whether and how to store
            // it.
            OnPlatitorNou(noulPlatitor);
          }

          // Same rule for the beneficiary: only an Added selection produces a new beneficiary
          // account, with bank and address fields copied only for DPE.
          if (((DataRowView)this.cmgrBeneficiari.Current).Row.RowState == System.Data.DataRowState.Added)
          {
            DataSetCont.ContRow noulBeneficiar = FormBeneficiariPlatitoriEdit.NewContRow;
            noulBeneficiar.Denumire = row["NumeBeneficiar"] as string;
            noulBeneficiar.Tip = "Beneficiar";
            noulBeneficiar.IBAN = row["IBANBeneficiar"] as string;
            noulBeneficiar.CUICNP = row["CUICNPBeneficiar"] as string;
            if (CurrentDocument.TipDoc.ToUpper().Equals("DPE"))
            {
              noulBeneficiar.BeneficiarAdresa = row["BeneficiarAdresa"] as string;
              noulBeneficiar.BeneficiarTara = row["BeneficiarTara"] as string;
              noulBeneficiar.BeneficiarBancaDenumire = row["BeneficiarBancaDenumire"] as string;
              noulBeneficiar.BeneficiarBancaAdresa = row["BeneficiarBancaAdresa"] as string;
              noulBeneficiar.BeneficiarBancaTara = row["BeneficiarBancaTara"] as string;
            }

            OnBeneficiarNou(noulBeneficiar);
          }
        }

        // actualizeaza modificarile facute daca documentul nu a fost finalizat
        if (flagFinalizat)
        {
          // Reloading by ID rebuilds the data set, the views and the combo boxes from storage;
          // since the stored status is "Finalizat", the reload ends in View state.
          LoadDocument(CurrentDocument.IDDocument);
        }
        else
        {
          // A draft keeps its current views, so the data set is simply accepted so that a later
          // CancelChanges reverts to this save.
          DocumentData.AcceptChanges();
        }

        // After either branch the snapshot matches the saved data, so HasChanges returns false.
        MarcheazaDocumentNemodificat();
      }
      catch (DocumentHandlerValidareException ex)
      {
        // Validation failures are rethrown unchanged so the caller can show the message; they are
        // not stored as errors.
        Trace.WriteLine(ex.ToString(), "DocumentHandler");
        throw;
      }
      catch (Exception ex)
      {
        // Every other failure is logged, stored and wrapped in an ApplicationException whose inner
        // exception is the original.
        Trace.WriteLine(ex.ToString(), "DocumentHandler");
        Isolated.SaveException(ex);
        throw new ApplicationException("Eroare salvare document!", ex);
      }
    }

    /// <summary>
    /// Returns null before any data set exists, so the snapshot and the current XML are then equal.
    /// </summary>
    private string GetDocumentXml()
    {
      return DocumentData == null ? null : DocumentData.GetXml();
    }

    /// <summary>
    /// Called after every load, create and save to record the state that HasChanges compares
    /// against.
    /// </summary>
    public void MarcheazaDocumentNemodificat()
    {
      this.xmlDocumentInitial = GetDocumentXml();
    }

    /// <summary>
    /// Either exports the print view to image files or prints it; the result stays Unknown when
    /// there is no file path, no printer, or the dialog is cancelled.
    /// </summary>
    public PrintResult PrintDocument(ThreadStart onPrinterMissing, ImageFilePathRetrieval getFilePath, bool bPrintDocument)
    {
      PrintResult result = PrintResult.Unknown;

      try
      {
        // call PreparePrintView in case a custom implementation is defined into template
        MethodInfo preparePrintView = PrintViewType.GetMethod("PreparePrintView", BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
        // PreparePrintView is an optional parameterless hook of the template, called before any
        // rendering.
        if (preparePrintView != null)
        {
          preparePrintView.Invoke(PrintView, null);
        }

        // Image export: the rendered pages come back as all bank copies followed by all client
        // copies.
        if (!bPrintDocument)
        {
          // render to images
          Bitmap[] bm = GetDocumentImageMultiplePages();
          // An empty path counts as a cancelled export; the rendered bitmaps are still disposed
          // below.
          string filePath = getFilePath();

          if (string.IsNullOrEmpty(filePath))
          {
            result = PrintResult.Unknown;
          }
          else if (bm.Length == 0)
          {
            // No pages were rendered, so one image is saved with both copies stacked, produced by
            // RenderToFile.
            if (SalveazaImagineDocument(filePath))
            {
              result = PrintResult.SentToImageFile;
            }
          }
          else
          {
            // The extension is removed to insert suffixes; with "out.png" and four bitmaps,
            // halfIndex is 2, giving out-banca-pag1.png, out-banca-pag2.png, out-client-pag1.png
            // and out-client-pag2.png.
            string fileExt = Path.GetExtension(filePath);
            string fileNoExt = filePath.Replace(fileExt, String.Empty);

            // The split at half depends on GetDocumentImageMultiplePages returning the same number
            // of bank and client pages.
            int halfIndex = bm.Length / 2;

            for (int i = 0; i < halfIndex; i++)
            {
              string exemplarFilePath = string.Format("{0}-banca-pag{1}{2}", fileNoExt, i + 1, fileExt);
              SalveazaImagineDocument(exemplarFilePath, bm[i]);
            }

            for (int i = halfIndex; i < bm.Length; i++)
            {
              string exemplarFilePath = string.Format("{0}-client-pag{1}{2}", fileNoExt, i - halfIndex + 1, fileExt);
              SalveazaImagineDocument(exemplarFilePath, bm[i]);
            }

            result = PrintResult.SentToImageFile;
          }

          // The bitmaps are released here on every export path, because only their saved files are
          // needed afterwards.
          foreach (Bitmap bitmap in bm)
          {
            bitmap.Dispose();
          }
        }
        else // print document
        {
          // With no installed printer the dialog is never shown; the caller's callback is the only
          // notification.
          if (PrinterSettings.InstalledPrinters.Count == 0)
          {
            // abort and notify the user
            if (onPrinterMissing != null)
            {
              onPrinterMissing();
            }
            result = PrintResult.Unknown;
          }
          else
          {
            // The dialog offers neither page ranges, the current page nor print to file, so the
            // whole document always goes to the selected printer.
            using (PrintDialog pd = new PrintDialog())
            {
              pd.PrintToFile = false;
              pd.AllowSomePages = false;
              pd.AllowPrintToFile = false;
              pd.AllowCurrentPage = false;

              // The job name shown in the print queue is the template's document type.
              CurrentPrintDocument.DocumentName = string.Format("{0}", CurrentTemplate.TipDoc);

              pd.Document = CurrentPrintDocument;
              if (pd.ShowDialog() == DialogResult.OK)
              {
                // A designed page count of 0 selects the compact layout, which prints both copies
                // on one page within a single job.
                int numberOfPrintPages = (int)PrintViewType.InvokeMember("designedNumberOfPages", BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, this.PrintView, null);
                if (numberOfPrintPages == 0)
                {
                  CurrentPrintDocument.Print();
                }
                else
                {
                  // print first type of document
                  exemplarCurent = TipExemplar.Banca;
                  // Multi-page layout prints two separate jobs, first every page of the bank copy
                  // and then every page of the client copy.
                  CurrentPrintDocument.Print();

                  // print second type of document
                  pageControlToPrint = null;
                  // The cursor and page counter are reset between jobs so the client job starts
                  // again at the first page control.
                  currentPage = 1;
                  exemplarCurent = TipExemplar.Client;
                  CurrentPrintDocument.Print();
                }
                // Reset again after printing so the next print call starts from the first page.
                pageControlToPrint = null;
                currentPage = 1;

                result = PrintResult.SentToPrinter;
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.ToString(), "DocumentHandler");
        Isolated.SaveException(ex);

        // All printing and export errors are logged, stored and wrapped with the original as the
        // inner exception.
        throw new DocumentHandlerException("A aparut o eroare in timpul tiparirii documentului!", ex);
      }

      return result;
    }

    /// <summary>
    /// Renders both copies into one combined bitmap and saves it; the bitmap is disposed once it is
    /// saved.
    /// </summary>
    private bool SalveazaImagineDocument(string filePath)
    {
      using (Bitmap bitmap = RenderToFile())
      {
        return this.SalveazaImagineDocument(filePath, bitmap);
      }
    }

    /// <summary>
    /// Saves one bitmap in the format implied by the file extension and returns true only when a
    /// save was attempted.
    /// </summary>
    private bool SalveazaImagineDocument(string filePath, Bitmap bitmap)
    {
      bool result = false;

      // identify image format based upon file extension
      string imageExtension = Path.GetExtension(filePath).TrimStart('.').ToLower();
      ImageFormat format;
      // Matching is case-insensitive after ToLower; any other extension, including "jpg" and
      // "tif", falls to the default and is saved as JPEG.
      switch (imageExtension)
      {
      default:
      case "jpeg": format = ImageFormat.Jpeg; break;
      case "gif": format = ImageFormat.Gif; break;
      case "png": format = ImageFormat.Png; break;
      case "bmp": format = ImageFormat.Bmp; break;
      case "tiff": format = ImageFormat.Tiff; break;
      }

      // An empty path skips the save and returns false.
      if (!String.IsNullOrEmpty(filePath))
      {
        bitmap.Save(filePath, format);
        result = true;
      }

      return result;
    }

    /// <summary>
    /// Renders the whole print view twice, first with the bank copy shown and the client copy
    /// hidden, then the reverse; a missing copy control is logged and the rendering continues.
    /// </summary>
    private Bitmap[] GetDocumentImage()
    {
      // GetMember returns an empty array rather than null when there is no such member, so the
      // length check decides whether the control is read.
      MemberInfo[] callExemplarBanca = PrintViewType.GetMember("userControlExemplarBanca", BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
      Control controlExemplarBanca = null;
      if ((callExemplarBanca != null) && (callExemplarBanca.Length > 0))
      {
        controlExemplarBanca = (Control)PrintViewType.InvokeMember("userControlExemplarBanca", BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, this.PrintView, null);
      }
      if (controlExemplarBanca == null)
      {
        Trace.WriteLine("Nu a putut fi identificat controlExemplarBanca in PrintView!", "DocumentHandler");
      }

      MemberInfo[] callExemplarClient = PrintViewType.GetMember("userControlExemplarClient", BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
      Control controlExemplarClient = null;
      if ((callExemplarClient != null) && (callExemplarClient.Length > 0))
      {
        controlExemplarClient = (Control)PrintViewType.InvokeMember("userControlExemplarClient", BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, this.PrintView, null);
      }
      if (controlExemplarClient == null)
      {
        Trace.WriteLine("Nu a putut fi identificat controlExemplarClient in PrintView!", "DocumentHandler");
      }

      // Both copies are drawn onto the same print view, so the visibility switch before each
      // render decides which copy appears.
      if (controlExemplarBanca != null)
      {
        controlExemplarBanca.Visible = true;
      }
      if (controlExemplarClient != null)
      {
        controlExemplarClient.Visible = false;
      }

      // The bitmap has the full size of the print view, so both images are the same size.
      Bitmap bitmapBanca = new Bitmap(PrintView.Width, PrintView.Height);
      ImageUtil.DrawToBitmap(bitmapBanca, PrintView);

      if (controlExemplarBanca != null)
      {
        controlExemplarBanca.Visible = false;
      }
      if (controlExemplarClient != null)
      {
        controlExemplarClient.Visible = true;
      }

      Bitmap bitmapClient = new Bitmap(PrintView.Width, PrintView.Height);
      ImageUtil.DrawToBitmap(bitmapClient, PrintView);

      // Index 0 is always the bank copy and index 1 the client copy; RenderToFile and
      // PrintProcessingCompactForm rely on this order.
      return new Bitmap[] { bitmapBanca, bitmapClient };
    }

    /// <summary>
    /// Renders each designed page of the print view once per copy, using the child control at the
    /// page's index as the page.
    /// </summary>
    private Bitmap[] GetDocumentImageMultiplePages()
    {
      // get individual controls for each type of copy and also for each subpage type
      Control controlExemplarBanca = GetUserControlExemplar("userControlExemplarBanca");
      Control controlExemplarBanca1 = GetUserControlExemplar("userControlExemplarBanca1");
      Control controlExemplarBanca2 = GetUserControlExemplar("userControlExemplarBanca2");
      Control controlExemplarClient = GetUserControlExemplar("userControlExemplarClient");
      Control controlExemplarClient1 = GetUserControlExemplar("userControlExemplarClient1");
      Control controlExemplarClient2 = GetUserControlExemplar("userControlExemplarClient2");

      // get number of pages
      int numberOfPrintPages = (int)PrintViewType.InvokeMember("designedNumberOfPages", BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, this.PrintView, null);
      // A compact layout reports 0 pages; treating it as one page avoids dividing by zero below.
      if (numberOfPrintPages == 0)
      {
        numberOfPrintPages = 1;
      }

      // Each bitmap takes an equal slice of the print view's height; for example, a height of 2000
      // with 2 pages gives 1000-pixel bitmaps.
      int imgWidth = PrintView.Width;
      int imgHeight = PrintView.Height / numberOfPrintPages;
      // Both bitmaps of a page are given this same fixed resolution after drawing.
      float dpi = 113.9726f;

      // create a list to store bitmaps
      // we need to create two lists because we want to provide
      // the bitmaps in order, so first store all first pages,
      // next all second pages, etc.
      List<Bitmap> bitmapsBanca = new List<Bitmap>();
      List<Bitmap> bitmapsClient = new List<Bitmap>();

      // proceseaza fiecare pagina
      for (int pageIndex = 0; pageIndex < numberOfPrintPages; pageIndex++)
      {
        // The print view decides whether page pageIndex exists; the first false ends the loop, so
        // fewer pages than designed may be rendered.
        bool hasMorePages = (bool)PrintViewType.InvokeMember("HasMorePages", BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, this.PrintView, new object[] { pageIndex });
        if (hasMorePages == false)
        {
          break;
        }

        // get current page control
        Control currentPageControl = PrintView.Controls[pageIndex];

        // create bitmaps for both types of document
        ControlSetVisibility(new Control[] { controlExemplarBanca, controlExemplarBanca1, controlExemplarBanca2 }, true);
        // The primary control and both numbered sub-controls of each copy are switched together;
        // null entries are skipped.
        ControlSetVisibility(new Control[] { controlExemplarClient, controlExemplarClient1, controlExemplarClient2 }, false);
        // The bank copy of this page is drawn first, then the same page control is drawn again
        // with the client copy shown.
        Bitmap bitmapBanca = new Bitmap(imgWidth, imgHeight);
        ImageUtil.DrawToBitmap(bitmapBanca, currentPageControl);
        bitmapBanca.SetResolution(dpi, dpi);

        ControlSetVisibility(new Control[] { controlExemplarBanca, controlExemplarBanca1, controlExemplarBanca2 }, false);
        ControlSetVisibility(new Control[] { controlExemplarClient, controlExemplarClient1, controlExemplarClient2 }, true);
        Bitmap bitmapClient = new Bitmap(imgWidth, imgHeight);
        ImageUtil.DrawToBitmap(bitmapClient, currentPageControl);
        bitmapClient.SetResolution(dpi, dpi);

        // store current pages in temporary lists
        bitmapsBanca.Add(bitmapBanca);
        // Bank and client pages are kept in separate lists so each copy's pages stay in page
        // order.
        bitmapsClient.Add(bitmapClient);
      }

      // adauga pe fiecare lista cealalta lista astfel ca
      // pentru fiecare set de pagini sa existe la indecsii 
      // consecutivi
      //
      // ex. pentru doua bitmap-uri rezulta
      //
      // banca1, banca2, client1, client2
      bitmapsBanca.AddRange(bitmapsClient);

      // Two pages give bank1, bank2, client1, client2, which is the order PrintDocument splits at
      // half.
      return bitmapsBanca.ToArray();
    }

    /// <summary>
    /// Reads a copy control by name from the print view; a missing member or a null value is logged
    /// and null is returned.
    /// </summary>
    private Control GetUserControlExemplar(string controlName)
    {
      MemberInfo[] members = PrintViewType.GetMember(controlName, BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
      Control control = null;
      // Members on the print view that are not controls would fail the cast to Control.
      if ((members != null) && (members.Length > 0))
      {
        control = (Control)PrintViewType.InvokeMember(controlName, BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, this.PrintView, null);
      }
      if (control == null)
      {
        Trace.WriteLine("Nu a putut fi identificat " + controlName + " in PrintView!", "DocumentHandler");
      }

      return control;
    }

    /// <summary>
    /// Null entries are skipped, so templates may omit any of the numbered copy controls.
    /// </summary>
    private void ControlSetVisibility(Control[] controls, bool visible)
    {
      foreach (Control control in controls)
      {
        if (control != null)
        {
          control.Visible = visible;
        }
      }
    }

    private void DocumentDataDetailsCorectGrid(bool doAcceptChanges)
    {
    }

    #endregion Handler de Document

    #region Screen to image

    /// <summary>
    /// Builds one image with the bank copy on top, a 30-pixel gap holding a dashed separator line,
    /// and the client copy below.
    /// </summary>
    private Bitmap RenderToFile()
    {
      Bitmap[] bitmaps = null;
      Bitmap combined = null;
      try
      {
        // The two source bitmaps are released in the finally block once they have been drawn into
        // the combined image.
        bitmaps = GetDocumentImage();

        // Both source images are set to 96 DPI before drawing, so DrawImage places them at their
        // pixel size.
        const float dpi = 96f;
        bitmaps[0].SetResolution(dpi, dpi);
        bitmaps[1].SetResolution(dpi, dpi);

        // For a 500-pixel-high copy the combined height is 1030, the line is drawn at 515 and the
        // client copy starts at 530.
        combined = new Bitmap(bitmaps[0].Width, bitmaps[0].Height * 2 + 30);
        using (Graphics g = Graphics.FromImage(combined))
        {
          // The combined bitmap is cleared to white first, so the gap around the dashed line is
          // not left transparent.
          g.Clear(Color.White);
          g.DrawImage(bitmaps[0], 0, 0);
          using (Pen pen = new Pen(Brushes.Black, 1))
          {
            pen.DashStyle = DashStyle.Dash;
            g.DrawLine(pen, 0, 15 + bitmaps[0].Height, bitmaps[0].Width, 15 + bitmaps[0].Height);
          }
          g.DrawImage(bitmaps[1], 0, 30 + bitmaps[0].Height);
        }
      }
      finally
      {
        foreach (Bitmap bitmap in bitmaps)
        {
          if (bitmap != null)
          {
            bitmap.Dispose();
          }
        }
      }
      return combined;
    }

    #endregion Screen to image

    #region Print routines

    /// <summary>
    /// Called by the PrintDocument for each page; portrait orientation is forced, and the designed
    /// page count chooses between the compact single-page layout and page-by-page printing.
    /// </summary>
    private void CurrentPrintDocument_PrintPage(object sender, PrintPageEventArgs e)
    {
      // print document landscape or portrait
      e.PageSettings.Landscape = false;

      // print document using multiple pages or single page approach
      int numberOfPrintPages = (int)PrintViewType.InvokeMember(
          "designedNumberOfPages",
          BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static,
          null,
          this.PrintView,
          null);
      // The compact layout fits both copies on one page and never requests more pages.
      if (numberOfPrintPages == 0) // compact form
      {
        PrintProcessingCompactForm(e);
      }
      else // standard A4 form
      {
        // For three page controls: the first call prints control 0 and moves the cursor to 1,
        // asking HasMorePages(1); the second prints 1 and moves to 2, asking HasMorePages(2); the
        // third prints 2 and ends the job.
        if (pageControlToPrint != null) // in process of printing multiple pages so we have something to resume from
        {
          PrintProcessingNormalForm(e);
        }
        else if (PrintView.Controls.Count > 0)
        {
          // prepare for printing
          pageControlToPrint = PrintView.Controls[0];

          // print first page
          PrintProcessingNormalForm(e);
        }

        // prepare for printing next pages
        if (pageControlToPrint != null && PrintView.Controls.IndexOf(pageControlToPrint) < PrintView.Controls.Count - 1)
        {
          // The cursor moves to the next child control before the print view is asked whether that
          // page exists.
          pageControlToPrint = PrintView.Controls[PrintView.Controls.IndexOf(pageControlToPrint) + 1];
          bool hasMorePages = (bool)PrintViewType.InvokeMember(
              "HasMorePages",
              BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static,
              null,
              this.PrintView,
              new object[] { currentPage });
          // When the print view answers false, e.HasMorePages keeps its default of false and the
          // job ends.
          if (hasMorePages)
          {
            e.HasMorePages = hasMorePages;
            currentPage++;
          }
        }
        else
        {
          // The last child control has been printed, so the job ends.
          e.HasMorePages = false;
        }
      }
    }

    /// <summary>
    /// Disposes every bitmap collected during the print job; the list is cleared even if a Dispose
    /// call throws.
    /// </summary>
    private void DisposeBitmaps()
    {
      try
      {
        foreach (Bitmap bmp in this.bitmapsToDispose)
        {
          bmp.Dispose();
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex);
      }
      finally
      {
        this.bitmapsToDispose.Clear();
      }
    }

    /// <summary>
    /// Runs once per print job, after all of its pages, so the bitmaps drawn during the job stay
    /// alive until the job is done.
    /// </summary>
    private void CurrentPrintDocument_EndPrint(object sender, PrintEventArgs e)
    {
      DisposeBitmaps();
    }

    /// <summary>
    /// Draws the bank copy, a dashed line and the client copy on one page, scaled to the page width
    /// less half-inch margins.
    /// </summary>
    private void PrintProcessingCompactForm(PrintPageEventArgs e)
    {
      Bitmap[] bitmaps = null;
      try
      {
        float pw = 8.3f;  // page width in inches
        float pl = 0.5f;  // left margin in inches
        float pr = 0.5f;  // right margin in inches
        float pt = 0.5f;  // top margin in inches
        // PaperSize.Width is in hundredths of an inch, so unit is print units per inch; for a
        // width of 827, unit is about 99.6.
        float unit = e.PageSettings.PaperSize.Width / pw;

        bitmaps = GetDocumentImage();
        // The bitmaps are disposed at EndPrint, after the printer has used them.
        bitmapsToDispose.AddRange(bitmaps); // add bitmaps to list for disposal later

        // dpi is pixels per inch of the scaled image; an 800-pixel-wide copy over the 7.3-inch
        // printable width gives about 109.6.
        float dpi = bitmaps[0].Width / (pw - pl - pr);
        // Scales the copy to the 7.3-inch printable width; with unit 99.6 and an 800-pixel bitmap
        // the ratio is about 0.91.
        float ratio = ((pw - pl - pr) * unit) / bitmaps[0].Width;
        e.Graphics.DrawImage(bitmaps[0], new RectangleF(pl * unit,
                                                        pt * unit,
                                                        bitmaps[0].Width * ratio,
                                                        bitmaps[0].Height * ratio));
        using (Pen pen = new Pen(Brushes.Black, 1))
        {
          pen.DashStyle = DashStyle.Dash;
          // The line sits 10 units below the bottom of the first copy and stops 50 units short of
          // the right margin.
          e.Graphics.DrawLine(pen, pl * unit,
                              (pt + bitmaps[0].Height / dpi) * unit + 10,
                              e.PageSettings.PaperSize.Width - pr * unit - 50,
                              (pt + bitmaps[0].Height / dpi) * unit + 10);
        }

        // The second copy starts one top margin below the bottom of the first copy, since height
        // divided by dpi is the first copy's printed height in inches.
        e.Graphics.DrawImage(bitmaps[1], new RectangleF(pl * unit,
                                                        (2 * pt + bitmaps[0].Height / dpi) * unit,
                                                        bitmaps[1].Width * ratio,
                                                        bitmaps[1].Height * ratio));
      }
      finally
      {
      }
    }

    /// <summary>
    /// Prints the page control under the cursor, first showing only the controls of the copy chosen
    /// in exemplarCurent.
    /// </summary>
    private void PrintProcessingNormalForm(PrintPageEventArgs e)
    {
      // With no current page control there is nothing to draw, and the page stays blank.
      if (pageControlToPrint == null)
        return;

      Bitmap bitmap = null;
      try
      {
        // HIDE EXEMPLAR CONTROL
        MemberInfo[] controlExemplarBanca = PrintViewType.GetMember("userControlExemplarBanca*", BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
        Control exemplarBancaControl = null;
        foreach (MemberInfo memberInfo in controlExemplarBanca)
        {
          exemplarBancaControl = (Control)PrintViewType.InvokeMember(memberInfo.Name, BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, this.PrintView, null);
          exemplarBancaControl.Visible = this.exemplarCurent == TipExemplar.Banca;
        }

        // HIDE EXEMPLAR CONTROL
        MemberInfo[] controlExemplarClient = PrintViewType.GetMember("userControlExemplarClient*", BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static);
        Control exemplarClientControl = null;
        foreach (MemberInfo memberInfo in controlExemplarClient)
        {
          exemplarClientControl = (Control)PrintViewType.InvokeMember(memberInfo.Name, BindingFlags.GetField | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static, null, this.PrintView, null);
          // Exactly one copy is visible per job: Banca shows the bank controls, Client shows the
          // client controls.
          exemplarClientControl.Visible = this.exemplarCurent == TipExemplar.Client;
        }

        // paper size in inches
        float pw = 8.3f;  // page width in inches
        float pl = 0.5f;  // left margin in inches
        float pr = 0.5f;  // right margin in inches
        float pt = 0.5f;  // top margin in inches
        float unit = e.PageSettings.PaperSize.Width / pw;

        // draw graphics
        bitmap = new Bitmap(pageControlToPrint.Width, pageControlToPrint.Height);
        // The current page control is drawn at its own pixel size, then scaled onto the page.
        ImageUtil.DrawToBitmap(bitmap, pageControlToPrint);
        // The bitmap is disposed at EndPrint rather than here, after the job no longer needs it.
        bitmapsToDispose.Add(bitmap);

        // draw graphics
        float dpi = bitmap.Width / (pw - pl - pr);
        // Same width scaling as the compact layout: the page control fills the 7.3-inch printable
        // width from the top-left margin.
        float ratio = ((pw - pl - pr) * unit) / bitmap.Width;
        e.Graphics.DrawImage(bitmap, new RectangleF(pl * unit, pt * unit, bitmap.Width * ratio, bitmap.Height * ratio));
      }
      finally
      {
      }
    }

    #endregion Print routines

    #region Public Properties

    /// <summary>
    /// New after CreateDocument, Edit for a draft, View for any other stored status or after
    /// finalizing; SaveDocument does nothing in View.
    /// </summary>
    public DocumentState CurrentState { get; private set; }

    public Form Parent { get; private set; }

    public Type FormViewType { get; private set; }

    public UserControl FormView { get; private set; }

    public Type PrintViewType { get; private set; }

    public UserControl PrintView { get; private set; }

    public Document CurrentDocument { get; private set; }

    public Template CurrentTemplate { get; private set; }

    /// <summary>
    /// Instance of the compiled template's data set, shared by both views; its first table's first
    /// row holds the header fields.
    /// </summary>
    public DataSet DocumentData { get; private set; }

    /// <summary>
    /// Stored accounts plus two unsaved "NU" placeholder rows, one payer and one beneficiary, added
    /// on each load.
    /// </summary>
    public DataSetCont Conturi { get; private set; }

    public DataSetCommonInstances CommonInstances { get; private set; }

    /// <summary>
    /// Requires a "Header" table with at least one row once a document is loaded.
    /// </summary>
    public bool HasChanges
    {
      get
      {
        // Reports no changes when nothing is loaded or the header state is "Finalizat". Otherwise
        // it compares the current XML with the snapshot taken by MarcheazaDocumentNemodificat.
        return CurrentDocument != null &&
               DocumentData != null &&
               !object.Equals(DocumentData.Tables["Header"].Rows[0]["StareDocument"], "Finalizat") &&
               !string.Equals(this.xmlDocumentInitial, this.GetDocumentXml(), StringComparison.Ordinal);
      }
    }
    
    #endregion Public Properties

    /// <summary>
    /// Writes the current data as a Document element to the auto-save slot; unlike SaveDocument it
    /// changes neither the state nor the unchanged-snapshot, and failures are only logged and
    /// stored.
    /// </summary>
    internal void AutoSaveDocument()
    {
      try
      {
        // generate the xml data
        string savedata = String.Empty;
        using (StringWriter sw = new StringWriter())
        {
          DocumentData.WriteXml(sw);
          savedata = sw.ToString();
        }
        // Same wrapping as SaveDocument, so the auto-saved XML can be reopened through
        // LoadDocument(XmlDocument).
        XmlDocument xmldoc = new XmlDocument();
        XmlNode node = xmldoc.CreateNode(XmlNodeType.Element, "Document", String.Empty);
        node.InnerXml = savedata;
        xmldoc.AppendChild(node);

        // attempt to auto-save the document
        Isolated.SaveCurrentDocument(xmldoc);
      }
      catch (Exception ex)
      {
        Trace.WriteLine(ex.ToString(), "DocumentHandler");
        Isolated.SaveException(ex);
      }
      finally
      {
      }
    }

    /// <summary>
    /// Supplies the export path; a null or empty return makes PrintDocument skip the export and
    /// report Unknown.
    /// </summary>
    public delegate string ImageFilePathRetrieval();
  }
}
