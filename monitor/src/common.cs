/*
 * Shared support types for a Windows Forms monitor: a menu item that carries extra values, plain
 * settings and license holders, an RPC client, a multicast UDP client and the program entry point.
 * The RPC client registers a handler that forwards incoming message calls to a callback interface,
 * then connects with a version handshake. The UDP client sends a datagram to one endpoint and
 * keeps receiving replies for as long as its callback asks for more. The value classes compare
 * field by field, return a constant hash code and copy themselves through Clone.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Resources;

using TALVEVIK.RPC;
using TypeDef = TALVEVIK.RPC.Type.TypeDef;
using System.Security.Cryptography;
using System.Text;

namespace monitor
{
	/// <summary>
	/// Adds three settable values to a standard menu item; the text, image and click handler go
	/// unchanged to the base constructor.
	/// </summary>
	class MyToolStripItem : ToolStripMenuItem
	{
		private CultureInfo	cultureInfo;
		private	string		dir;
		private	int			myImageIndex;

		public MyToolStripItem(string text, Image image, EventHandler onClick, CultureInfo cultureInfo, string dir, int myImageIndex)
			: base(text, image, onClick) 
		{
			this.cultureInfo = cultureInfo;
			this.dir = dir;
			this.myImageIndex = myImageIndex;
		}

		public CultureInfo CultureInfo
		{
			get { return cultureInfo; }
			set { cultureInfo = value; }
		}

		public string Dir
		{
			get { return dir; }
			set { dir = value; }
		}

		public int MyImageIndex
		{
			get { return myImageIndex; }
			set { myImageIndex = value; }
		}
	}

	public class MonSettings
	{
		private	string			serverAddress;
		private	int				serverPort;
		private	int				sessionTimeoutMs;
		private	int				messagesPollIntervalMs;
		private int				statisticsPollIntervalMs;
		private int				clearMessagesLineCount;
		private	CultureInfo		cultureInfo;

		public MonSettings(string appName, string appIconResName, string appCopyright, string serverAddress, int serverPort, int sessionTimeoutMs, int messagesPollIntervalMs, int statisticsPollIntervalMs, int clearMessagesLineCount, CultureInfo cultureInfo)
		{
			AppName = appName;
			AppIconResName = appIconResName;
			AppCopyright = appCopyright;
			this.serverAddress = serverAddress;
			this.serverPort = serverPort;
			this.sessionTimeoutMs = sessionTimeoutMs;
			this.messagesPollIntervalMs = messagesPollIntervalMs;
			this.statisticsPollIntervalMs = statisticsPollIntervalMs;
			this.clearMessagesLineCount = clearMessagesLineCount;
			this.cultureInfo = cultureInfo;
		}

		public string AppName
		{
			get;
			private set;
		}

		public string AppIconResName
		{
			get;
			private set;
		}

		public string AppCopyright
		{
			get;
			private set;
		}

		public string ServerAddress
		{
			get { return serverAddress; }
			set { serverAddress = value; }
		}

		public int ServerPort
		{
			get { return serverPort; }
			set { serverPort = value; }
		}

		public string GetServerUri()
		{
			return "http://" + ServerAddress + ":" + ServerPort.ToString();
		}

		public int SessionTimeoutMs
		{
			get { return sessionTimeoutMs; }
			set { sessionTimeoutMs = value; }
		}

		public int MessagesPollIntervalMs
		{
			get { return messagesPollIntervalMs; }
			set { messagesPollIntervalMs = value; }
		}

		public int StatisticsPollIntervalMs
		{
			get { return statisticsPollIntervalMs; }
			set { statisticsPollIntervalMs = value; }
		}

		public int ClearMessagesLineCount
		{
			get { return clearMessagesLineCount; }
			set { clearMessagesLineCount = value; }
		}

		public CultureInfo CultureInfo
		{
			get { return cultureInfo; }
			set { cultureInfo = value; }
		}
	}

	public class MyClient : Client
	{
		/// <summary>
		/// Kept as the narrower interface type because RpcMethodNewMessage calls NewMessage on it
		/// directly.
		/// </summary>
		private IMyClientCallback callback;

		public MyClient(string addr, int port, IMyClientCallback callback)
			: base(new TCPTransportClient(addr, port, 10000, 10000), 10000, false)
		{
			SetCallback(callback);
			this.callback = callback;

			// Incoming "lcnpchk.newMessage" calls with these three named parameters and no return
			// value are routed to RpcMethodNewMessage.
			this.AddMethod("lcnpchk.newMessage",
				(new ParamsCreator() |
				new Param("timeStamp", TypeDef.TDATETIME) |
				new Param("desc", TypeDef.TINT) |
				new Param("text", TypeDef.TSTRING)).Get(),
				TypeDef.TVOID,
				RpcMethodNewMessage
			);
		}

		/// <summary>
		/// Reads each parameter by the name and with the getter that match the registration above,
		/// hands the three values to the callback and answers with an empty response.
		/// </summary>
		private MethodResponse RpcMethodNewMessage(Map<string, Value> paramValues)
		{
			DateTime timeStamp = paramValues["timeStamp"].GetAsDateTime();
			int desc = paramValues["desc"].GetAsInt();
			string text = paramValues["text"].GetAsString();

			callback.NewMessage(timeStamp, desc, text);

			return new MethodResponse();
		}

		/// <summary>
		/// Each step gets its own timeoutMSec, so a successful call can take up to about twice that
		/// long; on any failure the connection is closed before false is returned.
		/// </summary>
		public bool Connect(int timeoutMSec)
		{
			ConnectAsync();
			if (!WaitForConnection(timeoutMSec))
			{ Disconnect(); return false; }

			MethodResponse methodResponse;
			// The call carries a single parameter: a map that holds the client protocol version,
			// majorVersion 1 and minorVersion 1.
			Vector<Value> parameters = new Vector<Value>();
			Map<string, Value> version = new Map<string, Value>();
			version.Add("majorVersion", 1);
			version.Add("minorVersion", 1);
			parameters.Add(version);
			// A failed handshake closes the connection again.
			if (SendCall(new Call("lcnpchk.connect", parameters), out methodResponse, timeoutMSec) == false || methodResponse.IsException())
			{ Disconnect(); return false; }
			return true;
		}
	}

	/// <summary>
	/// This class extends the C# UDP client with a receive 
	/// callback. The MyUdpClient constructor takes a managed IP endpoint 
	/// and will join the Client to the multicast group to ensure multicast 
	/// messages are routable within the default domain.
	/// </summary>
	public class MyUdpClient : UdpClient
	{
		/// <summary>
		/// Destination of every datagram sent by Send.
		/// </summary>
		IPEndPoint remoteIpEndPoint;

		/// <summary>
		/// The callback returns true to keep listening for another datagram and false to end the
		/// receive loop.
		/// </summary>
		public delegate bool AsyncReceiveCallback(byte[] bytes, string lastRequestId, IPEndPoint remoteEP);

		AsyncReceiveCallback callback;
		/// <summary>
		/// Overwritten on each Send, so a reply that is handled after a later Send is reported with
		/// the newer id.
		/// </summary>
		string lastRequestId;

		/// <summary>
		/// remoteEp starts as the local endpoint only so it can be passed by ref; EndReceive
		/// replaces it with the sender's address. The next receive is started only when the
		/// callback returns true, and any exception, for example from a closed socket, ends the
		/// loop without reaching the caller.
		/// </summary>
		void ReceiveCallback(IAsyncResult ar)
		{
			try
			{
				MyUdpClient udpClient = (MyUdpClient)ar.AsyncState;
				IPEndPoint remoteEp = (IPEndPoint)udpClient.Client.LocalEndPoint;

				byte[] bytes = udpClient.EndReceive(ar, ref remoteEp);

				if (callback(bytes, lastRequestId, remoteEp))
				{ BeginReceive(new AsyncCallback(ReceiveCallback), ar.AsyncState); }
			}
			catch (Exception)
			{ ; }
		}

		/// <summary>
		/// base(0) binds the socket to a port chosen by the operating system, and 255 is the
		/// time-to-live passed with the group join.
		/// </summary>
		public MyUdpClient(IPEndPoint remoteIpEndPoint, AsyncReceiveCallback callback)
			: base(0)
		{
			this.remoteIpEndPoint = remoteIpEndPoint;
			this.callback = callback;

			/* Call JoinMulticastGroup() to ensure mcast messages get routed. */
			JoinMulticastGroup(remoteIpEndPoint.Address, 255);
		}

		/// <summary>
		/// Records the id for the callback, sends the whole array as one datagram and then starts
		/// the receive loop for replies.
		/// </summary>
		public void Send(byte[] bytes, string requestId)
		{
			lastRequestId = requestId;

			Send(bytes, bytes.Length, remoteIpEndPoint);

			BeginReceive(new AsyncCallback(ReceiveCallback), this);
		}
	}

	public class PchkLicenseInfo : ICloneable
	{
		private	string licensee;
		private	string bundleUpgradeLicensee;
		private	int licenseType;
		private int maxTotalConnections;
		private int maxNativeConnections;

		/// <summary>
		/// Empty strings and zeros give a blank license that the five-value constructor can be
		/// compared against.
		/// </summary>
		public PchkLicenseInfo()
		{ licensee = ""; bundleUpgradeLicensee = ""; licenseType = 0; maxTotalConnections = 0; maxNativeConnections = 0; }

		public PchkLicenseInfo(string licensee, string bundleUpgradeLicensee, int licenseType, int maxTotalConnections, int maxNativeConnections)
		{
			this.licensee = licensee;
			this.bundleUpgradeLicensee = bundleUpgradeLicensee;
			this.licenseType = licenseType;
			this.maxTotalConnections = maxTotalConnections;
			this.maxNativeConnections = maxNativeConnections;
		}

		public int LicenseType
		{
			get { return licenseType; }
			set { licenseType = value; }
		}

		/// <summary>
		/// Only license types 2 and 3 count as bundles, so LicenseType 2 gives true and LicenseType
		/// 1 gives false.
		/// </summary>
		public bool IsBundle()
		{
			return LicenseType == 2 ||
				   LicenseType == 3;
		}

		public string Licensee
		{
			get { return licensee; }
			set { licensee = value; }
		}

		public string BundleUpgradeLicensee
		{
			get { return bundleUpgradeLicensee; }
			set { bundleUpgradeLicensee = value; }
		}

		public int MaxTotalConnections
		{
			get { return maxTotalConnections; }
			set { maxTotalConnections = value; }
		}

		public int MaxNativeConnections
		{
			get { return maxNativeConnections; }
			set { maxNativeConnections = value; }
		}

		/// <summary>
		/// obj must be a non-null PchkLicenseInfo, and the two objects are equal only when all five
		/// fields match.
		/// </summary>
		public override bool Equals(object obj)
		{
			return Licensee == ((PchkLicenseInfo)obj).Licensee &&
				   BundleUpgradeLicensee == ((PchkLicenseInfo)obj).BundleUpgradeLicensee &&
				   LicenseType == ((PchkLicenseInfo)obj).LicenseType &&
				   MaxTotalConnections == ((PchkLicenseInfo)obj).MaxTotalConnections &&
				   MaxNativeConnections == ((PchkLicenseInfo)obj).MaxNativeConnections;
		}

		/// <summary>
		/// A constant hash stays consistent with the field-wise Equals for every instance.
		/// </summary>
		public override int GetHashCode()
		{
			return 0;
		}

		/// <summary>
		/// Builds a new instance from the five current values; the strings are immutable, so
		/// sharing them keeps the copy independent.
		/// </summary>
		public object Clone()
		{
			return new PchkLicenseInfo(Licensee, BundleUpgradeLicensee, LicenseType, MaxTotalConnections, MaxNativeConnections);
		}
	}

	public class PchkRtcSyncSettings : ICloneable
	{
		private RtcSyncType rtcSyncType;
		private string rtcSyncNtpAddressWithOptPort;

		public PchkRtcSyncSettings(RtcSyncType rtcSyncType, string rtcSyncNtpAddressWithOptPort)
		{
			this.rtcSyncType = rtcSyncType;
			this.rtcSyncNtpAddressWithOptPort = rtcSyncNtpAddressWithOptPort;
		}

		public RtcSyncType RtcSyncType
		{
			get { return rtcSyncType; }
			set { rtcSyncType = value; }
		}

		public string RtcSyncNtpAddressWithOptPort
		{
			get { return rtcSyncNtpAddressWithOptPort; }
			set { rtcSyncNtpAddressWithOptPort = value; }
		}

		/// <summary>
		/// Equal when the sync type and the NTP address string both match; obj must be a non-null
		/// PchkRtcSyncSettings.
		/// </summary>
		public override bool Equals(object obj)
		{
			return this.RtcSyncType == ((PchkRtcSyncSettings)obj).RtcSyncType &&
				   this.RtcSyncNtpAddressWithOptPort == ((PchkRtcSyncSettings)obj).RtcSyncNtpAddressWithOptPort;
		}

		public override int GetHashCode()
		{
			return 0;
		}

		public object Clone()
		{
			return new PchkRtcSyncSettings(this.RtcSyncType, this.RtcSyncNtpAddressWithOptPort);
		}
	}

	public class PchkSettings
	{
		private string user;
		private string talvevikComPort;
		private string hostComPort;
		private int hostTCPPort;
		private int hostId;
		private int inactivityTimeoutSec;
		private string os;
		private string language;
		private bool supportsFirmwareUpdate;
		private string serverString;

		public PchkSettings(string user, string talvevikComPort, string hostComPort, int hostTCPPort, int hostId, int inactivityTimeoutSec, string os, string language, bool supportsFirmwareUpdate, string serverString)
		{
			this.user = user;
			this.talvevikComPort = talvevikComPort;
			this.hostComPort = hostComPort;
			this.hostTCPPort = hostTCPPort;
			this.hostId = hostId;
			this.inactivityTimeoutSec = inactivityTimeoutSec;
			this.os = os;
			this.language = language;
			this.supportsFirmwareUpdate = supportsFirmwareUpdate;
			this.serverString = serverString;
		}

		public string User
		{
			get { return user; }
			set { user = value; }
		}

		public string TalvevikComPort
		{
			get { return talvevikComPort; }
			set { talvevikComPort = value; }
		}

		public string HostComPort
		{
			get { return hostComPort; }
			set { hostComPort = value; }
		}

		public int HostTCPPort
		{
			get { return hostTCPPort; }
			set { hostTCPPort = value; }
		}

		public int HostId
		{
			get { return hostId; }
			set { hostId = value; }
		}

		public int InactivityTimeoutSec
		{
			get { return inactivityTimeoutSec; }
			set { inactivityTimeoutSec = value; }
		}

		public string OS
		{
			get { return os; }
			set { os = value; }
		}

		public string Language
		{
			get { return language; }
			set { language = value; }
		}

		/// <summary>
		/// Read-only values that are fixed at construction.
		/// </summary>
		public bool SupportsFirmwareUpdate
		{
			get { return supportsFirmwareUpdate; }
		}

		public string ServerString
		{
			get { return serverString; }
		}

		/// <summary>
		/// Compares eight fields; SupportsFirmwareUpdate and ServerString are left out, so two
		/// settings that differ only in those count as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return User == ((PchkSettings)obj).User &&
				TalvevikComPort == ((PchkSettings)obj).TalvevikComPort &&
				HostComPort == ((PchkSettings)obj).HostComPort &&
				HostTCPPort == ((PchkSettings)obj).HostTCPPort &&
				HostId == ((PchkSettings)obj).HostId &&
				InactivityTimeoutSec == ((PchkSettings)obj).InactivityTimeoutSec &&
				OS == ((PchkSettings)obj).OS &&
				Language == ((PchkSettings)obj).Language;
		}

		public override int GetHashCode()
		{
			return 0;
		}

		/// <summary>
		/// Returns the concrete type and passes all ten values, including the two read-only ones.
		/// </summary>
		public PchkSettings Clone()
		{
			return new PchkSettings(User, TalvevikComPort, HostComPort, HostTCPPort, HostId, InactivityTimeoutSec, OS, Language, SupportsFirmwareUpdate, ServerString);
		}

		/// <summary>
		/// The password is turned into UTF-8 bytes and hashed with MD5, and each of the 16 digest
		/// bytes is written as two lowercase hex digits, so a byte 0x0A becomes "0a". The result is
		/// the username, a colon and 32 hex characters, for example "admin:" followed by the
		/// digest.
		/// </summary>
		public static string GenerateUserString(string username, string password)
		{
			byte[] passwordBytes = new System.Text.UTF8Encoding().GetBytes(password);
			MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
			byte[] hash = md5.ComputeHash(passwordBytes);
			string userHashString = "";
			foreach (byte b in hash) { userHashString += b.ToString("x2"); }
			return username + ":" + userHashString;
		}
	}

	static class Program
	{
		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Visual styles and the text rendering default must be set before the first window is
			// created; Run then blocks until MainForm closes.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}

}
