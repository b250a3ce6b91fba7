/*
 * Defines the shared contract for access and time-tracking devices. An abstract base holds a
 * device's identity, its role flags and a connection flag, and it declares a broad set of abstract
 * operations that every concrete device must override. Failures are reported through the
 * ErrorConnectingDevice delegate, whose payload is a DeviceConnErrorEventArgs.
 * GetStringFromLastError turns the stored LastError category into message text, and LogMessage
 * writes timestamped lines to the console.
 */
using System;
using System.Collections;
using System.Data;

namespace DeviceConnections
{
    /// <summary>
    /// Both device-type enums have a single member, so a field of either type that is never
    /// assigned still reads as UHFUSBDevice.
    /// </summary>
    public enum DevicesType
    {
        UHFUSBDevice
    }

    public enum TimeTrackDevicesType
    {
        UHFUSBDevice
    }

    /// <summary>
    /// ErrorConnecting is the first member, with value 0. A _lastError that is never assigned
    /// therefore reads as ErrorConnecting, and its text is the connecting message.
    /// </summary>
    public enum LastError
    {
        ErrorConnecting,
        ErrorDisconnecting,
        ErrorRestarting,
        ErrorSetPeriodOfTime,
        ErrorInitDevice
    }

    /// <summary>
    /// Holds the payload of an error report. All five values are fixed in the constructor and
    /// exposed only through getters, so handlers cannot change what other handlers see.
    /// </summary>
    public class DeviceConnErrorEventArgs : EventArgs
    {
        #region Attributes
        public string IdDevice
        {
            get { return _idDevice; }
        }
        public string Name
        {
            get { return _name; }
        }
        /// <summary>
        /// Carries whatever the raiser passes in; the base class itself keeps _ip as an empty
        /// string.
        /// </summary>
        public string Ip
        {
            get { return _ip; }
        }
        public DateTime Date
        {
            get { return _date; }
        }
        public string Error
        {
            get { return _error; }
        }

        private string _idDevice;
        private string _name;
        private string _ip;
        private DateTime _date;
        private string _error;
        #endregion Attributes

        #region Constructor
        /// <summary>
        /// The arguments are stored exactly as given, without checks, so a null error text or name
        /// reaches handlers unchanged.
        /// </summary>
        public DeviceConnErrorEventArgs(string idDevice, string name, string ip, DateTime date, string error)
        {
            _idDevice = idDevice;
            _name = name;
            _ip = ip;
            _date = date;
            _error = error;
        }
        #endregion Constructor
    }

