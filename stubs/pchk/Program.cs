// Stand-in for the PCHK service: no part of the product. It serves the monitor's calls on
// 127.0.0.1 with its own state, drives no bus and refuses every licence key.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using TALVEVIK.RPC;
using TypeDef = TALVEVIK.RPC.Type.TypeDef;

namespace pchk
{
	class Program
	{
		const string ServerString = "PCHK stand-in 1.0";
		const string SearchGroup = "239.255.20.20";

		static readonly object state = new object();
		static int port = 4220;
		static int minorVersion = 2;
		static string user = null;
		static Map<string, Value> settings = new Map<string, Value>() {
			{ "TALVEVIKComPort", "COM1" }, { "hostComPort", "TCP/IP" }, { "hostTCPPort", 4114 },
			{ "hostId", 4 }, { "inactivityTimeoutSec", 1800 }, { "language", "en" } };
		static string rtcSyncType = "SyncAutoDetect";
		static string rtcSyncAddress = "";
		static readonly DateTime startTime = DateTime.Now;
		static readonly List<Client> monitors = new List<Client>();
		static readonly List<TcpClient> hostClients = new List<TcpClient>();
		static TcpListener hostListener;

		static void Main(string[] args)
		{
			for(int i = 0; i < args.Length; ++i)
			{
				if(args[i] == "--protocol")
					minorVersion = int.Parse(args[++i].Split('.')[1]);
				else
					port = int.Parse(args[i]);
			}
			StartHostListener(settings["hostTCPPort"].GetAsInt());
			new Thread(SearchMain) { IsBackground = true }.Start();

			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			listener.Start();
			Console.WriteLine("PCHK stand-in listening on 127.0.0.1:" + port + ", protocol 1." + minorVersion);
			while(true)
			{
				Socket sock = listener.AcceptSocket();
				Console.WriteLine("monitor connected from " + sock.RemoteEndPoint);
				Session session = new Session(new SocketTransport(sock));
				AddMethods(session);
				lock(monitors)
					monitors.Add(session);
				session.ConnectAsync();
			}
		}

		class Session : Client, IClientCallback
		{
			public readonly SocketTransport Transport;

			public Session(SocketTransport transport) : base(transport, 10000, false)
			{
				Transport = transport;
				SetCallback(this);
			}

			public override void ExecuteCall(Call call, ref MethodResponse response)
			{
				Console.WriteLine("call " + call.GetMethodName());
				base.ExecuteCall(call, ref response);
			}

			public void NotifyConnectionEstablished() { }

			public void NotifyConnectionLost()
			{
				Console.WriteLine("monitor disconnected");
				lock(monitors)
					monitors.Remove(this);
			}
		}

		static Vector<Param> Params(params object[] nameTypePairs)
		{
			ParamsCreator p = new ParamsCreator();
			for(int i = 0; i < nameTypePairs.Length; i += 2)
				p.AddParam(new Param((string)nameTypePairs[i], (TypeDef)nameTypePairs[i + 1]));
			return p.Get();
		}

		static MethodResponse Error(int code, string text)
		{
			return MethodResponse.CreateException(code, text);
		}

