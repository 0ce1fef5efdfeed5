namespace monitor
{
	using System.Collections.Generic;
	using System.Globalization;
	using NGettext;

	/// <summary>
	/// Translates texts through the GNU gettext catalogs locale/&lt;culture&gt;/LC_MESSAGES/monitor.mo.
	/// </summary>
	public static class I18N
	{
		private static Dictionary<string, Catalog> catalogs = new Dictionary<string, Catalog>();

		public static string _(string text, CultureInfo cultureInfo)
		{
			// ReadSettings may report before InitLanguages has chosen the culture.
			if(cultureInfo == null)
				cultureInfo = CultureInfo.CurrentUICulture;
			Catalog catalog;
			lock(catalogs)
			{
				if(!catalogs.TryGetValue(cultureInfo.Name, out catalog))
				{
					catalog = new Catalog("monitor", "locale", cultureInfo);
					catalogs.Add(cultureInfo.Name, catalog);
				}
			}
			return catalog.GetString(text);
		}
	}
}
