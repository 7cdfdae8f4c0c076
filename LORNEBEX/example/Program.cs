/*
 * A console program that connects to a reader by COM port number or host:port, then runs a
 * non-addressed inventory. For each transponder in the ISO table it reads a range, writes eight
 * ASCII bytes there and reads the range back. EPC Class1 Gen2 tags go through that handler's own
 * overloads from block 3; all other tags use the base handler with 2 blocks from block 10. It
 * returns 1 if the connection fails, else 0.
 */
using System;
using System.Text;
using LORNEBEX;
using LORNEBEX.TagHandler;

// The host's part: connect the reader, run an inventory, then read and write a few blocks of each
// transponder through its tag handler. Usage: LornebexExample [COM port number, default 1 | host:TCP port]
class Program
{
    static int Main(string[] args)
    {
        var reader = new FedmIscReader();
        string port = args.Length > 0 ? args[0] : "1";
        // Exactly two parts after splitting on ':' selects TCP. Anything else is parsed as a COM
        // port number, so an argument like "COM3" throws FormatException in int.Parse.
        string[] tcp = port.Split(':');
        int ret = tcp.Length == 2 ? reader.ConnectTCP(tcp[0], int.Parse(tcp[1])) : reader.ConnectCOMM(int.Parse(port));
        if (ret != 0)
        {
            Console.WriteLine("connect {0}: {1}", port, reader.GetErrorText(ret));
            return 1;
        }
        Console.WriteLine("connected: {0}, module {1}", reader.GetReaderName(), reader.GetLibVersion());

        // inventory: ISO command 0x01, non-addressed
        reader.ResetTable(FedmIscReaderConst.ISO_TABLE);
        reader.SetData("03 10 08 01 01 00 00", (byte)0);
        reader.SetData("03 10 08 00 01 00 00", (byte)1);
        ret = reader.SendProtocol(0xB0);
        Console.WriteLine("inventory: {0}, {1} transponder(s)", reader.GetStatusText((byte)ret), reader.GetTableLength(FedmIscReaderConst.ISO_TABLE));

        for (int i = 0; i < reader.GetTableLength(FedmIscReaderConst.ISO_TABLE); i++)
        {
            FedmIscTagHandler tag = reader.GetTagHandler(i);
            Console.WriteLine("{0}: {1} UID {2}", i, tag.GetTagName(), tag.GetUid());
            bool epc = tag is FedmIscTagHandler_EPC_Class1_Gen2;
            // size is only an out target for the non-EPC read and is never used afterwards.
            uint first = epc ? 3u : 10u, size;
            byte[] data;
            ret = epc ? ((FedmIscTagHandler_EPC_Class1_Gen2)tag).ReadMultipleBlocks(3, first, 4, "", out data)
                      : tag.ReadMultipleBlocks(first, 2, out size, out data);
            Console.WriteLine("  read {0}: {1}", reader.GetStatusText((byte)ret), Text(data));

            // For i = 0 the text is "HOST0000", eight bytes, which fills the 2 blocks of 4 bytes
            // that the non-EPC write asks for.
            byte[] text = Encoding.ASCII.GetBytes("HOST" + i.ToString("D4"));
            ret = epc ? ((FedmIscTagHandler_EPC_Class1_Gen2)tag).WriteMultipleBlocks(3, first, 4, "", text)
                      : tag.WriteMultipleBlocks(first, 2, 4, text);
            Console.WriteLine("  write {0}", reader.GetStatusText((byte)ret));
            // Reading the same range again shows whether the write reached the tag.
            ret = epc ? ((FedmIscTagHandler_EPC_Class1_Gen2)tag).ReadMultipleBlocks(3, first, 4, "", out data)
                      : tag.ReadMultipleBlocks(first, 2, out size, out data);
            Console.WriteLine("  read {0}: {1}", reader.GetStatusText((byte)ret), Text(data));
        }
        reader.DisConnect();
        return 0;
    }

    /// <summary>
    /// A null array prints "-". Otherwise the bytes are shown as dashed hex followed by their ASCII
    /// text, so {0x48,0x49} prints 48-49 "HI".
    /// </summary>
    static string Text(byte[] data)
    {
        return data == null ? "-" : BitConverter.ToString(data) + " \"" + Encoding.ASCII.GetString(data) + "\"";
    }
}
