/*
 * Presents a pair of radio buttons as one value: DBNull when neither is checked, 1 for the first
 * and 2 for the second, with one CheckedChanged event covering both.
 */
using System;
using System.Windows.Forms;

namespace Pelnero.Dematerializare.CustomControls
{
    public partial class UserControlRezident : UserControl
    {
        public UserControlRezident()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handlers attach to both buttons, so switching the selection raises it once for the
        /// button cleared and once for the one checked.
        /// </summary>
        public event EventHandler CheckedChanged
        {
            add
            {
                this.radioButtonR1.CheckedChanged += value;
                this.radioButtonR2.CheckedChanged += value;
            }

            remove
            {
                this.radioButtonR1.CheckedChanged -= value;
                this.radioButtonR2.CheckedChanged -= value;
            }
        }

        #region Proprietati

        public object Rezident
        {
            get
            {
                bool R1 = radioButtonR1.Checked;
                bool R2 = radioButtonR2.Checked;
                if (!R1 && !R2)
                {
                    return DBNull.Value;
                }
                else if (R1)
                {
                    return 1;
                }
                else
                {
                    return 2;
                }
            }
            set
            {
                // Reference comparison with the DBNull singleton; any other value must be a boxed
                // int or the cast below throws.
                if (value == DBNull.Value)
                {
                    radioButtonR1.Checked = false;
                    radioButtonR2.Checked = false;
                }
                else if ((int)value == 1)
                {
                    radioButtonR1.Checked = true;
                    radioButtonR2.Checked = false;
                }
                else
                {
                    // Every int other than 1 (2, 0, 7) selects the second button.
                    radioButtonR1.Checked = false;
                    radioButtonR2.Checked = true;
                }
            }
        }

        #endregion
    }
}
