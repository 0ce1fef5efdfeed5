/*
 * Declares shared client-side types: a holder for the user name passed to a login form, callback
 * contracts that give client code access to the main form and deliver timestamped messages, and
 * the clock-sync modes. Implementers supply all behaviour.
 */
using System;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows.Forms;
using TALVEVIK.RPC;
using monitor;
using monitor.Properties;

namespace monitor {
	public class UserLoginFormParams {
		string user;
		
		/// <summary>
		/// The user name is stored exactly as given, null included, and can be replaced later
		/// through User.
		/// </summary>
		public UserLoginFormParams(string user) {
			this.user = user;
		}
		public string User {
			get {
				return this.user;
			}
			set {
				this.user = value;
			}
		}
	}
	
	public interface IMainFormCallback
	{
		string GetAppName();
		
		string GetAppMonitorName();

		PchkLicenseInfo NotifySetProductKey(string licensee, string key, PchkLicenseInfo pchkLicenseInfo, MyClient myClient);

		PchkLicenseInfo NotifyUpgradeKeyAdded(string key, PchkLicenseInfo pchkLicenseInfo, MyClient myClient);
		
		void AddMessage(System.DateTime timeStamp, string header, System.Drawing.Color color, string message);

		void AddMessage(string header, System.Drawing.Color color, string message);

		System.Globalization.CultureInfo GetCultureInfo();

		MyClient GetClient();
	}

	public interface IMyClientCallback: TALVEVIK.RPC.IClientCallback {
		void NewMessage(System.DateTime timeStamp, int desc, string text);
	}

	/// <summary>
	/// UNKNOWN is listed first, so it has value 0 and is what an uninitialised RtcSyncType holds.
	/// </summary>
	public enum RtcSyncType {
		LCNRTCSYNC_UNKNOWN,
		LCNRTCSYNC_DISABLED,
		LCNRTCSYNC_SYSTEMTIME,		
		LCNRTCSYNC_NTPTIME,
	}
}
