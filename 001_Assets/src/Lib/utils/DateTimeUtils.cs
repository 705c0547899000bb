/*
 * Static date and time helpers for the game: Update refreshes cached Unix seconds and
 * milliseconds, while most other methods read the local clock through Now directly. Countdown
 * helpers turn second counts or end times into text, or into the shared mResult object, which each
 * GetCountDownByEndTime call overwrites. GetWeekDaysList builds and caches seven-column month
 * grids whose out-of-month cells hold numbers that GetRealTime maps back to real dates. Other
 * helpers convert between ticks, Unix timestamps and DateTime, and build relative labels from the
 * calendar-day distance that CheckSwitchedDay computes.
 */
using System;
using System.Collections.Generic;
using lib.config;
using lib.exportConfig;
using lib.resource.Data;

namespace lib.utils
{
	public class DateTimeUtils
	{
		/// <summary>
		/// Written only by Update, so it reads 0 until Update has run once; the same holds for
		/// m_iUnixMSecond.
		/// </summary>
		private static int m_iUnixSecond;
		private static long m_iUnixMSecond;

		public static int unix_s
		{
			get { return m_iUnixSecond; }
		}

		public static long unix_ms
		{
			get { return m_iUnixMSecond; }
		}

        public static int logicTime { get; set; }

        public static int displayTime { get; set; }

        #region//
        /// <summary>
        /// Indexed by (int)DayOfWeek, where Sunday is 0 and Saturday is 6.
        /// </summary>
        private static List<string> gWeekDayList = new List<string>()
		{
			"星期日",
			"星期一",
			"星期二",
			"星期三",
			"星期四",
			"星期五",
			"星期六"
		};

		/// <summary>
		/// A single instance returned by every GetCountDownByEndTime call, so a result kept from an
		/// earlier call changes on the next call.
		/// </summary>
		private static MyTimeData mResult = new MyTimeData();
		#endregion

		#region//常量
		/// <summary>
		/// A DateTime tick is 100 nanoseconds, giving 10,000 ticks per millisecond and 10,000,000
		/// per second.
		/// </summary>
		private static long MS_TO_TICK = 10000;
		private static long S_TO_TICK = 10000 * 1000;
		#endregion

		/// <summary>
		/// 每帧系统调用
		/// </summary>
		public static void Update()
		{
			Int64 retval = 0;
			var st = new DateTime();
			var t = DateTime.Now;
			st = t.ToUniversalTime();
			// Subtracts the Unix epoch's tick count and divides by 10,000 ticks per millisecond,
			// giving Unix milliseconds.
			retval = (st.Ticks - 621355968000000000) / 10000;
			m_iUnixMSecond = retval;
			// Whole seconds by truncation, e.g. 1,500,000,000,999 ms gives 1,500,000,000 s.
			m_iUnixSecond = (int)(m_iUnixMSecond / 1000);
		}

		/// <summary>
		/// 当前时间转List([0]:年[1]:月[2]:日[3]:时[4]:分[5]:秒)
		/// </summary>
		public static List<int> NowTimeToList()
		{
			List<int> resultList = TimeToList(DateTimeUtils.Now);
			return resultList;
		}

		/// <summary>
		/// 指定时间(文件时间)转List([0]:年[1]:月[2]:日[3]:时[4]:分[5]:秒)
		/// </summary>
		public static List<int> TimeToList(long _timeUtc)
		{
			// The value is read as a Windows file time and converted to a UTC DateTime, so the
			// listed fields are UTC, not local.
			List<int> resultList = TimeToList(DateTime.FromFileTimeUtc(_timeUtc));
			return resultList;
		}

		/// <summary>
		/// 当前时间转List([0]:年[1]:月[2]:日[3]:时[4]:分[5]:秒)
		/// </summary>
		public static List<int> TimeToList(DateTime _time)
		{
			List<int> resultList = new List<int>()
			{
				_time.Year,
				_time.Month,
				_time.Day,
				_time.Hour,
				_time.Minute,
				_time.Second,
			};
			return resultList;
		}

		#region//根据秒数 返回显示倒计时

