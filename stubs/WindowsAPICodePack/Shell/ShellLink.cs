// Stand-in for the Windows API Code Pack (Microsoft.WindowsAPICodePack.Shell), written for StartComp:
// reads the target path out of a .lnk file following the Shell Link (.LNK) binary file format.
using System;
using System.IO;
using System.Text;

namespace Microsoft.WindowsAPICodePack.Shell
{
    /// <summary>
    /// A shortcut (.lnk) file.
    /// </summary>
    public class ShellLink
    {
        private const int HeaderSize = 0x4C;
        private const int HasLinkTargetIdList = 0x1;
        private const int HasLinkInfo = 0x2;
        private const int HasName = 0x4;
        private const int HasRelativePath = 0x8;
        private const int IsUnicode = 0x80;
        private const int VolumeIdAndLocalBasePath = 0x1;
        private static readonly Guid LinkClsid = new Guid("00021401-0000-0000-C000-000000000046");

        private readonly string path;

        public ShellLink(ShellObject item)
        {
            this.path = item.ParsingName;
        }

        /// <summary>
        /// Gets the path the shortcut points to: the local base path of its link information, else its
        /// relative path taken from the shortcut's folder, else an empty string.
        /// </summary>
        public string TargetLocation
        {
            get
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(this.path)))
                {
                    if (reader.ReadInt32() != HeaderSize || new Guid(reader.ReadBytes(16)) != LinkClsid)
                    {
                        return string.Empty;
                    }

                    int flags = reader.ReadInt32();
                    reader.BaseStream.Position = HeaderSize;
                    if ((flags & HasLinkTargetIdList) != 0)
                    {
                        int idListSize = reader.ReadUInt16();
                        reader.BaseStream.Position += idListSize;
                    }

                    if ((flags & HasLinkInfo) != 0)
                    {
                        int linkInfoSize = reader.ReadInt32();
                        reader.BaseStream.Position -= 4;
                        string target = LocalPath(reader.ReadBytes(linkInfoSize));
                        if (target.Length > 0)
                        {
                            return target;
                        }
                    }

                    // String data: the name comes before the relative path.
                    bool unicode = (flags & IsUnicode) != 0;
                    if ((flags & HasName) != 0)
                    {
                        ReadCountedString(reader, unicode);
                    }

                    if ((flags & HasRelativePath) != 0)
                    {
                        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(this.path), ReadCountedString(reader, unicode)));
                    }

                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Local base path plus common path suffix of a LinkInfo structure, the Unicode ones when present.
        /// </summary>
        private static string LocalPath(byte[] linkInfo)
        {
            int headerSize = BitConverter.ToInt32(linkInfo, 4);
            if ((BitConverter.ToInt32(linkInfo, 8) & VolumeIdAndLocalBasePath) == 0)
            {
                return string.Empty;
            }

            if (headerSize >= 0x24)
            {
                return NullTerminated(linkInfo, BitConverter.ToInt32(linkInfo, 28), Encoding.Unicode)
                    + NullTerminated(linkInfo, BitConverter.ToInt32(linkInfo, 32), Encoding.Unicode);
            }

            return NullTerminated(linkInfo, BitConverter.ToInt32(linkInfo, 16), Encoding.Default)
                + NullTerminated(linkInfo, BitConverter.ToInt32(linkInfo, 24), Encoding.Default);
        }

        private static string NullTerminated(byte[] data, int offset, Encoding encoding)
        {
            int charSize = encoding == Encoding.Unicode ? 2 : 1;
            int end = offset;
            while (data[end] != 0 || (charSize == 2 && data[end + 1] != 0))
            {
                end += charSize;
            }

            return encoding.GetString(data, offset, end - offset);
        }

        private static string ReadCountedString(BinaryReader reader, bool unicode)
        {
            int count = reader.ReadUInt16();
            return unicode
                ? Encoding.Unicode.GetString(reader.ReadBytes(count * 2))
                : Encoding.Default.GetString(reader.ReadBytes(count));
        }
    }
}
