// Stands in for Infragistics.Shared.ResourceCustomizer: strings that replace a product's resource strings, by name.
using System.Collections.Generic;

namespace Infragistics.Shared
{
	public class ResourceCustomizer
	{
		private Dictionary<string, string> strings = new Dictionary<string, string>();

		public string GetCustomizedString(string name)
		{
			string value;
			return this.strings.TryGetValue(name, out value) ? value : null;
		}

		public void SetCustomizedString(string name, string value)
		{
			this.strings[name] = value;
		}
	}
}
