/*
 * Connects over an RPC client to a local or remote service, shows its messages and statistics, and
 * edits its settings and license. The constructor loads an XML config, seeding it from a default
 * file when missing, sets up languages and picks local or remote mode. Connect runs a fixed
 * sequence of RPC calls, then stores the client in myClient and starts a message thread and a
 * statistics timer. Callbacks from other threads queue text in a bounded list the message thread
 * drains; GUI updates from other threads go through Invoke. Disconnect or a lost connection stops
 * that thread, which then resets the controls.
 */
using System;
using TALVEVIK.RPC;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Globalization;
using System.Timers;
using System.Xml;
using System.Xml.Schema;

namespace monitor
{
	public partial class MainForm : Form, IMainFormCallback, IMyClientCallback, IClientCallback
	{
		/// <summary>
		/// One queued log entry, carried from AddMessageAsync to the message thread; its time stamp
		/// is taken when it is queued, not when it is shown.
		/// </summary>
		private class TextMessage
		{
			public DateTime timeStamp;
			public string	header;
			public Color	color;
			public string	message;
			
			public TextMessage(DateTime timeStamp, string header, Color color, string message)
			{
				this.timeStamp	= timeStamp;
				this.header		= header;
				this.color		= color;
				this.message	= message;
			}
		}

		/// <summary>
		/// Shown in labelVersion by the constructor.
		/// </summary>
		const string version = "v3.3.3";

		/// <summary>
		/// Process-wide culture used for every translated string; InitLanguages sets it at start,
		/// and later only a language switch made while the current language is English changes it.
		/// </summary>
		public static CultureInfo ApplicationCultureInfo;
		/// <summary>
		/// Locale directory of the active language, where the help file is looked up; InitLanguages
		/// sets it only when a directory matches the culture.
		/// </summary>
		public static string ApplicationLanguagePath;

		/// <summary>
		/// Drains the message queue; a new thread object is created on each successful Connect.
		/// </summary>
		private Thread messageThread;
		/// <summary>
		/// Manual-reset stop signal for the message thread; Connect resets it before starting a
		/// thread, and Disconnect and NotifyConnectionLost set it.
		/// </summary>
		private ManualResetEvent messageThreadTermEv = new ManualResetEvent(false);
		/// <summary>
		/// Counts the entries waiting in messages, one release per queued entry, so its ceiling
		/// equals the queue limit.
		/// </summary>
		private Semaphore messagesSem = new Semaphore(0, MAXMESSAGEQUEUELENGTH);
		private const int MAXMESSAGEQUEUELENGTH = 128;
		/// <summary>
		/// Pending messages shared by the producer threads and the message thread; every access
		/// here happens under a lock on this list.
		/// </summary>
		private LinkedList<TextMessage> messages = new LinkedList<TextMessage>();

		/// <summary>
		/// Defaults used when the config cannot be read: server localhost on port 4220 and, by the
		/// argument order ReadSettings uses, session timeout 60000 ms, message poll 1000 ms,
		/// statistics poll 5000 ms and a clearing threshold of 5000 lines.
		/// </summary>
		private MonSettings sets = new MonSettings("TALVEVIK-PCHK ", "talvevik_pchk.ico", "Copyright (C) 2006-2024 FENDEMEX KG",
													"localhost", 4220, 60000, 1000, 5000, 5000,
													CultureInfo.CurrentUICulture);

		/// <summary>
		/// True once UpdateService has read the service status without an error; MainForm_Shown
		/// connects automatically only when it is set.
		/// </summary>
		private bool serviceFound = false;
		/// <summary>
		/// -1 disables clearing of the message box; see AddMessage. It stays so until the settings
		/// are read, so that validation messages logged while loading them are kept.
		/// </summary>
		private int clearMessagesLineCount = -1;
		/// <summary>
		/// Last connection state reported by the statistics poll; each poll compares against it so
		/// a change is logged once.
		/// </summary>
		private bool talvevikConnected = false;
		/// <summary>
		/// Last host connection count from the poll; DisconnectResetGui sets it to 0 so a non-zero
		/// count is logged and shown again after reconnecting.
		/// </summary>
		private int numHostConnections = 0;
		/// <summary>
		/// Placeholder until Connect reads the real settings; the user ":" means no login is
		/// stored, which LoginIntoPchk checks for.
		/// </summary>
		private PchkSettings pchkSettings = new PchkSettings(":", "COM1", "TCP/IP", 4114, 4, 1800, "Unknown OS", CultureInfo.CurrentUICulture.TwoLetterISOLanguageName, false, "Unknown");
		private PchkRtcSyncSettings pchkRtcSyncSettings = new PchkRtcSyncSettings(RtcSyncType.LCNRTCSYNC_UNKNOWN, "");
		private PchkLicenseInfo pchkLicenseInfo = new PchkLicenseInfo();
		/// <summary>
		/// Non-null only while connected: set at the end of a successful Connect, cleared by
		/// Disconnect and NotifyConnectionLost. Its object also serves as the lock that keeps RPC
		/// calls from the UI thread and the timer thread apart.
		/// </summary>
		private MyClient myClient = null;
		/// <summary>
		/// Together with supportsLocalMethods this decides whether the settings calls use the Local
		/// variants, which take no user argument; both are reset on disconnect.
		/// </summary>
		private bool isLocalConnection = false;
		private bool supportsLocalMethods = false;
		/// <summary>
		/// Runs with AutoReset off, so each start yields one poll and the handler schedules the
		/// next.
		/// </summary>
		private System.Timers.Timer statisticsPoller = new System.Timers.Timer();

		/// <summary>
		/// Runs on its own thread per connection. WaitAny returns 0 while the semaphore holds a
		/// queued entry and 1 for the stop event; since the lowest signalled index wins, entries
		/// still queued are shown before the thread stops. Each entry is taken off the list under
		/// its lock and then shown through AddMessage, which invokes onto the UI thread. After the
		/// stop it resets the controls, so Disconnect and a lost connection end in the same GUI
		/// state.
		/// </summary>
		private void MessageThreadMain()
		{
			try
			{
				WaitHandle[] waitHandles = new WaitHandle[]{this.messagesSem, this.messageThreadTermEv};
				while(WaitHandle.WaitAny(waitHandles) != 1)
				{
					TextMessage textMessage;
					lock(this.messages)
					{
						textMessage = this.messages.First.Value;
						this.messages.RemoveFirst();
					}
					AddMessage(textMessage.timeStamp, textMessage.header, textMessage.color, textMessage.message);
				}
				DisconnectResetGui();
			}
			catch(ObjectDisposedException)
			{
			}
			catch(InvalidOperationException)	// Mono: the window handle is already gone at close
			{
			}
		}


		/// <summary>
		/// Settings are loaded before the languages so the configured culture chooses the locale.
		/// On any load failure sets keeps its field defaults, and the failure is logged only after
		/// the message box has been prepared.
		/// </summary>
		public MainForm()
		{
			InitializeComponent();
			labelVersion.Text = version;

			// load settings
			bool loadError = false;
			try
			{
				string configPath = GetConfigPath();
				// A missing config file is seeded from the default file under Data, creating its
				// folder first; ReadSettings then reads the copy.
				string configFile = configPath + Path.DirectorySeparatorChar.ToString() + "lcnpchkmonitorconfig.xml";
				if(!File.Exists(configFile))
				{
					if(!Directory.Exists(Path.GetDirectoryName(configFile)))
						Directory.CreateDirectory(Path.GetDirectoryName(configFile));
					File.Copy("Data" + Path.DirectorySeparatorChar.ToString() + "defaultConfig.xml", configFile);
				}
				sets = ReadSettings(configFile);
			}
			catch(Exception)
			{
				loadError = true;
			}

			// load languages
			InitLanguages(this.sets.CultureInfo);
			I18N._("Author: Jan Novak,Erik Holm", ApplicationCultureInfo);
			monitor.GNUGettextFormTranslator.TranslateControl(this, ApplicationCultureInfo, true);

			// init gui
			this.Icon = ((Icon)Properties.Resources.ResourceManager.GetObject(this.sets.AppIconResName));
			this.Text = GetAppMonitorName();
			// The handler is attached once here; Connect only sets the interval and starts the
			// timer.
			this.statisticsPoller.Elapsed += new ElapsedEventHandler(OnStatisticsPollerTimerElapsed);
			this.statisticsPoller.AutoReset = false;
			// Put before any validation messages already logged while loading the settings.
			this.richTextBoxMessages.Select(0, 0);
			this.richTextBoxMessages.SelectedText = string.Format(I18N._("{0} Monitor has started", ApplicationCultureInfo), this.sets.AppName);
			this.labelCopyright.Text = this.sets.AppCopyright;
			this.clearMessagesLineCount = this.sets.ClearMessagesLineCount;
			if(loadError)
				AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, I18N._("Error while loading Monitor settings. Defaults are used.", ApplicationCultureInfo));
			// The boxes show the loaded address; the radio selection below may replace it with
			// localhost and 4220.
			this.textBoxServerAddress.Text = this.sets.ServerAddress;
			this.textBoxServerPort.Text = this.sets.ServerPort.ToString();