    public abstract class DeviceConnection
    {
        #region Attributes
        /// <summary>
        /// The flag is only a stored value. Setting it opens or closes nothing in this class, and a
        /// new instance starts with false.
        /// </summary>
        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; }
        }

        // Callers add their handlers with +=; the empty delegate lets a report with no handler go through.
        public EventHandler<DeviceConnErrorEventArgs> ErrorConnectingDevice = delegate { };

        protected string _idDevice;
        protected string _name;
        protected string _location;
        /// <summary>
        /// _ip and _lastErrorString start empty rather than null. Every other field is either set
        /// by the constructor or left at its default value.
        /// </summary>
        protected string _ip = string.Empty;
        protected bool _timeDevice;
        protected bool _accessDevice;
        protected bool _deleteMovimentsAfterImport;
        protected bool _isIntegrated;
        protected bool _needCardConversion;
        protected bool _needSentTwoCards;
        protected int _numberToAddTwoCards;
        protected bool _connected;
        /// <summary>
        /// This class never assigns these three fields. Unless a subclass sets them, they keep
        /// their defaults: UHFUSBDevice, UHFUSBDevice and ErrorConnecting.
        /// </summary>
        protected DevicesType _deviceType;
        protected TimeTrackDevicesType _timeTrackDeviceType;
        protected LastError _lastError;
        protected string _lastErrorString = string.Empty;
        #endregion Attributes

        #region Constructor
        /// <summary>
        /// The constructor is protected, so only derived classes can call it. It copies the
        /// identity and flags without validation, and it leaves _connected false.
        /// </summary>
        protected DeviceConnection(string idDevice, string name, string location, bool timeDevice, bool accessDevice, bool deleteMovimentsAfterImport, bool isIntegrated, bool needCardConversion, bool needSentTwoCards, int numberToAddTwoCards)
        {
            _idDevice = idDevice;
            _name = name;
            _location = location;
            _timeDevice = timeDevice;
            _accessDevice = accessDevice;
            _deleteMovimentsAfterImport = deleteMovimentsAfterImport;
            _isIntegrated = isIntegrated;
            _needCardConversion = needCardConversion;
            _needSentTwoCards = needSentTwoCards;
            _numberToAddTwoCards = numberToAddTwoCards;
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Writes to standard output with a local 24-hour timestamp and the device name, producing
        /// lines of the form "yyyy-MM-dd HH:mm:ss Gate reader: Port opened". A null _name is
        /// concatenated as empty text.
        /// </summary>
        protected void LogMessage(string message)
        {
            Console.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + _name + ": " + message);
        }

        /// <summary>
        /// Maps the stored category to fixed text. ErrorInitDevice shares the default branch, so
        /// any value outside the five named members, such as (LastError)9, also gives "Error
        /// initializing the device".
        /// </summary>
        protected string GetStringFromLastError()
        {
            switch (_lastError)
            {
                case LastError.ErrorConnecting:
                    return "Error connecting to the device";
                case LastError.ErrorDisconnecting:
                    return "Error disconnecting from the device";
                case LastError.ErrorRestarting:
                    return "Error restarting the device";
                case LastError.ErrorSetPeriodOfTime:
                    return "Error setting the access period of time";
                case LastError.ErrorInitDevice:
                default:
                    return "Error initializing the device";
            }
        }
        #endregion Methods

        #region Abstract Methods
        /// <summary>
        /// A concrete device must override every member below, even operations its hardware lacks.
        /// Most of them report success as bool, and queries return string, int, byte[] or
        /// DataTable.
        /// </summary>
        abstract public bool ConnectEthernet();
        abstract public bool Disconnect();
        /// <summary>
        /// The id-taking Restart and the four-argument UnlockDoor each have an overload further
        /// down with fewer parameters. Both forms of each must be implemented.
        /// </summary>
        abstract public bool Restart(string idDevices);
        abstract public bool UnlockDoor(string idDevices, int delay, int doorNumber, bool manualClosing);
        abstract public string ReadFingerPrint();
        abstract public DataTable ReadFingerPrintZKUSBv10();
        abstract public bool SwitchRelay(string idDevice, int doorNumber, bool activate);
        abstract public bool InitSDK();
        abstract public bool SetAccessPeriodOfTime(DateTime startTime1, DateTime stopTime1, DateTime startTime2, DateTime stopTime2, DateTime startTime3, DateTime stopTime3);
        abstract public bool RemoveIDFromHashTable(string key);
        abstract public string FirmwareVersion();
        abstract public bool SetDeviceTime(int timeZoneGMT);
        abstract public bool StartRealTimeReads();
        abstract public bool StopRealTimeReads();
        abstract public bool ConnectCOM();
        abstract public bool CancelOperation();
        abstract public bool StartIdentifyMode();
        abstract public bool StartEnroll(int userId, int fingerID);
        /// <summary>
        /// The three SetEnrollData overloads differ only by the trailing templateBytes and
        /// versionFingerPrint parameters, so one implementation can forward the shorter forms to
        /// the longest.
        /// </summary>
        abstract public bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword);
        abstract public bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes);
        abstract public bool SetFace(int machineNumber, int dwEnrollNumber, int faceIndex, string strFaceData, int length);
        /// <summary>
        /// The second SetUserInfo overload adds hasAccess and group between the card number and the
        /// time range.
        /// </summary>
        abstract public bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, string startTime, string endTime);
        abstract public bool SetUserInfo(int dwEnrollNumber, string name, string password, int privilege, bool enabled, string RFIDCardnumber, bool hasAccess, string group, string startTime, string endTime);
        abstract public DataTable GetUserInfo(int dwEnrollNumber);
        /// <summary>
        /// The three-flag GetAllUserInfo overload chooses which biometric data to include alongside
        /// the basic user rows.
        /// </summary>
        abstract public DataTable GetAllUserInfo();
        abstract public DataTable GetAllUserInfo(bool getFingerPrints, bool getFaces, bool getPalm);
        abstract public int GetDeviceInfo(int dwInfo);
        abstract public bool Beep(int delayMS);
        abstract public bool PlaySound(int index);
        abstract public bool ClearLCD();
        abstract public bool WriteToLCD(int row, int col, string text);
        abstract public string ProductCode();
        abstract public int GetDeviceStatus(int dwInfo);
        abstract public DataTable GetGeneralLogData(bool byPeriod, DateTime startDate, DateTime endDate);
        abstract public bool DeleteEnrollData(int dwEnrollnumber, int dwBackupNumber);
        abstract public DataTable GetEnrollDataStr(int dwEnrollNumber, int dwEMachineNumber, int dwBackupNumber);
        abstract public bool ClearAdministrators();
        abstract public bool ClearLog(bool byPeriod, DateTime startDate, DateTime endDate);
        abstract public bool ClearAllData();
        abstract public bool EnableDevice(bool enable);
        /// <summary>
        /// This is the only abstract member that returns void, so it has no way to report failure
        /// through its return value.
        /// </summary>
        abstract public void SetCardNumber(int index, uint cardNumber);
        abstract public bool RefreshData();
        abstract public bool ReleaseMovimentsOnBuffer();
        abstract public bool SetUserTZ(int enrollNumber, ArrayList timeZoneIds);
        abstract public bool EnableUser(int enrollNumber, bool enable);
        abstract public bool SetUserGroup(int enrollNumber, string idGroup, int userGroup);
        abstract public bool SetGroupTZ(int groupId, ArrayList timeZoneIds);
        abstract public bool SetTZInfo(int timeZoneNumber, Hashtable weekTimeZone);
        /// <summary>
        /// Both overloads take a user's full record in the same order as the columns of
        /// AccessUtils.GenerateUserInformationTable. The second overload also carries
        /// scheduleGroup, so its parameters map one to one onto those eleven columns.
        /// </summary>
        abstract public bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, byte[] faceTemplates);
        abstract public bool SetCompleteUserInfo(int enrollNumber, string name, int password, bool enabled, int privilege, uint RFIDCardnumber, int numberOfFingers, byte[] templates, int rfidCustomID, int scheduleGroup, byte[] faceTemplates);
        abstract public DataTable GetNewRecords();
        abstract public bool Restart();
        abstract public bool UnlockDoor(int delay, int doorNumber);
        abstract public bool ReadCard();
        /// <summary>
        /// After idTimeZone come 30 ints: three for each weekday from Sunday to Saturday, then
        /// three for each of three holiday sets.
        /// </summary>
        abstract public bool SetTimeZone(string idTimeZone, int Sun1, int Sun2, int Sun3, int Mon1, int Mon2, int Mon3, int Tue1, int Tue2, int Tue3, int Wed1, int Wed2, int Wed3, int Thu1, int Thu2, int Thu3, int Fri1, int Fri2, int Fri3, int Sat1, int Sat2, int Sat3, int Hol1Time1, int Hol1Time2, int Hol1Time3, int Hol2Time1, int Hol2Time2, int Hol2Time3, int Hol3Time1, int Hol3Time2, int Hol3Time3);
        abstract public bool SetUserAuthorize(string idEmployee, string idTimeZone, int AuthorizeDoorId);
        abstract public bool SetEnrollData(int dwEnrollNumber, int dwBackupNumber, int dwMachinePrivilege, string dwEnrollData, int dwPassword, byte[] templateBytes, int versionFingerPrint);
        abstract public bool CheckConnection();
        /// <summary>
        /// Tag numbers are exchanged as strings in both directions. Their format is left to the
        /// implementation.
        /// </summary>
        abstract public string ReadTag();
        abstract public bool WriteTag(string tagNumber);
        abstract public byte[] StartEnrollWithReturn(int userId, int fingerID);
        abstract public string ReadCardWithReturn();
        abstract public string ReadSystemInfo();
        abstract public string ReadConfig();
        abstract public bool SetConfigurations(bool dhcp, bool useServer, bool syncTime, string ipAddress, string gateway, string subnetMask, string serverIP, string port);
        abstract public bool setInbioMultiCard(string index, string doorId, string group1, string group2, string group3, string group4, string group5);
        abstract public bool deleteInbioMultiCard(string index, string group);
        abstract public bool SetPalm(int machineNumber, int dwEnrollNumber, int index, string template);
        /// <summary>
        /// This is the only member with an out parameter. An override must assign strResult on
        /// every return path, failure included, or it will not compile.
        /// </summary>
        abstract public bool InbioData(int type, string tableName, string data, string filter, string options, out string strResult);
        #endregion Abstract Methods
    }
}
