// Stand-in for the licence servers' borrowing interface, which cannot be had here. It reads the
// local borrowing state from LicBorrowState.txt in the program's base directory, one borrowed
// license a line as "name;start;end" (yyyy-MM-dd, optionally followed by HH:mm). It grants, borrows
// and checks no licence: it only reports what the file lists.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace torneTec.SessionManagerGUI.LicBServerAccessor
{
    public class LicBorrowLifeAccessor : IDisposable
    {
        private const string StateFileName = "LicBorrowState.txt";
        private static readonly string[] DateFormats = { "yyyy-MM-dd", "yyyy-MM-dd HH:mm" };

        private readonly List<BorrowedLicense> licenses = new List<BorrowedLicense>();

        /// <summary>
        /// Returns false when the file is missing or a line does not parse; blank lines are skipped.
        /// </summary>
        public bool Initialize()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StateFileName);
            if (!File.Exists(path))
            {
                return false;
            }

            foreach (var line in File.ReadAllLines(path))
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }

                var fields = line.Split(';');
                DateTime startDate, endDate;
                if (fields.Length != 3
                    || !DateTime.TryParseExact(fields[1].Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out startDate)
                    || !DateTime.TryParseExact(fields[2].Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out endDate))
                {
                    return false;
                }

                this.licenses.Add(new BorrowedLicense { LicenseName = fields[0].Trim(), StartDate = startDate, EndDate = endDate });
            }

            return true;
        }

        public IEnumerable<BorrowedLicense> GetLocalBorrowingState()
        {
            return this.licenses;
        }

        /// <summary>
        /// Nothing is held open between calls, so there is nothing to free.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
