/*
 * Checks the path from the borrowing state file to notification items. GetLocalBorrowingInfo must
 * report the file's licences in file order and fail when there is no file. NotificationItem, built
 * with a 14-day warning period and a fixed current time, must classify expiry correctly at the
 * edges of that period.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace torneTec.SessionManagerGUI.LicBNotify.Tests
{
    // The tests of one class run one after another, so they can share the borrowing state file.
    public class BorrowingStateTests
    {
        private static readonly string StateFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LicBorrowState.txt");

        [Fact]
        public void BorrowedLicensesBecomeNotificationItems()
        {
            // The blank line is expected to be skipped, and the start dates appear both with and
            // without a time of day.
            File.WriteAllLines(StateFile, new[]
            {
                "Solver;2026-11-20;2026-12-16 12:00",
                "",
                "Viewer;2026-11-01 08:30;2026-12-12 12:00",
                "Mesher;2026-12-01;2027-01-22 12:00",
            });
            var now = new DateTime(2026, 12, 13, 12, 0, 0);

            List<LocalBorrowInfo> infos;
            Assert.True(LicBServer.GetLocalBorrowingInfo(out infos));
            var items = infos.ConvertAll(info => new NotificationItem(info, 14, now));

            Assert.Equal(new[] { "Solver", "Viewer", "Mesher" }, items.ConvertAll(item => item.LicenseName));
            Assert.Equal(new DateTime(2026, 11, 1, 8, 30, 0), infos[1].StartDate);
            // Solver ends 2026-12-16 12:00, exactly three days after now, which is inside the
            // 14-day period.
            Assert.True(items[0].IsInExpirationWarningPeriod);
            Assert.Equal(3, items[0].RemainingDays);
            // Viewer ended 2026-12-12 12:00, one day before now, so it counts as expired with -1
            // remaining days.
            Assert.True(items[1].IsExpired);
            Assert.Equal(-1, items[1].RemainingDays);
            // Mesher ends 2027-01-22 12:00: the 18 days left in December plus 22 in January make
            // 40, which is beyond 14, so no notification is given.
            Assert.False(items[2].IsNotificationIndicated);
            Assert.Equal(40, items[2].RemainingDays);
        }

        [Fact]
        public void MissingStateFileFailsWithoutInfos()
        {
            // File.Delete does not throw when the file is already absent, so this test works
            // whichever test ran before it.
            File.Delete(StateFile);

            List<LocalBorrowInfo> infos;
            Assert.False(LicBServer.GetLocalBorrowingInfo(out infos));
            Assert.Null(infos);
        }

        [Fact]
        public void NotificationRuleAtItsEdges()
        {
            var now = new DateTime(2026, 12, 13, 12, 0, 0);
            // Each item started 30 days ago and ends the given number of days after now, so only
            // the end date varies.
            Func<double, NotificationItem> endingIn = days => new NotificationItem(new LocalBorrowInfo("L", now.AddDays(-30), now.AddDays(days)), 14, now);

            var atPeriod = endingIn(14.0);
            Assert.True(atPeriod.IsNotificationIndicated);
            Assert.True(atPeriod.IsInExpirationWarningPeriod);

            // An end 0.2 days beyond the period already falls outside it.
            Assert.False(endingIn(14.2).IsNotificationIndicated);

            // An end exactly at now counts as expired and no longer as within the warning period.
            var atEnd = endingIn(0);
            Assert.True(atEnd.IsExpired);
            Assert.False(atEnd.IsInExpirationWarningPeriod);

            // Half a day left is still within the period and not expired, yet it reports 0
            // remaining days.
            var halfDay = endingIn(0.5);
            Assert.True(halfDay.IsInExpirationWarningPeriod);
            Assert.False(halfDay.IsExpired);
            Assert.Equal(0, halfDay.RemainingDays);
        }
    }
}
