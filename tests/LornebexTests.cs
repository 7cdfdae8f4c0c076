/*
 * Checks the ISO and BRM table items, reader info and reader clock on their own, with no reader
 * attached. Values are set through SetData, public fields or reflection and read back through the
 * name and numeric-ID overloads of GetData and IsDataValid. Asserts cover both successful reads
 * and the negative codes that the items return for unknown names, read-only items, mismatched
 * blocks, an out-of-range start block or non-EPC UIDs.
 */
using System.Reflection;
using LORNEBEX;
using Xunit;

namespace Tests
{
    // The table items as a reader leaves them after an inventory; nothing here needs a reader.
    public class LornebexTableItemTests
    {
        // Fields a reader fills that have no public setter.
        static void Fill(object item, string field, object value)
        {
            // The binding flags reach private fields. A misspelled name makes GetField return
            // null, so SetValue then throws NullReferenceException.
            item.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(item, value);
        }

        [Fact]
        public void IsoItemSetAndGetByNameAndById()
        {
            var item = new FedmIsoTableItem(0, null);
            Assert.Equal(0, item.SetData("DATA_SNR", "E004010012345678"));
            Assert.Equal(0, item.SetData("DATA_AFI", (byte)0x07));
            Assert.Equal(0, item.SetData("DATA_BLOCK_SIZE", (byte)4));
            Assert.Equal(0, item.SetData("DATA_TxDB", 2, new byte[] { 1, 2, 3, 4 }));

            Assert.Equal("E004010012345678", item.GetUid());
            Assert.Equal(0, item.GetData(FedmIscReaderConst.DATA_SNR, out long snr));
            // The UID's top bit is set, so the value exceeds long.MaxValue, and unchecked gives
            // the negative long that GetData returns.
            Assert.Equal(unchecked((long)0xE004010012345678), snr);
            Assert.Equal(0, item.GetData("DATA_AFI", out uint afi));
            Assert.Equal(7u, afi);
            Assert.Equal(0, item.GetData(FedmIscReaderConst.DATA_TxDB, 2, out string block));
            Assert.Equal("01020304", block);
        }

        [Fact]
        public void BrmItemGetByNameAndId()
        {
            var item = new FedmBrmTableItem();
            item.uid = new byte[] { 0xE0, 0x04, 0x01, 0x00, 0x12, 0x34, 0x56, 0x78 };
            item.antennaNumber = 3;
            Fill(item, "rxPubData", new byte[] { 0, 0, 0, 0, 0xDE, 0xAD, 0xBE, 0xEF, 0, 0, 0, 0, 0, 0, 0, 0 });

            Assert.Equal(0, item.GetData("DATA_SNR", out string snr));
            Assert.Equal("E004010012345678", snr);
            Assert.Equal(0, item.GetData(FedmIscReaderConst.DATA_ANT_NR, out byte ant));
            Assert.Equal(3, ant);
            Assert.Equal(0, item.GetData("DATA_RxDB", 1, out byte[] block));
            Assert.Equal(new byte[] { 0xDE, 0xAD, 0xBE, 0xEF }, block);
            // the block size answers to the same name in every getter
            Assert.Equal(0, item.GetData("DATA_BLOCK_SIZE", out string size));
            // The block size comes back as a two-digit hex string.
            Assert.Equal("04", size);
        }

        [Fact]
        public void UnknownNameOrIdIsRefused()
        {
            // Both items are used through the base type, and each must refuse an unknown name or
            // ID with -118, leaving a string out value null.
            FedmTableItem iso = new FedmIsoTableItem(0, null), brm = new FedmBrmTableItem();
            foreach (var item in new[] { iso, brm })
            {
                Assert.Equal(-118, item.GetData("DATA_NOTHING", out uint u));
                Assert.Equal(-118, item.GetData(0x7777L, out byte b));
                Assert.Equal(-118, item.GetData("DATA_NOTHING", out string s));
                Assert.Null(s);
                Assert.False(item.IsDataValid("DATA_NOTHING"));
            }
            Assert.Equal(-118, iso.SetData("DATA_NOTHING", (byte)1));
            Assert.Equal(-118, iso.SetData(0x7777L, 1u));
        }

