/*
 * Classifies one borrowed license against a warning period in days, measured from a timestamp
 * passed in, and exposes its name, dates and remaining days for display. The flags are computed
 * once in the constructor and do not change afterwards.
 */
using System;

namespace torneTec.SessionManagerGUI.LicBNotify
{
    public class NotificationItem
    {
        private LocalBorrowInfo info;
        private int expirationWarningPeriod;
        private DateTime timeStampNow;

        public NotificationItem(LocalBorrowInfo info, int expirationWarningPeriod, DateTime timeStampNow)
        {
            this.info = info;
            this.expirationWarningPeriod = expirationWarningPeriod;
            this.timeStampNow = timeStampNow;

            ComputeExpirationAttributes();
        }

        private void ComputeExpirationAttributes()
        {
            this.IsNotificationIndicated = false;
            this.IsInExpirationWarningPeriod = false;
            this.IsExpired = false;

            // TotalDays keeps the fraction. With a period of 14, an end 10.5 days away sets the
            // notification and warning-period flags, an end at or before the timestamp sets the
            // notification and expired flags, and an end 20 days away sets none.
            var remainingDays = (info.EndDate - timeStampNow).TotalDays;

            if (remainingDays <= this.expirationWarningPeriod)
            {
                this.IsNotificationIndicated = true;

                if (remainingDays > 0)
                {
                    this.IsInExpirationWarningPeriod = true;
                }
                else
                {
                    this.IsExpired = true;
                }
            }
        }

        public string LicenseName
        {
            get
            {
                return this.info.LicenseName;
            }
        }

        public int RemainingDays
        {
            get
            {
                // The cast truncates toward zero, so 10.5 days shows as 10 and an end half a day
                // in the past shows as 0.
                return (int)(this.info.EndDate - timeStampNow).TotalDays;
            }
        }

        public string StartDate
        {
            get
            {
                return this.info.StartDate.ToShortDateString();
            }
        }

        public string EndDate
        {
            get
            {
                return this.info.EndDate.ToShortDateString();
            }
        }

        public bool IsNotificationIndicated { get; private set; }

        public bool IsInExpirationWarningPeriod { get; private set; }

        public bool IsExpired { get; private set; }
    }
}
