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
            if (a != null && a.Length > 0)
            {
                uVal = a[0];
            }
            else
            {
                uVal = __Usual._NIL;
            }
            // A numeric argument is treated as an OLE Automation date, where the whole part counts
            // days and the fraction is the time of day. When the argument is none of numeric, date
            // or string, including NIL, the field keeps default(DateTime).
            if (VulcanRTFuncs.Functions.IsNumeric(uVal))
            {
                dateTime = DateTime.FromOADate((Double)uVal);
            }
            else if (VulcanRTFuncs.Functions.IsDate(uVal))
            {
                dateTime = ((__VODate)uVal).ToDateTime();
            }
            else if (VulcanRTFuncs.Functions.IsString(uVal))
            {
                // Uses the current culture's date format, and an unparsable string throws
                // FormatException out of the constructor.
                dateTime = DateTime.Parse((String)uVal);
            }
            return;
        }

        /// <include file="RTComments.xml" path="Comments/SD/Method[@name='OleDateClass2_ToString'][1]/*" />
        virtual public String ToString(IFormatProvider provider)
        {
            String cRet;
            cRet = dateTime.ToString(provider);
            return cRet;
        }

        /// <include file="RTComments.xml" path="Comments/SD/Method[@name='OleDateClass2_ToString'][2]/*" />
        virtual public String ToString(String s, IFormatProvider fp)
        {
            String cRet;
            cRet = dateTime.ToString(s, fp);
            return cRet;
        }

        /// <include file="RTComments.xml" path="Comments/SD/Method_Inherited[@name='OleDateClass2_ToString']/*" />
        override public String ToString()
        {
            String cRet;
            cRet = dateTime.ToString();
            return cRet;
        }

        /// <include file="RTComments.xml" path="Comments/SD/Property[@name='OleDateClass2_DateVal']/*" />
        public __VODate DateVal
        {
            get
            {
                __VODate td;
                // The conversion to a date drops the time-of-day part.
                td = (__VODate)dateTime;
                return td;
            }
            set
            {
                DateTime dtOld;
                DateTime dtNew;
                dtOld = dateTime;
                dtNew = ((__VODate)value).ToDateTime();
                // Replaces only the calendar date and keeps the old hour, minute, second and
                // millisecond; assigning 2024-03-05 over 2020-01-01 10:30 gives 2024-03-05 10:30.
                dateTime = new DateTime(dtNew.Year, dtNew.Month, dtNew.Day, dtOld.Hour, dtOld.Minute, dtOld.Second, dtOld.Millisecond);
                return ;
            }
        }

        /// <include file="RTComments.xml" path="Comments/SD/Property[@name='OleDateClass2_TimeString']/*" />
        public String TimeString
        {
            get
            {
                String cRet;
                cRet = dateTime.TimeOfDay.ToString();
                return cRet;
            }
            set
            {
                TimeSpan ts;
                // TimeSpan.Parse throws on bad input, and the days part of the parsed value is
                // dropped; "1.02:00:00" sets 02:00.
                ts = TimeSpan.Parse(value);
                dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
            }
        }

        /// <include file="RTComments.xml" path="Comments/SD/Method[@name='OleDateClass2_AsString']/*" />
        public String AsString()
        {
            String cRet;
            cRet = dateTime.ToString();
            return cRet;
        }

        /// <include file="RTComments.xml" path="Comments/SD/Property[@name='OleDateClass2_DateTime']/*" />
        public DateTime DateTime
        {
            get
            {
                DateTime dtRet;
                dtRet = dateTime;
                return dtRet;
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
                Double tr8;
                // Time of day as a fraction of one day; 06:00 gives 0.25.
                tr8 = dateTime.TimeOfDay.TotalDays;
                return (__VOFloat)tr8;
            }
            set
            {
                TimeSpan ts;
                // Only the time of day is replaced and whole days are discarded, so 1.5 sets 12:00
                // on the current date.
                ts = TimeSpan.FromDays((Double)value);
                dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, ts.Hours, ts.Minutes, ts.Seconds, ts.Milliseconds);
                return ;
            }
        }

        /// <include file="RTComments.xml" path="Comments/SD/Method[@name='OleDateClass2_AsReal8']/*" />
        public Double AsReal8()
        {
            Double r8;
            r8 = dateTime.ToOADate();
            return r8;
        }
    }
}
