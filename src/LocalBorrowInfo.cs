/*
 * Read-only record of one borrowed licence: its name and the start and end of its borrowing
 * period, all set once through the constructor.
 */
using System;

namespace torneTec.SessionManagerGUI.LicBNotify
{
    public class LocalBorrowInfo
    {
        public LocalBorrowInfo(string licenseName, DateTime startDate, DateTime endDate)
        {
            this.LicenseName = licenseName;
            this.StartDate = startDate;
            this.EndDate = endDate;
        }

        public string LicenseName { get; private set; }

        public DateTime StartDate { get; private set; }

        public DateTime EndDate { get; private set; }
    }
}
