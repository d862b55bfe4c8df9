// Stands in for ExitGames.Client.Photon.Hashtable: a dictionary whose indexer gives null for a missing key.
using System.Collections.Generic;
using System.Linq;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get { return TryGetValue(key, out object v) ? v : null; }
			set { base[key] = value; }
		}

		public override string ToString()
		{
			return "{" + string.Join(", ", this.Select(kv => kv.Key + "=" + kv.Value)) + "}";
		}
	}
}