        [Fact]
        public void BrmItemIsReadOnly()
        {
            var item = new FedmBrmTableItem();
            item.antennaNumber = 3;
            // The BRM item refuses writes by name and by ID, and antennaNumber keeps its value.
            Assert.Equal(-118, item.SetData("DATA_ANT_NR", (byte)5));
            Assert.Equal(-118, item.SetData(FedmIscReaderConst.DATA_ANT_NR, 5L));
            Assert.Equal(3, item.antennaNumber);
        }

        [Fact]
        public void IsDataValidFollowsTheFilledFields()
        {
            var iso = new FedmIsoTableItem(0, null);
            iso.transponderType = 0x03;
            Assert.False(iso.IsDataValid("DATA_SNR"));
            iso.isUid = true;
            Assert.True(iso.IsDataValid("DATA_SNR"));
            Assert.True(iso.IsDataValid(FedmIscReaderConst.DATA_SNR));
            // With the same isUid flag, changing the transponder type alone turns DATA_SNR
            // invalid.
            iso.transponderType = 0x02; // a type without a serial number
            Assert.False(iso.IsDataValid("DATA_SNR"));

            var brm = new FedmBrmTableItem();
            Assert.False(brm.IsDataValid("DATA_MAC_ADR"));
            brm.isMacAddr = true;
            Assert.True(brm.IsDataValid("DATA_MAC_ADR"));
            Assert.True(brm.IsDataValid(FedmIscReaderConst.DATA_MAC_ADR));
        }

        [Fact]
        public void GetRssiListsEachAntenna()
        {
            var iso = new FedmIsoTableItem(0, null);
            Assert.Empty(iso.GetRSSI());
            iso.isRSSI = true;
            // antCount selects how many entries of the parallel arrays are used: antennas 1 and 4
            // become the keys, with status and RSSI taken from the same index.
            Fill(iso, "antCount", (byte)2);
            Fill(iso, "antNumber", new byte[] { 1, 4, 0, 0, 0, 0, 0, 0 });
            Fill(iso, "antStatus", new byte[] { 0, 9, 0, 0, 0, 0, 0, 0 });
            Fill(iso, "antRSSI", new byte[] { 50, 60, 0, 0, 0, 0, 0, 0 });

            var rssi = iso.GetRSSI();
            Assert.Equal(new byte[] { 1, 4 }, rssi.Keys);
            Assert.Equal(60, rssi[4].RSSI);
            Assert.Equal(9, rssi[4].antennaStatus);

            // A count larger than the eight slots gives an empty result rather than an exception.
            Fill(iso, "antCount", (byte)9); // more antennas than the item holds
            Assert.Empty(iso.GetRSSI());
        }

