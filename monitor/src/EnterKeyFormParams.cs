/*
 * Carries a licensee name and a key together as one changeable value, set through the constructor
 * or the properties.
 */
namespace monitor
{
	public class EnterKeyFormParams
	{
		private string licensee;
		private string key;

		public EnterKeyFormParams(string licensee, string key)
		{
			this.licensee = licensee;
			this.key = key;
		}

		public string Licensee
		{
			get { return licensee; }
			set { licensee = value; }
		}

		public string Key
		{
			get { return key; }
			set { key = value; }
		}
	}
}
