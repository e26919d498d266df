using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace CommonFrontEnd.ETILib
{
    /// <summary>
    /// The encoding of the E* messages (Model/ETIMessageStructure and the other message models) in
    /// the frames of 004_TcpSocket, used alike by the program and by the stand-in server.
    /// A frame is an 8-byte header (Int16 frame type at 0, Int32 detail length at 4) and the detail.
    /// Plain frames (type 0): the detail is Int32 message type, UInt32 message tag, then the body.
    /// Encrypted frames (type -1): the detail is a 12-byte prefix (Int32 length of the plain frame,
    /// Int32 message type, UInt32 message tag) and the plain frame encrypted by CryptoMessageClass.
    /// The body holds the model's public read/write properties, base class first, each class's in
    /// declaration order; MessageTag travels in the detail, not in the body.
    /// </summary>
    public static class ETIMessage
    {
        public const short PlainFrame = 0;
        public const short EncryptedFrame = -1;
        public const int HeaderLength = 8;
        public const int PrefixLength = 12;

        /// <summary>
        /// 004's reader keeps at most 2048 bytes of a frame.
        /// </summary>
        public const int MaxFrameLength = 2048;

        public static byte[] Encode(long messageType, uint messageTag, object message, bool encrypt)
        {
            byte[] plain;
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(PlainFrame);
                writer.Write((short)0);
                writer.Write(0);
                writer.Write((int)messageType);
                writer.Write(messageTag);
                WriteObject(writer, message, message.GetType());
                writer.Flush();
                plain = stream.ToArray();
            }
            Array.Copy(BitConverter.GetBytes(plain.Length - HeaderLength), 0, plain, 4, 4);
            if (!encrypt)
                return plain;

            byte[] cipher = CryptoMessage.CryptoMessageClass.Encrypt(plain);
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream))
            {
                writer.Write(EncryptedFrame);
                writer.Write((short)0);
                writer.Write(PrefixLength + cipher.Length);
                writer.Write(plain.Length);
                writer.Write((int)messageType);
                writer.Write(messageTag);
                writer.Write(cipher);
                writer.Flush();
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Reads a plain frame as 004 hands it on (header and detail, padded with zeros).
        /// </summary>
        public static bool ReadHeader(byte[] frame, out int messageType, out uint messageTag)
        {
            messageType = 0;
            messageTag = 0;
            if (frame == null || frame.Length < HeaderLength + 8)
                return false;
            messageType = BitConverter.ToInt32(frame, HeaderLength);
            messageTag = BitConverter.ToUInt32(frame, HeaderLength + 4);
            return true;
        }

        /// <summary>
        /// Builds the model of a plain frame; its MessageTag (where it has one) is set from the detail.
        /// </summary>
        public static object Decode(byte[] frame, Type modelType)
        {
            int detailLength = BitConverter.ToInt32(frame, 4);
            using (var stream = new MemoryStream(frame, HeaderLength + 8, Math.Max(0, detailLength - 8)))
            using (var reader = new BinaryReader(stream))
            {
                object model = ReadObject(reader, modelType);
                PropertyInfo tag = modelType.GetProperty("MessageTag");
                if (tag != null && tag.CanWrite)
                    tag.SetValue(model, Convert.ChangeType(BitConverter.ToUInt32(frame, HeaderLength + 4), tag.PropertyType));
                return model;
            }
        }

        /// <summary>
        /// Turns an encrypted frame's detail back into the plain frame.
        /// </summary>
        public static byte[] DecryptDetail(byte[] detail)
        {
            byte[] cipher = new byte[detail.Length - PrefixLength];
            Array.Copy(detail, PrefixLength, cipher, 0, cipher.Length);
            return CryptoMessage.CryptoMessageClass.Decrypt(cipher);
        }

        #region Body
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> Fields = new ConcurrentDictionary<Type, PropertyInfo[]>();

        private static PropertyInfo[] FieldsOf(Type type)
        {
            return Fields.GetOrAdd(type, t =>
            {
                var levels = new List<Type>();
                for (Type level = t; level != null && level != typeof(object); level = level.BaseType)
                    levels.Insert(0, level);
                return levels.SelectMany(level => level
                        .GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.Name != "MessageTag")
                        .OrderBy(p => p.MetadataToken))
                    .ToArray();
            });
        }

        private static void WriteObject(BinaryWriter writer, object value, Type type)
        {
            foreach (PropertyInfo field in FieldsOf(type))
                WriteValue(writer, field.GetValue(value), field.PropertyType);
        }

        private static object ReadObject(BinaryReader reader, Type type)
        {
            object value = Activator.CreateInstance(type);
            foreach (PropertyInfo field in FieldsOf(type))
                field.SetValue(value, ReadValue(reader, field.PropertyType));
            return value;
        }

        private static void WriteValue(BinaryWriter writer, object value, Type type)
        {
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
            {
                writer.Write(value != null);
                if (value != null)
                    WriteValue(writer, value, underlying);
                return;
            }
            if (type.IsEnum)
            {
                writer.Write(Convert.ToInt64(value));
                return;
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: writer.Write((bool)value); return;
                case TypeCode.Byte: writer.Write((byte)value); return;
                case TypeCode.SByte: writer.Write((sbyte)value); return;
                case TypeCode.Char: writer.Write((ushort)(char)value); return;
                case TypeCode.Int16: writer.Write((short)value); return;
                case TypeCode.UInt16: writer.Write((ushort)value); return;
                case TypeCode.Int32: writer.Write((int)value); return;
                case TypeCode.UInt32: writer.Write((uint)value); return;
                case TypeCode.Int64: writer.Write((long)value); return;
                case TypeCode.UInt64: writer.Write((ulong)value); return;
                case TypeCode.Single: writer.Write((float)value); return;
                case TypeCode.Double: writer.Write((double)value); return;
                case TypeCode.Decimal: writer.Write((decimal)value); return;
                case TypeCode.DateTime: writer.Write(((DateTime)value).Ticks); return;
                case TypeCode.String:
                    if (value == null)
                        writer.Write(-1);
                    else
                    {
                        byte[] text = Encoding.UTF8.GetBytes((string)value);
                        writer.Write(text.Length);
                        writer.Write(text);
                    }
                    return;
            }
            Type item = ItemType(type);
            if (item != null)
            {
                var list = value as IEnumerable;
                if (list == null)
                {
                    writer.Write(-1);
                    return;
                }
                var items = list.Cast<object>().ToList();
                writer.Write(items.Count);
                foreach (object element in items)
                {
                    // Items of a List<object> carry their own type's name, so they can be read back.
                    if (item == typeof(object))
                        writer.Write(element == null ? string.Empty : element.GetType().FullName);
                    WriteValue(writer, element, item == typeof(object) && element != null ? element.GetType() : item);
                }
                return;
            }
            if (Writable(type))
            {
                writer.Write(value != null);
                if (value != null)
                    WriteObject(writer, value, type);
            }
        }

        private static object ReadValue(BinaryReader reader, Type type)
        {
            Type underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null)
                return reader.ReadBoolean() ? ReadValue(reader, underlying) : null;
            if (type.IsEnum)
                return Enum.ToObject(type, reader.ReadInt64());
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return reader.ReadBoolean();
                case TypeCode.Byte: return reader.ReadByte();
                case TypeCode.SByte: return reader.ReadSByte();
                case TypeCode.Char: return (char)reader.ReadUInt16();
                case TypeCode.Int16: return reader.ReadInt16();
                case TypeCode.UInt16: return reader.ReadUInt16();
                case TypeCode.Int32: return reader.ReadInt32();
                case TypeCode.UInt32: return reader.ReadUInt32();
                case TypeCode.Int64: return reader.ReadInt64();
                case TypeCode.UInt64: return reader.ReadUInt64();
                case TypeCode.Single: return reader.ReadSingle();
                case TypeCode.Double: return reader.ReadDouble();
                case TypeCode.Decimal: return reader.ReadDecimal();
                case TypeCode.DateTime: return new DateTime(reader.ReadInt64());
                case TypeCode.String:
                    int length = reader.ReadInt32();
                    return length < 0 ? null : Encoding.UTF8.GetString(reader.ReadBytes(length));
            }
            Type item = ItemType(type);
            if (item != null)
            {
                int count = reader.ReadInt32();
                if (count < 0)
                    return null;
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(item, count);
                    for (int i = 0; i < count; i++)
                        array.SetValue(ReadItem(reader, item), i);
                    return array;
                }
                Type listType = type.IsInterface ? typeof(List<>).MakeGenericType(item) : type;
                var list = (IList)Activator.CreateInstance(listType);
                for (int i = 0; i < count; i++)
                    list.Add(ReadItem(reader, item));
                return list;
            }
            if (Writable(type))
                return reader.ReadBoolean() ? ReadObject(reader, type) : null;
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        private static object ReadItem(BinaryReader reader, Type item)
        {
            if (item != typeof(object))
                return ReadValue(reader, item);
            string name = reader.ReadString();
            return name.Length == 0 ? null : ReadValue(reader, typeof(ETIMessage).Assembly.GetType(name));
        }

        /// <summary>
        /// Arrays and generic lists travel as a count and their items.
        /// </summary>
        private static Type ItemType(Type type)
        {
            if (type.IsArray)
                return type.GetElementType();
            if (type.IsGenericType && typeof(IList).IsAssignableFrom(type) || type.IsGenericType && type.IsInterface && type.GetGenericTypeDefinition() == typeof(IList<>))
                return type.GetGenericArguments()[0];
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                return type.GetGenericArguments()[0];
            return null;
        }

        /// <summary>
        /// Nested message classes travel field by field; other types (delegates, dictionaries,
        /// UI objects) are not part of a message and are left out on both sides.
        /// </summary>
        private static bool Writable(Type type)
        {
            return type.IsClass && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null
                && !typeof(Delegate).IsAssignableFrom(type) && !typeof(IEnumerable).IsAssignableFrom(type)
                && (type.Namespace ?? "").StartsWith("CommonFrontEnd.Model") || (type.Namespace ?? "").StartsWith("BroadcastReceiver");
        }
        #endregion
    }
}
