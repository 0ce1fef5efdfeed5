// Test helpers: the PCHK stand-in as a process, and MainForm run as Program.Main runs it, on a
// UI thread of its own that the tests reach through Invoke.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using TALVEVIK.RPC;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
	static class Paths
	{
		public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
		public static readonly string MonitorDir = Path.Combine(Root, "monitor/bin/Debug/net48");

		public static string NewTempDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "monitor-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>A new config folder whose monitor config file holds the given text.</summary>
		public static string ConfigDirWith(string config)
		{
			string dir = NewTempDir();
			Directory.CreateDirectory(Path.Combine(dir, "TALVEVIK-PCHK Monitor"));
			File.WriteAllText(Path.Combine(dir, "TALVEVIK-PCHK Monitor", "lcnpchkmonitorconfig.xml"), config);
			return dir;
		}

		public static void WaitFor(Func<bool> condition, string what, int timeoutMs = 20000)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while(!condition())
			{
				if(sw.ElapsedMilliseconds > timeoutMs)
					throw new TimeoutException("Timed out waiting for " + what);
				Thread.Sleep(100);
			}
		}
	}

	class Pchk : IDisposable
	{
		private readonly Process process;
		public readonly List<string> Output = new List<string>();

		public Pchk(string args = "")
		{
			ProcessStartInfo psi = new ProcessStartInfo("mono", Path.Combine(Paths.Root, "stubs/pchk/bin/Debug/net48/pchk.exe") + " " + args);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			process = Process.Start(psi);
			process.OutputDataReceived += (s, e) => { if(e.Data != null) lock(Output) Output.Add(e.Data); };
			process.BeginOutputReadLine();
			Paths.WaitFor(() => Has("listening"), "the PCHK stand-in");
		}

		public bool Has(string text)
		{
			lock(Output)
				return Output.Any(l => l.Contains(text));
		}

		/// <summary>A client of the test's own, for calls the monitor does not make.</summary>
		public static MethodResponse Call(string method, params Value[] args)
		{
			Client client = new Client(new TCPTransportClient("127.0.0.1", 4220, 1000, 1000), 5000, false);
			client.ConnectAsync();
			Assert.True(client.WaitForConnection(5000));
			MethodResponse response;
			ValuesCreator values = new ValuesCreator();
			foreach(Value v in args)
				values.AddValue(v);
			Assert.True(client.SendCall(new Call(method, values.Get()), out response, 5000));
			client.Disconnect();
			return response;
		}

		public static void StoreUser(string user)
		{
			Assert.False(Call("lcnpchk.setSettings", ":", new Map<string, Value>() {
				{ "newUser", user }, { "clientString", "test" }, { "settings", new Map<string, Value>() } }).IsException());
		}

		public void Dispose()
		{
			if(!process.HasExited)
				process.Kill();
			process.WaitForExit();
		}
	}

	class Monitor : IDisposable
	{
		public readonly string ConfigDir;
		public monitor.MainForm Form;
		private readonly Thread ui;

		public Monitor(string configDir = null)
		{
			ConfigDir = configDir ?? Paths.NewTempDir();
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigDir);
			Environment.CurrentDirectory = Paths.MonitorDir;
			ManualResetEvent loaded = new ManualResetEvent(false);
			Exception error = null;
			ui = new Thread(() => {
				try
				{
					Form = new monitor.MainForm();
					Form.Load += (s, e) => loaded.Set();
					Application.Run(Form);
				}
				catch(Exception ex)
				{
					error = ex;
					loaded.Set();
				}
			});
			ui.SetApartmentState(ApartmentState.STA);
			ui.Start();
			Assert.True(loaded.WaitOne(30000), "MainForm did not load");
			Assert.Null(error);
		}

		/// <summary>Sets the local service that the monitor finds; a running one makes it connect at start.</summary>
		public static void SetService(ServiceControllerStatus status)
		{
			ServiceController service = new ServiceController() { ServiceName = "TALVEVIK-PCHK Service" };
			if(service.Status != status)
			{
				if(status == ServiceControllerStatus.Running) service.Start(); else service.Stop();
			}
		}

		public T Ui<T>(Func<T> f) { return (T)Form.Invoke(f); }
		public void Ui(Action a) { Form.Invoke(a); }
		/// <summary>Runs on the UI thread without waiting, for actions that open modal dialogs.</summary>
		public void Post(Action a) { Form.BeginInvoke(a); }

		public T Get<T>(string field) { return Get<T>(Form, field); }

		public static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		public string Text(string control) { return Ui(() => Get<Control>(control).Text); }

		/// <summary>Picks a language from the flag button's menu.</summary>
		public void ChooseLanguage(string caption)
		{
			Ui(() => {
				foreach(ToolStripItem item in Get<ContextMenuStrip>("contextMenuStripLocale").Items)
					if(item.Text == caption) item.PerformClick();
			});
		}

		public void Click(string button) { Post(() => Get<Button>(button).PerformClick()); }

		/// <summary>Calls a private handler of the form, as its control's event would.</summary>
		public void Handler(string method, params object[] args)
		{
			Post(() => typeof(monitor.MainForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args));
		}

		public string Messages { get { return Text("richTextBoxMessages"); } }

		public void WaitMessage(string text, int timeoutMs = 20000)
		{
			try { Paths.WaitFor(() => Messages.Contains(text), "message \"" + text + "\"", timeoutMs); }
			catch(TimeoutException) { Assert.Contains(text, Messages); }
		}

		/// <summary>Finds an open dialog by its type name; a message box also by a piece of its text.</summary>
		public Form WaitDialog(string typeName, string text = null)
		{
			Form found = null;
			Paths.WaitFor(() => (found = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f =>
				f.GetType().Name == typeName && f.Visible && (text == null || DialogText(f).Contains(text))))) != null,
				"dialog " + typeName + " " + text);
			return found;
		}

		public static string DialogText(Form f)
		{
			return string.Join("\n", f.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
				.Where(fi => fi.FieldType == typeof(string)).Select(fi => (string)fi.GetValue(f)).Where(s => s != null));
		}

		public void Answer(Form dialog, DialogResult result) { Ui(() => dialog.DialogResult = result); }

		public void AnswerMessageBox(string text, DialogResult result = DialogResult.OK)
		{
			Answer(WaitDialog("MessageBoxForm", text), result);
		}

		public void Fill(Form dialog, string control, string text)
		{
			Ui(() => dialog.Controls.Find(control, true)[0].Text = text);
		}

		public void Press(Form dialog, string button)
		{
			Post(() => ((Button)dialog.Controls.Find(button, true)[0]).PerformClick());
		}

		/// <summary>The stand-in has no licence: the connect asks for a key, and Cancel goes on.</summary>
		public void SkipLicense()
		{
			AnswerMessageBox("no licensed connection");
			Answer(WaitDialog("EnterKeyForm"), DialogResult.Cancel);
		}

		public void Dispose()
		{
			if(ui.IsAlive)
			{
				// Closing while a dialog's loop is still ending would leave the main loop running.
				Paths.WaitFor(() => Ui(() => Application.OpenForms.Count) == 1, "the dialogs to close");
				Thread.Sleep(500);
				Post(() => Form.Close());
				Assert.True(ui.Join(20000), "the monitor did not close");
			}
		}
	}
}
