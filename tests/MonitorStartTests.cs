/*
 * Covers the monitor's behaviour without a connected peer: start-up and config loading, starting
 * and stopping the service and looking it up, switching the language with its saved setting, and
 * opening help. Every test reports the service as Stopped before creating a Monitor. A later
 * Monitor reads either the config dir of an earlier run or one written by Paths.ConfigDirWith.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;
using Xunit;

namespace tests
{
	/// <summary>The monitor's own jobs, with the local service stopped so that it does not connect.</summary>
	public class MonitorStartTests
	{
		[Fact]
		public void StartsAndReportsABrokenConfig()
		{
			Monitor.SetService(ServiceControllerStatus.Stopped);
			using(Monitor m = new Monitor())
			{
				m.WaitMessage("TALVEVIK-PCHK  Monitor has started");
				Assert.DoesNotContain("Error while loading", m.Messages);
				Assert.Equal("TALVEVIK-PCHK  Monitor", m.Ui(() => m.Form.Text));
				Assert.NotNull(m.Ui(() => m.Form.Icon));
			}
			// A config holding only an empty General element fails to load, and the monitor falls
			// back to defaults but still starts.
			string configDir = Paths.ConfigDirWith("<TalvevikPchkMonitorConfiguration><General/></TalvevikPchkMonitorConfiguration>");
			using(Monitor m = new Monitor(configDir))
			{
				m.WaitMessage("Error while loading Monitor settings. Defaults are used.");
				Assert.Contains("TALVEVIK-PCHK  Monitor has started", m.Messages);
			}
		}

		[Fact]
		public void StartsAndStopsTheServiceAndCannotReachARemoteOne()
		{
			Monitor.SetService(ServiceControllerStatus.Stopped);
			// With another AppName the service is shown without its "TALVEVIK-" prefix.
			string configDir = Paths.ConfigDirWith(
				File.ReadAllText(Path.Combine(Paths.MonitorDir, "Data", "defaultConfig.xml")).Replace("<AppName>TALVEVIK-PCHK </AppName>", "<AppName>OEM-PCHK </AppName>"));
			// The config is the monitor's defaultConfig.xml with only AppName replaced, written to
			// a fresh config dir.
			using(Monitor m = new Monitor(configDir))
			{
				m.WaitMessage("PCHK Service is not running.");
				Assert.Equal("PCHK Service", m.Text("textBoxServiceName"));
				Assert.True(m.Ui(() => m.Get<Button>("buttonStartService").Enabled));
				// The Start and Stop buttons swap their enabled state with the service's status.
				m.Click("buttonStartService");
				m.WaitMessage("PCHK Service started");
				Assert.False(m.Ui(() => m.Get<Button>("buttonStartService").Enabled));
				Assert.True(m.Ui(() => m.Get<Button>("buttonStopService").Enabled));
				m.Click("buttonStopService");
				m.WaitMessage("PCHK Service stopped");
				Assert.True(m.Ui(() => m.Get<Button>("buttonStartService").Enabled));
				Assert.False(m.Ui(() => m.Get<Button>("buttonStopService").Enabled));

				// Enter in the address box keeps the service's real name.
				Func<int> serviceInfos = () => m.Messages.Split('\n').Count(l => l.Contains("Get PCHK Service info"));
				// Matching lines are counted before Enter so that the wait sees a new lookup;
				// Contains alone would match the earlier one.
				int before = serviceInfos();
				m.Handler("textBoxAddress_KeyPress", m.Get<TextBox>("textBoxServerAddress"), new KeyPressEventArgs('\r'));
				Paths.WaitFor(() => serviceInfos() > before, "the service info");
				Assert.DoesNotContain("Cannot open service", m.Messages);
				Assert.True(m.Ui(() => m.Get<Button>("buttonStartService").Enabled));

				// For the remote host "remote-pchk" the lookup fails, and both service buttons are
				// disabled.
				m.Ui(() => m.Get<RadioButton>("radioButtonRemoteMachine").Checked = true);
				m.Ui(() => m.Get<TextBox>("textBoxServerAddress").Text = "remote-pchk");
				m.Handler("textBoxAddress_KeyPress", m.Get<TextBox>("textBoxServerAddress"), new KeyPressEventArgs('\r'));
				m.WaitMessage("Get PCHK Service info failed: Cannot open service");
				Assert.False(m.Ui(() => m.Get<Button>("buttonStartService").Enabled || m.Get<Button>("buttonStopService").Enabled));
			}
		}

		[Fact]
		public void SwitchesToGermanAndKeepsItInTheSavedSettings()
		{
			Monitor.SetService(ServiceControllerStatus.Stopped);
			string configDir;
			using(Monitor m = new Monitor())
			{
				// The config dir of this run is kept so that the second Monitor reads the file
				// this one saved.
				configDir = m.ConfigDir;
				Assert.Equal("Connect to PCHK Service", m.Text("buttonConnect"));
				m.ChooseLanguage("Deutsch");
				Assert.Equal("Mit PCHK-Dienst verbinden", m.Text("buttonConnect"));
				Assert.Equal("Anzeige anhalten", m.Text("checkBoxHaltDisplay"));
			}
			// The saved file sits in the "TALVEVIK-PCHK Monitor" subfolder and holds the language
			// as de.
			string config = File.ReadAllText(Path.Combine(configDir, "TALVEVIK-PCHK Monitor", "lcnpchkmonitorconfig.xml"));
			Assert.Contains("<Language>de</Language>", config);
			using(Monitor m = new Monitor(configDir))
			{
				m.WaitMessage("TALVEVIK-PCHK  Monitor wurde gestartet");
				Assert.Equal("Mit PCHK-Dienst verbinden", m.Text("buttonConnect"));
				// Reloading the saved German config must log no configuration, validation or error
				// message.
				Assert.DoesNotContain("Konfiguration", m.Messages);
				Assert.DoesNotContain("validation", m.Messages);
				Assert.DoesNotContain("Fehler", m.Messages);
			}
		}

		[Fact]
		public void HelpOpensTheLanguagesHelpFile()
		{
			Monitor.SetService(ServiceControllerStatus.Stopped);
			string dir = Paths.NewTempDir();
			string viewer = Path.Combine(dir, "viewer.sh"), seen = Path.Combine(dir, "seen");
			// The viewer is a shell script that writes its arguments to the seen file, so the test
			// can read what the monitor asked to open. MONO_HELP_VIEWER is set to it before the
			// monitor starts.
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > " + seen + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			using(Monitor m = new Monitor())
			{
				m.Click("buttonHelp");
				// The file can exist before the script has written to it, so its content is
				// awaited as well.
				Paths.WaitFor(() => File.Exists(seen) && File.ReadAllText(seen).Trim().Length > 0, "the help viewer");
			}
			string chm = File.ReadAllText(seen).Trim();
			// The argument is a path relative to the monitor dir, ending in the English locale's
			// lcnpchk.chm, and that file exists there.
			Assert.EndsWith(Path.Combine("locale", "en", "lcnpchk.chm"), chm);
			Assert.True(File.Exists(Path.Combine(Paths.MonitorDir, chm)));
		}
	}
}
