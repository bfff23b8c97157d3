/*
 * Keeps one "update" flag in a current-user registry key, creating the key if it is missing. The
 * flag is stored as "1" or "0".
 */
using System; 
using Microsoft.Win32;

namespace selleren
{

	public class Properties {
		private bool update;
		private RegistryKey key;

		public Properties() {
			load();
		}

		public void load() {
			String loc="Software\\Welmefen\\GuitarTools";

			key=Registry.CurrentUser.OpenSubKey(loc, true);	

			if (key == null)
				key=Registry.CurrentUser.CreateSubKey(loc);
			key=Registry.CurrentUser.OpenSubKey(loc, true);

			update = readBoolFromKey("update");
		}

		public bool readBoolFromKey (String stringkey) {
			String val = "0";
			if (key.GetValue(stringkey)!=null)
				val=(String)key.GetValue(stringkey);

			// A missing value, or anything other than "1", reads as false.
			if (val == "1")
				return true;
			else
				return false;
		}

		public bool GetUpdate() {
			return update;
		}

		public void SetUpdate(bool val) {
			String t = "0";
			if (val)
				t = "1";
			key.SetValue("update", t);
			// Reloading keeps the cached flag in step with the value just written.
			load();
		}

	}

}
