// Stand-in for the reader vendor's RfidApiLib.dll (RfidApiLib.RfidApi) together with the UHF reader on the serial port.
// No reader is attached here: the tag in the reader's field is kept in memory, one for the whole process.
// Replace this project with a reference to the real DLL to drive a real reader.

namespace RfidApiLib
{
    public class RfidApi
    {
        #region Attributes
        private const byte EpcMemory = 0x01;
        private const int Failed = 1;

        // The EPC bank of the tag in the field: CRC, PC and a 96-bit EPC, one word each.
        private static ushort[] _epcBank = new ushort[8];
        private bool _portOpen;
        #endregion Attributes

        #region Methods
        public int OpenCommPort(string portName)
        {
            _portOpen = !string.IsNullOrEmpty(portName);
            return _portOpen ? 0 : Failed;
        }

        public void CloseCommPort()
        {
            _portOpen = false;
        }

        public int GetFirmwareVersion(ref byte major, ref byte minor)
        {
            if (!_portOpen)
            {
                return Failed;
            }
            major = 1;
            minor = 0;
            return 0;
        }

        public int EpcRead(byte mem, byte wordAddress, byte wordCount, ref byte[] data)
        {
            if (!HasWords(mem, wordAddress, wordCount))
            {
                return Failed;
            }
            for (int i = 0; i < wordCount; i++)
            {
                data[2 * i] = (byte)(_epcBank[wordAddress + i] >> 8);
                data[2 * i + 1] = (byte)_epcBank[wordAddress + i];
            }
            return 0;
        }

        public int EpcWrite(byte mem, byte wordAddress, ushort word)
        {
            if (!HasWords(mem, wordAddress, 1))
            {
                return Failed;
            }
            _epcBank[wordAddress] = word;
            return 0;
        }

        public int EpcInitEpc(byte bits)
        {
            if (!_portOpen)
            {
                return Failed;
            }
            _epcBank = new ushort[2 + bits / 16];
            return 0;
        }

        private bool HasWords(byte mem, byte wordAddress, int wordCount)
        {
            return _portOpen && mem == EpcMemory && wordAddress + wordCount <= _epcBank.Length;
        }
        #endregion Methods
    }
}
