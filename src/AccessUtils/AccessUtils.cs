/*
 * Builds an empty DataTable with eleven typed columns that hold one user's stored data. Callers
 * fill its rows themselves.
 */
using System.Data;

namespace AccessUtils
{
    public static class AccessUtils
    {
        #region Methods
        // The user information that a device holds, one column for each value of SetCompleteUserInfo.
        public static DataTable GenerateUserInformationTable()
        {
            DataTable table = new DataTable();
            // The columns follow the parameter order of the longer SetCompleteUserInfo overload,
            // scheduleGroup included. A row's values can then be passed across in column order.
            table.Columns.Add("enrollNumber", typeof(int));
            table.Columns.Add("name", typeof(string));
            table.Columns.Add("password", typeof(int));
            table.Columns.Add("enabled", typeof(bool));
            table.Columns.Add("privilege", typeof(int));
            // This column is uint rather than int, to match the uint card number taken by
            // SetCompleteUserInfo.
            table.Columns.Add("RFIDCardnumber", typeof(uint));
            table.Columns.Add("numberOfFingers", typeof(int));
            table.Columns.Add("templates", typeof(byte[]));
            table.Columns.Add("rfidCustomID", typeof(int));
            table.Columns.Add("scheduleGroup", typeof(int));
            table.Columns.Add("faceTemplates", typeof(byte[]));
            return table;
        }
        #endregion Methods
    }
}
