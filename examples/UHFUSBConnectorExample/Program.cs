/*
 * Command-line example that opens a UHF reader on the given COM port, optionally writes the tag's
 * EPC, then prints the tag read back and closes the port. It exits with 2 when no port is given, 1
 * when connecting fails and 0 otherwise.
 */
using System;

using UHFUSBConnectorForm;

namespace UHFUSBConnectorExample
{
    public static class Program
    {
        // Arguments: the COM port, then optionally the tag's EPC to write as two hex words ("1234 ABCD").
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: UHFUSBConnectorExample COMPORT [\"WORD WORD\"]");
                return 2;
            }

            UHFUSBConnector reader = new UHFUSBConnector("1", "UHF reader", string.Empty, args[0], false, false, false, false, false, false, 0);
            reader.ErrorConnectingDevice += (sender, e) => Console.WriteLine("Error: " + e.Error);

            if (!reader.ConnectCOM())
            {
                return 1;
            }
            if (args.Length > 1)
            {
                // The result of WriteTag is ignored, so a rejected EPC still leads to reading and
                // printing the tag as it already is.
                reader.WriteTag(args[1]);
            }
            Console.WriteLine(reader.ReadTag());
            reader.Disconnect();
            return 0;
        }
    }
}
