/*
 * Turns packet objects into fixed-size little-endian byte bodies, and back, by reflection.
 * Serialize gets the body length from GetSize, which sums a per-type FieldPlan, then Write walks
 * that plan, recursing into nested types and array elements. Read walks the same plan, creating
 * each object and filling its fields. Plans and sizes are built once per type and cached. No
 * header or length prefix is added, so the body is exactly GetSize bytes.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace PROTOCOL
{
	/// <summary>
	/// Packet body layout: the instance fields in declaration order (base class first), little-endian,
	/// bool/byte 1, short/char 2, int/float 4, long/double 8, an enum as its underlying type, a nested
	/// struct/class inline, an array or string as the SizeConst elements its MarshalAs gives (an array
	/// without MarshalAs: the length a new instance allocates). A [NonSerialized] field is not sent.
	/// </summary>
	public static class PacketSerializer
	{
		/// <summary>
		/// The cached recipe for one sent field, built once by BuildPlan so that Write, Read and
		/// ComputeSize need no attribute lookups per call.
		/// </summary>
		private class FieldPlan
		{
			public FieldInfo m_kField;
			public Type m_kType;
			public int m_nCount;	// SizeConst for arrays and strings
		}

		/// <summary>
		/// Keyed by packet type. GetOrAdd may run a factory twice under a race, and both runs build
		/// equal results.
		/// </summary>
		private static readonly ConcurrentDictionary<Type, FieldPlan[]> s_kPlans = new ConcurrentDictionary<Type, FieldPlan[]>();
		private static readonly ConcurrentDictionary<Type, int> s_kSizes = new ConcurrentDictionary<Type, int>();

		public static int GetSize(Type type)
		{
			// Primitives and enums are sized directly, and other types sum their plan; for
			// example, GS_WHISPER_RESULTMSG_ACK is 2 + 4 + 21 * 2 = 48 bytes.
			return s_kSizes.GetOrAdd(type, ComputeSize);
		}

		/// <summary>
		/// packet must not be null. Its runtime type picks the layout, and the buffer is allocated
		/// at exactly that size, so Write stays within it.
		/// </summary>
		public static byte[] Serialize(object packet)
		{
			byte[] buffer = new byte[GetSize(packet.GetType())];
			int offset = 0;
			Write(packet.GetType(), packet, buffer, ref offset);
			return buffer;
		}

		/// <summary>
		/// Reads one record of the given type at offset and moves offset past it. A buffer too
		/// short for the layout makes a span constructor throw ArgumentOutOfRangeException.
		/// </summary>
		public static object Deserialize(Type type, byte[] buffer, ref int offset)
		{
			return Read(type, buffer, ref offset);
		}

		private static FieldPlan[] GetPlan(Type type)
		{
			return s_kPlans.GetOrAdd(type, BuildPlan);
		}

		private static FieldPlan[] BuildPlan(Type type)
		{
			List<Type> chain = new List<Type>();
			// Walks up the base types and inserts each at the front, so base-class fields come
			// first; the walk stops at object and, for structs, at ValueType.
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				chain.Insert(0, t);
			}

			List<FieldPlan> plan = new List<FieldPlan>();
			object allocated = null;
			foreach (Type t in chain)
			{
				// DeclaredOnly keeps an inherited field from being listed again at each level.
				// Private fields, including auto-property backing fields, are sent too.
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsNotSerialized)
					{
						continue;	// a client-side field ([NonSerialized]) stays off the wire
					}
					FieldPlan item = new FieldPlan();
					item.m_kField = field;
					item.m_kType = field.FieldType;
					if (field.FieldType.IsArray || field.FieldType == typeof(string))
					{
						MarshalAsAttribute marshal = field.GetCustomAttribute<MarshalAsAttribute>();
						// Without MarshalAs an array travels with the length its initializer/constructor allocates.
						Array array = null;
						if (marshal == null && field.FieldType.IsArray)
						{
							// One instance, made with private constructors allowed, serves every
							// such field of the type. A field initialized as new int[3] without
							// MarshalAs is sent as 3 ints.
							allocated = allocated ?? Activator.CreateInstance(type, true);
							array = (Array)field.GetValue(allocated);
						}
						if (marshal == null && array == null)
						{
							// A string, or an array that a fresh instance leaves null, has no
							// length to go by, so the first GetSize, Write or Read of the type
							// fails here.
							throw new InvalidOperationException(type.FullName + "." + field.Name + " needs [MarshalAs(..., SizeConst = N)] to be sent");
						}
						item.m_nCount = (marshal != null) ? marshal.SizeConst : array.Length;
					}
					plan.Add(item);
				}
			}
			return plan.ToArray();
		}

		private static int ComputeSize(Type type)
		{
			int size = PrimitiveSize(type);
			if (size > 0)
			{
				return size;
			}
			size = 0;
			foreach (FieldPlan field in GetPlan(type))
			{
				if (field.m_kType == typeof(string))
				{
					size += field.m_nCount * 2;
				}
				else if (field.m_kType.IsArray)
				{
					// An array's size comes from its count, not from the array held: five 12-byte
					// records give 60 bytes.
					size += field.m_nCount * GetSize(field.m_kType.GetElementType());
				}
				else
				{
					size += GetSize(field.m_kType);
				}
			}
			return size;
		}

		private static int PrimitiveSize(Type type)
		{
			if (type.IsEnum)
			{
				type = Enum.GetUnderlyingType(type);
			}
			switch (Type.GetTypeCode(type))
			{
			case TypeCode.Boolean:
			case TypeCode.Byte:
			case TypeCode.SByte:
				return 1;
			case TypeCode.Int16:
			case TypeCode.UInt16:
			case TypeCode.Char:
				return 2;
			case TypeCode.Int32:
			case TypeCode.UInt32:
			case TypeCode.Single:
				return 4;
			case TypeCode.Int64:
			case TypeCode.UInt64:
			case TypeCode.Double:
				return 8;
			}
			return 0;
		}

		private static void Write(Type type, object value, byte[] buffer, ref int offset)
		{
			if (value == null)
			{
				// A missing record or array element is sent as zeros.
				offset += GetSize(type);
				return;
			}
			// Enums count as primitives, so they are written at their underlying type's width.
			if (PrimitiveSize(type) > 0)
			{
				WritePrimitive(type, value, buffer, offset);
				offset += PrimitiveSize(type);
				return;
			}
			foreach (FieldPlan field in GetPlan(type))
			{
				object fieldValue = field.m_kField.GetValue(value);
				if (field.m_kType == typeof(string))
				{
					// A null string is sent like an empty one, as m_nCount NUL chars, and longer
					// text is cut at m_nCount; for example, "abc" in a 21-char field writes a, b,
					// c and 18 NULs, 42 bytes.
					string text = (string)fieldValue ?? string.Empty;
					for (int i = 0; i < field.m_nCount; i++)
					{
						char c = (i < text.Length) ? text[i] : '\0';
						BinaryPrimitives.WriteUInt16LittleEndian(new Span<byte>(buffer, offset, 2), c);
						offset += 2;
					}
				}
				else if (field.m_kType.IsArray)
				{
					Type elementType = field.m_kType.GetElementType();
					Array array = (Array)fieldValue;
					for (int i = 0; i < field.m_nCount; i++)
					{
						// Missing elements, from a null or short array, take the null case above
						// and become zeros; elements past m_nCount are not sent.
						Write(elementType, (array != null && i < array.Length) ? array.GetValue(i) : null, buffer, ref offset);
					}
				}
				else
				{
					Write(field.m_kType, fieldValue, buffer, ref offset);
				}
			}
		}

		private static object Read(Type type, byte[] buffer, ref int offset)
		{
			if (PrimitiveSize(type) > 0)
			{
				object primitive = ReadPrimitive(type, buffer, offset);
				offset += PrimitiveSize(type);
				return primitive;
			}
			// The object stays boxed while its fields are set, so a struct's fields land in the
			// box that is returned, not in a copy.
			object value = Activator.CreateInstance(type, true);
			foreach (FieldPlan field in GetPlan(type))
			{
				if (field.m_kType == typeof(string))
				{
					char[] chars = new char[field.m_nCount];
					for (int i = 0; i < field.m_nCount; i++)
					{
						chars[i] = (char)BinaryPrimitives.ReadUInt16LittleEndian(new ReadOnlySpan<byte>(buffer, offset, 2));
						offset += 2;
					}
					// Only string fields stop at the first NUL; a char[] field keeps every char,
					// padding included.
					int end = Array.IndexOf(chars, '\0');
					field.m_kField.SetValue(value, new string(chars, 0, (end < 0) ? chars.Length : end));
				}
				else if (field.m_kType.IsArray)
				{
					Type elementType = field.m_kType.GetElementType();
					Array array = Array.CreateInstance(elementType, field.m_nCount);
					for (int i = 0; i < field.m_nCount; i++)
					{
						array.SetValue(Read(elementType, buffer, ref offset), i);
					}
					field.m_kField.SetValue(value, array);
				}
				else
				{
					field.m_kField.SetValue(value, Read(field.m_kType, buffer, ref offset));
				}
			}
			return value;
		}

		private static void WritePrimitive(Type type, object value, byte[] buffer, int offset)
		{
			Span<byte> span = new Span<byte>(buffer, offset, PrimitiveSize(type));
			if (type.IsEnum)
			{
				type = Enum.GetUnderlyingType(type);
				// The boxed enum becomes its underlying value before the switch below unboxes it.
				value = Convert.ChangeType(value, type);
			}
			switch (Type.GetTypeCode(type))
			{
			case TypeCode.Boolean: span[0] = (byte)(((bool)value) ? 1 : 0); break;
			case TypeCode.Byte: span[0] = (byte)value; break;
			case TypeCode.SByte: span[0] = (byte)(sbyte)value; break;
			case TypeCode.Int16: BinaryPrimitives.WriteInt16LittleEndian(span, (short)value); break;
			case TypeCode.UInt16: BinaryPrimitives.WriteUInt16LittleEndian(span, (ushort)value); break;
			case TypeCode.Char: BinaryPrimitives.WriteUInt16LittleEndian(span, (char)value); break;
			case TypeCode.Int32: BinaryPrimitives.WriteInt32LittleEndian(span, (int)value); break;
			case TypeCode.UInt32: BinaryPrimitives.WriteUInt32LittleEndian(span, (uint)value); break;
			case TypeCode.Single: BinaryPrimitives.WriteSingleLittleEndian(span, (float)value); break;
			case TypeCode.Int64: BinaryPrimitives.WriteInt64LittleEndian(span, (long)value); break;
			case TypeCode.UInt64: BinaryPrimitives.WriteUInt64LittleEndian(span, (ulong)value); break;
			case TypeCode.Double: BinaryPrimitives.WriteDoubleLittleEndian(span, (double)value); break;
			}
		}

		private static object ReadPrimitive(Type type, byte[] buffer, int offset)
		{
			Type valueType = type.IsEnum ? Enum.GetUnderlyingType(type) : type;
			ReadOnlySpan<byte> span = new ReadOnlySpan<byte>(buffer, offset, PrimitiveSize(valueType));
			object value = null;
			switch (Type.GetTypeCode(valueType))
			{
			// Any nonzero byte reads as true, while WritePrimitive writes only 1 or 0.
			case TypeCode.Boolean: value = span[0] != 0; break;
			case TypeCode.Byte: value = span[0]; break;
			case TypeCode.SByte: value = (sbyte)span[0]; break;
			case TypeCode.Int16: value = BinaryPrimitives.ReadInt16LittleEndian(span); break;
			case TypeCode.UInt16: value = BinaryPrimitives.ReadUInt16LittleEndian(span); break;
			case TypeCode.Char: value = (char)BinaryPrimitives.ReadUInt16LittleEndian(span); break;
			case TypeCode.Int32: value = BinaryPrimitives.ReadInt32LittleEndian(span); break;
			case TypeCode.UInt32: value = BinaryPrimitives.ReadUInt32LittleEndian(span); break;
			case TypeCode.Single: value = BinaryPrimitives.ReadSingleLittleEndian(span); break;
			case TypeCode.Int64: value = BinaryPrimitives.ReadInt64LittleEndian(span); break;
			case TypeCode.UInt64: value = BinaryPrimitives.ReadUInt64LittleEndian(span); break;
			case TypeCode.Double: value = BinaryPrimitives.ReadDoubleLittleEndian(span); break;
			}
			// Enum.ToObject restores the enum type, so the value matches an enum field in
			// SetValue.
			return type.IsEnum ? Enum.ToObject(type, value) : value;
		}
	}
}
