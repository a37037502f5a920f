/*
 * Records an error text, icon alignment and padding for each registered control, and draws each
 * error as a small icon control set just right of its field, its message shown through one shared
 * tooltip. Any setter registers a control and creates its icon, but icons are sized, placed and
 * added to the field's parent only in EndInit. SetError, outside a BeginInit/EndInit pair, also
 * updates the tooltip and visibility at once, and calls EndInit itself for an icon that has not
 * been placed yet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Pelnero.Dematerializare.CustomControls
{
    /// <summary>
    /// Keeps an error message, icon alignment and padding per control, and shows each error as a
    /// small icon control placed to the right of its field, with the message in a shared tooltip.
    /// The owner disposes it, which releases the tooltip.
    /// </summary>
    public class CustomErrorProvider : ISupportInitialize, IDisposable
    {
        public CustomErrorProvider()
            : this(null)
        {

        }

        /// <summary>
        /// The tooltip stays up for 32000 ms after it appears and shows 200 ms after hovering, with
        /// no animation or fading, so a long message can be read in full.
        /// </summary>
        public CustomErrorProvider(ContainerControl parentControl)
        {
            ContainerControl = parentControl;
            toolTip = new ToolTip();
            toolTip.AutoPopDelay = 32000;
            toolTip.InitialDelay = 200;
            toolTip.ReshowDelay = 1;
            toolTip.UseAnimation = false;
            toolTip.UseFading = false;
        }

        /// <summary>
        /// The four dictionaries are keyed by the field control; iconControls holds exactly the
        /// controls registered through AddControl.
        /// </summary>
        private readonly Dictionary<Control, string> errors = new Dictionary<Control, string>();
        private readonly Dictionary<Control, ErrorIconAlignment> iconAlignments = new Dictionary<Control, ErrorIconAlignment>();
        private readonly Dictionary<Control, int> iconPaddings = new Dictionary<Control, int>();
        private readonly Dictionary<Control, IconControl> iconControls = new Dictionary<Control, IconControl>();
        private readonly ToolTip toolTip;
        /// <summary>
        /// Set by BeginInit and cleared only by EndInit; while true, SetError just records the
        /// text.
        /// </summary>
        private bool isInitializing;

        public string GetError(Control control)
        {
            // An unregistered control yields null, which SetError and EndInit treat like an empty
            // error and hide the icon.
            return !errors.ContainsKey(control) ? null : errors[control];
        }

        public void SetError(Control control, string value)
        {
            // The text is stored even during initialization, so EndInit can apply it later.
            errors[control] = value;
            AddControl(control);
            if (!isInitializing && iconControls.ContainsKey(control))
            {
                var icon = iconControls[control];
                var tooltip = GetError(control);
                toolTip.SetToolTip(icon, tooltip);
                icon.Visible = !string.IsNullOrEmpty(tooltip);
                // A null parent means EndInit has not yet placed this icon; that call re-places
                // every registered icon, not just this one.
                if (icon.Parent == null)
                {
                    // A control first registered after EndInit gets its icon placed here.
                    EndInit();
                }
            }
        }

        public ErrorIconAlignment GetIconAlignment(Control control)
        {
            return !iconAlignments.ContainsKey(control) ? ErrorIconAlignment.TopLeft : iconAlignments[control];
        }

        public void SetIconAlignment(Control control, ErrorIconAlignment value)
        {
            iconAlignments[control] = value;
            AddControl(control);
        }

        public int GetIconPadding(Control control)
        {
            // Unset controls get a 2-pixel gap between the field's right edge and its icon.
            return !iconPaddings.ContainsKey(control) ? 2 : iconPaddings[control];
        }

        public void SetIconPadding(Control control, int padding)
        {
            iconPaddings[control] = padding;
            AddControl(control);
        }

        /// <summary>
        /// Any setter registers the control, so a control gets an icon as soon as one of its values
        /// is set, shown only while its error is not empty; null controls are skipped.
        /// </summary>
        private void AddControl(Control control)
        {
            if (control != null &&
                !iconControls.ContainsKey(control))
            {
                iconControls[control] = new IconControl();
            }
        }

        public void BeginInit()
        {
            isInitializing = true;
        }

        public void EndInit()
        {
            // Each registered control must already have a Parent here, since the icon is added to
            // that parent's Controls.
            foreach (var kvp in iconControls)
            {
                var control = kvp.Key;
                var icon = kvp.Value;

                icon.Icon = Icon;
                icon.ToolTip = toolTip;
                // Without an Icon, the icon control still takes a 16 by 16 size.
                icon.Size = Icon != null ? Icon.Size : new Size(16, 16);
                // The icon is centred vertically on the field: with Right 200, Top 10, Height 24
                // and padding 2, a 16-pixel icon goes to (202, 14).
                icon.Location = new Point(control.Right + GetIconPadding(control), control.Top + (control.Height - icon.Height) / 2);
                // The check keeps a repeated EndInit, including the one called from SetError, from
                // adding the same icon twice.
                if (!control.Parent.Controls.Contains(icon))
                {
                    control.Parent.Controls.Add(icon);
                }
                var error = GetError(control);
                toolTip.SetToolTip(icon, error);
                icon.Visible = !string.IsNullOrEmpty(error);
            }

            isInitializing = false;
        }

        public void Dispose()
        {
            toolTip.Dispose();
        }

        public ContainerControl ContainerControl { get; set; }

        public ErrorBlinkStyle BlinkStyle { get; set; }

        public Icon Icon { get; set; }

        public int BlinkRate { get; set; }

        private class IconControl : UserControl
        {
            public IconControl()
            {
                Paint += IconControl_Paint;
                Click += IconControl_Click;
            }

            private void IconControl_Paint(object sender, PaintEventArgs e)
            {
                if (Icon != null)
                {
                    e.Graphics.DrawIconUnstretched(Icon, ClientRectangle);
                }
            }

            /// <summary>
            /// Clearing the text and setting it back makes the shared tooltip register this icon's
            /// text again on a click.
            /// </summary>
            private void IconControl_Click(object sender, EventArgs e)
            {
                if (ToolTip != null)
                {
                    var tooltip = ToolTip.GetToolTip(this);
                    ToolTip.SetToolTip(this, null);
                    ToolTip.SetToolTip(this, tooltip);
                }
            }

            public Icon Icon { get; set; }

            public ToolTip ToolTip { get; set; }
        }
    }
}
