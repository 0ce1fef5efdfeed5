/*
 * Dialog that asks for a user name and password. With a non-empty name, OK stores both as one user
 * string in the caller's UserLoginFormParams and closes with OK; Cancel leaves that object
 * unchanged.
 */
using System;
using System.Windows.Forms;

namespace monitor
{
	public partial class UserLoginForm : Form
	{
		private UserLoginFormParams userLoginFormParams;

		public UserLoginForm(IMainFormCallback callback, UserLoginFormParams userLoginFormParams)
		{
			InitializeComponent();
			this.userLoginFormParams = userLoginFormParams;
			monitor.GNUGettextFormTranslator.TranslateControl(this, callback.GetCultureInfo(), true);
			this.Text = callback.GetAppMonitorName();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// An empty user name keeps the dialog open.
			if(this.textBoxUser.Text.Length == 0)
			{
				MessageBox.Show(this, I18N._("Please enter a user name.", MainForm.ApplicationCultureInfo), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			// The caller reads the result from the params object it passed in. The password may be
			// empty.
			this.userLoginFormParams.User = PchkSettings.GenerateUserString(this.textBoxUser.Text, this.textBoxPassword.Text);
			this.DialogResult = DialogResult.OK;
		}
	}
}
