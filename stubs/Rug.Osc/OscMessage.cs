// Replacement for Rug.Osc's OscMessage (not served here): an OSC 1.0 message with int, float
// and string arguments, and its encoding to and decoding from a UDP packet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Rug.Osc
{
    public class OscMessage
    {
        private readonly object[] arguments;

        public OscMessage(string address, params object[] args)
        {
            Address = address;
            arguments = args ?? new object[0];
        }

        public string Address { get; }

        public int Count { get { return arguments.Length; } }

        public object this[int index] { get { return arguments[index]; } }

        public byte[] ToByteArray()
        {
            var output = new MemoryStream();
            WriteString(output, Address);
            var tags = new StringBuilder(",");
            foreach (object arg in arguments)
            {
                // Only int, float and string arguments are encoded in this stub; Rug.Osc also
                // writes types such as long, double, bool and blob.
                tags.Append(arg is int ? 'i' : arg is float ? 'f' : arg is string ? 's' : throw new ArgumentException("OSC argument type " + arg?.GetType()));
            }
            WriteString(output, tags.ToString());
            foreach (object arg in arguments)
            {
                if (arg is string text)
                {
                    WriteString(output, text);
                }
                else
                {
                    byte[] value = arg is int number ? BitConverter.GetBytes(number) : BitConverter.GetBytes((float)arg);
                    if (BitConverter.IsLittleEndian) Array.Reverse(value);
                    output.Write(value, 0, 4);
                }
            }
            return output.ToArray();
        }

        public static OscMessage Read(byte[] bytes, int count)
        {
            int position = 0;
            string address = ReadString(bytes, count, ref position);
            string tags = position < count ? ReadString(bytes, count, ref position) : ",";
            if (!address.StartsWith("/") || !tags.StartsWith(","))
            {
                throw new FormatException("Not an OSC message");
            }
            var args = new List<object>();
            foreach (char tag in tags.Substring(1))
            {
                if (tag == 's')
                {
                    args.Add(ReadString(bytes, count, ref position));
                    continue;
                }
                // Any other type tag raises FormatException in this stub, where Rug.Osc also reads
                // types such as blob, bool, long and double.
                if (position + 4 > count || (tag != 'i' && tag != 'f'))
                {
                    throw new FormatException("Unsupported OSC argument " + tag);
                }
                byte[] value = new byte[4];
                Array.Copy(bytes, position, value, 0, 4);
                if (BitConverter.IsLittleEndian) Array.Reverse(value);
                args.Add(tag == 'i' ? (object)BitConverter.ToInt32(value, 0) : BitConverter.ToSingle(value, 0));
                position += 4;
            }
            return new OscMessage(address, args.ToArray());
        }

        private static void WriteString(Stream output, string text)
        {
            byte[] data = Encoding.UTF8.GetBytes(text);
            output.Write(data, 0, data.Length);
            output.Write(new byte[4 - data.Length % 4], 0, 4 - data.Length % 4);
        }

        private static string ReadString(byte[] bytes, int count, ref int position)
        {
            int end = Array.IndexOf(bytes, (byte)0, position, count - position);
            if (end < 0)
            {
                throw new FormatException("Unterminated OSC string");
            }
            string text = Encoding.UTF8.GetString(bytes, position, end - position);
            position = (end / 4 + 1) * 4;
            return text;
        }
    }
}
