// Stands in for SimpleJSON (JSON.Parse, JSONNode): the parsing is handed to System.Text.Json. A node
// is read by key or position; a key or position that is not there gives a missing node, which
// compares equal to null and whose Value is empty.
using System;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		/// <summary>Null for empty or malformed text.</summary>
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}

	public class JSONNode
	{
		private static readonly JSONNode s_kMissing = new JSONNode();

		private readonly JsonElement m_kElement;
		private readonly bool m_bMissing;

		private JSONNode()
		{
			m_bMissing = true;
		}

		private JSONNode(JsonElement kElement)
		{
			m_kElement = kElement;
		}

		/// <summary>Null for empty or malformed text.</summary>
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrWhiteSpace(aJSON))
			{
				return null;
			}
			try
			{
				using (JsonDocument kDoc = JsonDocument.Parse(aJSON))
				{
					return new JSONNode(kDoc.RootElement.Clone());
				}
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public JSONNode this[string aKey]
		{
			get
			{
				JsonElement kValue;
				if (!m_bMissing && m_kElement.ValueKind == JsonValueKind.Object && m_kElement.TryGetProperty(aKey, out kValue))
				{
					return new JSONNode(kValue);
				}
				return s_kMissing;
			}
		}

		/// <summary>An array's element, or an object's value in the order written.</summary>
		public JSONNode this[int aIndex]
		{
			get
			{
				if (aIndex < 0 || aIndex >= Count)
				{
					return s_kMissing;
				}
				if (m_kElement.ValueKind == JsonValueKind.Array)
				{
					return new JSONNode(m_kElement[aIndex]);
				}
				int i = 0;
				foreach (JsonProperty kProperty in m_kElement.EnumerateObject())
				{
					if (i++ == aIndex)
					{
						return new JSONNode(kProperty.Value);
					}
				}
				return s_kMissing;
			}
		}

		public int Count
		{
			get
			{
				if (m_bMissing)
				{
					return 0;
				}
				if (m_kElement.ValueKind == JsonValueKind.Array)
				{
					return m_kElement.GetArrayLength();
				}
				if (m_kElement.ValueKind == JsonValueKind.Object)
				{
					int iCount = 0;
					foreach (JsonProperty kProperty in m_kElement.EnumerateObject())
					{
						iCount++;
					}
					return iCount;
				}
				return 0;
			}
		}

		/// <summary>
		/// A string's text, a number or true/false as written, "null" for null; empty for arrays,
		/// objects and missing nodes.
		/// </summary>
		public string Value
		{
			get
			{
				if (m_bMissing)
				{
					return string.Empty;
				}
				switch (m_kElement.ValueKind)
				{
				case JsonValueKind.String:
					return m_kElement.GetString();
				case JsonValueKind.Number:
				case JsonValueKind.True:
				case JsonValueKind.False:
					return m_kElement.GetRawText();
				case JsonValueKind.Null:
					return "null";
				default:
					return string.Empty;
				}
			}
		}

		public override string ToString()
		{
			return m_bMissing ? string.Empty : m_kElement.GetRawText();
		}

		public static implicit operator string(JSONNode d)
		{
			return (d == null) ? null : d.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			bool bANull = ReferenceEquals(a, null) || a.m_bMissing;
			bool bBNull = ReferenceEquals(b, null) || (b is JSONNode && ((JSONNode)b).m_bMissing);
			if (bANull || bBNull)
			{
				return bANull && bBNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return m_bMissing ? 0 : m_kElement.GetRawText().GetHashCode();
		}
	}
}
