/*
 * Replaces control captions with their gettext translations for one culture, and can also walk the
 * whole tree of child controls. A control qualifies when its own type, or any base type up to
 * Control, is a form, button, label, group box, tab page, check box, radio button or combo box.
 */
namespace monitor
{
	using System;
	using System.Globalization;
	using System.Windows.Forms;

	public class GNUGettextFormTranslator
	{
		public static void TranslateControl(Control control, CultureInfo cultureInfo, bool recursive)
		{
			// Empty captions are skipped, so no lookup is made for them.
			if (IsTranslateableType(control.GetType()) && control.Text.Length != 0) {
				control.Text = I18N._(control.Text, cultureInfo);
			}

			if (recursive) {
				for (int i = 0; i < control.Controls.Count; ++i) {
					TranslateControl(control.Controls [i], cultureInfo, recursive);
				}
			}
		}

		private static bool IsTranslateableType(Type type)
		{
			switch (type.FullName) {
			case "System.Windows.Forms.Form":
			case "System.Windows.Forms.Button":
			case "System.Windows.Forms.Label":
			case "System.Windows.Forms.GroupBox":
			case "System.Windows.Forms.TabPage":
			case "System.Windows.Forms.CheckBox":
			case "System.Windows.Forms.RadioButton":
			case "System.Windows.Forms.ComboBox":
				return true;

			case "System.Windows.Forms.Control":
				// base type; break at this point, because if not we will
				// recurse until we are destroyed
				return false;

			default:
				// A subclass such as a custom button qualifies by climbing to Button here.
				return IsTranslateableType(type.BaseType);
			}
		}
	}
}
