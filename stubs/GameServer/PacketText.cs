// Stand-in for the servers' packet handling: packets written and read as text lines, using the
// client's own ids, structs and serializer.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using PROTOCOL;

namespace GameServer
{
	/// <summary>
	/// A line is "ID_NAME field=value ...", optionally "ID_NAME:StructName ..." when the body's struct
	/// is named otherwise; a following "+ StructName field=value ..." line appends a trailing record.
	/// Values: numbers, enum member names, true/false, text for string/char[] fields, comma lists for
	/// arrays; "a.b=1" sets a field of a nested record, "a.0.b=1" one of a record of an array; "..."
	/// quotes text with spaces.
	/// </summary>
	public static class PacketText
	{
		private static readonly string[] s_IdEnums = { "PROTOCOL.GAME.ID.eGAME_PACKET_ID", "PROTOCOL.WORLD.ID.eWORLD_PACKET_ID", "PROTOCOL.LOGIN.ID.eLOGIN_PACKET_ID" };

		private static Assembly GameAssembly
		{
			get { return typeof(PacketSerializer).Assembly; }
		}

		public static int GetId(string name)
		{
			foreach (string enumName in s_IdEnums)
			{
				Type type = GameAssembly.GetType(enumName);
				if (type != null && Enum.IsDefined(type, name))
				{
					return Convert.ToInt32(Enum.Parse(type, name));
				}
			}
			throw new ArgumentException("unknown packet id " + name);
		}

		public static string GetIdName(int id)
		{
			foreach (string enumName in s_IdEnums)
			{
				Type type = GameAssembly.GetType(enumName);
				if (type != null && Enum.IsDefined(type, id))
				{
					return Enum.GetName(type, id);
				}
			}
			return id.ToString();
		}

		/// <summary>
		/// The struct of that name ("WS_CHARLIST_ACK.NEW_CHARLIST_INFO" for a nested one, a namespace
		/// tail such as "GAME.SUBCHAR_INFO" to choose); for a packet id its family's namespace wins.
		/// </summary>
		public static Type FindType(string name)
		{
			List<Type> found = GameAssembly.GetTypes()
				.Where(t => !t.IsEnum && !t.IsGenericTypeDefinition && !t.IsAbstract && (t.FullName.Replace('+', '.') == name || t.FullName.Replace('+', '.').EndsWith("." + name)))
				.ToList();
			if (found.Count > 1)
			{
				Type exact = found.FirstOrDefault(t => t.FullName.Replace('+', '.') == name);
				if (exact != null)
				{
					return exact;
				}
				string family = name.StartsWith("GS_") ? "PROTOCOL.GAME." : name.StartsWith("WS_") ? "PROTOCOL.WORLD." : name.StartsWith("LS_") ? "PROTOCOL.LOGIN." : null;
				List<Type> preferred = found.Where(t => family != null && t.FullName.StartsWith(family)).ToList();
				if (preferred.Count == 1)
				{
					return preferred[0];
				}
				throw new ArgumentException(name + " is ambiguous: " + string.Join(", ", found.Select(t => t.FullName)));
			}
			return (found.Count == 1) ? found[0] : null;
		}

