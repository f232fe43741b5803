// Stand-in for the MiniJSON plug-in: hands on to System.Text.Json and gives Hashtable, ArrayList,
// string, double, bool and null; text that is not JSON gives null.
using System.Collections;
using System.Linq;
using System.Text.Json;

public class MiniJSON
{
	public static object jsonDecode (string json) {
		try {
			using (JsonDocument document = JsonDocument.Parse (json)) return Value (document.RootElement);
		} catch (JsonException) {
			return null;
		}
	}

	static object Value (JsonElement e) {
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			Hashtable table = new Hashtable ();
			foreach (JsonProperty p in e.EnumerateObject ()) table[p.Name] = Value (p.Value);
			return table;
		case JsonValueKind.Array: return new ArrayList (e.EnumerateArray ().Select (Value).ToList ());
		case JsonValueKind.String: return e.GetString ();
		case JsonValueKind.Number: return e.GetDouble ();
		case JsonValueKind.True: return true;
		case JsonValueKind.False: return false;
		default: return null;
		}
	}
}