		static void AddMethods(Session s)
		{
			s.AddMethod("lcnpchk.connect", Params("version", TypeDef.TSTRUCT), TypeDef.TVOID, p =>
				p["version"].GetAsStruct()["majorVersion"].GetAsInt() == 1 ? new MethodResponse() : Error(2000, "Unsupported protocol version."));
			s.AddMethod("lcnpchk.getProtocolVersion", Params(), TypeDef.TSTRUCT, p =>
				new MethodResponse(new Map<string, Value>() { { "majorVersion", 1 }, { "minorVersion", minorVersion } }));
			s.AddMethod("lcnpchk.getSettings", Params(), TypeDef.TSTRUCT, p => {
				lock(state)
					return new MethodResponse(new Map<string, Value>() {
						{ "settings", (Map<string, Value>)settings.Clone() }, { "OS", Environment.OSVersion.ToString() },
						{ "supportsFirmwareUpdate", true }, { "serverString", ServerString }, { "noUser", user == null } });
			});
			s.AddMethod("lcnpchk.setSettings", Params("user", TypeDef.TSTRING, "args", TypeDef.TSTRUCT), TypeDef.TVOID, p =>
				CheckUser(p["user"].GetAsString()) ?? SetSettings(p["args"].GetAsStruct()));
			s.AddMethod("lcnpchk.getRtcSyncSettings", Params(), TypeDef.TSTRUCT, p => {
				lock(state)
					return new MethodResponse(new Map<string, Value>() { { "type", rtcSyncType }, { "addressWithOptPort", rtcSyncAddress } });
			});
			s.AddMethod("lcnpchk.setRtcSyncSettings", Params("user", TypeDef.TSTRING, "args", TypeDef.TSTRUCT), TypeDef.TVOID, p =>
				CheckUser(p["user"].GetAsString()) ?? SetRtcSyncSettings(p["args"].GetAsStruct()));
			if(minorVersion >= 2)
			{
				s.AddMethod("lcnpchk.setSettingsLocal", Params("args", TypeDef.TSTRUCT), TypeDef.TVOID, p =>
					CheckLocal(s) ?? SetSettings(p["args"].GetAsStruct()));
				s.AddMethod("lcnpchk.setRtcSyncSettingsLocal", Params("args", TypeDef.TSTRUCT), TypeDef.TVOID, p =>
					CheckLocal(s) ?? SetRtcSyncSettings(p["args"].GetAsStruct()));
			}
			// The stand-in has no licence and takes none: every key is refused.
			s.AddMethod("lcnpchk.getLicenseInfo", Params(), TypeDef.TSTRUCT, p => Error(2102, "No licensed connection."));
			s.AddMethod("lcnpchk.setProductKey", Params("licensee", TypeDef.TSTRING, "key", TypeDef.TSTRING), TypeDef.TSTRUCT, p =>
				Error(2103, "The product key is not valid."));
			s.AddMethod("lcnpchk.addUpgradeKey", Params("licensee", TypeDef.TSTRING, "key", TypeDef.TSTRING), TypeDef.TSTRUCT, p =>
				Error(2104, "The upgrade key is not valid."));
			s.AddMethod("lcnpchk.sendMessage", Params("text", TypeDef.TSTRING), TypeDef.TVOID, p => SendMessage(p["text"].GetAsString()));
			s.AddMethod("lcnpchk.getStatistics", Params(), TypeDef.TARRAY, p => GetStatistics());
			s.AddMethod("lcnpchk.updateFirmware", Params("user", TypeDef.TSTRING, "image", TypeDef.TBYTES), TypeDef.TBOOL, p =>
				CheckUser(p["user"].GetAsString()) ?? UpdateFirmware(s, p["image"].GetAsBytes()));
		}

		static MethodResponse CheckUser(string givenUser)
		{
			lock(state)
				return (user == null || user == givenUser) ? null : Error(2001, "Invalid user name or password.");
		}

		static MethodResponse CheckLocal(Session s)
		{
			return s.Transport.IsLocalConnection() ? null : Error(2002, "Local calls are only served on this machine.");
		}

		static MethodResponse SetSettings(Map<string, Value> args)
		{
			int newHostTCPPort;
			lock(state)
			{
				string newUser = args["newUser"].GetAsString();
				if(newUser != ":" && newUser != "")
					user = newUser;
				int oldHostTCPPort = settings["hostTCPPort"].GetAsInt();
				foreach(KeyValuePair<string, Value> kv in args["settings"].GetAsStruct())
					settings[kv.Key] = kv.Value;
				newHostTCPPort = settings["hostTCPPort"].GetAsInt();
				if(newHostTCPPort == oldHostTCPPort)
					newHostTCPPort = -1;
			}
			if(newHostTCPPort != -1)
				StartHostListener(newHostTCPPort);
			Console.WriteLine("settings changed by " + args["clientString"].GetAsString());
			NewMessage(0, "Settings changed.");
			return new MethodResponse();
		}

		static MethodResponse SetRtcSyncSettings(Map<string, Value> args)
		{
			string type = args["type"].GetAsString();
			if(type != "SyncAutoDetect" && type != "SyncDisabled" && type != "SyncSystemTime" && type != "SyncNtpTime")
				return Error(2003, "Unknown synchronization type.");
			lock(state)
			{
				rtcSyncType = type;
				rtcSyncAddress = args["addressWithOptPort"].GetAsString();
			}
			return new MethodResponse();
		}