		/// <summary>
		/// 根据秒数 返回显示倒计时
		/// </summary>
		public static string GetCountdownBySecond(int _time, bool _showHour = true)
		{
            string secondStr;
            string minuteStr;
            string hourStr;

			// With hours, e.g. 3725 s gives seconds "05", then 62 minutes gives "02", then 1 hour,
			// so "1:02:05"; hours are neither padded nor wrapped at 24.
			if (_showHour)
			{
				if (_time <= 0)
					return "0:00:00";
				secondStr = (_time % 60).ToString().PadLeft(2, '0');
				_time = _time / 60;
				minuteStr = (_time % 60).ToString().PadLeft(2, '0');
				_time = _time / 60;
				hourStr = _time.ToString();

				return hourStr + ":" + minuteStr + ":" + secondStr;
			}
			else
			{
				// Without hours the minutes are not wrapped, so 3725 s gives "62:05"; zero or
				// negative input gives "00:00".
				if (_time <= 0)
					return "00:00";
				secondStr = (_time % 60).ToString().PadLeft(2, '0');
				_time = _time / 60;
				minuteStr = (_time).ToString().PadLeft(2, '0');
				return minuteStr + ":" + secondStr;
			}
		}

		/// <summary>
		/// 根据时间戳返回倒计时
		/// </summary>
		/// <returns>The countdown by time stamp.</returns>
		/// <param name="_time">Time.</param>
		public static string GetCountdownByTimeStamp(int _time)
		{
			// Seconds left until the given Unix timestamp; a timestamp already past gives a
			// non-positive count and so "0:00:00".
			int passedTime = _time - GetUnixTimestamp();
			return GetCountdownBySecond(passedTime, true);
		}

		#endregion

		#region//根据结束时间返回距离结束时间的剩余时间

		/// <summary>
		/// 根据结束时间返回距离结束时间由天/时/分/秒组成的数组
		/// </summary>
		/// <returns>The count down by end time.</returns>
		/// <param name="_endTime">End time.</param>
		public static MyTimeData GetCountDownByEndTime(DateTime _endTime)
		{
			long endTick = _endTime.Ticks;
			// Both values are compared as raw ticks against local Now, so the Kind of _endTime is
			// not taken into account.
			long currentTick = DateTimeUtils.Now.Ticks;

			// Cleared before the early return, so an end time already reached yields all zeros.
			ClearTimeResult();

			if (currentTick >= endTick)
			{
				return mResult;
			}
			// Remaining ticks truncated to whole seconds.
			int cutDownSecond = TickToSecond(endTick - currentTick);

			// E.g. 90061 s: Second 1, then 1501 min gives Minute 1, then 25 h gives TotalHour 25
			// and Hour 1, then Day and TotalDay 1; days are not wrapped.
			mResult.TotalSecond = cutDownSecond;
			mResult.Second = cutDownSecond % 60;
			cutDownSecond = cutDownSecond / 60;
			mResult.Minute = cutDownSecond % 60;
			cutDownSecond = cutDownSecond / 60;
			mResult.TotalHour = cutDownSecond;
			mResult.Hour = cutDownSecond % 24;
			cutDownSecond = cutDownSecond / 24;
			mResult.TotalDay = cutDownSecond;
			mResult.Day = cutDownSecond;

			return mResult;
		}

		private static void ClearTimeResult()
		{
			mResult.Day = 0;
			mResult.Hour = 0;
			mResult.Minute = 0;
			mResult.Second = 0;
			mResult.TotalDay = 0;
			mResult.TotalHour = 0;
			mResult.TotalSecond = 0;
		}
		#endregion

		#region//取得当前时间戳返回当前时间信息
		public static long GetCurTime()
		{
			// Ticks of local time, the form that GetBriefTimeStr and GetDateTimeStr read back with
			// new DateTime(_tick).
			return Now.Ticks;
		}


		#endregion

		#region//生成自定义格式的时间字符串
		public static DateTime Now
		{
			get
			{
				return DateTime.Now;
			}
		}

