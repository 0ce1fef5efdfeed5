/*
 * Fills the dialog from the settings, RTC-sync and license objects it is given, and on OK
 * validates the inputs before writing them back into the same settings and rtcSync fields. Nothing
 * is written when a check fails or the dialog is cancelled. The license labels are refreshed
 * through ShowLicenseInfo whenever the callback returns new license info after a key entry.
 */
using System;
using System.Windows.Forms;

namespace monitor
{
	public partial class ConfigForm : Form
	{
		/// <summary>
		/// Supplies the culture, the title, the client and the handlers for product and upgrade
		/// keys.
		/// </summary>
		private IMainFormCallback callback;
		private PchkSettings settings;
		private PchkRtcSyncSettings rtcSync;
		/// <summary>
		/// Replaced by the callback's result after each successful key entry.
		/// </summary>
		private PchkLicenseInfo licenseInfo;
		/// <summary>
		/// When true, OK refuses to close until a user name is given.
		/// </summary>
		private bool firstConfig;

		public ConfigForm(IMainFormCallback callback, PchkSettings settings, PchkRtcSyncSettings rtcSync, PchkLicenseInfo licenseInfo, bool firstConfig)
		{
			InitializeComponent();
			this.callback = callback;
			this.settings = settings;
			this.rtcSync = rtcSync;
			this.licenseInfo = licenseInfo;
			this.firstConfig = firstConfig;
			monitor.GNUGettextFormTranslator.TranslateControl(this, callback.GetCultureInfo(), true);
			this.Text = callback.GetAppMonitorName();

			this.textBoxComPort.Text = settings.TalvevikComPort;
			// The host port box is editable, so a value missing from its list, such as COM5, still
			// shows as typed text.
			this.comboBoxHostPort.Text = settings.HostComPort;
			this.textBoxHostTCPPort.Text = settings.HostTCPPort.ToString();
			this.textBoxHostId.Text = settings.HostId.ToString();
			this.textBoxInactivityTimeout.Text = settings.InactivityTimeoutSec.ToString();
			// The items follow the order of RtcSyncType, so the index is the type.
			this.comboBoxRtcSyncType.Items.AddRange(new object[] {
				I18N._("Auto-detect", callback.GetCultureInfo()), I18N._("Disabled", callback.GetCultureInfo()),
				I18N._("System time", callback.GetCultureInfo()), I18N._("NTP time", callback.GetCultureInfo()) });
			// An enum value at or beyond the item count, which is four, makes this setter throw
			// ArgumentOutOfRangeException.
			this.comboBoxRtcSyncType.SelectedIndex = (int)rtcSync.RtcSyncType;
			this.textBoxNtpAddress.Text = rtcSync.RtcSyncNtpAddressWithOptPort;
			this.labelOsValue.Text = settings.OS;
			this.labelServerStringValue.Text = settings.ServerString;
			ShowLicenseInfo();
			// Both key buttons work only with a client, because EnterKey sends each key to
			// callback.GetClient().
			this.buttonProductKey.Enabled = callback.GetClient() != null;
			this.buttonUpgradeKey.Enabled = callback.GetClient() != null;
		}

		private void ShowLicenseInfo()
		{
			this.labelLicenseeValue.Text = this.licenseInfo.Licensee;
			this.labelLicenseTypeValue.Text = this.licenseInfo.LicenseType.ToString();
			// Shows total and native limits separated by a slash, so 10 and 2 become "10 / 2".
			this.labelConnectionsValue.Text = this.licenseInfo.MaxTotalConnections.ToString() + " / " + this.licenseInfo.MaxNativeConnections.ToString();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			int hostTCPPort, hostId, inactivityTimeoutSec;
			// All three fields are parsed before anything is stored, so a bad field leaves the
			// settings untouched; any int, including 0 or a negative number, passes.
			if(!int.TryParse(this.textBoxHostTCPPort.Text, out hostTCPPort) || !int.TryParse(this.textBoxHostId.Text, out hostId) ||
			   !int.TryParse(this.textBoxInactivityTimeout.Text, out inactivityTimeoutSec))
			{
				MessageBox.Show(this, I18N._("Please enter numbers for the TCP port, the host ID and the inactivity timeout.", callback.GetCultureInfo()), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}
			// A PCHK without a user needs one before it can serve clients.
			if(this.firstConfig && this.textBoxUser.Text.Length == 0)
			{
				MessageBox.Show(this, I18N._("Please enter a username/password combination for client authentification.", callback.GetCultureInfo()), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			this.settings.TalvevikComPort = this.textBoxComPort.Text;
			this.settings.HostComPort = this.comboBoxHostPort.Text;
			this.settings.HostTCPPort = hostTCPPort;
			this.settings.HostId = hostId;
			this.settings.InactivityTimeoutSec = inactivityTimeoutSec;
			// An empty user name keeps the stored User; a password without a user name is ignored.
			if(this.textBoxUser.Text.Length != 0)
				this.settings.User = PchkSettings.GenerateUserString(this.textBoxUser.Text, this.textBoxPassword.Text);
			this.rtcSync.RtcSyncType = (RtcSyncType)this.comboBoxRtcSyncType.SelectedIndex;
			this.rtcSync.RtcSyncNtpAddressWithOptPort = this.textBoxNtpAddress.Text;
			// The OK button has no DialogResult of its own, so the dialog closes only here and
			// every early return keeps it open.
			this.DialogResult = DialogResult.OK;
		}

		private void buttonProductKey_Click(object sender, EventArgs e)
		{
			EnterKey(true);
		}

		private void buttonUpgradeKey_Click(object sender, EventArgs e)
		{
			EnterKey(false);
		}

		/// <summary>
		/// Sends a product or upgrade key through the main form; its refusal is shown here.
		/// </summary>
		private void EnterKey(bool productKey)
		{
			// A product key starts with the current licensee filled in, while an upgrade key
			// leaves it empty because that field stays hidden.
			EnterKeyFormParams enterKeyFormParams = new EnterKeyFormParams(productKey ? this.licenseInfo.Licensee : "", "");
			if(new EnterKeyForm(enterKeyFormParams, productKey).ShowDialog(this) != DialogResult.OK)
				return;
			try
			{
				// If the callback throws, licenseInfo and the labels keep their old values.
				this.licenseInfo = productKey ?
					callback.NotifySetProductKey(enterKeyFormParams.Licensee, enterKeyFormParams.Key, this.licenseInfo, callback.GetClient()) :
					callback.NotifyUpgradeKeyAdded(enterKeyFormParams.Key, this.licenseInfo, callback.GetClient());
				ShowLicenseInfo();
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}
	}
}
