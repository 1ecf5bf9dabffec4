/*
 * Checks the date and time functions against a fixed date, 5 March 2024. Date format, century,
 * epoch and AM/PM are global settings, so each test that changes one saves it first and restores
 * it in finally. The class joins the Settings collection, so xUnit does not run it in parallel
 * with other classes that share that state.
 */
using System;
using Vulcan;
using Xunit;
using F = VulcanRTFuncs.Functions;

[Collection("Settings")]
public class DateTests
{
    static readonly __VODate March5 = F.ConDate(2024, 3, 5);

    [Fact]
    public void CToDAndDToCFollowDateFormatAndCentury()
    {
        string format = F.GetDateFormat();
        bool century = F.SetCentury();
        try
        {
            F.SetDateFormat("mm/dd/yy");
            Assert.Equal("03/05/24", F.DToC(March5));
            // An empty date prints as blanks in the shape of the format.
            Assert.Equal("  /  /  ", F.DToC(new __VODate()));
            F.SetCentury(true);
            // Turning century on widens the year in the format itself to YYYY and upper-cases the
            // format.
            Assert.Equal("MM/DD/YYYY", F.GetDateFormat());
            Assert.Equal("03/05/2024", F.DToC(March5));
            Assert.Equal("20240305", F.DToS(F.CToD("03/05/2024")));
            F.SetDateFormat("dd.mm.yyyy");
            Assert.Equal("05.03.2024", F.DToC(March5));
            Assert.Equal("20240305", F.DToS(F.CToD("05.03.2024")));
            F.SetDateFormat("yyyy-mm-dd");
            Assert.Equal("2024-03-05", F.DToC(March5));
            F.SetCentury(false);
            // Turning century off brings back a two-digit year even though the format was set with
            // yyyy.
            Assert.Equal("24-03-05", F.DToC(March5));
            F.SetDateFormat("mm/dd/yy");
            // Month 13, 30 February and empty text all give an empty date rather than an error.
            Assert.True(F.CToD("13/05/24").IsEmpty);
            Assert.True(F.CToD("02/30/24").IsEmpty);
            Assert.True(F.CToD("").IsEmpty);
        }
        finally
        {
            F.SetDateFormat(format);
            F.SetCentury(century);
        }
    }

    [Fact]
    public void SetEpochPicksTheCentury()
    {
        string format = F.GetDateFormat();
        uint epoch = F.SetEpoch();
        try
        {
            F.SetDateFormat("dd/mm/yy");
            // With epoch 1950, two-digit years 50 to 99 fall in 1950 to 1999 and 00 to 49 in 2000
            // to 2049, so 49 becomes 2049 and 50 becomes 1950.
            F.SetEpoch(1950);
            Assert.Equal("20490305", F.DToS(F.CToD("05/03/49")));
            Assert.Equal("19500305", F.DToS(F.CToD("05/03/50")));
            // With epoch 1900 the same 49 falls in 1949.
            F.SetEpoch(1900);
            Assert.Equal("19490305", F.DToS(F.CToD("05/03/49")));
        }
        finally
        {
            F.SetDateFormat(format);
            F.SetEpoch(epoch);
        }
    }

    [Fact]
    public void DToSAndSToD()
    {
        Assert.Equal("20240305", F.DToS(March5));
        Assert.Equal("20240305", F.DToS(F.SToD("20240305")));
        // An empty date gives eight blanks, keeping the fixed length.
        Assert.Equal("        ", F.DToS(new __VODate()));
        Assert.True(F.SToD("").IsEmpty);
        // Seven digits do not make a date, so the result is empty.
        Assert.True(F.SToD("2024030").IsEmpty);
    }

    [Fact]
    public void DateParts()
    {
        Assert.Equal(2024u, F.Year(March5));
        Assert.Equal(3u, F.Month(March5));
        Assert.Equal(5u, F.Day(March5));
        // Sunday is 1 and Saturday 7, so Tuesday 5 March is 3.
        Assert.Equal(3u, F.DoW(March5));
        Assert.Equal(1u, F.DoW(F.ConDate(2024, 3, 3)));
        Assert.Equal(7u, F.DoW(F.ConDate(2024, 3, 9)));
        Assert.Equal("March", F.CMonth(March5));
        Assert.Equal("Tuesday", F.CDoW(March5));
        var empty = new __VODate();
        Assert.Equal(0u, F.Year(empty));
        Assert.Equal(0u, F.DoW(empty));
        // An empty date gives 0 for numbers and "" for names.
        Assert.Equal("", F.CDoW(empty));
        Assert.Equal("", F.CMonth(empty));
    }

    [Fact]
    public void DateArithmetic()
    {
        __Usual d = March5;
        // Adding days through __Usual crosses month ends: 5 March + 30 is 4 April, and 5 March - 5
        // lands on 29 February of leap year 2024.
        Assert.Equal("20240404", F.DToS((__VODate)(d + 30)));
        Assert.Equal("20240229", F.DToS((__VODate)(d - 5)));
        // The difference is 366 days because the span contains 29 February 2024.
        Assert.Equal(366, (int)(d - F.ConDate(2023, 3, 5)));
        Assert.Equal("20240404", F.DToS(March5 + 30));
        Assert.Equal(366, March5 - F.ConDate(2023, 3, 5));
        Assert.True(March5 < F.ConDate(2025, 1, 1));
    }

    [Fact]
    public void TimeSecsTStringElapTime()
    {
        string now = F.Time();
        Assert.Matches("^[0-2][0-9]:[0-5][0-9]:[0-5][0-9]$", now);
        Assert.InRange(F.Secs(now), 0u, 86399u);
        Assert.Equal(3723u, F.Secs("01:02:03"));
        Assert.Equal("01:02:03", F.TString(3723u));
        // 90000 seconds is 25 hours, shown as 01:00:00 because the hours wrap at 24.
        Assert.Equal("01:00:00", F.TString(90000u));
        // 3723.6 seconds rounds up to 3724, shown as 01:02:04.
        Assert.Equal("01:02:04", F.TString(3723.6));
        // ElapTime wraps past midnight: 23:00:00 to 01:30:15 is 2 hours, 30 minutes and 15
        // seconds.
        Assert.Equal("02:30:15", F.ElapTime("23:00:00", "01:30:15"));
        Assert.Equal("01:30:15", F.ElapTime("01:00:00", "02:30:15"));
        bool ampm = F.SetAMPM();
        try
        {
            F.SetAMPM(true);
            // 46800 seconds is 13:00, so 13:05 shows as 01:05:00 PM, and 300 seconds after
            // midnight shows as 12:05:00 AM.
            Assert.Equal("01:05:00 PM", F.TString(46800u + 300u));
            Assert.Equal("12:05:00 AM", F.TString(300u));
        }
        finally
        {
            F.SetAMPM(ampm);
        }
    }
}
