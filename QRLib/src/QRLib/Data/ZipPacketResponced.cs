/*
 * Splits a received packet into its header and payload. The first 36 bytes are a textual GUID, the
 * next four are two two-digit packet numbers, and the rest is the payload. Key joins the three
 * header values so packets can be matched.
 */
using System;
using System.Text;
using Encoder;

namespace QRLib.Data
{
   public class ZipPacketResponced
   {
       public byte[] Data { get; private set; }
       public byte PacketNum { get; private set; }
       public byte TotalPacket { get; private set; }
       public Guid DocId { get; private set; }

       public string Key { get { return string.Format("{0}{1}{2}", DocId, PacketNum, TotalPacket); } }

       public ZipPacketResponced(byte[] data)
       {
           var guidData = new byte[36];
           Array.Copy(data, guidData, 36);

           var encoding = EncodeHelper.GetEncoding();
           var docId = encoding.GetString(guidData);
           DocId = new Guid(docId);

           var binaryData = encoding.GetString(data);
           // Characters 36–37 and 38–39 hold the numbers; for example "0305" gives PacketNum 3 and
           // TotalPacket 5.
           PacketNum = byte.Parse(new string(new char[] { binaryData[36], binaryData[37] }));
           TotalPacket = byte.Parse(new string(new char[] { binaryData[38], binaryData[39] }));

           this.Data = new byte[data.Length - 40];
           Array.Copy(data, 40, this.Data, 0, this.Data.Length);
       }
   }
}
