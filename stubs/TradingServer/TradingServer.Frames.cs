// Stand-in server (TradingServer.cs): a reply too long for one frame goes in several. 004 keeps
// at most ETIMessage.MaxFrameLength bytes of a frame and closes the link on a longer one, so a
// list reply (a user download, an order download) is split into messages that each carry part
// of its list and that part's count.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CommonFrontEnd.ETILib;

namespace TradingServer
{
    public partial class TradingServer
    {
        private static readonly MethodInfo CloneMessage = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        public static List<byte[]> Frames(long messageType, uint messageTag, object message, bool encrypt)
        {
            byte[] frame = ETIMessage.Encode(messageType, messageTag, message, encrypt);
            PropertyInfo list = message.GetType().GetProperties().FirstOrDefault(p => p.PropertyType == typeof(List<object>) && p.CanWrite);
            List<object> items = list == null ? null : (List<object>)list.GetValue(message);
            if (frame.Length <= ETIMessage.MaxFrameLength || items == null || items.Count < 2)
                return new List<byte[]> { frame };
            var frames = new List<byte[]>();
            int half = items.Count / 2;
            foreach (List<object> part in new[] { items.Take(half).ToList(), items.Skip(half).ToList() })
                frames.AddRange(Frames(messageType, messageTag, WithItems(message, list, part), encrypt));
            return frames;
        }

        private static object WithItems(object message, PropertyInfo list, List<object> items)
        {
            object part = CloneMessage.Invoke(message, null);
            list.SetValue(part, items);
            PropertyInfo count = message.GetType().GetProperties().FirstOrDefault(p => p.Name.StartsWith("NoOf") && p.CanWrite && p.PropertyType.IsPrimitive);
            if (count != null)
                count.SetValue(part, Convert.ChangeType(items.Count, count.PropertyType));
            return part;
        }
    }
}
