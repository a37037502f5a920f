using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Pelnero.Dematerializare.Code
{
    /// <summary>
    /// Runs a form's field rules and shows each rule's message beside its control.
    /// </summary>
    public class ValidateFormUtils
    {
        /// <summary>
        /// Returns the message to show, or null when the control is valid.
        /// </summary>
        public delegate string ValidateControl();

        private readonly Dictionary<Control, ValidateControl> validations;
        private readonly ErrorProvider errorProvider;

        public ValidateFormUtils(Form form, Dictionary<Control, ValidateControl> validations)
        {
            this.validations = validations;

            errorProvider = new ErrorProvider();
            errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider.ContainerControl = form;
            // The forms may already show a 16-pixel hint icon right of a field, so the error icon
            // goes right of it.
            foreach (Control control in validations.Keys)
            {
                errorProvider.SetIconPadding(control, 20);
            }
            form.Disposed += delegate { errorProvider.Dispose(); };
        }

        /// <summary>
        /// Runs every rule (in the order they were added), sets or clears each message, focuses the
        /// first invalid control and returns true when all rules pass.
        /// </summary>
        public bool Validate()
        {
            Control firstInvalid = null;
            foreach (KeyValuePair<Control, ValidateControl> item in validations)
            {
                string message = item.Value();
                errorProvider.SetError(item.Key, message ?? string.Empty);
                if (message != null && firstInvalid == null)
                {
                    firstInvalid = item.Key;
                }
            }

            if (firstInvalid != null)
            {
                firstInvalid.Focus();
            }
            return firstInvalid == null;
        }
    }
}
