/*
 * Drives the monitor's window against a running Pchk peer and checks both what the UI shows and
 * what the peer has stored. Every test opens a Pchk in a using block and then starts a Monitor.
 * This is done either through Connected, which reports a running local service and waits until the
 * Settings button is enabled, or by hand when a licence or first-configuration prompt must be
 * answered first. Dialogs and message boxes must be met in the order the monitor raises them, so
 * the Wait and Answer calls follow that order. Peer state is read back directly with Pchk.Call, as
 * Settings does.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Windows.Forms;
using monitor;
using TALVEVIK.RPC;
using Xunit;

namespace tests
{
	/// <summary>The monitor's jobs against the PCHK stand-in.</summary>
	public class MonitorPchkTests
	{
		/// <summary>
		/// Built once from admin and secret; tests store it in the peer before starting the monitor
		/// and pass it as the credential of direct calls to the peer.
		/// </summary>
		static readonly string Admin = PchkSettings.GenerateUserString("admin", "secret");

		/// <summary>Starts the monitor, which connects by itself to the local service.</summary>
		static Monitor Connected()
		{
			// Set before the Monitor is created so that the monitor finds a running local service
			// at start and connects by itself.
			Monitor.SetService(ServiceControllerStatus.Running);
			Monitor m = new Monitor();
			// The licence prompt comes before the connection, so it is skipped before the
			// connected state is awaited.
			m.SkipLicense();
			WaitConnected(m);
			return m;
		}

		static void WaitConnected(Monitor m)
		{
			// After the log line, the Settings button is read on the UI thread through m.Ui and
			// polled until enabled, which the tests take as the connected state.
			m.WaitMessage("Connected to PCHK stand-in 1.0");
			Paths.WaitFor(() => m.Ui(() => m.Get<Button>("buttonSettings").Enabled), "the connected state");
		}

		static Map<string, Value> Settings()
		{
			// Asks the peer itself, not the monitor: the result holds a nested "settings" struct
			// and, beside it, the "noUser" flag.
			return Pchk.Call("lcnpchk.getSettings").GetReturnValue().GetAsStruct();
		}

		static StreamReader HostClient(out TcpClient client)
		{
			// Connects as a host client on port 4114, the host TCP port the monitor shows for the
			// peer. The 10000 ms receive timeout makes ReadLine fail after 10 s instead of
			// blocking a test for good.
			client = new TcpClient("127.0.0.1", 4114);
			client.ReceiveTimeout = 10000;
			// The caller owns the client and the reader; closing the client is how the tests
			// trigger the disconnect message.
			return new StreamReader(client.GetStream());
		}

		static Color ColorOf(Monitor m, string text)
		{
			return m.Ui(() => {
				RichTextBox box = m.Get<RichTextBox>("richTextBoxMessages");
				// LastIndexOf picks the latest occurrence, so the colour of the newest matching
				// log line is read; callers wait for the message before asking.
				box.Select(box.Text.LastIndexOf(text), text.Length);
				return box.SelectionColor;
			});
		}

		[Fact]
		public void ConnectsAtStartAndFillsTheFields()
		{
			// The fields show the peer's values after connecting: COM1, TCP/IP and 4114. While
			// connected, Connect is disabled and the firmware button is shown.
			using(Pchk pchk = new Pchk())
			{
				Pchk.StoreUser(Admin);
				using(Monitor m = Connected())
				{
					Assert.Contains("Get PCHK settings succeeded", m.Messages);
					Assert.Equal("COM1", m.Text("textBoxComPort"));
					Assert.Equal("TCP/IP", m.Text("textBoxHostPort"));
					Assert.Equal("4114", m.Text("textBoxHostTCPPort"));
					Assert.True(m.Ui(() => m.Get<Button>("buttonUpdateFirmware").Visible));
					Assert.False(m.Ui(() => m.Get<Button>("buttonConnect").Enabled));
				}
			}
		}

		[Fact]
		public void SendsTheChosenLanguageToTheConnectedPchk()
		{
			using(Pchk pchk = new Pchk())
			{
				Pchk.StoreUser(Admin);
				using(Monitor m = Connected())
				{
					m.ChooseLanguage("Deutsch");
					// Choosing a language also sends it to the peer, whose nested "language"
					// setting becomes "de", and the button text switches at once.
					Assert.Equal("de", Settings()["settings"].GetAsStruct()["language"].GetAsString());
					Assert.Equal("Einstellungen...", m.Text("buttonSettings"));
				}
			}
		}

		[Fact]
		public void ShowsThePchksMessagesInTheirColours()
		{
			using(Pchk pchk = new Pchk())
			{
				Pchk.StoreUser(Admin);
				using(Monitor m = Connected())
				{
					// With the display halted, the host messages are still expected in the box
					// with their colours.
					m.Ui(() => m.Get<CheckBox>("checkBoxHaltDisplay").Checked = true);
					TcpClient host;
					HostClient(out host);
					m.WaitMessage("Host client connected");
					// Compared as ARGB because a named Color and the RGB colour read back from the
					// selection are not equal under Color.Equals even when the channels match.
					Assert.Equal(Color.Green.ToArgb(), ColorOf(m, "Host client connected").ToArgb());
					host.Close();
					m.WaitMessage("Host client disconnected.");
					Assert.Equal(Color.Blue.ToArgb(), ColorOf(m, "Host client disconnected.").ToArgb());
				}
			}
		}

		[Fact]
		public void PollsTheStatistics()
		{
			using(Pchk pchk = new Pchk())
			{
				Pchk.StoreUser(Admin);
				using(Monitor m = Connected())
				{
					TcpClient host;
					HostClient(out host);
					m.WaitMessage("Connected to host: 1");
					// One open host connection shows as "Ready (1 client)"; the stats list must
					// hold exactly these four names in this order.
					Assert.Equal("Ready (1 client)", m.Text("labelHostConnState"));
					string[] names = m.Ui(() => m.Get<ListView>("listViewStats").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
					Assert.Equal(new[] { "hostComPort", "numHostConnections", "talvevikConnected", "uptime" }, names);
					host.Close();
				}
			}
		}

		[Fact]
		public void SendsAMessageToTheHostClientsButNoCommand()
		{
			using(Pchk pchk = new Pchk())
			{
				Pchk.StoreUser(Admin);
				using(Monitor m = Connected())
				{
					TcpClient host;
					StreamReader reader = HostClient(out host);
					m.WaitMessage("Host client connected");
					// Plain text is sent to each connected host client as one line, read here on
					// the host side.
					m.Ui(() => m.Get<TextBox>("textBoxMessage").Text = "hello clients");
					m.Click("buttonSend");
					Assert.Equal("hello clients", reader.ReadLine());
					m.WaitMessage("Message sent to 1 client(s)");

					// Enter is simulated by calling the KeyPress handler with '\r'. Text starting
					// with "$" is refused with a message box, and the next ReadLine returning
					// "second" shows the refused text never reached the client.
					m.Ui(() => m.Get<TextBox>("textBoxMessage").Text = "$command");
					m.Handler("textBoxMessage_KeyPress", m.Get<TextBox>("textBoxMessage"), new KeyPressEventArgs('\r'));
					m.AnswerMessageBox("should not start with");
					m.Ui(() => m.Get<TextBox>("textBoxMessage").Text = "second");
					m.Handler("textBoxMessage_KeyPress", m.Get<TextBox>("textBoxMessage"), new KeyPressEventArgs('\r'));
					Assert.Equal("second", reader.ReadLine());
					host.Close();
				}
			}
		}

		[Fact]
		public void ChangesSettingsAfterLoginAndShowsARefusedLogin()
		{
			using(Pchk pchk = new Pchk("--protocol 1.1"))
			{
				Pchk.StoreUser(Admin);
				// The new COM port is a fresh empty file in a temp dir, so the path exists when
				// the settings are applied.
				string comPort = Path.Combine(Paths.NewTempDir(), "ttyBus");
				File.WriteAllText(comPort, "");
				using(Monitor m = Connected())
				{
					// The same dialog round runs twice. With "wrong", both set calls are refused
					// and the COM port field stays COM1; with "secret", the changed values are
					// applied.
					foreach(string password in new[] { "wrong", "secret" })
					{
						m.Click("buttonSettings");
						Form config = m.WaitDialog("ConfigForm");
						m.Fill(config, "textBoxComPort", comPort);
						m.Fill(config, "textBoxHostTCPPort", "4115");
						// Index 3 of the sync-type box ends up at the peer as SyncNtpTime, as
						// checked below.
						m.Ui(() => ((ComboBox)config.Controls.Find("comboBoxRtcSyncType", true)[0]).SelectedIndex = 3);
						m.Fill(config, "textBoxNtpAddress", "ntp.local:123");
						m.Press(config, "buttonOK");
						Form login = m.WaitDialog("UserLoginForm");
						m.Fill(login, "textBoxUser", "admin");
						m.Fill(login, "textBoxPassword", password);
						m.Press(login, "buttonOK");
						if(password == "wrong")
						{
							m.AnswerMessageBox("Set settings in PCHK failed: Invalid user name or password.");
							m.AnswerMessageBox("Set RTC-Sync settings in PCHK failed");
							Assert.Equal("COM1", m.Text("textBoxComPort"));
						}
					}
					// The RTC-Sync message comes last, so waiting for it covers the SetSettings
					// message checked next.
					m.WaitMessage("SetRtcSyncSettings succeeded.");
					Assert.Contains("SetSettings succeeded.", m.Messages);
					Assert.Equal(comPort, m.Text("textBoxComPort"));
					Assert.Equal("4115", m.Text("textBoxHostTCPPort"));
					Assert.Equal(comPort, Settings()["settings"].GetAsStruct()["TALVEVIKComPort"].GetAsString());
					Map<string, Value> rtcSync = Pchk.Call("lcnpchk.getRtcSyncSettings").GetReturnValue().GetAsStruct();
					Assert.Equal("SyncNtpTime", rtcSync["type"].GetAsString());
					Assert.Equal("ntp.local:123", rtcSync["addressWithOptPort"].GetAsString());
					// After the port change the peer reports TALVEVIK-Connected. Since the
					// settings went through the logged-in call, no "Local" call appears in the
					// peer's log.
					m.WaitMessage("TALVEVIK-Connected");
					Assert.False(pchk.Has("Local"));
				}
			}
		}

		[Fact]
		public void ConfiguresAPchkWithoutUserLocally()
		{
			using(Pchk pchk = new Pchk())
			{
				// No user is stored here, so the monitor reports the peer as not yet configured
				// and opens ConfigForm at once.
				Monitor.SetService(ServiceControllerStatus.Running);
				using(Monitor m = new Monitor())
				{
					m.SkipLicense();
					m.AnswerMessageBox("not yet configured");
					Form config = m.WaitDialog("ConfigForm");
					// OK without a username is refused. Cancelling then aborts the connection, the
					// peer logs the disconnect and still has no user.
					m.Press(config, "buttonOK");
					m.AnswerMessageBox("Please enter a username/password");
					m.Answer(config, DialogResult.Cancel);
					m.AnswerMessageBox("cannot start");
					m.WaitMessage("PCHK configuration was not completed.");
					Paths.WaitFor(() => pchk.Has("monitor disconnected"), "the aborted connection to close");
					Assert.True(Settings()["noUser"].GetAsBool());

					// The second attempt fills in user and password; the settings then go through
					// setSettingsLocal, and afterwards a call with Admin is accepted.
					m.Click("buttonConnect");
					m.SkipLicense();
					m.AnswerMessageBox("not yet configured");
					config = m.WaitDialog("ConfigForm");
					m.Fill(config, "textBoxUser", "admin");
					m.Fill(config, "textBoxPassword", "secret");
					m.Press(config, "buttonOK");
					WaitConnected(m);
					Assert.Contains("SetSettings succeeded.", m.Messages);
					Assert.True(pchk.Has("call lcnpchk.setSettingsLocal"));
					Assert.False(Settings()["noUser"].GetAsBool());
					// The stored user is the one entered: a call with it is taken.
					Assert.False(Pchk.Call("lcnpchk.setRtcSyncSettings", Admin, new Map<string, Value>() { { "type", "SyncDisabled" }, { "addressWithOptPort", "" } }).IsException());
				}
			}
		}

		[Fact]
		public void ShowsTheRefusalOfProductAndUpgradeKeys()
		{
			using(Pchk pchk = new Pchk())
			{
				Pchk.StoreUser(Admin);
				Monitor.SetService(ServiceControllerStatus.Running);
				using(Monitor m = new Monitor())
				{
					// Without SkipLicense the monitor asks for a key first. OK with only a
					// licensee is refused by the form; the second OK sends the key, the peer
					// refuses it, and Connect is left enabled.
					m.AnswerMessageBox("no licensed connection");
					Form key = m.WaitDialog("EnterKeyForm");
					m.Fill(key, "textBoxLicensee", "ACME");
					m.Press(key, "buttonOK");
					m.AnswerMessageBox("Please fill in all fields.");
					m.Fill(key, "textBoxKey", "1234-5678");
					m.Press(key, "buttonOK");
					m.WaitMessage("Failed to set product key in PCHK: The product key is not valid.");
					Assert.True(m.Ui(() => m.Get<Button>("buttonConnect").Enabled));

					// The same refusals come through the Settings dialog, this time as message
					// boxes, for both the product key and the upgrade key.
					m.Click("buttonConnect");
					m.SkipLicense();
					WaitConnected(m);
					m.Click("buttonSettings");
					Form config = m.WaitDialog("ConfigForm");
					m.Press(config, "buttonProductKey");
					key = m.WaitDialog("EnterKeyForm");
					m.Fill(key, "textBoxLicensee", "ACME");
					m.Fill(key, "textBoxKey", "1234-5678");
					m.Press(key, "buttonOK");
					m.AnswerMessageBox("Failed to set product key in PCHK: The product key is not valid.");
					m.Press(config, "buttonUpgradeKey");
					key = m.WaitDialog("EnterKeyForm");
					m.Fill(key, "textBoxKey", "UPG-1");
					m.Press(key, "buttonOK");
					m.AnswerMessageBox("Failed to add upgrade key in PCHK: The upgrade key is not valid.");
					m.Answer(config, DialogResult.Cancel);
					// No refused key may be logged as a licence success.
					Assert.DoesNotContain("successfully licensed", m.Messages);
				}
			}
		}

		[Fact]
		public void UpdatesTheFirmwareAfterConfirmationAndLogin()
		{
			using(Pchk pchk = new Pchk("--protocol 1.1"))
			{
				Pchk.StoreUser(Admin);
				string dir = Paths.NewTempDir(), empty = Path.Combine(dir, "empty.bin"), image = Path.Combine(dir, "image.bin");
				// A 0-byte and a 1000-byte image: the peer refuses the empty one after login, and
				// accepts the other, which restarts the device.
				File.WriteAllBytes(empty, new byte[0]);
				File.WriteAllBytes(image, new byte[1000]);
				using(Monitor m = Connected())
				{
					// Sets the file name in the open dialog, clicks Update, presses the file
					// dialog's Open button through m.Post, and answers Yes to the replace
					// question.
					Action<string> chooseAndConfirm = file =>
					{
						m.Ui(() => m.Get<OpenFileDialog>("openFileDialogUpdateFirmware").FileName = file);
						m.Click("buttonUpdateFirmware");
						Form files = m.WaitDialog("DialogForm");
						m.Post(() => files.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick());
						m.AnswerMessageBox("Do you really want to replace", DialogResult.Yes);
					};
					chooseAndConfirm(empty);
					// The login form appears for the first upload only; the second goes from
					// confirmation straight to the restart message.
					Form login = m.WaitDialog("UserLoginForm");
					m.Fill(login, "textBoxUser", "admin");
					m.Fill(login, "textBoxPassword", "secret");
					m.Press(login, "buttonOK");
					m.WaitMessage("Update firmware failed: The firmware image is empty.");
					// The failed upload leaves the monitor connected, so Settings stays enabled.
					Assert.True(m.Ui(() => m.Get<Button>("buttonSettings").Enabled));
					chooseAndConfirm(image);
					m.AnswerMessageBox("The device will now restart");
					Assert.True(pchk.Has("firmware image of 1000 bytes"));
					// The restart ends the configuration connection.
					m.WaitMessage("Disconnected from PCHK configuration");
				}
			}
		}

		[Fact]
		public void FindsThePchkOnTheNetworkAndConnects()
		{
			using(Pchk pchk = new Pchk())
			{
				Pchk.StoreUser(Admin);
				// With the service reported as Stopped the monitor does not connect at start; the
				// peer is found by the network search instead.
				Monitor.SetService(ServiceControllerStatus.Stopped);
				using(Monitor m = new Monitor())
				{
					m.Ui(() => m.Get<RadioButton>("radioButtonRemoteMachine").Checked = true);
					m.Click("buttonSearchPchks");
					Form search = m.WaitDialog("SearchPchksForm");
					ListView list = (ListView)search.Controls.Find("listViewPchks", true)[0];
					// Exactly one answer is expected, and sub-item 2 holds the peer's name and
					// version.
					Paths.WaitFor(() => m.Ui(() => list.Items.Count) == 1, "the search's answer");
					Assert.Equal("PCHK stand-in 1.0", m.Ui(() => list.Items[0].SubItems[2].Text));
					m.Ui(() => list.Items[0].Selected = true);
					m.Press(search, "buttonOK");
					m.SkipLicense();
					WaitConnected(m);
					Assert.Equal("127.0.0.1", m.Text("textBoxServerAddress"));
					Assert.Equal("4220", m.Text("textBoxServerPort"));
				}
			}
		}

		[Fact]
		public void ResetsWhenTheConnectionIsLost()
		{
			using(Pchk pchk = new Pchk())
			{
				Pchk.StoreUser(Admin);
				using(Monitor m = Connected())
				{
					// Disposing the peer inside its using block drops the connection. The monitor
					// then resets its fields to "-", enables Connect and hides the firmware
					// button.
					pchk.Dispose();
					m.WaitMessage("Connection to PCHK configuration was lost.");
					Paths.WaitFor(() => m.Ui(() => m.Get<Button>("buttonConnect").Enabled), "Connect to be enabled again");
					Assert.Equal("-", m.Text("textBoxComPort"));
					Assert.Equal("-", m.Text("labelHostConnState"));
					Assert.False(m.Ui(() => m.Get<Button>("buttonUpdateFirmware").Visible));
				}
			}
		}
	}
}
