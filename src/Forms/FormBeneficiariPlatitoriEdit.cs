/*
 * Edits a single account record, either a payer or a beneficiary, in a dialog bound to a ContRow.
 * The constructor copies the row's columns into the controls and attaches key filters, change
 * tracking and the payer/beneficiary toggle, then builds one validator per control; UpdateState
 * shows only the panels that fit the chosen type and the extra-fields checkbox. On save the
 * validators run first, then Save writes the controls back into the row. In the outside-edit mode
 * the row is also appended to the stored account list. Closing with unsaved changes asks the user
 * to confirm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Pelnero.Dematerializare.Code;
using Pelnero.Dematerializare.Resources;
using Pelnero.Dematerializare.Storage;
using Pelnero.Dematerializare.CustomControls;
using static Pelnero.Dematerializare.Storage.DataSetCont;

namespace Pelnero.Dematerializare.Forms
{
    public partial class FormBeneficiariPlatitoriEdit : FormBase
    {
        /// <summary>
        /// Marks the mode where the dialog stores the record itself. buttonSave_Click appends the
        /// row to the list loaded by Isolated.LoadConturi and saves that list, and IsNew treats the
        /// record as new, so duplicate checks match against every stored account.
        /// </summary>
        public const int EDIT_FROM_OUTSIDE_INDEX = -1;

        /// <summary>
        /// Set by SetIsModified from every input's change event and reset after loading and after a
        /// successful save. FormClosing reads it to decide whether to ask before discarding.
        /// </summary>
        public bool IsModified { get; set; }
        /// <summary>
        /// The record being edited; Save writes into it. In the outside-edit mode buttonSave_Click
        /// swaps it for the row that was actually added to the stored list.
        /// </summary>
        public ContRow row;
        /// <summary>
        /// null means a new record, EDIT_FROM_OUTSIDE_INDEX means the outside-edit mode, and any
        /// other value means an existing record being modified. Only that last case gets the
        /// "Modifica" title.
        /// </summary>
        public int? editIndex;

        /// <summary>
        /// Static, so it is shared by every instance of the form. Both NewContRow and the
        /// outside-edit save path assign it.
        /// </summary>
        private static DataSetCont datasetCont;
        private ValidateFormUtils validateFormUtils;
        /// <summary>
        /// Shows info icons with hint text next to the type choice and the two name fields; it is
        /// separate from the designer's errorProvider, which uses the default icon.
        /// </summary>
        CustomErrorProvider infoProvider;
        /// <summary>
        /// Tracks which key filter is attached to the CUI box, so the residency handler can detach
        /// that same filter before attaching the other.
        /// </summary>
        bool flagRezident = false;

        private bool IsNew
        {
            // Example: editIndex null gives true, -1 gives true, 3 gives false. An outside edit is
            // treated as new, so IBANExistent and PersonalizareExistent reject any stored match.
            get { return !editIndex.HasValue || (editIndex.HasValue && editIndex.Value == FormBeneficiariPlatitoriEdit.EDIT_FROM_OUTSIDE_INDEX); }
        }

        public static ContRow NewContRow
        {
            get
            {
                // Builds a row with the Cont schema from a temporary dataset that the using block
                // then disposes. The row is never added to a table, so the caller decides where it
                // goes.
                ContRow result;
                using (datasetCont = new DataSetCont())
                {
                    result = datasetCont.Cont.NewContRow();
                }
                return result;
            }
        }

        private bool CampuriDpe
        {
            get { return checkBoxDPE.Checked; }
        }

        /// <summary>
        /// True only when the extra fields are switched on and the record is a payer; it decides
        /// whether the payer-only fields are validated and saved.
        /// </summary>
        private bool CampuriDpePlatitor
        {
            get { return checkBoxDPE.Checked && checkBoxPlatitor.Checked; }
        }

        /// <summary>
        /// The beneficiary counterpart: the beneficiary-only fields count only while both the
        /// extra-fields box and the beneficiary box are checked.
        /// </summary>
        private bool CampuriDpeBeneficiar
        {
            get { return checkBoxDPE.Checked && checkBoxBeneficiar.Checked; }
        }

        public string IBAN { get { return textBoxEditorIBAN.Text; } }

        public FormBeneficiariPlatitoriEdit(int? editIndex, ContRow row)
        {
            // Must run first, because every later step reads or hooks controls that the designer
            // creates.
            InitializeComponent();

            this.editIndex = editIndex;
            this.row = row;
            // Sets the title and the base MaxLength values. UpdateState later overrides the IBAN
            // limit according to the chosen type.
            InstantiateControls();

            // Ctrl+S goes through the Save button's click, so the same validation runs. Escape
            // calls Close, which still triggers the unsaved-changes prompt in FormClosing.
            FormUtils.AddEventsKeys(this, delegate (KeyEventArgs e) {
                if ((e.KeyCode == Keys.S) && (e.Modifiers == Keys.Control))
                {
                    if (!e.Handled)
                    {
                        e.Handled = true;
                        buttonSave.PerformClick();
                    }
                }
                if ((e.KeyCode == Keys.Escape))
                {
                    if (!e.Handled)
                    {
                        e.Handled = true;
                        this.Close();
                    }
                }
            });
            
            infoProvider = new CustomErrorProvider();
            infoProvider.BeginInit();
            infoProvider.Icon = ResourceHandler.InfoIcon;
            infoProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            infoProvider.ContainerControl = this;
            // These are hints, not errors: the provider uses the info icon, and the hints are set
            // once and never cleared.
            infoProvider.SetError(checkBoxPlatitor, "Trebuie sa alegeti una dintre cele doua optiuni (Beneficiar sau platitor)");
            infoProvider.SetError(textBoxEditorPersonalizare, "Se completeaza fie denumirea oficiala, fie o denumire pentru identificarea facila: ex: Popescu-RON");
            infoProvider.SetError(textBoxEditorDenumire, "Se completeaza denumirea oficiala a beneficiarului/platitorului");
            infoProvider.EndInit();
            // The provider is created in code rather than added to the designer container, so it
            // is disposed here together with the form.
            Disposed += delegate { infoProvider.Dispose(); };

            // The two handlers keep exactly one type checked once either has been set. Checking
            // Beneficiar sets Platitor to false; the Platitor handler then sets Beneficiar to
            // true, which is already its value, so no further event fires. Before the first click
            // both are unchecked and UpdateState hides the details.
            checkBoxBeneficiar.CheckedChanged += delegate { checkBoxPlatitor.Checked = !checkBoxBeneficiar.Checked; UpdateState(); };
            checkBoxPlatitor.CheckedChanged += delegate { checkBoxBeneficiar.Checked = !checkBoxPlatitor.Checked; UpdateState(); };
            checkBoxDPE.CheckedChanged += delegate { UpdateState(); };

            // The branch runs whenever editIndex has a value, including EDIT_FROM_OUTSIDE_INDEX. A
            // null editIndex skips loading and starts from blank controls.
            if (editIndex != null || editIndex == EDIT_FROM_OUTSIDE_INDEX)
            {
                // Any Tip other than "Beneficiar", including an empty one, loads as a payer, so a
                // loaded record always has one type selected.
                checkBoxBeneficiar.Checked = !IsEmptyProperty("Tip") && (string)row["Tip"] == "Beneficiar";
                checkBoxPlatitor.Checked = !checkBoxBeneficiar.Checked;
                userControlRezident.Rezident = row["Rezident"];
                textBoxEditorCUI.Text = !IsEmptyProperty("CUICNP") ? (string)row["CUICNP"] : string.Empty;
                textBoxEditorDenumire.Text = !IsEmptyProperty("Denumire") ? (string)row["Denumire"] : string.Empty;
                textBoxEditorIBAN.Text = !IsEmptyProperty("IBAN") ? (string)row["IBAN"] : string.Empty;
                textBoxEditorPersonalizare.Text = !IsEmptyProperty("PersonalizareCont") ? (string)row["PersonalizareCont"] : string.Empty;
                textBoxCodCAEN.Text = GetRowPropertyText(row, "CodCAEN");
                textBoxLocalitate.Text = GetRowPropertyText(row, "Localitate");
                textBoxStrada.Text = GetRowPropertyText(row, "Strada");
                textBoxNumar.Text = GetRowPropertyText(row, "Numar");
                textBoxTelefon.Text = GetRowPropertyText(row, "Telefon");
                textBoxFax.Text = GetRowPropertyText(row, "Fax");
                textBoxEmail.Text = GetRowPropertyText(row, "Email");
                textBoxBeneficiarAdresa.Text = GetRowPropertyText(row, "BeneficiarAdresa");
                textBoxBeneficiarTara.Text = GetRowPropertyText(row, "BeneficiarTara");
                textBoxBeneficiarBancaDenumire.Text = GetRowPropertyText(row, "BeneficiarBancaDenumire");
                textBoxBeneficiarBancaAdresa.Text = GetRowPropertyText(row, "BeneficiarBancaAdresa");
                textBoxBeneficiarBancaTara.Text = GetRowPropertyText(row, "BeneficiarBancaTara");
                // Example: a payer whose stored Localitate is non-blank opens with the extra
                // fields turned on. A beneficiary with only payer fields filled opens with them
                // turned off, because only the fields of the current type are counted.
                checkBoxDPE.Checked = ((checkBoxPlatitor.Checked) &&
                                      (textBoxCodCAEN.Text.Trim().Length > 0 ||
                                       textBoxLocalitate.Text.Trim().Length > 0 ||
                                       textBoxStrada.Text.Trim().Length > 0 ||
                                       textBoxNumar.Text.Trim().Length > 0 ||
                                       textBoxTelefon.Text.Trim().Length > 0 ||
                                       textBoxFax.Text.Trim().Length > 0 ||
                                       textBoxEmail.Text.Trim().Length > 0)) ||
                                      ((checkBoxBeneficiar.Checked) &&
                                       (textBoxBeneficiarAdresa.Text.Trim().Length > 0 ||
                                        textBoxBeneficiarTara.Text.Trim().Length > 0 ||
                                        textBoxBeneficiarBancaDenumire.Text.Trim().Length > 0 ||
                                        textBoxBeneficiarBancaAdresa.Text.Trim().Length > 0 ||
                                        textBoxBeneficiarBancaTara.Text.Trim().Length > 0));
            }
            else
            {
                // New records start with Rezident set to 1, so the CUI box begins with the
                // digits-only filter.
                userControlRezident.Rezident = 1;
            }

            // A DBNull residency counts as not 1, which selects the alphanumeric filter.
            flagRezident = (userControlRezident.Rezident != DBNull.Value ? (int)userControlRezident.Rezident == 1 : false);
            // Payers who are not resident may have a foreign ID with letters, while residents are
            // held to digits. The starting flag follows the loaded residency, like the handler below.
            textBoxEditorCUI.KeyPress += !flagRezident ? Validations.AlphaNumericKeyPressValidator : Validations.NumericKeyPressValidator;
            // Reacts only when the derived flag actually flips. It removes the filter chosen by
            // the old flag before adding the one for the new flag, so exactly one filter stays
            // attached to the CUI box.
            userControlRezident.CheckedChanged += delegate {
                bool f = (userControlRezident.Rezident != DBNull.Value ? (int)userControlRezident.Rezident == 1 : false);
                if (flagRezident != f)
                {
                    textBoxEditorCUI.KeyPress -= !flagRezident ? Validations.AlphaNumericKeyPressValidator : Validations.NumericKeyPressValidator;
                    flagRezident = f;
                    textBoxEditorCUI.KeyPress += !flagRezident ? Validations.AlphaNumericKeyPressValidator : Validations.NumericKeyPressValidator;
                }
            };

            // These filters act on single keystrokes; pasted text is still checked by the
            // validators in AddValidations.
            textBoxEditorDenumire.KeyPress += Validations.EnglishLettersDigitsSpaceKeyPressValidator;
            textBoxEditorIBAN.KeyPress += Validations.EnglishLettersDigitsSpaceKeyPressValidator;
            textBoxCodCAEN.KeyPress += Validations.NumericKeyPressValidator;
            textBoxLocalitate.KeyPress += Validations.EnglishLettersDigitsSpaceKeyPressValidator;
            textBoxStrada.KeyPress += Validations.EnglishLettersDigitsSpaceKeyPressValidator;
            textBoxNumar.KeyPress += Validations.NumericKeyPressValidator;
            textBoxTelefon.KeyPress += Validations.NumericKeyPressValidator;
            textBoxFax.KeyPress += Validations.NumericKeyPressValidator;
            textBoxBeneficiarAdresa.KeyPress += Validations.EnglishLettersDigitsSpacePlusKeyPressValidator;
            textBoxBeneficiarTara.KeyPress += Validations.EnglishLettersSpaceKeyPressValidator;
            textBoxBeneficiarBancaDenumire.KeyPress += Validations.EnglishLettersDigitsSpaceKeyPressValidator;
            textBoxBeneficiarBancaAdresa.KeyPress += Validations.EnglishLettersDigitsSpacePlusKeyPressValidator;
            textBoxBeneficiarBancaTara.KeyPress += Validations.EnglishLettersSpaceKeyPressValidator;

            // These are attached after the row has been copied into the controls, so loading an
            // existing record does not mark the form as modified.
            checkBoxBeneficiar.CheckedChanged += SetIsModified;
            checkBoxPlatitor.CheckedChanged += SetIsModified;
            textBoxEditorCUI.TextChanged += SetIsModified;
            textBoxEditorDenumire.TextChanged += SetIsModified;
            textBoxEditorIBAN.TextChanged += SetIsModified;
            textBoxEditorPersonalizare.TextChanged += SetIsModified;
            checkBoxDPE.CheckedChanged += SetIsModified;
            textBoxCodCAEN.TextChanged += SetIsModified;
            textBoxLocalitate.TextChanged += SetIsModified;
            textBoxStrada.TextChanged += SetIsModified;
            textBoxNumar.TextChanged += SetIsModified;
            textBoxTelefon.TextChanged += SetIsModified;
            textBoxFax.TextChanged += SetIsModified;
            textBoxEmail.TextChanged += SetIsModified;
            textBoxBeneficiarAdresa.TextChanged += SetIsModified;
            textBoxBeneficiarTara.TextChanged += SetIsModified;
            textBoxBeneficiarBancaDenumire.TextChanged += SetIsModified;
            textBoxBeneficiarBancaAdresa.TextChanged += SetIsModified;
            textBoxBeneficiarBancaTara.TextChanged += SetIsModified;
            userControlRezident.CheckedChanged += SetIsModified;

            // Applies visibility and the IBAN length for the loaded type. The flag is then
            // cleared, because the extra-fields checkbox assignment above already raised a change.
            UpdateState();
            IsModified = false;

            // Must come last: Validate depends on validateFormUtils, which this call creates.
            AddValidations();
        }

        private void FormBeneficiariPlatitoriEdit_Load(object sender, EventArgs e)
        {
        }

        private void FormBeneficiariPlatitoriEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When IsModified is true, answering no to the prompt cancels the close. A successful
            // save clears the flag before calling Close, so the prompt is skipped in that case.
            if (IsModified)
            {
                if (MessageBoxUtil.AskQuestion(this, this.Text, "Doriti sa inchideti fara a salva modificarile?"))
                {
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Close still passes through FormClosing, so unsaved changes can keep the dialog open
            // even after Cancel.
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Stops on the first failing validation, leaving the row untouched and the dialog
            // open.
            if (!Validate())
            {
                return;
            }
            try
            {
                // Any mode other than the outside edit only updates the row in memory here; this
                // method does not store it anywhere.
                if (editIndex != EDIT_FROM_OUTSIDE_INDEX)
                {
                    Save();
                }
                else
                {
                    Save();
                    // Copies the field values out so they can be placed in a new row of the
                    // freshly loaded dataset. The edited row belongs to a different table and
                    // cannot be added to this one.
                    var items = row.ItemArray;
                    datasetCont = new DataSetCont();
                    // Constraints are turned off before merging and adding, so checks on the
                    // loaded data and on the new row are not applied while the list is rebuilt.
                    datasetCont.EnforceConstraints = false;
                    datasetCont.Merge(Isolated.LoadConturi());
                    row = datasetCont.Cont.NewContRow();
                    // Assigning ItemArray relies on both rows sharing the Cont column layout,
                    // since values are matched by position.
                    row.ItemArray = items;
                    datasetCont.Cont.AddContRow(row);
                    Isolated.SaveConturi(datasetCont);
                }

                IsModified = false;
                this.DialogResult = DialogResult.OK;
                // Runs only after a successful save; any exception skips it, shows the generic
                // error and keeps the form open with its changes.
                Close();               
            }
            catch (Exception)
            {
                MessageBoxUtil.ShowError(this, this.TitleText, "A aparut o eroare. Va rugam sa contactati administratorul !");
            }
        }

        private void UpdateState()
        {
            // With neither type chosen, the details and extra-fields panels are hidden and Save is
            // disabled.
            bool enable = checkBoxPlatitor.Checked || checkBoxBeneficiar.Checked;
            panelDetalii.Visible = enable;
            panelOptiuniDPE.Visible = enable;
            buttonSave.Enabled = enable;

            // Payer IBANs are held to 24 characters, matching the exact length CheckIBAN requires.
            // Beneficiaries allow up to 34.
            textBoxEditorIBAN.MaxLength = !checkBoxPlatitor.Checked ? 34 : 24;
            panelPlatitor.Visible = checkBoxPlatitor.Checked && checkBoxDPE.Checked;
            panelBeneficiar.Visible = checkBoxBeneficiar.Checked && checkBoxDPE.Checked;

            // Residency applies only to payers. Save stores DBNull for beneficiaries, and the
            // residency validator ignores them.
            userControlRezident.Enabled = checkBoxPlatitor.Checked;
            labelRezident.Enabled = checkBoxPlatitor.Checked;
        }

        private void InstantiateControls()
        {
            this.Text = string.Empty;
            // The title reads "Modifica" only for a real edit index; new records and outside edits
            // get "Adauga".
            TitleText = (editIndex != null && editIndex != EDIT_FROM_OUTSIDE_INDEX) ? "Modifica Beneficiar/Platitor" : "Adauga Beneficiar/Platitor";
            ApplyButtonStyle(buttonSave);
            ApplyButtonStyle(buttonCancel);

            textBoxEditorPersonalizare.MaxLength = 30;
            textBoxEditorDenumire.MaxLength = 35;
            textBoxEditorCUI.MaxLength = 13;
            textBoxEditorIBAN.MaxLength = 24;
        }

        protected bool Validate()
        {
            // Returns false when any validator built in AddValidations reports a message.
            return validateFormUtils.Validate();
        }

        /// <summary>
        /// Compares against every stored account without regard to case. For a new record any match
        /// counts as a duplicate. For an edit, a match counts only when its RuntimeIndex differs
        /// from the edited row's, so the record's own stored copy is not reported against itself.
        /// </summary>
        private bool IBANExistent(string iban)
        {
            using (DataSetCont datasetConturi = Isolated.LoadConturi())
            {
                foreach (ContRow item in datasetConturi.Cont.Rows)
                {
                    if (string.Equals(item.IBAN, iban, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (this.IsNew)
                        {
                            return true;
                        }
                        else if (this.row != null && item.RuntimeIndex != this.row.RuntimeIndex)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same matching rules as IBANExistent, applied to the custom account name.
        /// </summary>
        private bool PersonalizareExistent(string text)
        {
            using (DataSetCont datasetConturi = Isolated.LoadConturi())
            {
                foreach (ContRow item in datasetConturi.Cont.Rows)
                {
                    if (string.Equals(item.PersonalizareCont, text, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (this.IsNew)
                        {
                            return true;
                        }
                        else if (this.row != null && item.RuntimeIndex != this.row.RuntimeIndex)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private void Save()
        {
            // Constraints on the row's dataset are switched off before the writes, so the fields
            // can be assigned one at a time. This requires the row to belong to a table inside a
            // DataSet.
            row.Table.DataSet.EnforceConstraints = false;
            row["Denumire"] = textBoxEditorDenumire.Text;
            row["CUICNP"] = textBoxEditorCUI.Text;
            row["IBAN"] = textBoxEditorIBAN.Text;
            row["PersonalizareCont"] = textBoxEditorPersonalizare.Text;
            row["Tip"] = !checkBoxBeneficiar.Checked ? "Platitor" : "Beneficiar";
            // Extra fields that do not apply are stored as empty strings rather than kept.
            // Example: switching a record from payer to beneficiary clears its saved CodCAEN
            // through Email on the next save.
            row["CodCAEN"] = (!CampuriDpePlatitor ? string.Empty : textBoxCodCAEN.Text);
            row["Localitate"] = (!CampuriDpePlatitor ? string.Empty : textBoxLocalitate.Text);
            row["Strada"] = (!CampuriDpePlatitor ? string.Empty : textBoxStrada.Text);
            row["Numar"] = (!CampuriDpePlatitor ? string.Empty : textBoxNumar.Text);
            row["Telefon"] = (!CampuriDpePlatitor ? string.Empty : textBoxTelefon.Text);
            row["Fax"] = (!CampuriDpePlatitor ? string.Empty : textBoxFax.Text);
            row["Email"] = (!CampuriDpePlatitor ? string.Empty : textBoxEmail.Text);
            row["BeneficiarAdresa"] = (!CampuriDpeBeneficiar ? string.Empty : textBoxBeneficiarAdresa.Text);
            row["BeneficiarTara"] = (!CampuriDpeBeneficiar ? string.Empty : textBoxBeneficiarTara.Text);
            row["BeneficiarBancaDenumire"] = (!CampuriDpeBeneficiar ? string.Empty : textBoxBeneficiarBancaDenumire.Text);
            row["BeneficiarBancaAdresa"] = (!CampuriDpeBeneficiar ? string.Empty : textBoxBeneficiarBancaAdresa.Text);
            row["BeneficiarBancaTara"] = (!CampuriDpeBeneficiar ? string.Empty : textBoxBeneficiarBancaTara.Text);
            // Residency is kept only for payers; beneficiaries get DBNull.
            row["Rezident"] = (!checkBoxPlatitor.Checked ? DBNull.Value : userControlRezident.Rezident);
        }

        private void SetIsModified(object sender, EventArgs e)
        {
            this.IsModified = true;
        }

        protected void AddValidations()
        {
            // Each delegate returns an error message for its control, or null when the value is
            // acceptable.
            Dictionary<Control, ValidateFormUtils.ValidateControl> dictionaryValidations = new Dictionary<Control, ValidateFormUtils.ValidateControl>();

            dictionaryValidations.Add(textBoxEditorDenumire, delegate
            {
                if (textBoxEditorDenumire.Text.Trim() == string.Empty)
                {
                    return "Completati denumirea!";
                }

                if (!Validations.CheckText(textBoxEditorDenumire.Text, ValidateType.EnglishLettersDigitsSpace))
                {
                    return "Campul denumire trebuie sa fie de tip alfanumeric!";
                }

                return null;
            });                

            // Only payers must pick a residency value; beneficiaries pass even if it is unset.
            dictionaryValidations.Add(userControlRezident, delegate
            {
                if (checkBoxPlatitor.Checked)
                {
                    if (userControlRezident.Rezident == DBNull.Value)
                    {
                        return "Alegeti una din valorile Rezident, Nerezident!";
                    }
                }
                return null;
            });

            dictionaryValidations.Add(textBoxEditorCUI, delegate
            {
                object rezident = userControlRezident.Rezident;
                // An unset residency is treated as 2, which is not 1, so the resident branch below
                // does not run.
                int rez = (rezident != DBNull.Value ? (int)rezident : 2);

                // A resident payer (1) must enter a value that passes the CNP or CIF check. Any
                // other payer may leave the field empty or enter anything. A beneficiary may leave
                // it empty, but any value entered must still pass the check.
                if (checkBoxPlatitor.Checked)
                {
                    if (rez == 1)
                    {
                        if (textBoxEditorCUI.Text == string.Empty)
                        {
                            return "Completati campul CUI/CNP";
                        }

                        if ((textBoxEditorCUI.Text != string.Empty) && !CheckCNPCUI(textBoxEditorCUI.Text))
                        {
                            return "CUI/CNP incorect!";
                        }
                    }
                }
                else
                {
                    if ((textBoxEditorCUI.Text != string.Empty) && !CheckCNPCUI(textBoxEditorCUI.Text))
                    {
                        return "CUI/CNP incorect!";
                    }
                }
                return null;
            });

            dictionaryValidations.Add(textBoxEditorIBAN, delegate
            {
                // CheckIBAN runs before the empty test, but its message is returned only after the
                // empty test fails to match. Example: an empty field reports "Completati codul
                // IBAN!", not the length message.
                string checkResult = CheckIBAN(textBoxEditorIBAN.Text);

                if (textBoxEditorIBAN.Text.Trim() == string.Empty)
                {
                    return "Completati codul IBAN!";
                }

                if (checkResult != string.Empty)
                {
                    return checkResult;
                }

                // The duplicate lookup loads the stored account list, so it runs only after the
                // format checks have passed.
                if (IBANExistent(textBoxEditorIBAN.Text))
                {
                    return "Codul IBAN apartine unui beneficiar sau platitor existent!";
                }

                return null;
            });

            dictionaryValidations.Add(textBoxEditorPersonalizare, delegate
            {
                if (textBoxEditorPersonalizare.Text.Trim() == string.Empty)
                {
                    return "Completati campul personalizare cont!";
                }

                if (PersonalizareExistent(textBoxEditorPersonalizare.Text))
                {
                    return "Exista deja un beneficiar sau platitor cu aceasta personalizare de cont!";
                }

                return null;
            });

            // Applies only when the payer extra fields are active.
            dictionaryValidations.Add(textBoxCodCAEN, delegate
            {
                if (!CampuriDpePlatitor)
                {
                    return null;
                }

                object rezident = userControlRezident.Rezident;
                int rez = (rezident != DBNull.Value ? (int)rezident : 2);

                // The CAEN code is required unless the CUI field holds a valid CNP. Example: a CUI
                // that passes ValidateCIF but not ValidateCNP, together with an empty CAEN, fails
                // here.
                if (!Validations.ValidateCNP(textBoxEditorCUI.Text) && textBoxCodCAEN.Text.Trim().Length <= 0)
                {
                    return "Completati codul CAEN!";
                }

                // A residency of 2, or an unset one, skips the numeric and backslash checks on the
                // CAEN code.
                if (rez == 2)
                    return null;

                if (!Validations.CheckText(textBoxCodCAEN.Text, ValidateType.Numeric))
                {
                    return "Cod CAEN trebuie sa fie de tip numeric";
                }

                // The numeric check runs first, so this check only matters if CheckText lets a
                // backslash through.
                if (!ValidateSlash(textBoxCodCAEN.Text))
                {
                    return "Codul CAEN nu poate contine caracterul \\";
                }

                return null;
            }
            );

            dictionaryValidations.Add(textBoxLocalitate, delegate
            {
                if (!CampuriDpePlatitor)
                {
                    return null;
                }

                if (!Validations.CheckText(textBoxLocalitate.Text, ValidateType.EnglishLettersDigitsSpace))
                {
                    return "Localitate trebuie sa fie de tip alfanumeric";
                }

                return null;
            }
            );

            dictionaryValidations.Add(textBoxStrada, delegate
            {
                if (!CampuriDpePlatitor)
                {
                    return null;
                }

                if (!Validations.CheckText(textBoxStrada.Text, ValidateType.EnglishLettersDigitsSpace))
                {
                    return "Strada trebuie sa fie de tip alfanumeric";
                }

                return null;
            }
            );

            dictionaryValidations.Add(textBoxNumar, delegate
            {
                if (!CampuriDpePlatitor)
                {
                    return null;
                }

                if (!Validations.CheckText(textBoxNumar.Text, ValidateType.Numeric))
                {
                    return "Numar trebuie sa fie de tip numeric";
                }

                return null;
            }
            );

            dictionaryValidations.Add(textBoxTelefon, delegate
            {
                if (!CampuriDpePlatitor)
                {
                    return null;
                }

                if (!Validations.CheckText(textBoxTelefon.Text, ValidateType.Numeric))
                {
                    return "Telefon trebuie sa fie de tip numeric";
                }

                return null;
            }
            );

            dictionaryValidations.Add(textBoxFax, delegate
            {
                if (!CampuriDpePlatitor)
                {
                    return null;
                }

                if (!Validations.CheckText(textBoxFax.Text, ValidateType.Numeric))
                {
                    return "Fax trebuie sa fie de tip numeric";
                }

                return null;
            }
            );

            // The email field gets no format check; only a backslash is rejected.
            dictionaryValidations.Add(textBoxEmail, delegate
            {
                if (!CampuriDpePlatitor)
                {
                    return null;
                }

                if (!ValidateSlash(textBoxEmail.Text))
                {
                    return "Campul e-mail nu poate contine caracterul \\";
                }

                return null;
            }
            );

            // Unlike the optional payer fields, each beneficiary extra field is required once that
            // section is active.
            dictionaryValidations.Add(textBoxBeneficiarAdresa, delegate
            {
                if (!CampuriDpeBeneficiar)
                {
                    return null;
                }

                if (textBoxBeneficiarAdresa.Text.Trim().Length <= 0)
                {
                    return "Completati adresa beneficiarului!";
                }

                if (!Validations.CheckText(textBoxBeneficiarAdresa.Text, ValidateType.EnglishLettersDigitsSpacePlus))
                {
                    return "Adresa trebuie sa fie de tip alfanumeric";
                }

                return null;
            }
            );

            dictionaryValidations.Add(textBoxBeneficiarTara, delegate
            {
                if (!CampuriDpeBeneficiar)
                {
                    return null;
                }

                if (textBoxBeneficiarTara.Text.Trim().Length <= 0)
                {
                    return "Completati tara beneficiarului!";
                }

                if (!Validations.CheckText(textBoxBeneficiarTara.Text, ValidateType.EnglishLettersSpace))
                {
                    return "Tara trebuie sa contina doar litere";
                }

                return null;
            }
            );

            dictionaryValidations.Add(textBoxBeneficiarBancaDenumire, delegate
            {
                if (!CampuriDpeBeneficiar)
                {
                    return null;
                }

                if (textBoxBeneficiarBancaDenumire.Text.Trim().Length <= 0)
                {
                    return "Completati banca beneficiarului!";
                }

                if (!Validations.CheckText(textBoxBeneficiarBancaDenumire.Text, ValidateType.EnglishLettersDigitsSpace))
                {
                    return "Denumire banca trebuie sa fie de tip alfanumeric";
                }

                return null;
            }
            );

            dictionaryValidations.Add(textBoxBeneficiarBancaAdresa, delegate
            {
                if (!CampuriDpeBeneficiar)
                {
                    return null;
                }

                if (textBoxBeneficiarBancaAdresa.Text.Trim().Length <= 0)
                {
                    return "Completati adresa bancii beneficiarului!";
                }

                if (!Validations.CheckText(textBoxBeneficiarBancaAdresa.Text, ValidateType.EnglishLettersDigitsSpacePlus))
                {
                    return "Adresa banca trebuie sa fie de tip alfanumeric";
                }

                return null;
            }
            );

            dictionaryValidations.Add(textBoxBeneficiarBancaTara, delegate
            {
                if (!CampuriDpeBeneficiar)
                {
                    return null;
                }

                if (textBoxBeneficiarBancaTara.Text.Trim().Length <= 0)
                {
                    return "Completati tara bancii beneficiarului!";
                }

                if (!Validations.CheckText(textBoxBeneficiarBancaTara.Text, ValidateType.EnglishLettersSpace))
                {
                    return "Tara bancii trebuie sa contina doar litere";
                }

                return null;
            }
            );

            // Replaces any earlier validator set, so Validate always uses the dictionary built
            // here.
            validateFormUtils = new ValidateFormUtils(this, dictionaryValidations);
        }

        private bool IsEmptyProperty(string propName)
        {
            // Treats a missing row, a null value and DBNull alike as empty, so the loading code
            // writes an empty string instead of attempting a cast.
            return (row == null || row[propName] == null || row[propName] == DBNull.Value);
        }

        private string GetRowPropertyText(ContRow row, string propName)
        {
            // The emptiness test reads the form's row field, not the row parameter; every call
            // passes that same row.
            return !IsEmptyProperty(propName) ? (string)row[propName] : string.Empty;
        }

        private bool CheckCNPCUI(string text)
        {
            // A value is accepted if it passes either the CNP check or the CIF check.
            return Validations.ValidateCNP(text) || Validations.ValidateCIF(text);
        }

        private string CheckIBAN(string text)
        {
            // Payer accounts must be exactly 24 characters, start with "RO", carry the fixed
            // four-character code at index 4, and pass ValidateIBAN. The length test runs first,
            // so Substring(4, 4) always has enough characters.
            if (checkBoxPlatitor.Checked)
            {
                if (text.Length != 24)
                {
                    return "Codul IBAN trebuie sa aiba 24 caractere!";
                }
                else if (!text.StartsWith("RO"))
                {
                    return "Codul IBAN trebuie sa inceapa cu prefixul RO!";
                }
                else if (text.Substring(4, 4) != "BRDE")
                {
                    return "Contul trebuie sa fie deschis la BRD!";
                }
                else if (!Validations.ValidateIBAN(text))
                {
                    return "Codul IBAN este incorect!";
                }
            }
            else
            {
                // For beneficiaries only the 4 to 34 length range is enforced, plus the
                // ValidateIBAN check when the value starts with "RO". Foreign IBANs get no
                // checksum check here.
                if (text.Length < 4 || text.Length > 34)
                {
                    return "Codul IBAN este incorect!";
                }
                else if (text.StartsWith("RO") && !Validations.ValidateIBAN(text))
                {
                    return "Codul IBAN este incorect!";
                }
            }

            // An empty string means the IBAN passed; the caller compares the result against
            // string.Empty.
            return string.Empty;
        }

        private bool ValidateSlash(string text)
        {
            // Returns true for null or for text without a backslash; only a backslash anywhere in
            // the text fails it.
            return !(text != null && text.Contains("\\"));
        }
    }
}
