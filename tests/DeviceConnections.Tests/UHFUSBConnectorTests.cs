/*
 * xUnit tests that pin down the observable behaviour of UHFUSBConnector. They cover opening a
 * named COM port and a write-then-read of a two-word EPC. They also cover rejecting bad EPC input,
 * closing the port, connecting over Ethernet, and the error report and fallback value of an
 * unsupported call. Each reader is built by CreateReader, which supplies the id "7" and the name
 * "Gate reader" that the error assertions expect.
 */
using System.Collections.Generic;
using System.Data;

using DeviceConnections;
using UHFUSBConnectorForm;
using Xunit;

namespace DeviceConnections.Tests
{
    // The stand-in reader's tag is one for the process, so every test that touches it stays in this class.
    public class UHFUSBConnectorTests
    {
        private static UHFUSBConnector CreateReader(string port)
        {
            return new UHFUSBConnector("7", "Gate reader", "Entrance", port, false, true, false, false, false, false, 0);
        }

        [Fact]
        public void ConnectCOM_OpensNamedPortAndFailsOnEmptyName()
        {
            Assert.True(CreateReader("COM3").ConnectCOM());
            Assert.False(CreateReader(string.Empty).ConnectCOM());
        }

        [Fact]
        public void WriteTag_ThenReadTag_GivesTheWrittenEpc()
        {
            UHFUSBConnector reader = CreateReader("COM3");
            reader.ConnectCOM();

            Assert.True(reader.WriteTag("1234 ABCD"));
            Assert.Equal("1234ABCD", reader.ReadTag());
        }

        [Fact]
        public void WriteTag_RefusesWrongWordCountAndReportsNonHexWords()
        {
            UHFUSBConnector reader = CreateReader("COM3");
            List<DeviceConnErrorEventArgs> errors = new List<DeviceConnErrorEventArgs>();
            reader.ErrorConnectingDevice += (sender, e) => errors.Add(e);
            reader.ConnectCOM();
            // Seeding the tag with a known value lets the next assertions show that a rejected
            // write leaves the tag unchanged.
            reader.WriteTag("1111 2222");

            // A single word is refused silently, without any error event, while a non-hex word
            // raises exactly one event with the initializing message.
            Assert.False(reader.WriteTag("1234"));
            Assert.Equal("11112222", reader.ReadTag());
            Assert.Empty(errors);

            Assert.False(reader.WriteTag("12G4 ABCD"));
            Assert.Equal("Error initializing the device", Assert.Single(errors).Error);
        }

        [Fact]
        public void Disconnect_ClosesThePortForReadsAndWrites()
        {
            UHFUSBConnector reader = CreateReader("COM3");
            reader.ConnectCOM();

            Assert.True(reader.Disconnect());
            // After Disconnect, reading must give an empty string rather than throw, and writing
            // must fail.
            Assert.Equal(string.Empty, reader.ReadTag());
            Assert.False(reader.WriteTag("1234 ABCD"));
        }

        [Fact]
        public void ConnectEthernet_MarksTheReaderConnected()
        {
            UHFUSBConnector reader = CreateReader("COM3");

            Assert.True(reader.ConnectEthernet());
            Assert.True(reader.Connected);
        }

        [Fact]
        public void UnsupportedCalls_ReportTheErrorAndReturnTheirFallback()
        {
            // With no handler attached, the call must still return its fallback without throwing.
            Assert.Equal(string.Empty, CreateReader("COM3").ReadFingerPrint());

            UHFUSBConnector reader = CreateReader("COM3");
            List<DeviceConnErrorEventArgs> errors = new List<DeviceConnErrorEventArgs>();
            reader.ErrorConnectingDevice += (sender, e) => errors.Add(e);

            Assert.Equal(string.Empty, reader.ReadFingerPrint());
            DeviceConnErrorEventArgs error = Assert.Single(errors);
            Assert.Equal("7", error.IdDevice);
            Assert.Equal("Gate reader", error.Name);
            Assert.Equal("Error connecting to the device", error.Error);

            // Even when unsupported, this call must return an empty table with the eleven user
            // columns, and RFIDCardnumber must be typed uint.
            DataTable users = reader.GetAllUserInfo(true, true, true);
            Assert.Empty(users.Rows);
            Assert.Equal(11, users.Columns.Count);
            Assert.Equal(typeof(uint), users.Columns["RFIDCardnumber"].DataType);
        }
    }
}
