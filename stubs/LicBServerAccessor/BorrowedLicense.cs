// Part of the stand-in for the licence servers' borrowing interface: one license listed in
// LicBorrowState.txt.
using System;

namespace torneTec.SessionManagerGUI.LicBServerAccessor
{
    public class BorrowedLicense
    {
        public string LicenseName { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }
    }
}
