namespace Pelnero.Dematerializare.Forms
{
    partial class FormBeneficiariPlatitoriEdit
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBoxPlatitor;
        private System.Windows.Forms.CheckBox checkBoxBeneficiar;
        private System.Windows.Forms.TextBox textBoxEditorPersonalizare;
        private System.Windows.Forms.TextBox textBoxEditorDenumire;
        private System.Windows.Forms.TextBox textBoxEditorCUI;
        private System.Windows.Forms.TextBox textBoxEditorIBAN;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Panel panelDetalii;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Panel panelAlegere;
        private System.Windows.Forms.Panel panelPlatitor;
        private System.Windows.Forms.Panel panelBeneficiar;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBoxLocalitate;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxCodCAEN;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBoxTelefon;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox textBoxNumar;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBoxStrada;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBoxFax;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBoxEmail;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox textBoxBeneficiarBancaTara;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.TextBox textBoxBeneficiarBancaAdresa;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBoxBeneficiarBancaDenumire;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox textBoxBeneficiarTara;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox textBoxBeneficiarAdresa;
        private System.Windows.Forms.Panel panelInformatiiAditionale;
        private System.Windows.Forms.Panel panelOptiuniDPE;
        private System.Windows.Forms.CheckBox checkBoxDPE;
        private Pelnero.Dematerializare.CustomControls.UserControlRezident userControlRezident;
        private System.Windows.Forms.Label labelRezident;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormBeneficiariPlatitoriEdit));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBoxPlatitor = new System.Windows.Forms.CheckBox();
            this.checkBoxBeneficiar = new System.Windows.Forms.CheckBox();
            this.textBoxEditorPersonalizare = new System.Windows.Forms.TextBox();
            this.textBoxEditorDenumire = new System.Windows.Forms.TextBox();
            this.textBoxEditorCUI = new System.Windows.Forms.TextBox();
            this.textBoxEditorIBAN = new System.Windows.Forms.TextBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxCodCAEN = new System.Windows.Forms.TextBox();
            this.textBoxLocalitate = new System.Windows.Forms.TextBox();
            this.textBoxStrada = new System.Windows.Forms.TextBox();
            this.textBoxNumar = new System.Windows.Forms.TextBox();
            this.textBoxTelefon = new System.Windows.Forms.TextBox();
            this.textBoxFax = new System.Windows.Forms.TextBox();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.textBoxBeneficiarBancaTara = new System.Windows.Forms.TextBox();
            this.textBoxBeneficiarBancaAdresa = new System.Windows.Forms.TextBox();
            this.textBoxBeneficiarBancaDenumire = new System.Windows.Forms.TextBox();
            this.textBoxBeneficiarTara = new System.Windows.Forms.TextBox();
            this.textBoxBeneficiarAdresa = new System.Windows.Forms.TextBox();
            this.panelDetalii = new System.Windows.Forms.Panel();
            this.userControlRezident = new Pelnero.Dematerializare.CustomControls.UserControlRezident();
            this.labelRezident = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panelAlegere = new System.Windows.Forms.Panel();
            this.panelPlatitor = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panelBeneficiar = new System.Windows.Forms.Panel();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.panelInformatiiAditionale = new System.Windows.Forms.Panel();
            this.panelOptiuniDPE = new System.Windows.Forms.Panel();
            this.checkBoxDPE = new System.Windows.Forms.CheckBox();
            this.panelFill.SuspendLayout();
            this.panelOptions.SuspendLayout();
            this.panelDetalii.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panelAlegere.SuspendLayout();
            this.panelPlatitor.SuspendLayout();
            this.panelBeneficiar.SuspendLayout();
            this.panelInformatiiAditionale.SuspendLayout();
            this.panelOptiuniDPE.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLogo
            // 
            this.panelLogo.Size = new System.Drawing.Size(794, 76);
            // 
            // panelTitle
            // 
            this.panelTitle.Size = new System.Drawing.Size(794, 45);
            // 
            // panelFill
            // 
            this.panelFill.AutoScroll = true;
            this.panelFill.Controls.Add(this.panelInformatiiAditionale);
            this.panelFill.Controls.Add(this.panelDetalii);
            this.panelFill.Controls.Add(this.panelAlegere);
            this.panelFill.Location = new System.Drawing.Point(0, 121);
            this.panelFill.Size = new System.Drawing.Size(794, 415);
            // 
            // panelOptions
            // 
            this.panelOptions.Controls.Add(this.buttonSave);
            this.panelOptions.Controls.Add(this.buttonCancel);
            this.panelOptions.Location = new System.Drawing.Point(0, 536);
            this.panelOptions.Size = new System.Drawing.Size(794, 60);
            this.panelOptions.Controls.SetChildIndex(this.buttonCancel, 0);
            this.panelOptions.Controls.SetChildIndex(this.buttonSave, 0);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(121, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "Platitor / ordonator";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(5, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 22);
            this.label2.TabIndex = 3;
            this.label2.Text = "Beneficiar";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 89);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 22);
            this.label3.TabIndex = 6;
            this.label3.Text = "Cont IBAN";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 62);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 22);
            this.label4.TabIndex = 4;
            this.label4.Text = "CUI / CNP";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(5, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 22);
            this.label5.TabIndex = 0;
            this.label5.Text = "Denumire";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(5, 116);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(131, 22);
            this.label6.TabIndex = 8;
            this.label6.Text = "Personalizare cont";
            // 
            // checkBoxPlatitor
            // 
            this.checkBoxPlatitor.Location = new System.Drawing.Point(167, 8);
            this.checkBoxPlatitor.Name = "checkBoxPlatitor";
            this.checkBoxPlatitor.Size = new System.Drawing.Size(17, 22);
            this.checkBoxPlatitor.TabIndex = 1;
            // 
            // checkBoxBeneficiar
            // 
            this.checkBoxBeneficiar.Location = new System.Drawing.Point(167, 30);
            this.checkBoxBeneficiar.Name = "checkBoxBeneficiar";
            this.checkBoxBeneficiar.Size = new System.Drawing.Size(17, 22);
            this.checkBoxBeneficiar.TabIndex = 2;
            // 
            // textBoxEditorPersonalizare
            // 
            this.textBoxEditorPersonalizare.Location = new System.Drawing.Point(167, 114);
            this.textBoxEditorPersonalizare.Name = "textBoxEditorPersonalizare";
            this.textBoxEditorPersonalizare.Size = new System.Drawing.Size(440, 21);
            this.textBoxEditorPersonalizare.TabIndex = 9;
            // 
            // textBoxEditorDenumire
            // 
            this.textBoxEditorDenumire.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxEditorDenumire.Location = new System.Drawing.Point(167, 6);
            this.textBoxEditorDenumire.Name = "textBoxEditorDenumire";
            this.textBoxEditorDenumire.Size = new System.Drawing.Size(440, 21);
            this.textBoxEditorDenumire.TabIndex = 1;
            // 
            // textBoxEditorCUI
            // 
            this.textBoxEditorCUI.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxEditorCUI.Location = new System.Drawing.Point(167, 60);
            this.textBoxEditorCUI.Name = "textBoxEditorCUI";
            this.textBoxEditorCUI.Size = new System.Drawing.Size(440, 21);
            this.textBoxEditorCUI.TabIndex = 5;
            // 
            // textBoxEditorIBAN
            // 
            this.textBoxEditorIBAN.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxEditorIBAN.Location = new System.Drawing.Point(167, 87);
            this.textBoxEditorIBAN.Name = "textBoxEditorIBAN";
            this.textBoxEditorIBAN.Size = new System.Drawing.Size(440, 21);
            this.textBoxEditorIBAN.TabIndex = 7;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.Location = new System.Drawing.Point(578, 10);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(100, 40);
            this.buttonSave.TabIndex = 50;
            this.buttonSave.Text = "Salveaza";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(684, 10);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 40);
            this.buttonCancel.TabIndex = 51;
            this.buttonCancel.Text = "Inapoi";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxCodCAEN
            // 
            this.textBoxCodCAEN.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxCodCAEN.Location = new System.Drawing.Point(167, 6);
            this.textBoxCodCAEN.MaxLength = 4;
            this.textBoxCodCAEN.Name = "textBoxCodCAEN";
            this.textBoxCodCAEN.Size = new System.Drawing.Size(440, 21);
            this.textBoxCodCAEN.TabIndex = 7;
            // 
            // textBoxLocalitate
            // 
            this.textBoxLocalitate.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxLocalitate.Location = new System.Drawing.Point(167, 33);
            this.textBoxLocalitate.MaxLength = 15;
            this.textBoxLocalitate.Name = "textBoxLocalitate";
            this.textBoxLocalitate.Size = new System.Drawing.Size(440, 21);
            this.textBoxLocalitate.TabIndex = 8;
            // 
            // textBoxStrada
            // 
            this.textBoxStrada.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxStrada.Location = new System.Drawing.Point(167, 60);
            this.textBoxStrada.MaxLength = 30;
            this.textBoxStrada.Name = "textBoxStrada";
            this.textBoxStrada.Size = new System.Drawing.Size(440, 21);
            this.textBoxStrada.TabIndex = 9;
            // 
            // textBoxNumar
            // 
            this.textBoxNumar.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxNumar.Location = new System.Drawing.Point(167, 87);
            this.textBoxNumar.MaxLength = 4;
            this.textBoxNumar.Name = "textBoxNumar";
            this.textBoxNumar.Size = new System.Drawing.Size(440, 21);
            this.textBoxNumar.TabIndex = 10;
            // 
            // textBoxTelefon
            // 
            this.textBoxTelefon.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxTelefon.Location = new System.Drawing.Point(167, 114);
            this.textBoxTelefon.MaxLength = 11;
            this.textBoxTelefon.Name = "textBoxTelefon";
            this.textBoxTelefon.Size = new System.Drawing.Size(440, 21);
            this.textBoxTelefon.TabIndex = 11;
            // 
            // textBoxFax
            // 
            this.textBoxFax.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxFax.Location = new System.Drawing.Point(167, 141);
            this.textBoxFax.MaxLength = 11;
            this.textBoxFax.Name = "textBoxFax";
            this.textBoxFax.Size = new System.Drawing.Size(440, 21);
            this.textBoxFax.TabIndex = 12;
            // 
            // textBoxEmail
            // 
            this.textBoxEmail.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxEmail.Location = new System.Drawing.Point(167, 168);
            this.textBoxEmail.MaxLength = 64;
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.Size = new System.Drawing.Size(440, 21);
            this.textBoxEmail.TabIndex = 13;
            // 
            // textBoxBeneficiarBancaTara
            // 
            this.textBoxBeneficiarBancaTara.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxBeneficiarBancaTara.Location = new System.Drawing.Point(167, 114);
            this.textBoxBeneficiarBancaTara.MaxLength = 20;
            this.textBoxBeneficiarBancaTara.Name = "textBoxBeneficiarBancaTara";
            this.textBoxBeneficiarBancaTara.Size = new System.Drawing.Size(440, 21);
            this.textBoxBeneficiarBancaTara.TabIndex = 18;
            // 
            // textBoxBeneficiarBancaAdresa
            // 
            this.textBoxBeneficiarBancaAdresa.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxBeneficiarBancaAdresa.Location = new System.Drawing.Point(167, 87);
            this.textBoxBeneficiarBancaAdresa.MaxLength = 35;
            this.textBoxBeneficiarBancaAdresa.Name = "textBoxBeneficiarBancaAdresa";
            this.textBoxBeneficiarBancaAdresa.Size = new System.Drawing.Size(440, 21);
            this.textBoxBeneficiarBancaAdresa.TabIndex = 17;
            // 
            // textBoxBeneficiarBancaDenumire
            // 
            this.textBoxBeneficiarBancaDenumire.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxBeneficiarBancaDenumire.Location = new System.Drawing.Point(167, 60);
            this.textBoxBeneficiarBancaDenumire.MaxLength = 25;
            this.textBoxBeneficiarBancaDenumire.Name = "textBoxBeneficiarBancaDenumire";
            this.textBoxBeneficiarBancaDenumire.Size = new System.Drawing.Size(440, 21);
            this.textBoxBeneficiarBancaDenumire.TabIndex = 16;
            // 
            // textBoxBeneficiarTara
            // 
            this.textBoxBeneficiarTara.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxBeneficiarTara.Location = new System.Drawing.Point(167, 33);
            this.textBoxBeneficiarTara.MaxLength = 20;
            this.textBoxBeneficiarTara.Name = "textBoxBeneficiarTara";
            this.textBoxBeneficiarTara.Size = new System.Drawing.Size(440, 21);
            this.textBoxBeneficiarTara.TabIndex = 15;
            // 
            // textBoxBeneficiarAdresa
            // 
            this.textBoxBeneficiarAdresa.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxBeneficiarAdresa.Location = new System.Drawing.Point(167, 6);
            this.textBoxBeneficiarAdresa.MaxLength = 70;
            this.textBoxBeneficiarAdresa.Name = "textBoxBeneficiarAdresa";
            this.textBoxBeneficiarAdresa.Size = new System.Drawing.Size(440, 21);
            this.textBoxBeneficiarAdresa.TabIndex = 14;
            // 
            // panelDetalii
            // 
            this.panelDetalii.Controls.Add(this.userControlRezident);
            this.panelDetalii.Controls.Add(this.labelRezident);
            this.panelDetalii.Controls.Add(this.label5);
            this.panelDetalii.Controls.Add(this.textBoxEditorIBAN);
            this.panelDetalii.Controls.Add(this.label3);
            this.panelDetalii.Controls.Add(this.textBoxEditorCUI);
            this.panelDetalii.Controls.Add(this.label4);
            this.panelDetalii.Controls.Add(this.textBoxEditorDenumire);
            this.panelDetalii.Controls.Add(this.label6);
            this.panelDetalii.Controls.Add(this.textBoxEditorPersonalizare);
            this.panelDetalii.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDetalii.Location = new System.Drawing.Point(0, 51);
            this.panelDetalii.Name = "panelDetalii";
            this.panelDetalii.Size = new System.Drawing.Size(794, 138);
            this.panelDetalii.TabIndex = 1;
            // 
            // userControlRezident
            // 
            this.userControlRezident.Location = new System.Drawing.Point(167, 33);
            this.userControlRezident.Name = "userControlRezident";
            this.userControlRezident.Rezident = resources.GetObject("userControlRezident.Rezident");
            this.userControlRezident.Size = new System.Drawing.Size(170, 20);
            this.userControlRezident.TabIndex = 3;
            // 
            // labelRezident
            // 
            this.labelRezident.Location = new System.Drawing.Point(5, 35);
            this.labelRezident.Name = "labelRezident";
            this.labelRezident.Size = new System.Drawing.Size(100, 22);
            this.labelRezident.TabIndex = 2;
            this.labelRezident.Text = "Rezident";
            // 
            // errorProvider
            // 
            this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider.ContainerControl = this;
            // 
            // panelAlegere
            // 
            this.panelAlegere.Controls.Add(this.label1);
            this.panelAlegere.Controls.Add(this.label2);
            this.panelAlegere.Controls.Add(this.checkBoxBeneficiar);
            this.panelAlegere.Controls.Add(this.checkBoxPlatitor);
            this.panelAlegere.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelAlegere.Location = new System.Drawing.Point(0, 0);
            this.panelAlegere.Name = "panelAlegere";
            this.panelAlegere.Size = new System.Drawing.Size(794, 51);
            this.panelAlegere.TabIndex = 0;
            // 
            // panelPlatitor
            // 
            this.panelPlatitor.BackColor = System.Drawing.Color.White;
            this.panelPlatitor.Controls.Add(this.label13);
            this.panelPlatitor.Controls.Add(this.textBoxEmail);
            this.panelPlatitor.Controls.Add(this.label12);
            this.panelPlatitor.Controls.Add(this.textBoxFax);
            this.panelPlatitor.Controls.Add(this.label11);
            this.panelPlatitor.Controls.Add(this.textBoxTelefon);
            this.panelPlatitor.Controls.Add(this.label10);
            this.panelPlatitor.Controls.Add(this.textBoxNumar);
            this.panelPlatitor.Controls.Add(this.label9);
            this.panelPlatitor.Controls.Add(this.textBoxStrada);
            this.panelPlatitor.Controls.Add(this.label8);
            this.panelPlatitor.Controls.Add(this.textBoxLocalitate);
            this.panelPlatitor.Controls.Add(this.label7);
            this.panelPlatitor.Controls.Add(this.textBoxCodCAEN);
            this.panelPlatitor.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPlatitor.Location = new System.Drawing.Point(0, 30);
            this.panelPlatitor.Margin = new System.Windows.Forms.Padding(0);
            this.panelPlatitor.Name = "panelPlatitor";
            this.panelPlatitor.Size = new System.Drawing.Size(794, 192);
            this.panelPlatitor.TabIndex = 1;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(5, 170);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(100, 22);
            this.label13.TabIndex = 21;
            this.label13.Text = "E-mail";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(5, 143);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(100, 22);
            this.label12.TabIndex = 19;
            this.label12.Text = "Fax";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(5, 116);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 22);
            this.label11.TabIndex = 17;
            this.label11.Text = "Telefon";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(5, 89);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 22);
            this.label10.TabIndex = 15;
            this.label10.Text = "Numar";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(5, 62);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 22);
            this.label9.TabIndex = 13;
            this.label9.Text = "Strada";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(5, 35);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 22);
            this.label8.TabIndex = 11;
            this.label8.Text = "Localitate";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(5, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 22);
            this.label7.TabIndex = 9;
            this.label7.Text = "Cod CAEN";
            // 
            // panelBeneficiar
            // 
            this.panelBeneficiar.BackColor = System.Drawing.Color.White;
            this.panelBeneficiar.Controls.Add(this.label14);
            this.panelBeneficiar.Controls.Add(this.textBoxBeneficiarBancaTara);
            this.panelBeneficiar.Controls.Add(this.label15);
            this.panelBeneficiar.Controls.Add(this.textBoxBeneficiarBancaAdresa);
            this.panelBeneficiar.Controls.Add(this.label16);
            this.panelBeneficiar.Controls.Add(this.textBoxBeneficiarBancaDenumire);
            this.panelBeneficiar.Controls.Add(this.label17);
            this.panelBeneficiar.Controls.Add(this.textBoxBeneficiarTara);
            this.panelBeneficiar.Controls.Add(this.label18);
            this.panelBeneficiar.Controls.Add(this.textBoxBeneficiarAdresa);
            this.panelBeneficiar.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelBeneficiar.Location = new System.Drawing.Point(0, 222);
            this.panelBeneficiar.Name = "panelBeneficiar";
            this.panelBeneficiar.Size = new System.Drawing.Size(794, 192);
            this.panelBeneficiar.TabIndex = 2;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(5, 116);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(100, 22);
            this.label14.TabIndex = 27;
            this.label14.Text = "Tara banca";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(5, 89);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(100, 22);
            this.label15.TabIndex = 26;
            this.label15.Text = "Adresa banca";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(5, 62);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(100, 22);
            this.label16.TabIndex = 25;
            this.label16.Text = "Denumire banca";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(5, 35);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(100, 22);
            this.label17.TabIndex = 23;
            this.label17.Text = "Tara";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(5, 8);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(100, 22);
            this.label18.TabIndex = 21;
            this.label18.Text = "Adresa";
            // 
            // panelInformatiiAditionale
            // 
            this.panelInformatiiAditionale.Controls.Add(this.panelBeneficiar);
            this.panelInformatiiAditionale.Controls.Add(this.panelPlatitor);
            this.panelInformatiiAditionale.Controls.Add(this.panelOptiuniDPE);
            this.panelInformatiiAditionale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInformatiiAditionale.Location = new System.Drawing.Point(0, 189);
            this.panelInformatiiAditionale.Name = "panelInformatiiAditionale";
            this.panelInformatiiAditionale.Size = new System.Drawing.Size(794, 226);
            this.panelInformatiiAditionale.TabIndex = 4;
            // 
            // panelOptiuniDPE
            // 
            this.panelOptiuniDPE.Controls.Add(this.checkBoxDPE);
            this.panelOptiuniDPE.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOptiuniDPE.Location = new System.Drawing.Point(0, 0);
            this.panelOptiuniDPE.Name = "panelOptiuniDPE";
            this.panelOptiuniDPE.Size = new System.Drawing.Size(794, 30);
            this.panelOptiuniDPE.TabIndex = 0;
            // 
            // checkBoxDPE
            // 
            this.checkBoxDPE.AutoSize = true;
            this.checkBoxDPE.Location = new System.Drawing.Point(167, 11);
            this.checkBoxDPE.Name = "checkBoxDPE";
            this.checkBoxDPE.Size = new System.Drawing.Size(354, 19);
            this.checkBoxDPE.TabIndex = 0;
            this.checkBoxDPE.Text = "Campuri suplimentare specifice Dispozitiei de Plata Externa";
            this.checkBoxDPE.UseVisualStyleBackColor = true;
            // 
            // FormBeneficiariPlatitoriEdit
            // 
            this.ClientSize = new System.Drawing.Size(794, 596);
            this.DisplayLogo = true;
            this.DisplayLogoText = true;
            this.Name = "FormBeneficiariPlatitoriEdit";
            this.Text = "FormBeneficiariPlatitoriEdit";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormBeneficiariPlatitoriEdit_FormClosing);
            this.Load += new System.EventHandler(this.FormBeneficiariPlatitoriEdit_Load);
            this.panelFill.ResumeLayout(false);
            this.panelOptions.ResumeLayout(false);
            this.panelDetalii.ResumeLayout(false);
            this.panelDetalii.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panelAlegere.ResumeLayout(false);
            this.panelPlatitor.ResumeLayout(false);
            this.panelPlatitor.PerformLayout();
            this.panelBeneficiar.ResumeLayout(false);
            this.panelBeneficiar.PerformLayout();
            this.panelInformatiiAditionale.ResumeLayout(false);
            this.panelOptiuniDPE.ResumeLayout(false);
            this.panelOptiuniDPE.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