		static MethodResponse SendMessage(string text)
		{
			byte[] data = Encoding.UTF8.GetBytes(text + "\r\n");
			int sent = 0;
			lock(hostClients)
			{
				foreach(TcpClient c in hostClients)
				{
					try { c.GetStream().Write(data, 0, data.Length); ++sent; }
					catch(Exception) { }
				}
			}
			NewMessage(0, "Message sent to " + sent + " client(s): " + text);
			return new MethodResponse();
		}

		static MethodResponse GetStatistics()
		{
			Vector<Value> values = new Vector<Value>();
			lock(state)
			{
				values.Add(Statistic("talvevikConnected", "bool", File.Exists(settings["TALVEVIKComPort"].GetAsString())));
				lock(hostClients)
					values.Add(Statistic("numHostConnections", "int", hostClients.Count));
				values.Add(Statistic("uptime", "double", (DateTime.Now - startTime).TotalSeconds));
				values.Add(Statistic("hostComPort", "string", settings["hostComPort"]));
			}
			return new MethodResponse(values);
		}

		static Value Statistic(string name, string type, Value value)
		{
			return new Map<string, Value>() { { "name", name }, { "type", type }, { "value", value } };
		}

		static MethodResponse UpdateFirmware(Session s, byte[] image)
		{
			if(image.Length == 0)
				return Error(2004, "The firmware image is empty.");
			Console.WriteLine("firmware image of " + image.Length + " bytes received, restarting");
			// The answer goes out first; then the "restart" drops this monitor.
			ThreadPool.QueueUserWorkItem(o => { Thread.Sleep(500); s.Disconnect(); });
			return new MethodResponse(true);
		}

		static void NewMessage(int desc, string text)
		{
			lock(monitors)
				foreach(Client m in monitors)
					m.SendCallAsync(new Call("lcnpchk.newMessage", (new ValuesCreator() | DateTime.Now | desc | text).Get()));
		}

		static void StartHostListener(int hostTCPPort)
		{
			if(hostListener != null)
				hostListener.Stop();
			TcpListener l = new TcpListener(IPAddress.Loopback, hostTCPPort);
			l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			l.Start();
			hostListener = l;
			Console.WriteLine("host port 127.0.0.1:" + hostTCPPort);
			new Thread(() => {
				try
				{
					while(true)
					{
						TcpClient c = l.AcceptTcpClient();
						lock(hostClients)
							hostClients.Add(c);
						NewMessage(0, "Host client connected: " + c.Client.RemoteEndPoint);
						new Thread(() => HostClientMain(c)) { IsBackground = true }.Start();
					}
				}
				catch(Exception) { }
			}) { IsBackground = true }.Start();
		}

		static void HostClientMain(TcpClient c)
		{
			byte[] buf = new byte[1024];
			try { while(c.GetStream().Read(buf, 0, buf.Length) > 0) ; }
			catch(Exception) { }
			lock(hostClients)
				hostClients.Remove(c);
			c.Close();
			NewMessage(1, "Host client disconnected.");
		}

		// Answers lcnpchk.search requests sent to the multicast group, joined on loopback only.
		static void SearchMain()
		{
			UdpClient udp;
			try
			{
				udp = new UdpClient();
				udp.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				udp.Client.Bind(new IPEndPoint(IPAddress.Parse(SearchGroup), port));
				udp.JoinMulticastGroup(IPAddress.Parse(SearchGroup), IPAddress.Loopback);
			}
			catch(Exception ex)
			{
				Console.WriteLine("search disabled: " + ex.Message);
				return;
			}
			Console.WriteLine("search on " + SearchGroup + ":" + port);
			while(true)
			{
				IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
				byte[] data = udp.Receive(ref from);
				try
				{
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.LoadXml(Encoding.UTF8.GetString(data));
					Call call = new Call();
					if(!call.LoadFromXmlElement(doc.DocumentElement) || call.GetMethodName() != "lcnpchk.search" || call.GetParamValues().Count != 1)
						continue;
					Console.WriteLine("search from " + from);
					Map<string, Value> answer = new Map<string, Value>() {
						{ "requestId", call.GetParamValues()[0].GetAsString() }, { "port", port }, { "serverString", ServerString } };
					byte[] reply = Encoding.UTF8.GetBytes(new MethodResponse(answer).CreateXmlElement(new XmlDocument(), 0).OuterXml);
					udp.Send(reply, reply.Length, from);
				}
				catch(Exception) { }
			}
		}
	}
}
