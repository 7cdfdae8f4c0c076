//  File:       FeIscReaderTime.cs

#region Using directives


#endregion

namespace LORNEBEX
{
    public class FeIscReaderTime
    {
        private int timezone;
        private int century;
        private int year;
        private int month;
        private int day;
        private int hour;
        private int minute;
        /// <summary>
        /// Holds seconds and milliseconds together as one millisecond count, which GetTime splits
        /// with division and remainder by 1000; for example, 7045 means 7 seconds and 45
        /// milliseconds.
        /// </summary>
        private int mSecond;

        #region genereted properties
        public int Timezone
        {
            get { return timezone; }
            set { timezone = value; }
        }
        

        public int Year
        {
            get { return year; }
            set { year = value; }
        }
       

        public int Century
        {
            get { return century; }
            set { century = value; }
        }
       

        public int Month
        {
            get { return month; }
            set { month = value; }
        }
       

        public int Day
        {
            get { return day; }
            set { day = value; }
        }
       

        public int Hour
        {
            get { return hour; }
            set { hour = value; }
        }
       

        public int Minute
        {
            get { return minute; }
            set { minute = value; }
        }
       

        public int MilliSecond
        {
            get { return mSecond; }
            set { mSecond = value; }
        }

        #endregion		

        #region public functions

        /// <summary>
        /// Builds "hh:mm:ss.mmm" by left-padding each part with zeros; for example, hour 9, minute
        /// 5 and mSecond 7045 give "09:05:07.045".
        /// </summary>
        public string GetTime()
        {
            string h = hour.ToString(); if(h.Length == 1)  h = "0" + h;
            string m = minute.ToString(); if(m.Length == 1) m = "0" + m;
            int sec = mSecond/1000;
			string s = sec.ToString();
			if(s.Length == 1) s = "0" + s;
			int ms = mSecond%1000;
			string milli = ms.ToString();
			// Pads the milliseconds to three digits in two steps, so 5 becomes "005" and 45
			// becomes "045".
			if(milli.Length == 1) milli = "00" + milli;
			if(milli.Length == 2) milli = "0" + milli;
				return (h + ":" + m + ":" + s + "." + milli);
        }

        /// <summary>
        /// Builds "ccyy-mm-dd" from the century digits followed by the zero-padded year; for
        /// example, century 20, year 4, month 3 and day 9 give "2004-03-09".
        /// </summary>
        public string GetDate()
        {
            string d = day.ToString(); if(d.Length == 1)  d = "0" + d;
            string m = month.ToString(); if(m.Length == 1) m = "0" + m;
            string y = year.ToString(); if(y.Length == 1) y = "0" + y;
			// The century is not padded, so it is written exactly as stored.
			string c = century.ToString();
			return (c + y + "-" + m + "-" + d);
        }
        #endregion
    }
}
