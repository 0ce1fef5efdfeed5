namespace monitor.Properties
{
	/// <summary>
	/// Strongly typed access to Resources.resx.
	/// </summary>
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		internal static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if(object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("monitor.Properties.Resources", typeof(Resources).Assembly);
				return resourceMan;
			}
		}

		internal static global::System.Globalization.CultureInfo Culture
		{
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static global::System.Drawing.Bitmap RefreshDocViewHS
		{
			get { return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("RefreshDocViewHS", resourceCulture))); }
		}
	}
}