		public static string GetCustomTimeStr()
		{
			DateTime t = DateTimeUtils.Now;
			// The date, a tab, then the weekday name from gWeekDayList.
			return t.ToString("yyyy年M月d日\t") + gWeekDayList[(int)DateTimeUtils.Now.DayOfWeek];
		}

		//根据星期返回文字
		public static string GetWeekStr(int _weekDay)
		{
			// Accepts 0 (Sunday) to 6; any other value makes the list indexer throw
			// ArgumentOutOfRangeException.
			return gWeekDayList[_weekDay];
		}

		public static string GetWeekStr(DateTime _time)
		{
			return gWeekDayList[(int)_time.DayOfWeek];
		}

		#endregion

		#region//转换方法
		public static long TickToMs(long _tick)
		{
			return _tick / MS_TO_TICK;
		}

		public static int TickToSecond(long _tick)
		{
			// Truncates toward zero, then casts to int.
			return (int)(_tick / S_TO_TICK);
		}

		public static long SecondToTick(int _second)
		{
			// The int is widened to long by the long constant, so large second counts do not
			// overflow int.
			return _second * S_TO_TICK;
		}

		public static long MsToTick(long _ms)
		{
			return _ms * MS_TO_TICK;
		}
		#endregion

		#region//获取日月年

		/// <summary>
		/// string转DateTime
		/// </summary>
		/// <returns>The time by str.</returns>
		/// <param name="_str">年/月/天</param>
		public static DateTime GetTimeByStr(string _str)
		{
			// Expects "year/month/day"; fewer than three parts throw IndexOutOfRangeException, and
			// non-numeric parts throw FormatException.
			string[] str = _str.Split('/');
			int year = Convert.ToInt32(str[0]);
			int month = Convert.ToInt32(str[1]);
			int day = Convert.ToInt32(str[2]);
			return new DateTime(year, month, day);
		}

		//获取一个月中的周数
		public static int GetWeekCount(int _year, int _month)
		{
			List<List<int>> list = GetWeekDaysList(_year, _month);
			return list.Count;
		}

		/// <summary>
		/// 获取一个月中某周的日期
		/// </summary>
		public static List<int> GetWeekDays(int _year, int _month, int _week)
		{
			List<List<int>> list = GetWeekDaysList(_year, _month);
			// _week is zero-based; an index past the last row gives null rather than throwing.
			if (list.Count > _week)
			{
				return list[_week];
			}
			return null;
		}

       
        /// <summary>
        /// Cache from year to month to week rows; the lists are returned directly, so a caller that
        /// edits them changes what later calls see.
        /// </summary>
        private static Dictionary<int, Dictionary<int, List<List<int>>>> g_weekDaysDic = new Dictionary<int, Dictionary<int, List<List<int>>>>();

        //获取一个月中每周的日期，显示方式为7天，5周
        public static bool AddPreWeek = false;
        public static bool AddNextWeek = false;

