/*
 * Plain data fields: totals in days, hours, seconds, plus day, hour, minute, second parts.
 */
namespace lib.utils
{
    public class MyTimeData
    {        
        public int TotalDay;        
        public int TotalHour;
        public int TotalSecond;
       
        public int Day;
        public int Hour;
        public int Minute;
        public int Second;
    }
}
