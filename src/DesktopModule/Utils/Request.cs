/*
 * Implements native messaging framing over the standard streams: each message is a 4-byte
 * little-endian length followed by that many UTF-8 JSON bytes. GetData reads and parses one
 * message, and SendData frames one reply. Both log the raw text.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;

namespace DesktopModule.Utils
{
    class Request
    {
        public static JObject GetData()
        {
            Stream stdin = Console.OpenStandardInput();
            byte[] lengthBytes = new byte[4];
            stdin.Read(lengthBytes, 0, 4);
            // BitConverter uses the machine's byte order, which is little-endian on x86 and x64,
            // matching the order SendData writes.
            int length = BitConverter.ToInt32(lengthBytes, 0);

            var messageBytes = new byte[length];
            int total = 0;
            // A single Read can return fewer bytes than requested, so this loops until the full
            // length arrives or the stream ends.
            while (total < length)
            {
                int read = stdin.Read(messageBytes, total, length - total);
                if (read <= 0)
                    break;
                total += read;
            }

            var data = System.Text.Encoding.UTF8.GetString(messageBytes);
            Log.Print("DATA INPUT \"" + data + "\"");

            // An empty body becomes an empty object instead of a parse failure.
            return data == "" ? JObject.Parse("{}") : JObject.Parse(data);
        }

        public static void SendData(JObject json)
        {
            string response = json.ToString();
            Log.Print("DATA OUTPUT \"" + response + "\"");
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(response);
            int len = bytes.Length;

            Stream stdout = Console.OpenStandardOutput();
            // The length is written least significant byte first, so 300 becomes 2C 01 00 00.
            stdout.WriteByte((byte)((len >> 0) & 0xFF));
            stdout.WriteByte((byte)((len >> 8) & 0xFF));
            stdout.WriteByte((byte)((len >> 16) & 0xFF));
            stdout.WriteByte((byte)((len >> 24) & 0xFF));
            stdout.Write(bytes, 0, len);
            stdout.Flush();
        }

    }
}