			// init service controller
			SetServiceMachineName(this.sets.ServerAddress);
			// The radio selection that follows fires radioButtonMachine_CheckedChanged. For the
			// local machine that runs UpdateService, which sets serviceFound, and the final remote
			// switch relies on that result.
			// select local or remote machine
			if(this.serviceController.MachineName == ".")
				this.radioButtonLocalMachine.Checked = true;
			else
				this.radioButtonRemoteMachine.Checked = true;

			// automatically select remote machine for remote PCHK connections
			if(!serviceFound && radioButtonLocalMachine.Checked)
				radioButtonRemoteMachine.Checked = true;
		}
		
		/// <summary>
		/// Auto-connect happens only when the local service was found and is running or starting;
		/// at start in remote mode serviceFound is false, so the user connects by hand.
		/// </summary>
		private void MainForm_Shown(object sender, EventArgs e)
		{
			if(this.serviceFound && this.IsServiceRunning())
				Connect();
		}

		/// <summary>
		/// The client is closed first, then the settings are written, including the address boxes'
		/// current text; the result of the save is not checked.
		/// </summary>
		private void MainForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			Disconnect();
			SaveSettings(GetConfigPath(), "lcnpchkmonitorconfig.xml");
		}

		// HELPER
		private string GetConfigPath()
		{
			if(File.Exists("lcnpchkmonitorconfig.xml"))
				return ".";
			return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
					Path.DirectorySeparatorChar.ToString() + "TALVEVIK-PCHK Monitor";
		}

		/// <summary>
		/// Schema findings are reported through ValidationEventHandler and do not stop the load.
		/// AppName, AppIconResName and AppCopyright fall back to built-in values when absent, while
		/// ServerAddress, the three intervals, Language and ClearMessagesLineCount are required: a
		/// missing node or unparsable number throws, and the constructor then keeps its defaults.
		/// </summary>
		private MonSettings ReadSettings(string path)
		{
			XmlDocument configDoc = new XmlDocument();
			// With no resolver, external references in the file are not fetched while loading.
			configDoc.XmlResolver = null;
			configDoc.Load(path);
			
			// validate config file
			System.Xml.Schema.XmlSchemaSet schemaSet = configDoc.Schemas;
			// The schema path is relative to the working directory, the same as in SaveSettings.
			using(XmlTextReader schemaReader = new XmlTextReader("Data" + Path.DirectorySeparatorChar.ToString() + "lcnpchkmonitorconfig.xsd"))
				schemaSet.Add(null, schemaReader);
			System.Xml.Schema.ValidationEventHandler veh = new System.Xml.Schema.ValidationEventHandler(ValidationEventHandler);
			configDoc.Validate(veh);
			
			// application settings
			XmlNode node = configDoc.SelectSingleNode("//TalvevikPchkMonitorConfiguration/General/AppName");
			string appName = node != null ? node.InnerText : "TALVEVIK-PCHK";
			node = configDoc.SelectSingleNode("//TalvevikPchkMonitorConfiguration/General/AppIconResName");
			string appIconResName = node != null ? node.InnerText : "talvevik_pchk.ico";
			node = configDoc.SelectSingleNode("//TalvevikPchkMonitorConfiguration/General/AppCopyright");
			string appCopyright = node != null ? node.InnerText : "Copyright (C) 2006-2024 FENDEMEX KG";
			// When the text contains the start year followed by a dash, the four characters after
			// the dash are replaced by the end year set in code: the prefix keeps the marker's 5
			// characters and the rest resumes 9 characters after the marker's start. Text without
			// the marker is kept unchanged.
			int yearIdx = appCopyright.IndexOf("2006-");
			if(yearIdx != -1)
				appCopyright = appCopyright.Substring(0, yearIdx + "2006-".Length) + "2024" + appCopyright.Substring(yearIdx + "2006-xxxx".Length);
			
			// server settings
			Uri serverAddress = new Uri(configDoc.SelectSingleNode("//TalvevikPchkMonitorConfiguration/Connection/ServerAddress").InnerText);
			int sessionTimeoutMs = int.Parse(configDoc.SelectSingleNode("//TalvevikPchkMonitorConfiguration/Connection/SessionTimeoutMs").InnerText);
			int messagesPollIntervalMs = int.Parse(configDoc.SelectSingleNode("//TalvevikPchkMonitorConfiguration/Connection/MessagesPollIntervalMs").InnerText);
			int statisticsPollIntervalMs = int.Parse(configDoc.SelectSingleNode("//TalvevikPchkMonitorConfiguration/Connection/StatisticsPollIntervalMs").InnerText);
			
			// language settings
			string cultureName = configDoc.SelectSingleNode("//TalvevikPchkMonitorConfiguration/General/Language").InnerText;
			// The current UI culture is the starting point; the check below may replace it, and a
			// non-empty Language element overrides both.
			CultureInfo cultureInfo = CultureInfo.CurrentUICulture;

			if (typeof(int).Assembly.Location == "mscorlib.dll")
			{
				// switch to German if running under wine
				// wine does not set a reasonable culture for the guest, so the user cannot influence language settings
				cultureInfo = CultureInfo.CreateSpecificCulture("de");
			}

			if(cultureName != string.Empty)
				cultureInfo = CultureInfo.CreateSpecificCulture(cultureName);
			
			// clear messages line count
			int clearMessagesLineCount = XmlConvert.ToInt32(configDoc.SelectSingleNode("//TalvevikPchkMonitorConfiguration/General/ClearMessagesLineCount").InnerText);
			
			return new MonSettings(appName, appIconResName, appCopyright, serverAddress.Host, serverAddress.Port, sessionTimeoutMs,
									messagesPollIntervalMs, statisticsPollIntervalMs, clearMessagesLineCount, cultureInfo);
		}

		/// <summary>
		/// Builds the document from sets and the address boxes, validates it against the same
		/// schema and writes it to dir and filename. Validation findings are logged but do not stop
		/// the write; any exception makes the method return false.
		/// </summary>
		private bool SaveSettings(string dir, string filename)
		{
			try
			{
				Directory.CreateDirectory(dir);
				
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.AppendChild( xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", String.Empty) );	// encoding="UTF-8" standalone="no"
				xmlDoc.AppendChild( xmlDoc.CreateComment(	"\r\nTALVEVIK-PCHK Monitor configuration\r\n" +
															"Compatible with TALVEVIK-PCHK Monitor config XML-Schema 1.1\r\n") );

				// root
				XmlElement root = xmlDoc.CreateElement("TalvevikPchkMonitorConfiguration");
				XmlAttribute attr = xmlDoc.CreateAttribute("xmlns:xsi");
				attr.Value = "http://www.w3.org/2001/XMLSchema-instance";
				root.Attributes.Append(attr);
				attr = xmlDoc.CreateAttribute("xsi:noNamespaceSchemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
				attr.Value = "lcnpchkmonitorconfig.xsd";
				root.Attributes.Append(attr);
				xmlDoc.AppendChild(root);
				
				// header
				XmlElement elemHeader = xmlDoc.CreateElement("Header");
				XmlElement elemVersion = xmlDoc.CreateElement("Version");
				attr = xmlDoc.CreateAttribute("major");
				attr.Value = "1";
				elemVersion.Attributes.Append(attr);
				attr = xmlDoc.CreateAttribute("minor");
				attr.Value = "1";
				elemVersion.Attributes.Append(attr);
				elemHeader.AppendChild(elemVersion);
				XmlElement elemGenerator = xmlDoc.CreateElement("Generator");
				elemGenerator.InnerText = "TALVEVIK-PCHK Monitor 1.1";
				elemHeader.AppendChild(elemGenerator);
				root.AppendChild(elemHeader);

				// general
				XmlElement elemGeneral = xmlDoc.CreateElement("General");
				XmlElement elemAppName = xmlDoc.CreateElement("AppName");
				elemAppName.InnerText = sets.AppName;
				elemGeneral.AppendChild(elemAppName);
				XmlElement elemAppIconResName = xmlDoc.CreateElement("AppIconResName");
				elemAppIconResName.InnerText = sets.AppIconResName;
				elemGeneral.AppendChild(elemAppIconResName);
				XmlElement elemAppCopyright = xmlDoc.CreateElement("AppCopyright");
				elemAppCopyright.InnerText = sets.AppCopyright;
				elemGeneral.AppendChild(elemAppCopyright);
				XmlElement elemLanguage = xmlDoc.CreateElement("Language");
				// Only the two-letter language name is stored, so a region part of the culture is
				// not kept.
				elemLanguage.InnerText = sets.CultureInfo.TwoLetterISOLanguageName;
				elemGeneral.AppendChild(elemLanguage);
				XmlElement elemClearMessagesLineCount = xmlDoc.CreateElement("ClearMessagesLineCount");
				// The field is written, not sets; both hold the same value after the constructor
				// has run.
				elemClearMessagesLineCount.InnerText = clearMessagesLineCount.ToString();
				elemGeneral.AppendChild(elemClearMessagesLineCount);
				root.AppendChild(elemGeneral);

				XmlElement connection = xmlDoc.CreateElement("Connection");
				XmlElement serverAddress = xmlDoc.CreateElement("ServerAddress");
				// Rebuilt as an http URI from the boxes so ReadSettings can parse host and port
				// back; an edited address is saved even if it was never used to connect.
				serverAddress.InnerText = "http://" + this.textBoxServerAddress.Text + ":" + this.textBoxServerPort.Text;
				connection.AppendChild(serverAddress);
				XmlElement sessionTimeoutMs = xmlDoc.CreateElement("SessionTimeoutMs");
				sessionTimeoutMs.InnerText = sets.SessionTimeoutMs.ToString();
				connection.AppendChild(sessionTimeoutMs);
				XmlElement messagesPollIntervalMs = xmlDoc.CreateElement("MessagesPollIntervalMs");
				messagesPollIntervalMs.InnerText = sets.MessagesPollIntervalMs.ToString();
				connection.AppendChild(messagesPollIntervalMs);
				XmlElement statisticsPollIntervalMs = xmlDoc.CreateElement("StatisticsPollIntervalMs");
				statisticsPollIntervalMs.InnerText = sets.StatisticsPollIntervalMs.ToString();
				connection.AppendChild(statisticsPollIntervalMs);
				root.AppendChild(connection);

				// validate config file
				System.Xml.Schema.XmlSchemaSet schemaSet = xmlDoc.Schemas;
				using(XmlTextReader schemaReader = new XmlTextReader("Data" + Path.DirectorySeparatorChar.ToString() + "lcnpchkmonitorconfig.xsd"))
					schemaSet.Add(null, schemaReader);
				System.Xml.Schema.ValidationEventHandler veh = new System.Xml.Schema.ValidationEventHandler(ValidationEventHandler);
				xmlDoc.Validate(veh);

				// write config file
				xmlDoc.Save(dir + Path.DirectorySeparatorChar.ToString() + filename);
			}
			catch(Exception)
			{
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// Errors and warnings are both logged in red and differ only in their prefix; other
		/// severities are ignored.
		/// </summary>
		private void ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
		{
			if(e.Severity == System.Xml.Schema.XmlSeverityType.Error)
			{
				AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, I18N._("Configuration validation error:", ApplicationCultureInfo) + " " + e.Message);
			}
			else if(e.Severity == System.Xml.Schema.XmlSeverityType.Warning)
			{
				AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, I18N._("Configuration validation warning:", ApplicationCultureInfo) + " " + e.Message);
			}
		}

		/// <summary>
		/// A service that is still starting counts as running.
		/// </summary>
		private bool IsServiceRunning()
		{
			return	this.serviceController.Status.Equals(ServiceControllerStatus.Running) ||
					this.serviceController.Status.Equals(ServiceControllerStatus.StartPending);
		}

		/// <summary>
		/// The service controller uses "." for the local machine, so only the exact text localhost
		/// is mapped; any other address, a loopback IP included, is passed on as a machine name.
		/// </summary>
		private void SetServiceMachineName(string address)
		{
			if(address == "localhost")
				this.serviceController.MachineName = ".";
			else
				this.serviceController.MachineName = address;
		}
		
		/// <summary>
		/// Reads the service status again and sets the start and stop buttons to match: running or
		/// starting enables only Stop, stopped enables only Start and logs that. If the status
		/// query throws, for instance when no such service exists on that machine, both buttons are
		/// disabled and serviceFound becomes false.
		/// </summary>
		private void UpdateService()
		{
			// set service controller to default service name
			string newServiceName = this.serviceController.ServiceName;
			// This changes only the displayed name; the controller keeps its real name. If the
			// name lacks AppName, the "TALVEVIK-" prefix is dropped from the shown text.
			if( !newServiceName.Contains(sets.AppName))
				newServiceName = newServiceName.Replace("TALVEVIK-", "");
			this.textBoxServiceName.Text = newServiceName;
			
			// get service status
			try
			{
				this.serviceController.Refresh();
				if(IsServiceRunning())
				{
					this.buttonStartService.Enabled = false;
					this.buttonStopService.Enabled = true;
				}
				else
				{
					this.buttonStartService.Enabled = true;
					this.buttonStopService.Enabled = false;
					AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, I18N._("PCHK Service is not running.", ApplicationCultureInfo));
				}
			}
			catch(Exception ex)
			{
				this.serviceFound = false;
				this.buttonStartService.Enabled = false;
				this.buttonStopService.Enabled = false;
				AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, I18N._("Get PCHK Service info failed:", ApplicationCultureInfo) + " " + ex.Message);
				return;
			}
			// Set even when the service is stopped; it only means the status could be read.
			this.serviceFound = true;
			AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Green, I18N._("Get PCHK Service info succeeded.", ApplicationCultureInfo));
		}
		
		/// <summary>
		/// Builds the language menu from each subdirectory of locale, whose name must be a culture
		/// name and which must hold language.bmp and a language.ini with a Caption in section Menu;
		/// a directory failing any step is skipped. The image index is read before the Add, so it
		/// equals the new image's position. ApplicationCultureInfo is set to the requested culture
		/// even when no directory matches it.
		/// </summary>
		private void InitLanguages(CultureInfo currCultureInfo)
		{
			string[] dirs = Directory.GetDirectories("locale");
			foreach(string dir in dirs)
			{
				try
				{
					Image bitmap = Image.FromFile(dir + Path.DirectorySeparatorChar.ToString() + "language.bmp");
					string iniPath = dir + Path.DirectorySeparatorChar.ToString() + "language.ini";
					string languageText = IniFile.Load(iniPath).GetValue("Menu", "Caption");
					CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture(dir.Substring(dir.LastIndexOf(Path.DirectorySeparatorChar) + 1));
					int imageIndex = imageListLocale.Images.Count;
					imageListLocale.Images.Add(bitmap);
					MyToolStripItem toolStripItem = new MyToolStripItem(languageText, bitmap, new EventHandler(this.ToolStripLocaleElementClick),
																		cultureInfo, dir, imageIndex);
					this.contextMenuStripLocale.Items.Add(toolStripItem);
					if(cultureInfo.Equals(currCultureInfo))
					{
						this.buttonLocale.ImageIndex = imageIndex;
						ApplicationLanguagePath = dir;
					}
				}
				catch(Exception)
				{
				}
			}
			ApplicationCultureInfo = currCultureInfo;
		}

		/// <summary>
		/// Fills the read-only boxes, showing the TCP port only when the host port is TCP/IP, and
		/// then keeps this object as the current settings that later edits compare against.
		/// </summary>
		private void ApplyPchkSettings(PchkSettings pchkSettings)
		{
			this.textBoxComPort.Text = pchkSettings.TalvevikComPort;
			this.textBoxHostPort.Text = pchkSettings.HostComPort;
			if(pchkSettings.HostComPort == "TCP/IP")
			{
				this.textBoxHostTCPPort.Text = pchkSettings.HostTCPPort.ToString();
				this.textBoxHostTCPPort.Visible = true;
				this.labelHostTCPPort.Visible = true;
			}
			else
			{
				this.textBoxHostTCPPort.Visible = false;
				this.labelHostTCPPort.Visible = false;
			}
			// The firmware button appears only for servers that report firmware update support.
			this.buttonUpdateFirmware.Visible = pchkSettings.SupportsFirmwareUpdate;

			this.pchkSettings = pchkSettings;
		}
		
		private void ApplyPchkRtcSyncSettings(PchkRtcSyncSettings pchkRtcSyncSettings)
		{
			this.pchkRtcSyncSettings = pchkRtcSyncSettings;
		}
		
		/// <summary>
		/// Replaces any current connection with one to the address in the boxes and runs a fixed
		/// call sequence: protocol version, settings, license, RTC sync. Any throw aborts the whole
		/// connect. Only after all calls and the optional first-time setup have succeeded are
		/// myClient, the message thread, the poller and the controls switched on.
		/// </summary>
		private void Connect()
		{
			MyClient client = null;
			try
			{
				Disconnect();

				// create client
				client = new MyClient(this.textBoxServerAddress.Text, int.Parse(this.textBoxServerPort.Text), this);

				// connect client
				if(!client.Connect(40000))
					throw new Exception(I18N._("Cannot connect PCHK configuration.", ApplicationCultureInfo));

				// check, whether this is a local connection
				this.isLocalConnection = client.GetTransport().IsLocalConnection();

				// check if PCHK supports local methods
				MethodResponse getProtocolVersionResponse;
				if(!client.SendCall(new Call("lcnpchk.getProtocolVersion", new Vector<Value>()), out getProtocolVersionResponse))
					throw new Exception(string.Format(I18N._("Get version from PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
				// An exception response leaves supportsLocalMethods at its reset value false.
				// Version 1.2 or later enables the local methods: 1.1 gives false, 1.2 and 2.0
				// give true.
				if(!getProtocolVersionResponse.IsException())
				{
					int majorVersionNo = getProtocolVersionResponse.GetReturnValue().GetAsStruct()["majorVersion"].GetAsInt();
					int minorVersionNo = getProtocolVersionResponse.GetReturnValue().GetAsStruct()["minorVersion"].GetAsInt();
					this.supportsLocalMethods = (majorVersionNo > 1 || (majorVersionNo == 1 && minorVersionNo >= 2));
				}

				// get PCHK configuration
				MethodResponse getSettingsResponse;
				if(!client.SendCall(new Call("lcnpchk.getSettings", new Vector<Value>()), out getSettingsResponse))
					throw new Exception(string.Format(I18N._("Get settings from PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
				// The error text comes from the response's t field, passed through translation.
				if(getSettingsResponse.IsException())
					throw new Exception(string.Format(I18N._("Get settings from PCHK failed: {0}", ApplicationCultureInfo), I18N._(getSettingsResponse.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo)));

				// get license state
				this.pchkLicenseInfo = ReadLicenseInfo(client);

				// get RTC-Sync settings
				PchkRtcSyncSettings pchkRtcSyncSettings = new PchkRtcSyncSettings(RtcSyncType.LCNRTCSYNC_UNKNOWN, "");
				MethodResponse rtcSyncSettingsResponse;
				if(!client.SendCall(new Call("lcnpchk.getRtcSyncSettings", new Vector<Value>()), out rtcSyncSettingsResponse))
					throw new Exception(string.Format(I18N._("Get RTC-Sync settings from PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
				// An exception response keeps auto-detect with an empty address; only a type
				// string outside the four known ones aborts the connect.
				if(!rtcSyncSettingsResponse.IsException())
				{
					switch(rtcSyncSettingsResponse.GetReturnValue().GetAsStruct()["type"].GetAsString())
					{
						case ("SyncAutoDetect"):
							pchkRtcSyncSettings.RtcSyncType = RtcSyncType.LCNRTCSYNC_UNKNOWN;
							break;
						case ("SyncDisabled"):
							pchkRtcSyncSettings.RtcSyncType = RtcSyncType.LCNRTCSYNC_DISABLED;
							break;
						case ("SyncSystemTime"):
							pchkRtcSyncSettings.RtcSyncType = RtcSyncType.LCNRTCSYNC_SYSTEMTIME;
							break;
						case ("SyncNtpTime"):
							pchkRtcSyncSettings.RtcSyncType = RtcSyncType.LCNRTCSYNC_NTPTIME;
							break;
						default:
							throw new Exception(string.Format(I18N._("Get RTC-Sync settings from PCHK failed: {0}", ApplicationCultureInfo), I18N._("Unknown synchronization-type.", ApplicationCultureInfo)));
					}
					pchkRtcSyncSettings.RtcSyncNtpAddressWithOptPort = rtcSyncSettingsResponse.GetReturnValue().GetAsStruct()["addressWithOptPort"].GetAsString();
				}

				// update monitor configuration data
				this.ApplyPchkSettings(	new PchkSettings(	this.pchkSettings.User,
															getSettingsResponse.GetReturnValue().GetAsStruct()["settings"].GetAsStruct()["TALVEVIKComPort"].GetAsString(),
															getSettingsResponse.GetReturnValue().GetAsStruct()["settings"].GetAsStruct()["hostComPort"].GetAsString(),
															getSettingsResponse.GetReturnValue().GetAsStruct()["settings"].GetAsStruct()["hostTCPPort"].GetAsInt(),
															getSettingsResponse.GetReturnValue().GetAsStruct()["settings"].GetAsStruct()["hostId"].GetAsInt(),
															getSettingsResponse.GetReturnValue().GetAsStruct()["settings"].GetAsStruct()["inactivityTimeoutSec"].GetAsInt(),
															getSettingsResponse.GetReturnValue().GetAsStruct()["OS"].GetAsString(),
															getSettingsResponse.GetReturnValue().GetAsStruct()["settings"].GetAsStruct()["language"].GetAsString(),
															getSettingsResponse.GetReturnValue().GetAsStruct()["supportsFirmwareUpdate"].GetAsBool(),
															getSettingsResponse.GetReturnValue().GetAsStruct()["serverString"].GetAsString()));
				this.ApplyPchkRtcSyncSettings(pchkRtcSyncSettings);
				AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Green, I18N._("Get PCHK settings succeeded", ApplicationCultureInfo));
				AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Green, I18N._("Connected to ", ApplicationCultureInfo) + this.pchkSettings.ServerString);

				// show config dialog if necessary
				if(getSettingsResponse.GetReturnValue().GetAsStruct()["noUser"].GetAsBool())
				{
					MessageBox.Show(
						this,
						I18N._("The PCHK is not yet configured.\nPlease enter a username/password combination " +
							"for client authentification.", ApplicationCultureInfo),
                        this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					PchkSettings newPchkSettings = this.pchkSettings.Clone();
					PchkRtcSyncSettings newPchkRtcSyncSettings = (PchkRtcSyncSettings)this.pchkRtcSyncSettings.Clone();
					newPchkSettings.Language = this.sets.CultureInfo.TwoLetterISOLanguageName;
					ConfigForm configForm = new ConfigForm(this, newPchkSettings, newPchkRtcSyncSettings, this.pchkLicenseInfo, true);
					if(configForm.ShowDialog(this) != DialogResult.OK)
					{
						MessageBox.Show(
							this,
							I18N._("The PCHK cannot start if you do not enter a username/password combination " +
								"for client authentification.", ApplicationCultureInfo),
							this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
						throw new Exception(I18N._("PCHK configuration was not completed.", ApplicationCultureInfo));
					}
					// Sent through the local client, because myClient is not assigned until the
					// setup calls have finished. Without the new user the PCHK stays unconfigured,
					// so a failure aborts the connect.
					if(!this.SetPchkSettings(newPchkSettings, client))
						throw new Exception(I18N._("PCHK configuration was not completed.", ApplicationCultureInfo));
					// Its result is not checked, so a failed RTC setting does not stop the
					// connect.
					this.SetPchkRtcSyncSettings(newPchkRtcSyncSettings, client);
				}

				// set my client
				this.myClient = client;

				// start thread
				this.messageThread = new Thread(new ThreadStart(MessageThreadMain));
				lock(this.messages)
				{
					while(this.messagesSem.WaitOne(0, false));
					this.messages.Clear();
				}
				// Reset before Start, otherwise the new thread would see the previous stop signal
				// and end at once.
				this.messageThreadTermEv.Reset();
				this.messageThread.Start();

				// start statistics poller
				this.statisticsPoller.Interval = this.sets.StatisticsPollIntervalMs;
				this.statisticsPoller.Start();

				// update controls
				this.buttonConnect.Enabled = false;
				this.buttonSettings.Enabled = true;
				this.textBoxMessage.Enabled = true;
				this.buttonSend.Enabled = true;
			}
			catch(Exception ex)
			{
				AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, ex.Message);
				// Disconnect only tears down myClient, so when the failure came before myClient
				// was set, the new client is closed by the check below.
				Disconnect();
				if(client != null && this.myClient == null)
					client.Disconnect();
			}
		}
		
		/// <summary>
		/// Returns the controls to the unconnected state on the UI thread, invoking itself when
		/// called from the message thread. Resetting talvevikConnected and numHostConnections lets
		/// the first poll of the next connection log their state again.
		/// </summary>
		private void DisconnectResetGui()
		{
			if(this.InvokeRequired)
			{
				this.Invoke(new MethodInvoker(DisconnectResetGui));
				return;
			}

			this.buttonConnect.Enabled = true;
			this.buttonSettings.Enabled = false;
			this.textBoxMessage.Enabled = false;
			this.buttonSend.Enabled = false;
			this.talvevikConnected = false;
			this.textBoxComPort.Text = I18N._("-", ApplicationCultureInfo);
			this.labelTALVEVIKConnState.Text = I18N._("-", ApplicationCultureInfo);
			this.numHostConnections = 0;
			this.textBoxHostPort.Text = I18N._("-", ApplicationCultureInfo);
			this.labelHostConnState.Text = I18N._("-", ApplicationCultureInfo);
			this.textBoxHostTCPPort.Text = I18N._("-", ApplicationCultureInfo);
			this.textBoxHostTCPPort.Visible = true;
			this.labelHostTCPPort.Visible = true;
			this.buttonUpdateFirmware.Visible = false;
		}

		/// <summary>
		/// Does nothing when no client is held. The poller is stopped before the client is closed
		/// so no poll starts against a closing client; exceptions are logged rather than thrown, so
		/// callers such as FormClosing carry on.
		/// </summary>
		private void Disconnect()
		{
			try
			{
				if(this.myClient != null)
				{
					//disconnect statistics poller
					statisticsPoller.Stop();
	
					// disconnect client
					// A failure is reported, and the client is still dropped and the message thread
					// ended, so a later connect does not start a second one.
					if(this.myClient.Disconnect())
						AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Green, I18N._("Disconnected from PCHK configuration", ApplicationCultureInfo));
					else
						AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, I18N._("Disconnecting from PCHK configuration failed.", ApplicationCultureInfo));
						
					// terminate thread
					this.messageThreadTermEv.Set();
	
					// set client to null
					this.myClient = null;
					// The local-connection flags are cleared so the next Connect asks the server
					// again.
					this.isLocalConnection = false;
					this.supportsLocalMethods = false;
				}
			}
			catch(Exception ex)
			{
				AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, ex.Message);
			}
		}
		
		/// <summary>
		/// Reads the license through the given client, holding its lock for the call. For error
		/// code 2102 the user is asked for a licensee and key, which NotifySetProductKey sends;
		/// cancelling that dialog returns an empty license info instead of throwing. Any other
		/// error response throws with its t text.
		/// </summary>
		private PchkLicenseInfo ReadLicenseInfo(MyClient myClient)
		{
			PchkLicenseInfo licenseInfo = new PchkLicenseInfo();
			MethodResponse response;
			lock(myClient)
			{
				if(!myClient.SendCall(new Call("lcnpchk.getLicenseInfo", new Vector<Value>()), out response))
					throw new Exception(string.Format(I18N._("Get license information from PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
			}
						
			if(response.IsException())
			{
				// no connections licensed
				if(response.GetReturnValue().GetAsStruct()["c"].GetAsInt() == 2102)
				{
					MessageBox.Show(
						this,
						I18N._("PCHK has currently no licensed connection(s).\n" +
								"Please enter your license information.", ApplicationCultureInfo),
                        this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					
					EnterKeyFormParams enterProductKeyFormParams = new EnterKeyFormParams("", "");
					EnterKeyForm enterKeyForm = new EnterKeyForm(enterProductKeyFormParams, true);
					if(enterKeyForm.ShowDialog(this) == DialogResult.OK)
						licenseInfo = NotifySetProductKey(enterProductKeyFormParams.Licensee, enterProductKeyFormParams.Key, licenseInfo, myClient);
				}
				 else
					throw new Exception(string.Format(I18N._("Get license information from PCHK failed: {0}", ApplicationCultureInfo), I18N._(response.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo)));
			}
			else
			{
				licenseInfo = new PchkLicenseInfo(
									response.GetReturnValue().GetAsStruct()["licensee"].GetAsString(),
									response.GetReturnValue().GetAsStruct()["bundleUpgradeLicensee"].GetAsString(),
									response.GetReturnValue().GetAsStruct()["licenseType"].GetAsInt(),
									response.GetReturnValue().GetAsStruct()["maxTotalConnections"].GetAsInt(),
									response.GetReturnValue().GetAsStruct()["maxNativeConnections"].GetAsInt());
			}
			// Logged as a success also when the key dialog was cancelled.
			AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Green, I18N._("Get PCHK license information succeeded.", ApplicationCultureInfo));
			return licenseInfo;
		}
		
		/// <summary>
		/// Returns true when no login is needed or a user is already stored. Otherwise the login
		/// dialog asks for one; cancelling yields an empty string, returns false and leaves ":" in
		/// place. The user is only cached here and sent with later calls.
		/// </summary>
		private bool LoginIntoPchk()
		{
			if(this.isLocalConnection && this.supportsLocalMethods)
			{
				// user doesnt have to log in if this is a local connection to a PCHK which supports the local methods
				return true;
			}

			if(this.pchkSettings.User == ":")
			{
				string newUserName = this.ShowPchkLoginDialog(this.pchkSettings.User);
				if(newUserName == "")
					return false;
				this.pchkSettings.User = newUserName;
			}

			return true;
		}
		
		/// <summary>
		/// Sends the settings map through the given client. A local connection to a server with
		/// local methods uses setSettingsLocal with the arguments alone; otherwise setSettings
		/// receives the stored user first. On any failure the stored user is reset to ":" so the
		/// next LoginIntoPchk asks again, the error is logged and shown, and false is returned.
		/// </summary>
		private bool SetPchkSettings(PchkSettings pchkSettings, MyClient myClient)
		{
			try
			{
				Map<string, Value> settings = new Map<string, Value>();
				settings.Add("TALVEVIKComPort", pchkSettings.TalvevikComPort);
				settings.Add("hostComPort", pchkSettings.HostComPort);
				settings.Add("hostTCPPort", pchkSettings.HostTCPPort);
				settings.Add("hostId", pchkSettings.HostId);
				settings.Add("inactivityTimeoutSec", pchkSettings.InactivityTimeoutSec);
				settings.Add("language", pchkSettings.Language);
				Map<string, Value> args = new Map<string, Value>();
				args.Add("newUser", pchkSettings.User);
				args.Add("clientString", "TALVEVIK-PCHK Monitor 1.1");
				args.Add("settings", settings);
				
				MethodResponse response;
				lock(myClient)
				{
					if(this.isLocalConnection && this.supportsLocalMethods)
					{
						if(!myClient.SendCall(new Call("lcnpchk.setSettingsLocal", (new ValuesCreator() | args).Get()), out response))
							throw new Exception(string.Format(I18N._("Set settings in PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
					}
					else
					{
						if(!myClient.SendCall(new Call("lcnpchk.setSettings", (new ValuesCreator() | this.pchkSettings.User | args).Get()), out response))
							throw new Exception(string.Format(I18N._("Set settings in PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
					}
				}
					
				if(response.IsException())
					throw new Exception(string.Format(I18N._("Set settings in PCHK failed: {0}", ApplicationCultureInfo), I18N._(response.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo)));
			}
			catch(Exception ex)
			{
				this.pchkSettings.User = ":";
				AddMessage(I18N._("[PCHK]", ApplicationCultureInfo), Color.Red, ex.Message);
				MessageBox.Show(this, I18N._("Error:", ApplicationCultureInfo) + " " + ex.Message, this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}

			// Settings still holding ":" take the stored user before they become the current
			// settings, so the login is kept.
			if(pchkSettings.User == ":")
				pchkSettings.User = this.pchkSettings.User;
			this.ApplyPchkSettings(pchkSettings);
			AddMessage(I18N._("[PCHK]", ApplicationCultureInfo), Color.Green, I18N._("SetSettings succeeded.", ApplicationCultureInfo));
			return true;
		}
		
		/// <summary>
		/// Follows the same local or remote choice and error handling as SetPchkSettings without
		/// touching the stored user; the type mapping is the reverse of the one in Connect.
		/// </summary>
		private bool SetPchkRtcSyncSettings(PchkRtcSyncSettings pchkRtcSyncSettings, MyClient myClient)
		{
			try
			{
				Map<string, Value> args = new Map<string, Value>();
				// An enum value outside these four adds no type entry.
				switch(pchkRtcSyncSettings.RtcSyncType)
				{
					case (RtcSyncType.LCNRTCSYNC_UNKNOWN):
						args.Add("type", "SyncAutoDetect");
						break;
					case (RtcSyncType.LCNRTCSYNC_DISABLED):
						args.Add("type", "SyncDisabled");
						break;
					case (RtcSyncType.LCNRTCSYNC_SYSTEMTIME):
						args.Add("type", "SyncSystemTime");
						break;
					case (RtcSyncType.LCNRTCSYNC_NTPTIME):
						args.Add("type", "SyncNtpTime");
						break;
				}
				args.Add("addressWithOptPort", pchkRtcSyncSettings.RtcSyncNtpAddressWithOptPort);
				
				MethodResponse response;
				lock(myClient)
				{
					if(this.isLocalConnection && this.supportsLocalMethods)
					{
						if(!myClient.SendCall(new Call("lcnpchk.setRtcSyncSettingsLocal", (new ValuesCreator() | args).Get()), out response))
							throw new Exception(string.Format(I18N._("Set RTC-Sync settings in PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
					}
					else
					{
						if(!myClient.SendCall(new Call("lcnpchk.setRtcSyncSettings", (new ValuesCreator() | this.pchkSettings.User | args).Get()), out response))
							throw new Exception(string.Format(I18N._("Set RTC-Sync settings in PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
					}
				}
					
				if(response.IsException())
					throw new Exception(string.Format(I18N._("Set RTC-Sync settings in PCHK failed: {0}", ApplicationCultureInfo), I18N._(response.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo)));
			}
			catch(Exception ex)
			{
				AddMessage(I18N._("[PCHK]", ApplicationCultureInfo), Color.Red, ex.Message);
				MessageBox.Show(this, I18N._("Error:", ApplicationCultureInfo) + " " + ex.Message, this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}

			this.ApplyPchkRtcSyncSettings(pchkRtcSyncSettings);
			AddMessage(I18N._("[PCHK]", ApplicationCultureInfo), Color.Green, I18N._("SetRtcSyncSettings succeeded.", ApplicationCultureInfo));
			return true;
		}
		
		/// <summary>
		/// Text starting with $, ! or # is refused with a dialog and not sent; send failures throw
		/// to the caller, which logs them. After a refusal or a successful send the box is focused
		/// with its text selected, so typing replaces it.
		/// </summary>
		private void SendMessageToHost(string message)
		{
			if(message.StartsWith("$") || message.StartsWith("!") || message.StartsWith("#"))
				MessageBox.Show(
					this,
					I18N._("The message to client(s) should not start with '$', '!' or '#'.\n" +
							"Please enter another message.", ApplicationCultureInfo),
					this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
				
			else
			{
				MethodResponse response;
				lock(this.myClient)
				{
					if(!this.myClient.SendCall(new Call("lcnpchk.sendMessage", (new ValuesCreator() | message).Get()), out response))
						throw new Exception(string.Format(I18N._("Send message to PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
				}
					
				if(response.IsException())
					throw new Exception(string.Format(I18N._("Send message to PCHK failed: {0}", ApplicationCultureInfo), I18N._(response.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo)));
			}
			this.textBoxMessage.Focus();
			this.textBoxMessage.SelectAll();
		}
		
		/// <summary>
		/// Used to run the update methods again on the UI thread through Invoke.
		/// </summary>
		private delegate void UpdateTALVEVIKConnectionStateDelegate(bool talvevikConnected);
		private delegate void UpdateNumHostConnectionsDelegate(int numHostConnections);
		private delegate void UpdateStatisticsDelegate(Map<string, RpcStatisticsValue> values);

		/// <summary>
		/// Called from the timer thread; it invokes itself on the UI thread, then sets the label
		/// and the cached state that the poll compares against.
		/// </summary>
		private void UpdateTALVEVIKConnectionState(bool talvevikConnected)
		{
			if(this.labelTALVEVIKConnState.InvokeRequired)
			{
				this.Invoke(new UpdateTALVEVIKConnectionStateDelegate(UpdateTALVEVIKConnectionState), new object[]{talvevikConnected});
				return;
			}
			
			this.labelTALVEVIKConnState.Text = talvevikConnected ? I18N._("Connected", ApplicationCultureInfo) : I18N._("(not connected)", ApplicationCultureInfo);
			this.talvevikConnected = talvevikConnected;
		}

		/// <summary>
		/// 0 shows not connected, 1 the singular text and any other count the plural format, so 3
		/// gives Ready (3 clients).
		/// </summary>
		private void UpdateNumHostConnections(int numHostConnections)
		{
			if(this.labelHostConnState.InvokeRequired)
			{
				this.Invoke(new UpdateNumHostConnectionsDelegate(UpdateNumHostConnections), new object[]{numHostConnections});
				return;
			}

			if(numHostConnections == 0)
				this.labelHostConnState.Text = I18N._("(not connected)", ApplicationCultureInfo);
			else if(numHostConnections == 1)
				this.labelHostConnState.Text = I18N._("Ready (1 client)", ApplicationCultureInfo);
			else
				this.labelHostConnState.Text = string.Format(I18N._("Ready ({0} clients)", ApplicationCultureInfo), numHostConnections);

			this.numHostConnections = numHostConnections;
		}

		/// <summary>
		/// Rebuilds the list on each poll, one row per entry with name, type and value; a type
		/// other than the four known ones gets no value column. Invoke makes the timer thread wait
		/// until the UI thread has finished.
		/// </summary>
		public void UpdateStatistics(Map<string, RpcStatisticsValue> values)
		{
			if(this.listViewStats.InvokeRequired)
			{
				this.Invoke(new UpdateStatisticsDelegate(UpdateStatistics), new object[]{values});
			}
			else
			{
				this.listViewStats.Items.Clear();
				foreach(RpcStatisticsValue value in values.Values)
				{
					ListViewItem item = new ListViewItem(value.name);
					item.SubItems.Add(value.type);
					switch(value.type)
					{
						case "bool":
							item.SubItems.Add(value.valueBool.ToString());
							break;
						case "int":
							item.SubItems.Add(value.valueInt.ToString());
							break;
						case "double":
							item.SubItems.Add(value.valueDouble.ToString());
							break;
						case "string":
							item.SubItems.Add(value.valueString);
							break;
					}
					this.listViewStats.Items.Add(item);
				}
			}
		}

		/// <summary>
		/// Returns the entered user, or an empty string when the dialog is not closed with OK.
		/// </summary>
		private string ShowPchkLoginDialog(string user)
		{
			UserLoginFormParams userLoginFormParams = new UserLoginFormParams(user);
			UserLoginForm userLoginForm = new UserLoginForm(this, userLoginFormParams);
			if(userLoginForm.ShowDialog(this) == DialogResult.OK)
				return userLoginFormParams.User;
			else
				return "";
		}
	
		private void buttonConnect_Click(object sender, System.EventArgs e)
		{
			this.Connect();
		}

		private void textBoxAddress_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only Enter reacts; other keys are typed as usual.
			if(e.KeyChar == '\r')
			{
				try
				{
					// Enter in the address or port box applies both values to the service
					// controller. It also drops the connection so the next Connect uses them. A
					// name shown without its "TALVEVIK-" prefix (see UpdateService) is not applied,
					// so the controller keeps its real name.
					if(this.textBoxServiceName.Text != this.serviceController.ServiceName.Replace("TALVEVIK-", ""))
						this.serviceController.ServiceName = this.textBoxServiceName.Text;
					this.SetServiceMachineName(this.textBoxServerAddress.Text);
				}
				catch(Exception ex)
				{
					AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, I18N._("Set service-controller properties failed:", ApplicationCultureInfo) + " " + ex.Message);
				}
				
				this.Disconnect();
				this.UpdateService();
			}
		}
		
		/// <summary>
		/// Edits clones of the current settings, so cancelling leaves them untouched. After
		/// LoginIntoPchk each changed part is sent through its own call, and a declined login sends
		/// nothing. The setters handle their own send failures; the catch covers anything else.
		/// </summary>
		private void buttonSettings_Click(object sender, System.EventArgs e)
		{
			PchkSettings newPchkSettings = pchkSettings.Clone();
			PchkRtcSyncSettings newPchkRtcSyncSettings = (PchkRtcSyncSettings)pchkRtcSyncSettings.Clone();
			ConfigForm configForm = new ConfigForm(this, newPchkSettings, newPchkRtcSyncSettings, this.pchkLicenseInfo, false);
			if(configForm.ShowDialog(this) == DialogResult.OK)
			{
				if(!newPchkSettings.Equals(this.pchkSettings) || !newPchkRtcSyncSettings.Equals(this.pchkRtcSyncSettings))
				{
					try
					{
						// login into PCHK
						if(this.LoginIntoPchk())
						{
							if(!newPchkSettings.Equals(this.pchkSettings))
							{
								this.SetPchkSettings(newPchkSettings, this.myClient);
							}
							if(!newPchkRtcSyncSettings.Equals(this.pchkRtcSyncSettings))
							{
								this.SetPchkRtcSyncSettings(newPchkRtcSyncSettings, this.myClient);
							}
						}
					}
					catch(Exception ex)
					{
						AddMessage(I18N._("[PCHK]", ApplicationCultureInfo), Color.Red, ex.Message);
						MessageBox.Show(this, I18N._("Error:", ApplicationCultureInfo) + " " + ex.Message, this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Stop);
					}
				}
			}
		}

		/// <summary>
		/// UpdateService runs whether or not the start worked, so the buttons follow the actual
		/// state.
		/// </summary>
		private void buttonStartService_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.serviceController.Start();
				AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Green, I18N._("PCHK Service started", ApplicationCultureInfo));
			}
			catch(Exception ex)
			{
				AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, I18N._("Cannot start PCHK Service:", ApplicationCultureInfo) + " " + ex.Message);
			}
			this.UpdateService();
		}

		private void buttonStopService_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The client is disconnected before the service it talks to is stopped.
				this.Disconnect();
				this.serviceController.Stop();
				AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Green, I18N._("PCHK Service stopped", ApplicationCultureInfo));
			}
			catch(Exception ex)
			{
				AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, I18N._("Cannot stop PCHK Service:", ApplicationCultureInfo) + " " + ex.Message);
			}
			this.UpdateService();
		}

		/// <summary>
		/// Errors thrown by SendMessageToHost are logged here.
		/// </summary>
		private void buttonSend_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.SendMessageToHost(this.textBoxMessage.Text);
			}
			catch(Exception ex)
			{
				AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, ex.Message);
			}
		}

		/// <summary>
		/// Enter sends the box's text by the same path as the Send button.
		/// </summary>
		private void textBoxMessage_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r')
			{
				try
				{
					this.SendMessageToHost(((TextBox)sender).Text);
				}
				catch(Exception ex)
				{
					AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, ex.Message);
				}
			}
		}

		/// <summary>
		/// Runs on a timer thread. It locks the client object so the call does not interleave with
		/// UI calls on it, then asks for statistics. A mapping error keeps the entries read so far.
		/// The two watched values update the cached state and log only on change; a missing or
		/// mistyped one is skipped silently. If myClient is already null, taking the lock throws
		/// and the outer catch ends the poll.
		/// </summary>
		private void OnStatisticsPollerTimerElapsed(Object source, ElapsedEventArgs e)
		{
			try
			{
				MethodResponse response;
				lock(this.myClient)
				{
					if(!this.myClient.SendCall(new Call("lcnpchk.getStatistics", new Vector<Value>()), out response))
						throw new Exception(string.Format(I18N._("Get statistics from PCHK failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
				}
					
				if(response.IsException())
					throw new Exception(string.Format(I18N._("Get statistics from PCHK failed: {0}", ApplicationCultureInfo), I18N._(response.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo)));
				
				Vector<Value> valuesArray = response.GetReturnValue().GetAsArray();
				Map<string, RpcStatisticsValue> values = new Map<string, RpcStatisticsValue>();
				try
				{
					for(int i=0; i<valuesArray.Count; ++i)
					{
						// Fields start at neutral values, so an unknown type leaves an entry with
						// no value set.
						RpcStatisticsValue statisticsValue = new RpcStatisticsValue();
						statisticsValue.valueBool = false;
						statisticsValue.valueInt = 0;
						statisticsValue.valueDouble = 0.0;
						statisticsValue.valueString = "";
						Map<string, Value> valueStruct = valuesArray[i].GetAsStruct();
						statisticsValue.name = valueStruct["name"].GetAsString();
						statisticsValue.type = valueStruct["type"].GetAsString();
						switch(statisticsValue.type)
						{
							case "bool":
								statisticsValue.valueBool = valueStruct["value"].GetAsBool();
								break;
							case "int":
								statisticsValue.valueInt = valueStruct["value"].GetAsInt();
								break;
							case "double":
								statisticsValue.valueDouble = valueStruct["value"].GetAsFloat();
								break;
							case "string":
								statisticsValue.valueString = valueStruct["value"].GetAsString();
								break;
						}
						// Keyed by name; the checks below look up talvevikConnected and
						// numHostConnections.
						values.Add(statisticsValue.name, statisticsValue);
					}
				}
				catch(Exception)	// Do not throw an exception so that an error in mapping statistics
				{					// values does not result in a crash of the complete Monitor program.
				}

				try
				{
					// Requires a bool entry; otherwise the throw lands in the empty catch and
					// nothing changes.
					if(values.ContainsKey("talvevikConnected") && values["talvevikConnected"].type == "bool")
					{
						bool bTalvevikConnected = values["talvevikConnected"].valueBool;
						// Log only on a change against the cached state, which
						// UpdateTALVEVIKConnectionState updates on the UI thread.
						if(bTalvevikConnected != this.talvevikConnected)
						{
							AddMessage(I18N._("[PCHK]", ApplicationCultureInfo), bTalvevikConnected ? Color.Green : Color.Red, bTalvevikConnected ? I18N._("TALVEVIK-Connected", ApplicationCultureInfo) : I18N._("TALVEVIK-Disconnected", ApplicationCultureInfo));
							UpdateTALVEVIKConnectionState(bTalvevikConnected);
						}
					}
					else
						throw new Exception();
				}
				catch(Exception)
				{
				}

				try
				{
					// Requires an int entry, logged and shown only when it differs from the cached
					// count, for example a change from 0 to 2.
					if(values.ContainsKey("numHostConnections") && values["numHostConnections"].type == "int")
					{
						int iNumHostConnections = values["numHostConnections"].valueInt;
						if(iNumHostConnections != this.numHostConnections)
						{
							AddMessage(I18N._("[PCHK]", ApplicationCultureInfo), Color.Green, string.Format(I18N._("Connected to host: {0}", ApplicationCultureInfo), iNumHostConnections));
							UpdateNumHostConnections(iNumHostConnections);
						}
					}
					else
						throw new Exception();
				}
				catch(Exception)
				{
				}

				// The whole map is shown even when the watched entries were missing.
				UpdateStatistics(values);
			}
			catch(Exception)
			{
			}
			// Restart even after a failed poll, but not once the client is gone. With AutoReset
			// off, this is the only place the next poll is scheduled; Connect starts it again.
			if(this.myClient != null)
				this.statisticsPoller.Start();
		}

		// IMainFormCallback
		public string GetAppName()
		{
			return this.sets.AppName;
		}

		/// <summary>
		/// Used as the title of every message box in this form; AppName comes from the config.
		/// </summary>
		public string GetAppMonitorName()
		{
			return string.Format(I18N._("{0} Monitor", ApplicationCultureInfo), sets.AppName);
		}
		
		// IConfigFormCallback
		public PchkLicenseInfo NotifySetProductKey(string licensee, string key, PchkLicenseInfo pchkLicenseInfo, MyClient myClient)
		{
			// Sends licensee and key under the client's lock; an unsent call or an error response
			// throws with its text. The reply carries the new license data, which replaces the
			// cached info and is returned.
			MethodResponse response;
			lock(myClient)
			{
				if(!myClient.SendCall(new Call("lcnpchk.setProductKey", (new ValuesCreator() | licensee | key).Get()), out response))
					throw new Exception(string.Format(I18N._("Failed to set product key in PCHK: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
			}
					
			if(response.IsException())
				throw new Exception(string.Format(I18N._("Failed to set product key in PCHK: {0}", ApplicationCultureInfo), I18N._(response.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo)));
				
			AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Green, I18N._("PCHK was successfully licensed", ApplicationCultureInfo));
			
			pchkLicenseInfo = new PchkLicenseInfo(
									response.GetReturnValue().GetAsStruct()["licensee"].GetAsString(),
									response.GetReturnValue().GetAsStruct()["bundleUpgradeLicensee"].GetAsString(),
									response.GetReturnValue().GetAsStruct()["licenseType"].GetAsInt(),
									response.GetReturnValue().GetAsStruct()["maxTotalConnections"].GetAsInt(),
									response.GetReturnValue().GetAsStruct()["maxNativeConnections"].GetAsInt());
			this.pchkLicenseInfo = pchkLicenseInfo;
			return pchkLicenseInfo;
		}
		
		public PchkLicenseInfo NotifyUpgradeKeyAdded(string key, PchkLicenseInfo pchkLicenseInfo, MyClient myClient)
		{
			// A bundle license sends the bundle upgrade licensee, any other the main licensee; the
			// rest works as in NotifySetProductKey.
			string licensee = pchkLicenseInfo.IsBundle() ? pchkLicenseInfo.BundleUpgradeLicensee : pchkLicenseInfo.Licensee;
			MethodResponse response;
			lock(myClient)
			{
				if(!myClient.SendCall(new Call("lcnpchk.addUpgradeKey", (new ValuesCreator() | licensee | key).Get()), out response))
					throw new Exception(string.Format(I18N._("Failed to add upgrade key in PCHK: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
			}
					
			if(response.IsException())
				throw new Exception(string.Format(I18N._("Failed to add upgrade key in PCHK: {0}", ApplicationCultureInfo), I18N._(response.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo)));
				
			AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Green, I18N._("PCHK was successfully licensed", ApplicationCultureInfo));
			
			pchkLicenseInfo = new PchkLicenseInfo(
									response.GetReturnValue().GetAsStruct()["licensee"].GetAsString(),
									response.GetReturnValue().GetAsStruct()["bundleUpgradeLicensee"].GetAsString(),
									response.GetReturnValue().GetAsStruct()["licenseType"].GetAsInt(),
									response.GetReturnValue().GetAsStruct()["maxTotalConnections"].GetAsInt(),
									response.GetReturnValue().GetAsStruct()["maxNativeConnections"].GetAsInt());
			this.pchkLicenseInfo = pchkLicenseInfo;
			return pchkLicenseInfo;
		}

		// delegate declarations
		private delegate void AddMessageDelegate(DateTime timeStamp, string header, Color color, string message);

		// foreign methods
		public void AddMessage(string header, Color color, string message)
		{
			// The time stamp is taken now, on the calling thread.
			AddMessage(DateTime.Now, header, color, message);
		}

		/// <summary>
		/// Makes the caller wait until the UI thread has appended the line. When clearing is on and
		/// the box has more lines than the threshold it is cleared first: with 5000, the message
		/// that finds 5001 lines starts a fresh box. Each entry begins with a line break, then time
		/// and header, and only the message part is selected and colored. The selection ends at the
		/// text end, so ScrollToCaret shows the newest line unless Halt display is checked.
		/// </summary>
		public void AddMessage(DateTime timeStamp, string header, Color color, string message)
		{
			if(this.InvokeRequired)
			{
				this.Invoke(new AddMessageDelegate(AddMessage), new object[]{timeStamp, header, color, message});
			}
			else
			{
				if(this.clearMessagesLineCount != -1 && this.richTextBoxMessages.Lines.Length > this.clearMessagesLineCount)
					this.richTextBoxMessages.Clear();
				
				int startPos;
				this.richTextBoxMessages.AppendText("\n");
				this.richTextBoxMessages.AppendText(timeStamp.ToLongTimeString() + " " + header + " ");
				startPos = this.richTextBoxMessages.TextLength;
				this.richTextBoxMessages.AppendText(message);
				this.richTextBoxMessages.Select(startPos, this.richTextBoxMessages.TextLength - startPos);
				this.richTextBoxMessages.SelectionColor = color;

				if(!checkBoxHaltDisplay.Checked)
					this.richTextBoxMessages.ScrollToCaret();
			}
		}

		/// <summary>
		/// Never waits on the UI thread: the entry goes to the queue the message thread drains,
		/// which is why client callbacks use this form.
		/// </summary>
		public void AddMessageAsync(string header, Color color, string message)
		{
			AddMessageAsync(DateTime.Now, header, color, message);
		}

		public void AddMessageAsync(DateTime timeStamp, string header, Color color, string message)
		{
			lock(this.messages)
			{
				// When the queue is full the oldest entry is dropped, so at most 128 messages
				// wait. The new entry then takes over the dropped one's count and the semaphore is
				// not released. This keeps the count equal to the number of queued entries, even
				// while the message thread holds a count whose entry it has not yet removed.
				bool full = (this.messages.Count == MAXMESSAGEQUEUELENGTH);
				if(full)
					this.messages.RemoveFirst();
				this.messages.AddLast(new TextMessage(timeStamp, header, color, message));
				try
				{
					if(!full)
						this.messagesSem.Release();
				}
				catch(SemaphoreFullException)
				{
				}
			}
		}

		public CultureInfo GetCultureInfo()
		{
			return ApplicationCultureInfo;
		}

		/// <summary>
		/// Null while not connected.
		/// </summary>
		public MyClient GetClient()
		{
			return this.myClient;
		}

		public void NotifyConnectionEstablished()
		{
		}

		/// <summary>
		/// Tears down like Disconnect but without closing the client, and queues its log line
		/// instead of invoking so it does not wait on the UI thread. Clearing myClient also keeps
		/// the poller from restarting.
		/// </summary>
		public void NotifyConnectionLost()
		{
			AddMessageAsync(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, I18N._("Connection to PCHK configuration was lost.", ApplicationCultureInfo));
			this.statisticsPoller.Stop();
			this.messageThreadTermEv.Set();
			this.myClient = null;
		}

		/// <summary>
		/// desc 0 is shown green, 1 blue and any other value red; the entry is queued, not invoked.
		/// </summary>
		public void NewMessage(DateTime timeStamp, int desc, string text)
		{
			Color color;
			switch(desc)
			{
				case 0:
					color = Color.Green;
					break;
				case 1:
					color = Color.Blue;
					break;
				default:
					color = Color.Red;
					break;
			}
			this.AddMessageAsync(timeStamp, I18N._("[PCHK]", ApplicationCultureInfo), color, text);
		}

		/// <summary>
		/// Opens the language menu at the button's top-left corner.
		/// </summary>
		private void buttonLocale_Click(object sender, System.EventArgs e)
		{
			Point p = new Point(0, 0);
			((Button)sender).ContextMenuStrip.Show((Button)sender, p);
		}

		/// <summary>
		/// The help file is taken from the active language's directory.
		/// </summary>
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
			Help.ShowHelp(this, ApplicationLanguagePath + Path.DirectorySeparatorChar.ToString() + "lcnpchk.chm");
		}
		
		/// <summary>
		/// When connected and logged in, the chosen language is also written to the server's
		/// settings. The choice is kept in sets and saved at close. Only while the current language
		/// is English is the window translated at once; from any other language a restart is
		/// requested and the choice applies at the next start.
		/// </summary>
		private void ToolStripLocaleElementClick(object sender, System.EventArgs e)
		{
			MyToolStripItem toolStripItem = (MyToolStripItem)sender;
			
			// write setting to PCHK
			if(this.myClient != null)
			{
				if(this.LoginIntoPchk())
				{
					this.pchkSettings.Language = toolStripItem.CultureInfo.TwoLetterISOLanguageName;
					this.SetPchkSettings(this.pchkSettings, this.myClient);
				}
			}
			
			sets.CultureInfo = toolStripItem.CultureInfo;

			// restart GUI to switch between cultures
			if (ApplicationCultureInfo.TwoLetterISOLanguageName != "en")
			{
				MessageBox.Show(
						this,
						I18N._("Please restart the program to switch the language.", ApplicationCultureInfo),
						this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			// update GUI
			ApplicationCultureInfo = toolStripItem.CultureInfo;
			ApplicationLanguagePath = toolStripItem.Dir;
			this.buttonLocale.ImageIndex = toolStripItem.MyImageIndex;

			monitor.GNUGettextFormTranslator.TranslateControl(this, ApplicationCultureInfo, true);
		}

		/// <summary>
		/// Both radio buttons raise this on a switch; only the newly checked one acts, so it runs
		/// once. The address group is visible only in remote mode. Local mode resets the address to
		/// localhost and 4220 and reads the service state; remote mode disables the service buttons
		/// and clears serviceFound. Either way the current connection is dropped.
		/// </summary>
		private void radioButtonMachine_CheckedChanged(object sender, System.EventArgs e)
		{
			if(((RadioButton)sender).Checked)
			{
				this.groupBoxMonitorConfiguration.Visible = this.radioButtonRemoteMachine.Checked;
				if(this.radioButtonLocalMachine.Checked)
				{
					this.textBoxServerAddress.Text = "localhost";
					this.textBoxServerPort.Text = "4220";
					this.SetServiceMachineName(this.textBoxServerAddress.Text);
					this.UpdateService();
				}
				else
				{
					this.buttonStartService.Enabled = false;
					this.buttonStopService.Enabled = false;
					this.serviceFound = false;
				}
				this.Disconnect();
			}
		}
		
		private void buttonUpdateService_Click(object sender, System.EventArgs e)
		{
			this.UpdateService();
		}
		
		/// <summary>
		/// The port box seeds the search, falling back to 4220 when it does not parse; a confirmed
		/// choice fills the boxes and connects at once.
		/// </summary>
		private void buttonSearchPchks_Click(object sender, EventArgs e)
		{
			int pchkPort = 4220;
			try
			{
				pchkPort = int.Parse(this.textBoxServerPort.Text);
			}
			catch(Exception)
			{
			}
			
			SearchPchksForm searchPchkForm = new SearchPchksForm(this, pchkPort);
			if(searchPchkForm.ShowDialog(this) == DialogResult.OK)
			{
				this.textBoxServerAddress.Text = searchPchkForm.PchkIP;
				this.textBoxServerPort.Text = searchPchkForm.PchkPort.ToString();
				this.Connect();
			}
		}
		
		/// <summary>
		/// After a confirmation naming the server string and the file, the whole file is read into
		/// memory and sent with the stored user under the client's lock. A true reply means the
		/// device restarts by itself, so the monitor disconnects; false asks for a manual restart.
		/// Call failures are logged, and a cancelled login sends nothing.
		/// </summary>
		private void buttonUpdateFirmware_Click(object sender, EventArgs e)
		{
			if(this.openFileDialogUpdateFirmware.ShowDialog() == DialogResult.OK)
			{
				string msg = string.Format(I18N._("Do you really want to replace the existing firmware\n\"{0}\"\nwith file\n\"{1}\"?", ApplicationCultureInfo), this.pchkSettings.ServerString, Path.GetFileName(this.openFileDialogUpdateFirmware.FileName));
				if(MessageBox.Show(
						this,
						msg,
						this.GetAppMonitorName(), MessageBoxButtons.YesNo, MessageBoxIcon.Question
					) == DialogResult.Yes)
				{
					byte[] firmwareData = File.ReadAllBytes(this.openFileDialogUpdateFirmware.FileName);
					if(this.LoginIntoPchk())
					{
						try
						{
							lock(this.myClient)
							{
								MethodResponse response;
								if(!this.myClient.SendCall(new Call("lcnpchk.updateFirmware", (new ValuesCreator() | this.pchkSettings.User | firmwareData).Get()), out response))
									throw new Exception(string.Format(I18N._("Update firmware failed: {0}", ApplicationCultureInfo), I18N._("Call could not be sent.", ApplicationCultureInfo)));
								if(response.IsException())
									throw new Exception(string.Format(I18N._("Update firmware failed: {0}", ApplicationCultureInfo), I18N._(response.GetReturnValue().GetAsStruct()["t"].GetAsString(), ApplicationCultureInfo)));
							
								if(response.GetReturnValue().GetAsBool())
								{
									Disconnect();
									MessageBox.Show(
										this,
										I18N._("Firmware was replaced. The device will now restart.\nPlease wait and then reconnect.", ApplicationCultureInfo),
										this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk
									);
								}
								else
								{
									MessageBox.Show(
										this,
										I18N._("Firmware was replaced. You have to restart the device manually.", ApplicationCultureInfo),
										this.GetAppMonitorName(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk
									);
								}
							}
						}
						catch(Exception ex)
						{
							AddMessage(I18N._("[Monitor]", ApplicationCultureInfo), Color.Red, ex.Message);
						}
					}
				}
			}
		}
	}
}
