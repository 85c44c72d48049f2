// Stand-in for the SimpleJSON members that the game calls, handing parsing and writing on to
// System.Text.Json.Nodes. A missing key reads as 0, 0.0 or false; setting AsInt or AsBool through a
// missing key adds the key.
using System.Globalization;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
	public class JSONNode
	{
		protected JsonNode mNode;
		private JsonObject mOwner;
		private string mKey;

		public static JSONNode Parse(string text)
		{
			return new JSONNode { mNode = JsonNode.Parse(text) };
		}

		public JSONNode this[string key]
		{
			get
			{
				JsonObject obj = mNode as JsonObject;
				return new JSONNode { mNode = obj != null ? obj[key] : null, mOwner = obj, mKey = key };
			}
		}

		public JSONNode this[int index]
		{
			get { return new JSONNode { mNode = ((JsonArray)mNode)[index] }; }
		}

		public int Count
		{
			get { return mNode is JsonArray ? ((JsonArray)mNode).Count : 0; }
		}

		public JSONArray AsArray
		{
			get { return new JSONArray { mNode = mNode as JsonArray }; }
		}

		public JSONObject AsObject
		{
			get { return new JSONObject { mNode = mNode as JsonObject }; }
		}

		public float AsFloat
		{
			get
			{
				float value;
				return mNode != null && float.TryParse(mNode.ToJsonString().Trim('"'), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
			}
		}

		public int AsInt
		{
			get { return (int)AsFloat; }
			set { set(JsonValue.Create(value)); }
		}

		public bool AsBool
		{
			get { return mNode != null && mNode.ToJsonString().Trim('"') == "true"; }
			set { set(JsonValue.Create(value)); }
		}

		private void set(JsonNode value)
		{
			mOwner[mKey] = value;
			mNode = value;
		}

		public override string ToString()
		{
			return mNode != null ? mNode.ToJsonString() : "";
		}
	}

	public class JSONArray : JSONNode
	{
	}

	public class JSONObject : JSONNode
	{
	}
}
