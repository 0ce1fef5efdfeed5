/*
 * Holds an address setting. The parameterless constructor means DHCP, while the two-argument
 * constructor sets a fixed address and subnet mask and turns DHCP off.
 */
namespace monitor
{
	public class IpConfiguration
	{
		private bool dhcp;
		private string ipAddress;
		private string subNetMask;

		public IpConfiguration()
		{
			this.dhcp = true;
		}

		public IpConfiguration(string ipAddress, string subNetMask)
		{
			this.dhcp = false;
			this.ipAddress = ipAddress;
			this.subNetMask = subNetMask;
		}

		public bool Dhcp
		{
			get { return dhcp; }
			set { dhcp = value; }
		}

		public string IpAddress
		{
			get { return ipAddress; }
			set { ipAddress = value; }
		}

		public string SubNetMask
		{
			get { return subNetMask; }
			set { subNetMask = value; }
		}
	}
}
