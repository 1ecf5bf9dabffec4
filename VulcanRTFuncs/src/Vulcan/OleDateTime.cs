/*
 * Wraps a DateTime that can be built from an OLE Automation number, a __VODate or a date string.
 * Callers can read or replace its date part and its time part separately. The date setter keeps
 * the current time of day and the time setters keep the current calendar date, each rebuilding the
 * DateTime at millisecond precision. AsReal8 converts the value back to the OLE Automation number.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime;

namespace Vulcan
{

    /// <include file="ClassLibrary/OleDateClass/OLEDATETIME.xml" path="Members/DateTime/*" />
    public class OleDateTime
    {
        protected DateTime dateTime;
 
        /// <include file="RTComments.xml" path="Comments/SD/Method[@name='OleDateClass2_DateTime']/*" />
        [Vulcan.Internal.ClipperCallingConvention(new string[] { "uDate" })]
        public OleDateTime(params __Usual[] a)
        {
            __Usual uVal;
            // Only the first argument is used; a value that is not numeric, date or string matches
            // no branch below and leaves dateTime at DateTime.MinValue.
            if (a != null && a.Length > 0)
            {
                uVal = a[0];
            }
            else
            {
                uVal = __Usual._NIL;
            }
            if (VulcanRTFuncs.Functions.IsNumeric(uVal))
            {
                // OLE Automation dates count days from 30 December 1899, with the fraction as the
                // time of day: 1.5 gives 31 December 1899 12:00.
                dateTime = DateTime.FromOADate((Double)uVal);
            }
            else if (VulcanRTFuncs.Functions.IsDate(uVal))
            {
                dateTime = ((__VODate)uVal).ToDateTime();
            }
            else if (VulcanRTFuncs.Functions.IsString(uVal))
            {
                // Parsed with the current culture; text it cannot read throws FormatException out
                // of the constructor.
                dateTime = DateTime.Parse((String)uVal);
            }
            return;
        }

        /// <include file="RTComments.xml" path="Comments/SD/Method[@name='OleDateClass2_ToString'][1]/*" />
        virtual public String ToString(IFormatProvider provider)
        {
            return dateTime.ToString(provider);
        }

        /// <include file="RTComments.xml" path="Comments/SD/Method[@name='OleDateClass2_ToString'][2]/*" />
        virtual public String ToString(String s, IFormatProvider fp)
        {
            return dateTime.ToString(s, fp);
        }

        /// <include file="RTComments.xml" path="Comments/SD/Method_Inherited[@name='OleDateClass2_ToString']/*" />
        override public String ToString()
        {
            return dateTime.ToString();
        }

        /// <include file="RTComments.xml" path="Comments/SD/Property[@name='OleDateClass2_DateVal']/*" />
        public __VODate DateVal
        {
            get
            {
                return (__VODate)dateTime;
            }
            set
            {
                DateTime dtOld;
                DateTime dtNew;
                dtOld = dateTime;
                dtNew = ((__VODate)value).ToDateTime();
                // Takes year, month and day from the new date and hours through milliseconds from
                // the old value; ticks below a millisecond are lost.
                dateTime = new DateTime(dtNew.Year, dtNew.Month, dtNew.Day, dtOld.Hour, dtOld.Minute, dtOld.Second, dtOld.Millisecond);
                return ;
            }
        }

        /// <include file="RTComments.xml" path="Comments/SD/Property[@name='OleDateClass2_TimeString']/*" />
        public String TimeString
        {
            get
            {
                // TimeOfDay formats as hh:mm:ss, with a fraction added only when there are
                // sub-second ticks.
                return dateTime.TimeOfDay.ToString();
            }
            set
            {
                TimeSpan ts;
                ts = TimeSpan.Parse(value);
                // Only the hours, minutes, seconds and milliseconds of the parsed span are used,
                // so a days part is dropped: "1.02:03:04" sets 02:03:04.
                dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
            }
        }

        /// <include file="RTComments.xml" path="Comments/SD/Method[@name='OleDateClass2_AsString']/*" />
        public String AsString()
        {
            return dateTime.ToString();
        }

        /// <include file="RTComments.xml" path="Comments/SD/Property[@name='OleDateClass2_DateTime']/*" />
        public DateTime DateTime
        {
            get
            {
                return dateTime;
            }
            set
            {
                dateTime = value;
            }
        }

        /// <include file="RTComments.xml" path="Comments/SD/Property[@name='OleDateClass2_TimeVal']/*" />
        public __VOFloat TimeVal
        {
            get
            {
                // Fraction of a day: 12:00 gives 0.5 and 18:00 gives 0.75.
                return (__VOFloat)dateTime.TimeOfDay.TotalDays;
            }
            set
            {
                TimeSpan ts;
                ts = TimeSpan.FromDays((Double)value);
                // Whole days in the value are ignored because only the time components of ts are
                // copied, so 1.25 sets 06:00 just as 0.25 does.
                dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
                return ;
            }
        }

        /// <include file="RTComments.xml" path="Comments/SD/Method[@name='OleDateClass2_AsReal8']/*" />
        public Double AsReal8()
        {
            // Inverse of the numeric constructor path, so the date and the time come back as one
            // double.
            return dateTime.ToOADate();
        }
    }
}
