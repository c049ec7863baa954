// Stand-in for the SimpleJSON parser (JSONNode, JSON.Parse), handing on to System.Text.Json. A
// missing key gives an empty node, not a throw.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		JsonElement element;
		bool empty;

		internal JSONNode (JsonElement element, bool empty) { this.element = element; this.empty = empty; }

		/// <summary>
		/// A missing key's node does not compare equal to null here, whereas SimpleJSON's own
		/// missing-key nodes do.
		/// </summary>
		public JSONNode this[string key] {
			get {
				JsonElement value = default (JsonElement);
				bool found = !empty && element.ValueKind == JsonValueKind.Object && element.TryGetProperty (key, out value);
				return new JSONNode (value, !found);
			}
		}
		public string Value {
			get { return empty ? "" : element.ValueKind == JsonValueKind.String ? element.GetString () : element.GetRawText (); }
		}
		public int AsInt { get { double d; double.TryParse (Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d); return (int) d; } }
		public static implicit operator string (JSONNode node) { return node == null ? null : node.Value; }
		public override string ToString () { return Value; }
	}

	public static class JSON
	{
		public static JSONNode Parse (string text) { return new JSONNode (JsonDocument.Parse (text).RootElement, false); }
	}
}
