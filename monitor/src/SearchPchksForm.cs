/*
 * Searches the network for PCHK servers by multicasting an RPC search call and lists each server
 * that answers, so the user can pick one. Search clears the list, creates the UDP client on first
 * use and sends a request tagged with a new GUID. ReceiveCallback parses each reply, keeps only
 * replies that echo that GUID, and hands them to AddPchk on the UI thread. The client is shared
 * across repeated searches and closed when the form closes. OK copies the one selected row into
 * PchkIP and PchkPort.
 */
using System;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using TALVEVIK.RPC;

namespace monitor
{
	public partial class SearchPchksForm : Form
	{
		/// <summary>
		/// Every search is sent to this group, on the port passed to the constructor.
		/// </summary>
		private const string MULTICASTGROUP = "239.255.20.20";

		private IMainFormCallback callback;
		private int pchkPort;
		/// <summary>
		/// Stays null until the first Search, then is reused by later searches; FormClosed closes
		/// it only if it was created.
		/// </summary>
		private MyUdpClient udpClient = null;

		/// <summary>
		/// Lets ReceiveCallback pass a reply to the UI thread through BeginInvoke.
		/// </summary>
		private delegate void AddPchkDelegate(string address, int port, string serverString);

		public SearchPchksForm(IMainFormCallback callback, int pchkPort)
		{
			InitializeComponent();
			this.callback = callback;
			this.pchkPort = pchkPort;
			monitor.GNUGettextFormTranslator.TranslateControl(this, callback.GetCultureInfo(), true);
			this.Text = callback.GetAppMonitorName();
		}

		/// <summary>
		/// PchkIP and PchkPort are set only when OK is pressed with exactly one row selected.
		/// </summary>
		public string PchkIP { get; private set; }

		public int PchkPort { get; private set; }

		private void Search()
		{
			// Rows from an earlier search are dropped before new answers arrive.
			this.listViewPchks.Items.Clear();
			try
			{
				if(this.udpClient == null)
					this.udpClient = new MyUdpClient(new IPEndPoint(IPAddress.Parse(MULTICASTGROUP), this.pchkPort), ReceiveCallback);
				// The request is an RPC call element without the zero byte; answers carry its id.
				string requestId = Guid.NewGuid().ToString();
				// The only parameter is the GUID, so a server's answer can only be matched by
				// echoing it.
				XmlElement call = new Call("lcnpchk.search", (new ValuesCreator() | requestId).Get()).CreateXmlElement(new XmlDocument(), 0);
				this.udpClient.Send(Encoding.UTF8.GetBytes(call.OuterXml), requestId);
			}
			catch(Exception ex)
			{
				MessageBox.Show(this, I18N._("Search for PCHKs failed:", callback.GetCultureInfo()) + " " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}

		private bool ReceiveCallback(byte[] bytes, string lastRequestId, IPEndPoint remoteEP)
		{
			try
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(Encoding.UTF8.GetString(bytes));
				MethodResponse response = new MethodResponse();
				// Malformed XML and exception responses are skipped, and a reply missing a key
				// throws into the catch below.
				if(response.LoadFromXmlElement(xmlDoc.DocumentElement) && !response.IsException())
				{
					Map<string, Value> answer = response.GetReturnValue().GetAsStruct();
					// A reply carrying any id other than the one the client hands in is ignored,
					// for example an answer to an earlier search.
					if(answer["requestId"].GetAsString() == lastRequestId)
						this.BeginInvoke(new AddPchkDelegate(AddPchk), remoteEP.Address.ToString(), answer["port"].GetAsInt(), answer["serverString"].GetAsString());
				}
			}
			catch(Exception)
			{
				// Anything that is no answer to this search is dropped.
			}
			// Gives false once the form is disposed.
			return !this.IsDisposed;
		}

		private void AddPchk(string address, int port, string serverString)
		{
			ListViewItem item = new ListViewItem(address);
			item.SubItems.Add(port.ToString());
			item.SubItems.Add(serverString);
			this.listViewPchks.Items.Add(item);
		}

		private void SearchPchksForm_Shown(object sender, EventArgs e)
		{
			Search();
		}

		private void SearchPchksForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if(this.udpClient != null)
				this.udpClient.Close();
		}

		private void buttonSearch_Click(object sender, EventArgs e)
		{
			Search();
		}

		private void listViewPchks_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.buttonOK.Enabled = this.listViewPchks.SelectedItems.Count == 1;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if(this.listViewPchks.SelectedItems.Count != 1)
				return;
			this.PchkIP = this.listViewPchks.SelectedItems[0].Text;
			// Column 1 holds the text AddPchk wrote from an int, so the parse holds for any listed
			// row.
			this.PchkPort = int.Parse(this.listViewPchks.SelectedItems[0].SubItems[1].Text);
			this.DialogResult = DialogResult.OK;
		}
	}
}
