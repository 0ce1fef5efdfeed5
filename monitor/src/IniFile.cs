/*
 * Reads and writes INI-style text files, held in memory as a map from section names to key/value
 * maps. Load parses a file line by line into that map. GetValue and SetValue read and change it,
 * and Save writes it back to the remembered path or to a new one.
 */
namespace monitor
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	public class IniFile
	{
		Dictionary<string,Dictionary<string,string>> iniFileDictionary;
		string configFile;

		public IniFile(string configFile)
		{
			this.configFile = configFile;
			this.iniFileDictionary = new Dictionary<string, Dictionary<string, string>>();
		}

		public static IniFile Load(string configFile)
		{
			IniFile iniFile = new IniFile(configFile);

			StreamReader configFileReader = new StreamReader(configFile);
				
			// The reader is closed even when a line throws.
			try {
				// Key lines before the first section header go to section "", which is added for them.
				string section = "";
				string line = string.Empty;

				while (line != null) {

					line = configFileReader.ReadLine();

					if (line == null) {
						break;
					}

					line = line.Trim();

					if (line.StartsWith("[") && line.EndsWith("]")) {

						section = line.Substring(1, line.Length - 2);
						// A section header that appears twice throws here, because Add rejects a
						// duplicate key.
						iniFile.iniFileDictionary.Add(section, new Dictionary<string, string>());

					} else {

						int index = line.IndexOf("=");

						if (index != -1) {
							
							// Only the first '=' splits the line, so "a=b=c" gives key "a" and
							// value "b=c"; spaces around the '=' stay in the key and the value.
							string key = line.Substring(0, index);
							string value = line.Substring(index + 1, line.Length - index - 1);

							iniFile.SetValue(section, key, value);
						}
					}
				}
			} finally {
				configFileReader.Close();
			}

			return iniFile;
		}

		public void Save()
		{
			Save(configFile);
		}

		public void Save(string configFile)
		{
			StreamWriter configFileWriter = new StreamWriter(configFile);

			foreach (KeyValuePair<string,Dictionary<string,string>> sectionPair in this.iniFileDictionary) {
				configFileWriter.WriteLine("[{0}]", sectionPair.Key);

				foreach (KeyValuePair<string,string> keyPair in sectionPair.Value) {
					configFileWriter.WriteLine("{0}={1}", keyPair.Key, keyPair.Value);
				}
			}

			configFileWriter.Close ();

			// Later calls to Save() write to this path.
			this.configFile = configFile;
		}

		public string GetValue(string section, string key)
		{
			// Throws KeyNotFoundException when the section or the key is absent.
			return this.iniFileDictionary [section] [key];
		}

		public void SetValue(string section, string key, string value)
		{
			// Add throws when the section already exists; the empty catch lets the value go into
			// that existing section.
			try {
				this.iniFileDictionary.Add (section, new Dictionary<string, string> ());
			} catch (Exception) {
				// nothing bad happened
			}
			this.iniFileDictionary [section] [key] = value;
		}

	}
}
