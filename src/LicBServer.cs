/*
 * Reads the local license borrowing state and copies each entry into a LocalBorrowInfo holding its
 * license name, start date and end date.
 */
using torneTec.SessionManagerGUI.LicBServerAccessor;
using torneTec.SessionManagerGUI.Logging;
using System.Collections.Generic;

namespace torneTec.SessionManagerGUI.LicBNotify
{
    class LicBServer
    {
        internal static bool GetLocalBorrowingInfo(out List<LocalBorrowInfo> infos)
        {
            bool result = false;

            // When Initialize fails, the method returns false with infos still null, and the using
            // block disposes the accessor in either case.
            infos = null;

            using (var allServers = new LicBorrowLifeAccessor())
            {
                if (allServers.Initialize())
                {
                    infos = new List<LocalBorrowInfo>();
                    foreach (var borrowInfo in allServers.GetLocalBorrowingState())
                    {
                        infos.Add(new LocalBorrowInfo(borrowInfo.LicenseName, borrowInfo.StartDate, borrowInfo.EndDate));
                    }
                    result = true;
                }
            }

            return result;
        }
    }
}
