/*
 * Shows a child form modally while its parent is hidden, then restores the parent's earlier
 * visibility and returns the child's dialog result.
 */
using System.Windows.Forms;

namespace Pelnero.Dematerializare.Forms {
  // http://stackoverflow.com/questions/5896005/in-c-sharp-how-do-you-hide-a-winforms-form-parent
  public static class DialogUtil {
    public static DialogResult ShowDialog(Form parent, Form child) {
      bool originalVisibleState = true;
      if (parent != null) {
        // Saved so that an already hidden parent stays hidden afterwards.
        originalVisibleState = parent.Visible;
        parent.Visible = false;
      }

      DialogResult result = child.ShowDialog(parent);

      if (parent != null) {
        parent.Visible = originalVisibleState;
      }
      return result;
    }
  }
}
