/*
 * Tests the time helpers: a manually driven clock that can be shifted, frozen and unfrozen, the
 * bases-age calculators that take "now" from such a clock, and invariant time formatting. The last
 * two tests build the clock frozen, so every read returns one instant and ages and formatted
 * strings can be compared exactly instead of within a tolerance.
 */
using System;
using System.Globalization;
using Enterprise.Common.Updater;
using Enterprise.Common.Utilities;
using Xunit;

namespace Enterprise.Common.Tests.Core
{
    public class TimeTests
    {
        [Fact]
        public void ManualDrivenCurrentTimeProvider_ShiftsFreezesAndUnfreezes()
        {
            var provider = new ManualDrivenCurrentTimeProvider();
            provider.ShiftTime(TimeSpan.FromDays(1));
            // The shifted clock is compared with the real clock read a moment later, so the range
            // of 23 to 25 hours absorbs the delay between the two reads around the one-day shift.
            Assert.InRange(provider.GetCurrentUtcTime() - DateTime.UtcNow, TimeSpan.FromHours(23), TimeSpan.FromHours(25));

            provider.FreezeTime();
            var frozen = provider.GetCurrentUtcTime();
            // Sleeping 20 ms gives a running clock time to move, so equality afterwards shows the
            // freeze holds.
            System.Threading.Thread.Sleep(20);
            Assert.Equal(frozen, provider.GetCurrentUtcTime());
            // The one-day shift also applies to any time passed in: 2000-01-01 becomes 2000-01-02.
            Assert.Equal(new DateTime(2000, 1, 2), provider.ToInternalTime(new DateTime(2000, 1, 1)));

            provider.UnfreezeTime();
            System.Threading.Thread.Sleep(20);
            Assert.True(provider.GetCurrentUtcTime() > frozen);
        }

        [Fact]
        public void BasesAgeStatusCalculator_TellsUpdateErrorOutdatedAndUpToDate()
        {
            var clock = new ManualDrivenCurrentTimeProvider(isTimeFrozen: true);
            var now = clock.GetCurrentUtcTime();
            var antivirus = BasesAgeStatusCalculator.CreateAntivirusBasesAgeCalculator(clock);
            var antispam = BasesAgeStatusCalculator.CreateAntispamBasesAgeCalculator(clock);

            Assert.Equal(BasesAgeStatus.UpdateError, antivirus.GetBasesAgeStatus(null));
            // The same two-day age is up to date for antivirus but outdated for antispam, so the
            // antispam limit is under two days. The antivirus limit lies above two days and at
            // most eight.
            Assert.Equal(BasesAgeStatus.UpToDate, antivirus.GetBasesAgeStatus(now.AddDays(-2)));
            Assert.Equal(BasesAgeStatus.Outdated, antispam.GetBasesAgeStatus(now.AddDays(-2)));
            Assert.Equal(BasesAgeStatus.Outdated, antivirus.GetBasesAgeStatus(now.AddDays(-8)));
            Assert.Equal(TimeSpan.FromHours(5), antivirus.GetDatabaseAge(now.AddHours(-5)));
            // A missing date gives TimeSpan.MaxValue instead of throwing, which is why the null
            // case above reports an update error.
            Assert.Equal(TimeSpan.MaxValue, antivirus.GetDatabaseAge(null));
        }

        [Fact]
        public void TimeFormattingUtils_FormatsInvariantly()
        {
            var clock = new ManualDrivenCurrentTimeProvider(isTimeFrozen: true);
            Assert.Equal(clock.GetCurrentUtcTime().ToString("G", CultureInfo.InvariantCulture), TimeFormattingUtils.GetIncidentUtcTime(clock));
            // 1.5 seconds is written as whole milliseconds, 1500, with no unit.
            Assert.Equal("1500", TimeFormattingUtils.FormatScanDurationForCsvLog(TimeSpan.FromSeconds(1.5)));
            // Seconds are dropped: 04:05:06 is shown as 04:05.
            Assert.Equal("01/02/2003 04:05", TimeFormattingUtils.FormatReportCreationTime(new DateTime(2003, 1, 2, 4, 5, 6), CultureInfo.InvariantCulture));
        }
    }
}
