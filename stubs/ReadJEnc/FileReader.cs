// Replacement for Hnx8.ReadJEnc (not served here), with the members the CSV import calls:
// FileReader reads a file and tells its character code from a byte order mark, else from
// whether the bytes are valid UTF-8, else takes Shift_JIS (code page 932).
using System;
using System.IO;
using System.Text;

namespace Hnx8.ReadJEnc
{
    public class CharCode
    {
        private readonly Encoding encoding;

        public CharCode(Encoding encoding)
        {
            this.encoding = encoding;
        }

        public Encoding GetEncoding()
        {
            return encoding;
        }
    }

    public class FileReader : IDisposable
    {
        private readonly FileStream stream;

        public FileReader(FileInfo file)
        {
            stream = file.OpenRead();
        }

        public string Text { get; private set; }

        public CharCode Read(FileInfo file)
        {
            byte[] bytes = new byte[stream.Length];
            stream.Position = 0;
            stream.Read(bytes, 0, bytes.Length);
            CharCode code = Detect(bytes, out int bom);
            Text = code.GetEncoding().GetString(bytes, bom, bytes.Length - bom);
            return code;
        }

        /// <summary>
        /// Only byte order marks, valid UTF-8 and Shift_JIS are told apart in this stub; ReadJEnc
        /// also recognizes encodings such as EUC-JP and JIS and reports binary files.
        /// </summary>
        private static CharCode Detect(byte[] bytes, out int bom)
        {
            bom = 3;
            if (StartsWith(bytes, 0xEF, 0xBB, 0xBF)) return new CharCode(new UTF8Encoding(false));
            bom = 2;
            if (StartsWith(bytes, 0xFF, 0xFE)) return new CharCode(Encoding.Unicode);
            if (StartsWith(bytes, 0xFE, 0xFF)) return new CharCode(Encoding.BigEndianUnicode);
            bom = 0;
            try
            {
                new UTF8Encoding(false, true).GetString(bytes);
                return new CharCode(new UTF8Encoding(false));
            }
            catch (DecoderFallbackException)
            {
                return new CharCode(Encoding.GetEncoding(932));
            }
        }

        private static bool StartsWith(byte[] bytes, params byte[] mark)
        {
            if (bytes.Length < mark.Length) return false;
            for (int i = 0; i < mark.Length; i++)
            {
                if (bytes[i] != mark[i]) return false;
            }
            return true;
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }
}