        [Fact]
        public void VerifyDataBlocksComparesWrittenWithRead()
        {
            var item = new FedmIsoTableItem(0, null);
            item.SetData("DATA_BLOCK_SIZE", (byte)4);
            // The same eight bytes go into transmit and receive data, so comparing two blocks from
            // block 0 returns 0.
            item.SetData("DATA_TxDB", 0, 2, 4, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            item.SetData("DATA_RxDB", 0, 2, 4, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            Assert.Equal(0, item.VerifyDataBlocks(0, 2));

            // Changing one receive byte in block 1 makes the comparison return -128.
            item.SetData("DATA_RxDB", 1, new byte[] { 5, 6, 7, 0 });
            Assert.Equal(-128, item.VerifyDataBlocks(0, 2));
            // A start block of 2047 returns -104, and an item of the other kind returns -118.
            Assert.Equal(-104, item.VerifyDataBlocks(2047, 2));
            Assert.Equal(-118, new FedmBrmTableItem().VerifyDataBlocks(0, 1));
        }

        [Fact]
        public void ManufacturerNamesComeFromTheUid()
        {
            var item = new FedmIsoTableItem(0, null);
            item.SetData("DATA_SNR", "E004010012345678");
            // Per these asserts, the ISO 15693 lookup answers for type 0x03 and the ISO 14443A
            // lookup for type 0x04, and each returns "" for the other type.
            item.transponderType = 0x03;
            Assert.Equal("NXP Semiconductors", item.GetISO15693Manufacturer());
            Assert.Equal("", item.GetISO14443AManufacturer());

            item.transponderType = 0x04;
            item.optInfo = 0x01;
            item.SetData("DATA_SNR", "0000000000000007");
            Assert.Equal("Texas Instruments", item.GetISO14443AManufacturer());
            Assert.Equal("", item.GetISO15693Manufacturer());
        }

        [Fact]
        public void EpcPartsOfA96BitUid()
        {
            // header 30, domain manager 1234567, object class 89ABCD, serial number E12345678
            const string uid = "3012345678 9ABCDE12345678";
            var iso = new FedmIsoTableItem(0, null);
            iso.SetData("DATA_SNR", uid.Replace(" ", ""));
            // Until DATA_IS_EPC is set, the EPC fields are refused with -143.
            Assert.Equal(-143, iso.GetData("DATA_EPC_SNR", out long none));
            iso.SetData("DATA_IS_EPC", true);
            Assert.Equal(0, iso.GetData("DATA_EPC_HEADER", out uint header));
            Assert.Equal(0x30u, header);
            Assert.Equal(0, iso.GetData("DATA_EPC_DOMAIN", out long domain));
            Assert.Equal(0x1234567L, domain);
            Assert.Equal(0, iso.GetData("DATA_EPC_OBJECT", out long objectClass));
            Assert.Equal(0x89ABCDL, objectClass);
            Assert.Equal(0, iso.GetData("DATA_EPC_SNR", out long serial));
            Assert.Equal(0xE12345678L, serial);

            var brm = new FedmBrmTableItem();
            // The BRM item splits out the EPC serial number with no flag set.
            brm.uid = FeHexConvert.HexStringToByteArray(uid.Replace(" ", ""));
            Assert.Equal(0, brm.GetData(FedmIscReaderConst.DATA_EPC_SNR, out long brmSerial));
            Assert.Equal(0xE12345678L, brmSerial);
        }
    }

    public class LornebexReaderInfoTests
    {
        [Fact]
        public void ReaderInfoValuesNeedTheirModeRead()
        {
            var info = new FedmIscReaderInfo();
            info.RfcRxBufferSize = new byte[] { 0x01, 0x00 };
            info.RfcDevID = new byte[] { 0x00, 0x00, 0x01, 0x02 };
            info.NoOfCfgPages = new byte[] { 0x00, 0x10 };
            // Each value reads 0 until the mode that fills it is marked as read.
            Assert.Equal(0u, info.GetRfcRxBufferSize());
            Assert.Equal(0u, info.GetDeviceID());
            Assert.Equal(0u, info.GetNoOfCfgPages());

            // The chained assignment sets all three flags to true.
            info.IsMode0x01Read = info.IsMode0x80Read = info.IsMode0x41Read = true;
            // The bytes are read most significant first: 01 00 gives 256, 00 00 01 02 gives 258,
            // and 00 10 gives 16.
            Assert.Equal(256u, info.GetRfcRxBufferSize());
            Assert.Equal(258u, info.GetDeviceID());
            Assert.Equal(16u, info.GetNoOfCfgPages());
        }

        [Fact]
        public void ReaderClockFormatsTimeAndDate()
        {
            FeIscReaderTime time = new FedmBrmTableItem().GetReaderTime();
            // MilliSecond holds seconds and milliseconds together, so 45007 is shown as 45.007.
            // Century 20 and Year 5 give 2005.
            time.Hour = 9; time.Minute = 5; time.MilliSecond = 45007;
            time.Century = 20; time.Year = 5; time.Month = 3; time.Day = 17;
            Assert.Equal("09:05:45.007", time.GetTime());
            Assert.Equal("2005-03-17", time.GetDate());
        }
    }
}
