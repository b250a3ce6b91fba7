/*
 * Connects the device framework to a UHF RFID reader that RfidApiLib.RfidApi drives over a serial
 * port, by overriding the DeviceConnection operations. ConnectCOM opens the port held in _portName
 * and checks the link by asking for the firmware version. ReadTag and WriteTag then exchange two
 * 16-bit words of EPC memory through the same Api instance, and Disconnect closes the port. Most
 * other overrides either return a fixed value without touching the reader, or throw and catch at
 * once. In that second case they record a LastError code, build _lastErrorString with
 * GetStringFromLastError and raise ErrorConnectingDevice with the device id, name and _ip. The
 * port lives inside the one Api object, so ConnectCOM has to succeed before tag reads or writes,
 * and only the port name among the serial settings reaches the reader API in this class.
 */
using System;
using System.Collections;
using System.Data;

using DeviceConnections;

namespace UHFUSBConnectorForm
{
    /// <summary>
    /// Reader connection keyed to a COM port; beyond the base class, its state is the serial
    /// settings strings and the single Api handle.
    /// </summary>
    public class UHFUSBConnector : DeviceConnection
    {
        #region Attributes
        /// <summary>
        /// Serial settings are plain strings that are neither parsed nor checked on set; the
        /// constructor fills them with 9600, None, One and 8.
        /// </summary>
        public string BaudRate
        {
            get { return _baudRate; }
            set { _baudRate = value; }
        }
        public string Parity
        {
            get { return _parity; }
            set { _parity = value; }
        }
        public string StopBits
        {
            get { return _stopBits; }
            set { _stopBits = value; }
        }
        public string DataBits
        {
            get { return _dataBits; }
            set { _dataBits = value; }
        }
        /// <summary>
        /// PortName is the one setting ConnectCOM hands to Api.OpenCommPort, so a new value takes
        /// effect only on the next ConnectCOM call.
        /// </summary>
        public string PortName
        {
            get { return _portName; }
            set { _portName = value; }
        }
        /// <summary>
        /// One Api object per connector is shared by ConnectCOM, Disconnect, ReadTag, WriteTag and
        /// initTag, so a port opened by ConnectCOM stays open on it until Disconnect or a failed
        /// handshake closes it.
        /// </summary>
        private RfidApiLib.RfidApi Api = new RfidApiLib.RfidApi();

        /// <summary>
        /// These start empty but the constructor overwrites every one, so a constructed instance
        /// never holds the empty values.
        /// </summary>
        private string _baudRate = string.Empty;
        private string _parity = string.Empty;
        private string _stopBits = string.Empty;
        private string _dataBits = string.Empty;
        private string _portName = string.Empty;
        #endregion Attributes

        #region Constructor
        /// <summary>
        /// Most arguments pass straight to the base; COMPort becomes the port name as given,
        /// without validation, and the serial format defaults to 9600 baud, no parity, one stop bit
        /// and eight data bits.
        /// </summary>
        public UHFUSBConnector(string idDevice, string name, string location, string COMPort, bool timeDevice, bool accessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards)
            : base(idDevice, name, location, timeDevice, accessDevice, deleteMovimentsAfterImport, isIntegrated, needCardConversion, needSentTwoCards, numberToAddTwoCards)
        {
            _deviceType = DevicesType.UHFUSBDevice;
            _timeTrackDeviceType = TimeTrackDevicesType.UHFUSBDevice;
            _baudRate = "9600";
            _parity = "None";
            _stopBits = "One";
            _dataBits = "8";
            _portName = COMPort;
        }
        #endregion Constructor