        public static List<List<int>> GetWeekDaysList(int _year, int _month)
		{
			if (!g_weekDaysDic.ContainsKey(_year))
			{
				g_weekDaysDic.Add(_year, new Dictionary<int, List<List<int>>>());
			}

			if (!g_weekDaysDic[_year].ContainsKey(_month))
			{
				g_weekDaysDic[_year].Add(_month, new List<List<int>>());
			}

			List<List<int>> result = g_weekDaysDic[_year][_month];

			// Built only the first time; an empty list means the month has not been computed yet.
			if (result.Count <= 0)
			{
				int daysCount = DateTime.DaysInMonth(_year, _month);
				List<int> weekList = null;

				for (int iDay = 1; iDay <= daysCount; ++iDay)
				{
					DateTime t = new DateTime(_year, _month, iDay);
					//星期几
					int index = Convert.ToInt32(t.DayOfWeek);
					// First row: the days before the 1st are padded with 0 and negative numbers,
					// e.g. a month starting on Wednesday (index 3) gives -2, -1, 0 before 1.
					if (weekList == null)
					{
						weekList = new List<int>();
						result.Add(weekList);
						//填充上周日期
						for (int i = 0; i < index; ++i)
							weekList.Add((iDay + i - index));

					}

					// Grows the row up to the weekday's column so the assignment below has a slot.
					while (weekList.Count <= index)
						weekList.Add(iDay);

					weekList[index] = iDay;
					// Saturday closes the row, so the next day starts a new one.
					if (index == 6)
						weekList = null;
				}

				//判断最后一周是否是当前月
				int preMonthCount = daysCount + 1; //下个月的日期接在本月天数之后
				// A row still open means the month ended before Saturday; it is filled with
				// daysCount+1 upward, e.g. a 30-day month ending on Thursday gets 31 and 32, which
				// GetRealTime maps into the next month.
				if (weekList != null)
				{
					while (weekList.Count < 7)
					{
						weekList.Add(preMonthCount);
						preMonthCount++;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Maps a grid cell value to a real date: values of 0 or less fall in the previous month,
		/// and values above the month's length fall in the next.
		/// </summary>
		public static DateTime GetRealTime(int _year, int _month, int _index)
		{
			int tempYear = _year;
			int tempMonth = _month;
			int tempIndex = _index;

			if (_index <= 0)
			{
				//加载上个月
				tempYear = _year;
				tempMonth = _month - 1;

				if (tempMonth < 1)
				{
					tempMonth = 12;
					tempYear = _year - 1;
				}
				int maxDay = DateTime.DaysInMonth(tempYear, tempMonth);
				// E.g. with a 30-day previous month, 0 gives day 30 and -2 gives day 28.
				tempIndex = _index + maxDay;
			}
			else
			{
				//获取月份天数
				int dayCount = DateTime.DaysInMonth(_year, _month);
				if (_index > dayCount)
				{
					// E.g. in a 30-day month, 32 gives day 2 of the next month; December rolls
					// over to January of the next year.
					tempIndex = _index - dayCount;
					tempMonth = _month + 1;

					if (tempMonth > 12)
					{
						tempYear = _year + 1;
						tempMonth = 1;
					}
				}
				else
				{
					tempIndex = _index;
				}
			}

			DateTime time = new DateTime(tempYear, tempMonth, tempIndex);
			return time;
		}
		#endregion

		#region//获取时间戳
		/// <summary>
		/// 将c# DateTime时间格式转换为Unix时间戳格式
		/// </summary>
		/// <param name="dateTime">时间</param>
		/// <returns>int</returns>
		public static int DateTimeToUnixTimestamp(DateTime dateTime)
		{
			Int64 retval = 0;
			var st = new DateTime();
			var t = dateTime;
			st = t.ToUniversalTime();
			// ToUniversalTime treats an Unspecified DateTime as local; the epoch tick count is
			// then subtracted and the result divided by 10,000,000 ticks per second before the
			// cast to int.
			retval = (st.Ticks - 621355968000000000) / 10000000;
			return (int)retval;
		}

		/// <summary>
		/// 从当前时间获得Unix时间戳格式(秒)
		/// </summary>
		public static int GetUnixTimestamp()
		{
			return DateTimeToUnixTimestamp(Now);
		}

		/// <summary>
		/// 将Unix时间戳格式(秒)转DateTime
		/// </summary>
		/// <param name="timestamp"></param>
		/// <returns></returns>
		public static DateTime UnixTimestampToDateTime(int timestamp)
		{
			var dtStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			var toNow = dtStart.AddSeconds(timestamp);
			// The result is local time, so the same-day check below uses the local calendar.
			toNow = toNow.ToLocalTime();
			return toNow;
		}

		/// <summary>
		/// 检测一个Unix时间戳是否跟当前时间在同一天
		/// </summary>
		/// <param name="timeStamp"></param>
		/// <returns></returns>
		public static bool CheckIsSameDayByUnixStamp(int timeStamp)
		{
			var dt = UnixTimestampToDateTime(timeStamp);
			// Same day means the same year and the same day of year in local time.
			if (dt.Year != Now.Year || dt.DayOfYear != Now.DayOfYear)
			{
				return false;
			}
			return true;
		}
		#endregion

		#region//根据时间戳返回格式化字符串

		/// <summary>
		/// 返回格式如：10:05
		/// </summary>
		public static string GetBriefTimeStr(long _tick)
		{
			// _tick is read as DateTime ticks of local time, as GetCurTime returns them.
			var t = new DateTime(_tick);
			DateTime timeNow = DateTimeUtils.Now;

			int iYear = timeNow.DayOfYear; //取年
			int time = t.DayOfYear;
			// Calendar-day difference of t minus now: positive in the future, negative in the
			// past.
			int day = CheckSwitchedDay(t.Ticks, DateTimeUtils.Now.Ticks);

			// Checked in order: today shows the time, tomorrow and yesterday show a word, other
			// dates show month and day when in the current year, and the full date otherwise.
			if (day == 0) //同一天
				return GetHourTimeStr(t);
			if (day == 1) //明天
				return "明天";

			if (day > 0 && DateTimeUtils.Now.Year == t.Year)
				return GetDateBriefTimeStr(t);

			if (day > 0)
				return GetYearBriefTimeStr(t);

			if (day == -1) //昨天
				return "昨天";

			if (DateTimeUtils.Now.Year == t.Year && day < 0)
				return GetDateBriefTimeStr(t);

			return GetYearBriefTimeStr(t);
		}

		/// <summary>
		/// 返回格式如：昨天 10:05
		/// </summary>
		public static string GetDateTimeStr(long _tick)
		{
			DateTime t = new DateTime(_tick);
			DateTime timeNow = DateTimeUtils.Now;

			int iYear = timeNow.DayOfYear; //取年
			int time = t.DayOfYear;
			int day = CheckSwitchedDay(t.Ticks, DateTimeUtils.Now.Ticks);

			if (day == 0) //同一天
				return GetHourTimeStr(t);
			if (day == 1) //明天
				return "明天" + "  " + GetHourTimeStr(t);

			if (day > 0 && DateTimeUtils.Now.Year == t.Year)
				return GetDateTimeStr(t);

			if (day > 0)
				return GetYearTimeStr(t);

			if (day == -1) //昨天
				return "昨天" + "  " + GetHourTimeStr(t);

			// Two to six days ago shows the weekday name from the current culture, followed by the
			// time.
			if (day > -7 && day < 0)
				return GetWeekTimeStr(t);

			if (DateTimeUtils.Now.Year == t.Year && day < 0)
				return GetDateTimeStr(t);

			return GetYearTimeStr(t);
		}

		/// <summary>
		/// Counts calendar days from _tick2 to _tick1, adding each whole year's length in between;
		/// when _tick1 is earlier it swaps the arguments and negates. E.g. day 2 of a year, against
		/// day 365 of a preceding 365-day year, gives 2 + 365 - 365 = 2.
		/// </summary>
		private static int CheckSwitchedDay(long _tick1, long _tick2)
		{
			if (_tick1 >= _tick2)
			{
				DateTime time1 = new DateTime(_tick1); //要计算的时间
				DateTime time2 = new DateTime(_tick2); //现在的时间

				int day1 = time1.DayOfYear;
				int day2 = time2.DayOfYear;
				for (int i = time2.Year; i < time1.Year; i++)
				{
					day1 += DateTime.IsLeapYear(i) ? 366 : 365;
				}
				int cutDay = day1 - day2;
				return cutDay;
			}

			return -1 * CheckSwitchedDay(_tick2, _tick1);
		}

		private static string GetHourTimeStr(DateTime _time)
		{
			// HH is the 24-hour clock.
			return _time.ToString("HH:mm");
		}

		private static string GetWeekTimeStr(DateTime _time)
		{
			return _time.ToString("dddd HH:mm");
		}

		private static string GetDateTimeStr(DateTime _time)
		{
			return _time.ToString("M月d日 HH:mm");
		}

		private static string GetYearTimeStr(DateTime _time)
		{
			return _time.ToString("yyyy年M月d日 HH:mm");
		}

		private static string GetDateBriefTimeStr(DateTime _time)
		{
			return _time.ToString("M月d日");
		}

		private static string GetYearBriefTimeStr(DateTime _time)
		{
			return _time.ToString("yyyy年M月d日");
		}

		#endregion
	}
}