		/// <summary>
		/// Builds a framed packet from its line and trailing-record lines.
		/// </summary>
		public static byte[] Build(string line, IList<string> records)
		{
			List<string> tokens = Tokenize(line);
			string idName = tokens[0];
			string structName = idName;
			int colon = idName.IndexOf(':');
			if (colon > 0)
			{
				structName = idName.Substring(colon + 1);
				idName = idName.Substring(0, colon);
			}
			int id = GetId(idName);

			MemoryStream body = new MemoryStream();
			Type type = FindType(structName);
			if (type != null)
			{
				byte[] bytes = PacketSerializer.Serialize(MakeRecord(type, tokens.Skip(1)));
				body.Write(bytes, 0, bytes.Length);
			}
			else if (colon > 0 || tokens.Count > 1)
			{
				throw new ArgumentException("no struct " + structName);
			}
			foreach (string record in records)
			{
				List<string> recordTokens = Tokenize(record.Substring(1));
				Type recordType = FindType(recordTokens[0]);
				if (recordType == null)
				{
					throw new ArgumentException("no struct " + recordTokens[0]);
				}
				byte[] bytes = PacketSerializer.Serialize(MakeRecord(recordType, recordTokens.Skip(1)));
				body.Write(bytes, 0, bytes.Length);
			}

			byte[] bodyBytes = body.ToArray();
			byte[] framed = new byte[SendPacket.HEADER_SIZE + bodyBytes.Length];
			BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(framed, 0, 4), bodyBytes.Length);
			BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(framed, 4, 4), id);
			bodyBytes.CopyTo(framed, SendPacket.HEADER_SIZE);
			return framed;
		}

		/// <summary>
		/// A received packet as "ID_NAME field=value ..."; a body that doesn't match the struct of
		/// that name is shown as its byte count.
		/// </summary>
		public static string Describe(int id, byte[] body)
		{
			string name = GetIdName(id);
			Type type = FindType(name);
			if (type == null || PacketSerializer.GetSize(type) > body.Length)
			{
				return (body.Length == 0) ? name : name + " (" + body.Length + " bytes)";
			}
			int offset = 0;
			object packet = PacketSerializer.Deserialize(type, body, ref offset);
			StringBuilder text = new StringBuilder(name);
			AppendFields(text, string.Empty, packet);
			if (offset < body.Length)
			{
				text.Append(" +" + (body.Length - offset) + " bytes");
			}
			return text.ToString();
		}

		private static object MakeRecord(Type type, IEnumerable<string> assignments)
		{
			object record = Activator.CreateInstance(type, true);
			foreach (string assignment in assignments)
			{
				int eq = assignment.IndexOf('=');
				if (eq <= 0)
				{
					throw new ArgumentException("expected field=value: " + assignment);
				}
				record = SetPath(record, assignment.Substring(0, eq).Split('.'), 0, assignment.Substring(eq + 1));
			}
			return record;
		}

		private static object SetPath(object target, string[] path, int index, string value)
		{
			FieldInfo field = target.GetType().GetField(path[index], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (field == null)
			{
				throw new ArgumentException(target.GetType().Name + " has no field " + path[index]);
			}
			int element;
			if (index < path.Length - 2 && field.FieldType.IsArray && int.TryParse(path[index + 1], out element))
			{
				// "List.0.field=value": a record of an array of records, the array as long as its SizeConst.
				MarshalAsAttribute marshal = field.GetCustomAttribute<MarshalAsAttribute>();
				Array array = (Array)field.GetValue(target) ?? Array.CreateInstance(field.FieldType.GetElementType(), Math.Max(element + 1, (marshal != null) ? marshal.SizeConst : 0));
				object item = array.GetValue(element) ?? Activator.CreateInstance(field.FieldType.GetElementType(), true);
				array.SetValue(SetPath(item, path, index + 2, value), element);
				field.SetValue(target, array);
			}
			else if (index < path.Length - 1)
			{
				object inner = field.GetValue(target) ?? Activator.CreateInstance(field.FieldType, true);
				field.SetValue(target, SetPath(inner, path, index + 1, value));
			}
			else
			{
				field.SetValue(target, Parse(field.FieldType, value));
			}
			return target;
		}

		private static object Parse(Type type, string value)
		{
			if (type == typeof(string))
			{
				return value;
			}
			if (type == typeof(char[]))
			{
				return value.ToCharArray();
			}
			if (type.IsArray)
			{
				string[] parts = value.Split(',');
				Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
				for (int i = 0; i < parts.Length; i++)
				{
					array.SetValue(Parse(type.GetElementType(), parts[i]), i);
				}
				return array;
			}
			if (type.IsEnum)
			{
				return Enum.Parse(type, value);
			}
			if (type == typeof(bool))
			{
				return value == "1" || bool.Parse(value);
			}
			return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		private static void AppendFields(StringBuilder text, string prefix, object record)
		{
			foreach (FieldInfo field in record.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				object value = field.GetValue(record);
				Type type = field.FieldType;
				if (value == null || type.IsPrimitive || type.IsEnum || type == typeof(string))
				{
					text.Append(" " + prefix + field.Name + "=" + value);
				}
				else if (type == typeof(char[]))
				{
					text.Append(" " + prefix + field.Name + "=" + new string((char[])value).TrimEnd('\0'));
				}
				else if (type.IsArray)
				{
					text.Append(" " + prefix + field.Name + "=" + string.Join(",", ((Array)value).Cast<object>()));
				}
				else
				{
					AppendFields(text, prefix + field.Name + ".", value);
				}
			}
		}

		private static List<string> Tokenize(string line)
		{
			List<string> tokens = new List<string>();
			StringBuilder current = new StringBuilder();
			bool quoted = false;
			bool any = false;
			foreach (char c in line.Trim())
			{
				if (c == '"')
				{
					quoted = !quoted;
					any = true;
				}
				else if (char.IsWhiteSpace(c) && !quoted)
				{
					if (any)
					{
						tokens.Add(current.ToString());
					}
					current.Clear();
					any = false;
				}
				else
				{
					current.Append(c);
					any = true;
				}
			}
			if (any)
			{
				tokens.Add(current.ToString());
			}
			return tokens;
		}
	}
}
