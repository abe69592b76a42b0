namespace dv4mini
{
    /// <summary>
    /// CRC-16 with polynomial 0x1021 and initial value 0xFFFF, as the stick's bootloader checks
    /// each firmware page.
    /// </summary>
    public class crc
    {
        public ushort calcCRC(byte[] data, int len)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= (ushort)(data[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }
    }
}
