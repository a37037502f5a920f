using System.Windows.Forms;

namespace Pelnero.Dematerializare.Code
{
	public static class FormUtils
	{
		public delegate void KeyHandler(KeyEventArgs e);

		/// <summary>
		/// The form previews the keys of all its controls, those added later included, so the
		/// handler sees every KeyDown once.
		/// </summary>
		public static void AddEventsKeys(Form form, KeyHandler handler)
		{
			form.KeyPreview = true;
			form.KeyDown += delegate(object sender, KeyEventArgs e) { handler(e); };
		}

		public static void AddHandled(KeyEventArgs e, bool condition, MethodInvoker action)
		{
			if (!e.Handled && condition)
			{
				e.Handled = true;
				action();
			}
		}
	}
}
