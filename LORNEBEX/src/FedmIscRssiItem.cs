namespace LORNEBEX
{
    /// <summary>
    /// The RSSI value one antenna reported for a transponder, as listed by GetRSSI of a table item.
    /// </summary>
    public class FedmIscRssiItem
    {
        public byte antennaNumber;
        public byte antennaStatus;
        public byte RSSI;

        public FedmIscRssiItem(byte antennaNumber, byte status, byte rssi)
        {
            this.antennaNumber = antennaNumber;
            this.antennaStatus = status;
            this.RSSI = rssi;
        }
    }
}