        #region Override Methods
        /// <summary>
        /// Marks the connection as up without contacting the reader; the serial link itself is
        /// opened by ConnectCOM.
        /// </summary>
        override public bool ConnectEthernet()
        {
            // Connected is cleared through the property first and _connected is then set directly,
            // so any logic behind the property setter runs only for the false value.
            Connected = false;
            try
            {
                // The try only logs _ip and assigns the flag, so the method returns true unless
                // LogMessage throws, in which case ErrorConnecting is recorded and false is
                // returned.
                LogMessage("Try connect device ip : " + _ip);
                _connected = true;
            }
            catch (Exception e)
            {
                _lastError = LastError.ErrorConnecting;
                // Error text layout: the LastError description, then the exception message, then
                // "Source : " with the source, each on its own line.
                _lastErrorString = GetStringFromLastError() + "\n" + e.Message + "\nSource : " + e.Source;
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
            }
            return _connected;
        }
        /// <summary>
        /// Releases the serial port held by the shared Api instance.
        /// </summary>
        override public bool Disconnect()
        {
            try
            {
                // Any status from CloseCommPort is ignored, so true means only that the call did
                // not throw.
                Api.CloseCommPort();
                return true;
            }
            catch (System.Exception)
            {
                // Failures are stored as ErrorDisconnecting but still raised through
                // ErrorConnectingDevice, the single error event every method here uses.
                _lastError = LastError.ErrorDisconnecting;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// Returns true without sending anything to the reader; idDevices is not read.
        /// </summary>
        override public bool Restart(string idDevices)
        {
            try
            {
                return true;
            }
            catch (System.Exception)
            {
                _lastError = LastError.ErrorRestarting;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// Returns true at once; none of the door arguments are used and the reader is not
        /// contacted.
        /// </summary>
        override public bool UnlockDoor(string idDevices, int delay, int doorNumber, bool manualClosing)
        {
            return true;
        }
        /// <summary>
        /// The throw-and-catch shape sends every call to the handler: ErrorConnecting is recorded,
        /// the event fires, and an empty string comes back.
        /// </summary>
        override public string ReadFingerPrint()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorConnecting;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }
        /// <summary>
        /// Same path as ReadFingerPrint, but the fallback is a new, empty DataTable rather than
        /// null, so callers can walk its Rows without a null check.
        /// </summary>
        override public DataTable ReadFingerPrintZKUSBv10()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorConnecting;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return new DataTable();
            }
        }

        /// <summary>
        /// Every call records ErrorConnecting, raises the error event and returns false; no relay
        /// command is sent.
        /// </summary>
        override public bool SwitchRelay(string idDevice, int doorNumber, bool activate)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorConnecting;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// Records ErrorInitDevice and returns false on every call; opening the reader is done by
        /// ConnectCOM.
        /// </summary>
        override public bool InitSDK()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }

        }
        /// <summary>
        /// The only method here that records ErrorSetPeriodOfTime; the event is raised and none of
        /// the six time arguments reach the reader.
        /// </summary>
        override public bool SetAccessPeriodOfTime(DateTime startTime1, DateTime stopTime1, DateTime startTime2, DateTime stopTime2, DateTime startTime3, DateTime stopTime3)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorSetPeriodOfTime;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }
        /// <summary>
        /// Always lands in the handler with ErrorInitDevice and false; key is not looked up.
        /// </summary>
        override public bool RemoveIDFromHashTable(string key)
        {
            try
            {
                throw new System.Exception();
            }
            catch (System.Exception)
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
            
        }
        /// <summary>
        /// Returns an empty string after raising ErrorInitDevice; the reader's version numbers are
        /// read and logged only inside ConnectCOM.
        /// </summary>
        override public string FirmwareVersion()
        {
            try
            {
                throw new System.Exception();
            }
            catch (System.Exception)
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }
        /// <summary>
        /// timeZoneGMT is not used; each call ends in the handler with ErrorInitDevice and false.
        /// </summary>
        override public bool SetDeviceTime(int timeZoneGMT)
        {
            try
            {
                throw new System.Exception();
            }
            catch (System.Exception)
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
            
        }
        /// <summary>
        /// Raises ErrorInitDevice and returns false; tags are read here only on demand through
        /// ReadTag.
        /// </summary>
        override public bool StartRealTimeReads()
        {
            try
            {
                throw new System.Exception();
            }
            catch (System.Exception)
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }

        }
        /// <summary>
        /// Mirrors StartRealTimeReads: the handler runs and false is returned.
        /// </summary>
        override public bool StopRealTimeReads()
        {
            try
            {
                throw new System.Exception();
            }
            catch (System.Exception)
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// Opens the serial link in two checked steps and leaves the port closed whenever it
        /// returns false after a status failure.
        /// </summary>
        override public bool ConnectCOM()
        {
            // command holds each Api status code; zero means success and any other value is
            // treated as failure.
            int command;
           
            try
            {
                // major and minor are filled by GetFirmwareVersion through ref and are used only
                // for the log line.
                byte major = 0;
                byte minor = 0;

                // Step one opens the named port; on a non-zero status the method returns false
                // with only a log message, without closing anything or raising the error event.
                command = Api.OpenCommPort(_portName);
                if (0 != command)
                {
                    LogMessage("Open Comm Port Failed!");
                    return false;
                }

                // Step two uses a firmware query as the handshake, so success means a reader
                // answered on the port, not just that the port opened.
                command = Api.GetFirmwareVersion(ref major, ref minor);
                if (0 != command)
                {
                    LogMessage("Can not connect with the reader!");
                    // The port is closed on handshake failure so the Api instance holds no open
                    // port and a later ConnectCOM can reopen it.
                    Api.CloseCommPort();
                    return false;
                }

                LogMessage("Connect the reader success!");
                // d2 pads each byte to two digits, so major 3 and minor 12 log as "V03.12".
                LogMessage(string.Format("The reader's firmware version is:V{0:d2}.{1:d2}", major, minor));

                return true;
            }
            catch (System.Exception)
            {
                // Only exceptions from the Api calls reach here; status-code failures above return
                // false without this event.
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// Records ErrorInitDevice, raises the event and returns false on every call.
        /// </summary>
        override public bool CancelOperation()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }

        }
        /// <summary>
        /// Each call ends in the handler with ErrorInitDevice and false.
        /// </summary>
        override public bool StartIdentifyMode()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// userId and fingerID are not used; the handler raises ErrorInitDevice and returns false.
        /// </summary>
        override public bool StartEnroll(int userId, int fingerID)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// The enrollment values are not sent; every call raises ErrorInitDevice and returns false.
        /// </summary>
        override public bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// Overload with templateBytes; same handler path, ErrorInitDevice and false.
        /// </summary>
        override public bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// The face data and length are not used; the handler raises ErrorInitDevice and returns
        /// false.
        /// </summary>
        override public bool SetFace(int machineNumber, int dwEnrollNumber, int faceIndex, string strFaceData, int length)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// The name, card number and validity strings are not sent to the reader; the handler
        /// records ErrorInitDevice and raises the error event.
        /// </summary>
        override public bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, string startTime, string endTime)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }
        /// <summary>
        /// Overload adding access and group values; it takes the same handler path and raises
        /// ErrorInitDevice.
        /// </summary>
        override public bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, bool hasAccess, string group, string startTime, string endTime)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }
        /// <summary>
        /// Returns null after raising ErrorInitDevice, so callers must check for null before
        /// reading the table.
        /// </summary>
        override public DataTable GetUserInfo(int dwEnrollNumber)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }
        /// <summary>
        /// Like GetUserInfo, the result is null after the error event.
        /// </summary>
        override public DataTable GetAllUserInfo()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }
        /// <summary>
        /// Unlike the parameterless overload, this one returns the table built by
        /// AccessUtils.AccessUtils.GenerateUserInformationTable instead of null after raising the
        /// error.
        /// </summary>
        override public DataTable GetAllUserInfo(bool getFingerPrints, bool getFaces, bool getPalm)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return AccessUtils.AccessUtils.GenerateUserInformationTable();
            }
        }
        
        /// <summary>
        /// The int result is -1 after the error event; dwInfo is not read.
        /// </summary>
        override public int GetDeviceInfo(int dwInfo)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return -1;
            }
        }
        /// <summary>
        /// delayMS is not used; every call raises ErrorInitDevice and returns false.
        /// </summary>
        override public bool Beep(int delayMS)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// Returns true without sending anything to the reader; index is not read.
        /// </summary>
        override public bool PlaySound(int index)
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// Returns true with no reader call.
        /// </summary>
        override public bool ClearLCD()
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// Returns true; row, col and text are not used.
        /// </summary>
        override public bool WriteToLCD(int row, int col, string text)
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// Returns an empty string after raising ErrorInitDevice.
        /// </summary>
        override public string ProductCode()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return string.Empty;
            }
        }
        /// <summary>
        /// Returns -1 after raising ErrorInitDevice; dwInfo is not read.
        /// </summary>
        override public int GetDeviceStatus(int dwInfo)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return -1;
            }
        }
        /// <summary>
        /// Returns null after raising ErrorInitDevice; GetNewRecords also ends up here, so a failed
        /// GetNewRecords call raises the event twice.
        /// </summary>
        override public DataTable GetGeneralLogData(bool byPeriod, DateTime startDate, DateTime endDate)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }

        }
        /// <summary>
        /// Every call raises ErrorInitDevice and returns false; nothing is deleted.
        /// </summary>
        override public bool DeleteEnrollData(int dwEnrollnumber, int dwBackupNumber)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }

        }
        /// <summary>
        /// The three numbers are not used; the result is null after the error event.
        /// </summary>
        override public DataTable GetEnrollDataStr(int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }

        }
        /// <summary>
        /// Raises ErrorInitDevice and returns false.
        /// </summary>
        override public bool ClearAdministrators()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }

        }

        /// <summary>
        /// The period arguments are not used; the result is false after the error event.
        /// </summary>
        override public bool ClearLog(bool byPeriod, DateTime startDate, DateTime endDate)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }

        }
        /// <summary>
        /// Raises ErrorInitDevice and returns false.
        /// </summary>
        override public bool ClearAllData()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }

        }
        /// <summary>
        /// Returns true without sending anything to the reader; enable is not read.
        /// </summary>
        override public bool EnableDevice(bool enable)
        {
            try
            {
                return true;
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// No return value, so the error event is the only sign to the caller that nothing was
        /// stored.
        /// </summary>
        override public void SetCardNumber(int index, uint cardNumber)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
            }
        }
        /// <summary>
        /// Raises ErrorInitDevice and returns false.
        /// </summary>
        override public bool RefreshData()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }

        }
        /// <summary>
        /// Raises ErrorInitDevice and returns false.
        /// </summary>
        override public bool ReleaseMovimentsOnBuffer()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }

        }
        /// <summary>
        /// timeZoneIds is not read; the handler records ErrorInitDevice and raises the event.
        /// </summary>
        override public bool SetUserTZ(int enrollNumber, ArrayList timeZoneIds)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }

        }
        /// <summary>
        /// enrollNumber and enable are not used; the handler records ErrorInitDevice and raises the
        /// event.
        /// </summary>
        override public bool EnableUser(int enrollNumber, bool enable)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }

        }
        /// <summary>
        /// The group values are not sent; the handler records ErrorInitDevice and raises the event.
        /// </summary>
        override public bool SetUserGroup(int enrollNumber, string idGroup, int userGroup)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }

        }
        /// <summary>
        /// groupId and timeZoneIds are not read; the handler records ErrorInitDevice and raises the
        /// event.
        /// </summary>
        override public bool SetGroupTZ(int groupId, ArrayList timeZoneIds)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }

        }
        /// <summary>
        /// weekTimeZone is not read; the handler records ErrorInitDevice and raises the event.
        /// </summary>
        override public bool SetTZInfo(int timeZoneNumber, Hashtable weekTimeZone)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }

        }
        /// <summary>
        /// None of the user, template or card values reach the reader; the handler records
        /// ErrorInitDevice and raises the event.
        /// </summary>
        override public bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, byte[] faceTemplates)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }

        }
        /// <summary>
        /// Overload adding scheduleGroup; same handler path with ErrorInitDevice.
        /// </summary>
        override public bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, int scheduleGroup, byte[] faceTemplates)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }

        }

        /// <summary>
        /// Traced: the throw lands here, the event fires with ErrorInitDevice, then
        /// GetGeneralLogData raises the event again and returns null, so the caller gets null after
        /// two events.
        /// </summary>
        override public DataTable GetNewRecords()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return GetGeneralLogData(false, DateTime.Now, DateTime.Now);
            }
        }
        /// <summary>
        /// The parameterless overload differs from Restart(string): it goes through the handler and
        /// records ErrorInitDevice before returning.
        /// </summary>
        override public bool Restart()
        {
            try
            {
                throw new System.Exception();
            }
            catch (System.Exception)
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }
        /// <summary>
        /// This overload records ErrorInitDevice and raises the event, while UnlockDoor(string,
        /// int, int, bool) returns at once with no event.
        /// </summary>
        override public bool UnlockDoor(int delay, int doorNumber)
        {
            try
            {
                throw new System.Exception();
            }
            catch (System.Exception)
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }
        /// <summary>
        /// Raises ErrorInitDevice and returns false; tag data is read through ReadTag.
        /// </summary>
        override public bool ReadCard()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        /// <summary>
        /// None of the weekday or holiday slots are sent; the handler records ErrorInitDevice and
        /// raises the event.
        /// </summary>
        override public bool SetTimeZone(string idTimeZone, int Sun1, int Sun2, int Sun3, int Mon1, int Mon2, int Mon3, int Tue1, int Tue2, int Tue3, int Wed1, int Wed2, int Wed3, int Thu1, int Thu2, int Thu3, int Fri1, int Fri2, int Fri3, int Sat1, int Sat2, int Sat3, 
            int Hol1Time1, int Hol1Time2, int Hol1Time3, int Hol2Time1, int Hol2Time2, int Hol2Time3, int Hol3Time1, int Hol3Time2, int Hol3Time3)
        {
            try
            {
                throw new System.Exception();
            }
            catch (System.Exception)
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }
        /// <summary>
        /// The employee, time zone and door id are not used; the handler records ErrorInitDevice
        /// and raises the event.
        /// </summary>
        override public bool SetUserAuthorize(string idEmployee, string idTimeZone, int AuthorizeDoorId)
        {
            try
            {
                throw new System.Exception();
            }
            catch(System.Exception)
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// Like the first two overloads it fails every call, but it records ErrorConnecting rather
        /// than ErrorInitDevice before returning false.
        /// </summary>
        override public bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes, int versionFingerPrint)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorConnecting;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        /// <summary>
        /// Returns true without querying the reader, whether or not ConnectCOM opened a port.
        /// </summary>
        override public bool CheckConnection()
        {
            return true;
        }

        /// <summary>
        /// Reads two EPC words from the tag in the field and returns them as eight hex digits, or
        /// an empty string on any failure.
        /// </summary>
        override public string ReadTag()
        {
            // mem 0x01 is the same memory bank WriteTag labels as EPC, ADR 0x06 is the first word
            // and EPCLEN 0x02 is the number of 16-bit words, so four bytes are read.
            var mem = 0x01;
            var ADR = 0x06;
            var EPCLEN = 0x02;
            // fCmdRet stays 0 until EpcRead returns; only a zero status leads to formatting.
            int fCmdRet = 0;    // Represent whether the command is executed correctly

            // EPC holds 16 bytes, but only the first EPCLEN * 2 of them are formatted.
            Byte[] EPC = new Byte[16];
            string strOut = "";

            try
            {
                fCmdRet = Api.EpcRead((byte)mem, (byte)ADR, (byte)EPCLEN, ref EPC);

                // A non-zero status is only logged; control falls to the final return of an empty
                // string and no error event is raised.
                if (0 != fCmdRet)
                {
                    LogMessage("Read failed!");
                }
                else
                {
                    // Each byte becomes two uppercase hex digits with no separator, e.g. bytes 12
                    // AB 00 7F give "12AB007F", which is not the space-separated word format
                    // WriteTag parses.
                    for (int crun = 0; crun < EPCLEN * 2; crun++)
                    {
                        strOut += String.Format("{0:X2}", EPC[crun]);
                    }

                    LogMessage("Read success! " + strOut);
                    return strOut;
                }
            }
            catch
            {
                // Only exceptions get here; they raise ErrorInitDevice and the method then returns
                // the empty string below.
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
            }
            return "";
        }

        /// <summary>
        /// Parses space-separated hex words from tagNumber and writes exactly two of them to EPC
        /// words 6 and 7, retrying each write.
        /// </summary>
        override public bool WriteTag(string tagNumber)
        {
            try
            {
                // wdData has room for 16 words; a seventeenth non-empty token indexes past the
                // end, and the catch turns that into false.
                ushort[] wdData = new ushort[16];

                // ucWrWordCnt is both the count of parsed words and the next free slot in wdData.
                var ucWrWordCnt = 0x00;

                #region GetWriteData
                var mem = 0x01;     // Operate EPC memory
                // wordptr 0x06 matches ReadTag's ADR, so a ReadTag after a successful write reads
                // back the same two words.
                var wordptr = 0x06;
                var wrlen = 0x02;   // We want to write 2 WORD(4 bytes) EPC

                //Assume the quantity of WORD is the same as former reading operation,and the reader doesn't re-initializes EPC.
                //If the quantity of WORD is not certain,please use function EpcInitEpc(byte Epclen) to reset quantity of EPC WORD.

                LogMessage("tagToWrite: " + tagNumber);
                
                // Splitting on single spaces leaves empty tokens for runs of spaces, and those are
                // skipped; e.g. "12AB  007F" yields 0x12AB and 0x007F.
                var arr = tagNumber.Split(' ');
                foreach (var temp in arr)
                {
                    if (temp != string.Empty)
                    {
                        // Each token is parsed as hexadecimal, so a non-hex token throws into the
                        // catch; the cast keeps only the low 16 bits, so "1FFFF" is stored as
                        // 0xFFFF.
                        var data = Convert.ToInt32(temp, 16);
                        wdData[ucWrWordCnt++] = (ushort)data;
                    }
                }

                // Exactly wrlen words are required, so one token or three and more are rejected
                // before anything is written; ReadTag's unseparated output counts as one token.
                if (ucWrWordCnt != wrlen)
                {
                    LogMessage("Please input data needed");
                    return false;
                }
                #endregion GetWriteData

                // Write
                for (int cnt = 0; cnt < wrlen; cnt++)
                {
                    // Words are written one at a time at wordptr + cnt, so word 6 first and then
                    // word 7.
                    var status = Api.EpcWrite((byte)mem, (byte)(wordptr + cnt), wdData[cnt]);

                    // Up to five further attempts 200 ms apart, so a single word can take six
                    // tries and about a second of sleeping before it fails.
                    for (int n = 0; status != 0 && n < 5; n++)
                    {
                        System.Threading.Thread.Sleep(200);
                        status = Api.EpcWrite((byte)mem, (byte)(wordptr + cnt), wdData[cnt]);
                    }

                    // Returning here after the second word fails leaves the first word already
                    // written, so the tag can hold one new and one old word.
                    if (0 != status)
                    {
                        LogMessage("Write failed!");
                        return false;
                    }
                }

                LogMessage("Write success!");
                return true;
            }
            catch
            {
                // Parse errors, index overflow and Api exceptions all end here as ErrorInitDevice
                // with false.
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));

                return false;
            }
        }

        /// <summary>
        /// Calls EpcInitEpc with a fixed argument to reset the EPC word count and logs whether the
        /// status was zero; the result is not passed back to any caller.
        /// </summary>
        private void initTag()
        {
            var fCmdRet = Api.EpcInitEpc(96);
            if (0 == fCmdRet)
            {
                LogMessage("Init tag success!");
            }
            else
            {
                LogMessage("Init tag failed!");
            }
        }

        /// <summary>
        /// Returns null after raising ErrorInitDevice, so callers must handle a null byte array.
        /// </summary>
        override public byte[] StartEnrollWithReturn(int userId, int fingerID)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return null;
            }
        }

        /// <summary>
        /// Returns an empty string after the error event; card numbers are read through ReadTag
        /// instead.
        /// </summary>
        override public string ReadCardWithReturn()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        /// <summary>
        /// Returns an empty string after raising ErrorInitDevice.
        /// </summary>
        override public string ReadSystemInfo()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        /// <summary>
        /// Returns an empty string after raising ErrorInitDevice.
        /// </summary>
        override public string ReadConfig()
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return "";
            }
        }

        /// <summary>
        /// None of the network values are sent; the handler records ErrorInitDevice and raises the
        /// event.
        /// </summary>
        override public bool SetConfigurations(bool dhcp, bool useServer, bool syncTime, string ipAddress, string gateway, string subnetMask, string serverIP, string port)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// The door and group values are not used; the handler records ErrorInitDevice and raises
        /// the event.
        /// </summary>
        override public bool setInbioMultiCard(string index, string doorId, string group1, string group2, string group3, string group4, string group5)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }

        /// <summary>
        /// index and group are not read; the handler records ErrorInitDevice and raises the event.
        /// </summary>
        override public bool deleteInbioMultiCard(string index, string group)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return true;
            }
        }
        /// <summary>
        /// The palm template is not sent; the result is false after the error event.
        /// </summary>
        override public bool SetPalm(int machineNumber, int dwEnrollNumber, int index, string template)
        {
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }

        override public bool InbioData(int type, string tableName, string data, string filter, string options, out string strResult)
        {
            // strResult is set before the try so the out parameter is assigned on every path, as
            // C# requires, and callers always get an empty string.
            strResult = "";
            try
            {
                throw new System.Exception();
            }
            catch
            {
                _lastError = LastError.ErrorInitDevice;
                _lastErrorString = GetStringFromLastError();
                this.ErrorConnectingDevice(this, new DeviceConnErrorEventArgs(_idDevice, _name, _ip, DateTime.Now, _lastErrorString));
                return false;
            }
        }
        #endregion Override Methods

    }
}
