/*
 * Asks for a product or upgrade key and edits the EnterKeyFormParams it is given: the fields start
 * from its values, and only a valid OK writes them back and closes with OK. A cancelled dialog
 * leaves the params unchanged.
 */
using System;
using System.Windows.Forms;

namespace monitor
{
	public partial class EnterKeyForm : Form
	{
		private EnterKeyFormParams enterKeyFormParams;
		private bool productKey;

		public EnterKeyForm(EnterKeyFormParams enterKeyFormParams, bool productKey)
		{
			InitializeComponent();
			this.enterKeyFormParams = enterKeyFormParams;
			this.productKey = productKey;
			// The licensee is asked only for a product key; an upgrade key keeps the licensee.
			this.labelLicensee.Visible = productKey;
			this.textBoxLicensee.Visible = productKey;
			this.Text = productKey ? "Enter product key" : "Enter upgrade key";
			monitor.GNUGettextFormTranslator.TranslateControl(this, MainForm.ApplicationCultureInfo, true);
			this.textBoxLicensee.Text = enterKeyFormParams.Licensee;
			this.textBoxKey.Text = enterKeyFormParams.Key;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// An empty field keeps the dialog open.
			if((this.productKey && this.textBoxLicensee.Text.Length == 0) || this.textBoxKey.Text.Length == 0)
			{
				MessageBox.Show(this, I18N._("Please fill in all fields.", MainForm.ApplicationCultureInfo), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			// For an upgrade key the hidden licensee box still holds its prefilled text, and that
			// text is what gets copied.
			this.enterKeyFormParams.Licensee = this.textBoxLicensee.Text;
			this.enterKeyFormParams.Key = this.textBoxKey.Text;
			// Setting the result here is what closes the dialog, since the OK button has no
			// DialogResult.
			this.DialogResult = DialogResult.OK;
		}
	}
}
