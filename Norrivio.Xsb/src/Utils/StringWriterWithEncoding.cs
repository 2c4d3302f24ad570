/*
 * StringWriter whose Encoding property reports a caller-chosen encoding, by default UTF-16
 * little-endian without a byte order mark; the text itself is still held as a .NET string.
 */
using System.Text;

namespace Norrivio.Xsb.Utils;

public sealed class StringWriterWithEncoding : StringWriter
{
    private readonly Encoding encoding;

    public StringWriterWithEncoding()
    {
        encoding = new UnicodeEncoding(bigEndian: false, byteOrderMark: false);
    }

    public StringWriterWithEncoding(Encoding encoding)
    {
        this.encoding = encoding;
    }

    public override Encoding Encoding { get { return encoding; } }
}
