/*
 * Reads one task schedule from an XML node and answers two questions for its caller: how many
 * milliseconds to wait before the next check, and whether now is a scheduled run. The constructor
 * copies each relevant element into properties whose setters check ranges and keep the schedule
 * kinds mutually exclusive. GetIntervalTimes and IsScheduledTime dispatch on the active kind to
 * private helpers. Each helper parses StartDateTime and compares it with the local clock. Values
 * are stored as strings and parsed with the current culture each time they are used.
 */
using System;
using System.Xml.XPath;
using System.Xml;
using System.Security.Permissions;
using System.Globalization;

namespace TaskService
{
	public class Schedule
	{
		/// <summary>
		/// Flags grouped by exclusive choice: daily, weekly or monthly; minutes or days within
		/// daily; day of month or week plus weekday within monthly. The property setters keep at
		/// most one flag true in each group.
		/// </summary>
		private bool bDaily, bWeekly, bMonthly;
		private bool bDailyIntervalMinute, bDailyIntervalDay;
		private bool bMonthlyIntervalDay, bMonthlyIntervalWeek;
		/// <summary>
		/// Start and end are kept as text and parsed by DateTime.Parse on each use, so an
		/// unparsable date throws from the later call, not from the constructor.
		/// </summary>
		private string startDateTime, endDateTime;
		private string dailyIntervalMinutes, dailyIntervalDays;
		/// <summary>
		/// WeeklyWeekDay holds a comma-separated list of DayOfWeek numbers, where Sunday is 0 and
		/// Saturday is 6.
		/// </summary>
		private string weeklyIntervalWeeks, weeklyDayOfWeek;
		/// <summary>
		/// Day of month and month of year are comma lists checked by HasValue; week of month and
		/// monthly weekday are single integers.
		/// </summary>
		private string monthlyDayOfMonth, monthlyWeekOfMonth, monthlyDayOfWeek, monthlyMonthOfYear;

		private XmlNode scheduleNode;

		/// <summary>
		/// All parsing happens here. A missing element or an invalid value throws from the
		/// constructor, so any constructed Schedule has a non-blank start.
		/// </summary>
		public Schedule(XmlNode schedule)
		{
			this.scheduleNode = schedule;
			this.Initial();
			
		}

		/// <summary>
		/// Flags are loaded first, then values. No SelectSingleNode result is null-checked before
		/// use, so a missing element or status attribute that gets read ends in a
		/// NullReferenceException.
		/// </summary>
		private void Initial()
		{
			XmlNode dailyScheduleNode = this.scheduleNode.SelectSingleNode(".//DailySchedule");
			XmlNode weeklyScheduleNode = this.scheduleNode.SelectSingleNode(".//WeeklySchedule");
			XmlNode monthlyScheduleNode = this.scheduleNode.SelectSingleNode(".//MonthlySchedule");
			XmlNode dailyIntervalMinutesNode = this.scheduleNode.SelectSingleNode(".//DailySchedule/IntervalMinutes");
			XmlNode dailyIntervalDaysNode = this.scheduleNode.SelectSingleNode(".//DailySchedule/IntervalDays");
			XmlNode monthlyIntervalDaysNode = this.scheduleNode.SelectSingleNode(".//MonthlySchedule/IntervalDays");
			XmlNode monthlyIntervalWeeksNode = scheduleNode.SelectSingleNode(".//MonthlySchedule/IntervalWeeks");

			// A status of "A" marks the active choice, compared after upper-casing and trimming so
			// " a " also matches. The else-if chain lets the first active kind win in the order
			// daily, weekly, monthly. Later status attributes are then never read, and if none is
			// active all three flags stay false.
			if(dailyScheduleNode.Attributes.GetNamedItem("status").Value.ToUpper(CultureInfo.CurrentCulture).Trim() == "A")
			{
				this.IsDaily = true;
			}
			else if(weeklyScheduleNode.Attributes.GetNamedItem("status").Value.ToUpper(CultureInfo.CurrentCulture).Trim() == "A")
			{
				this.IsWeekly = true;
			}
			else if(monthlyScheduleNode.Attributes.GetNamedItem("status").Value.ToUpper(CultureInfo.CurrentCulture).Trim() == "A")
			{
				this.IsMonthly = true;
			}

			// The daily and monthly sub-mode statuses are read whatever the active kind, so both
			// elements need a status attribute.
			if(dailyIntervalMinutesNode.Attributes.GetNamedItem("status").Value.ToUpper(CultureInfo.CurrentCulture).Trim() == "A")
			{
				this.IsMinuteOfDaily = true;
			}
			else if(dailyIntervalDaysNode.Attributes.GetNamedItem("status").Value.ToUpper(CultureInfo.CurrentCulture).Trim() == "A")
			{
				this.IsDayOfDaily = true;
			}

			if(monthlyIntervalDaysNode.Attributes.GetNamedItem("status").Value.ToUpper(CultureInfo.CurrentCulture).Trim() == "A")
			{
				this.IsDayOfMonth = true;
			}
			else if(monthlyIntervalWeeksNode.Attributes.GetNamedItem("status").Value.ToUpper(CultureInfo.CurrentCulture).Trim() == "A")
			{
				this.IsWeekDayOfMonth = true;
			}

			// StartDateTime's setter throws on blank text, so the remaining fields are loaded only
			// when a start is given.
			this.StartDateTime = scheduleNode.SelectSingleNode(".//StartDateTime").InnerText;
			this.EndDateTime = scheduleNode.SelectSingleNode(".//EndDateTime").InnerText;

			// These setters range-check any non-blank value whatever kind is active. An
			// out-of-range daily interval therefore fails construction even for a weekly schedule.
			this.DailyIntervalMinutes = scheduleNode.SelectSingleNode(".//DailySchedule/IntervalMinutes").InnerText;
			this.DailyIntervalDays = scheduleNode.SelectSingleNode(".//DailySchedule/IntervalDays").InnerText;

			this.WeeklyIntervalWeeks = scheduleNode.SelectSingleNode(".//WeeklySchedule/IntervalWeeks").InnerText;
			this.WeeklyWeekDay = scheduleNode.SelectSingleNode(".//WeeklySchedule/DayOfWeek").InnerText;

			this.MonthlyDayOfMonth = scheduleNode.SelectSingleNode(".//MonthlySchedule/IntervalDays/DayOfMonth").InnerText;
			this.MonthlyWeekOfMonth = scheduleNode.SelectSingleNode(".//MonthlySchedule/IntervalWeeks/WeekOfMonth").InnerText;
			this.MonthlyWeekDay = scheduleNode.SelectSingleNode(".//MonthlySchedule/IntervalWeeks/DayOfWeek").InnerText;
			this.MonthlyMonthOfYear = scheduleNode.SelectSingleNode(".//MonthlySchedule/MonthOfYear").InnerText;
		}

		/// <summary>
		/// Setting true clears the other two kinds through their setters. Those calls pass false,
		/// so their own clearing branch does not run and the calls do not recurse. Setting false
		/// leaves the others alone, so all three can be false.
		/// </summary>
		public bool IsDaily
		{
			get{return this.bDaily;}
			set
			{
				this.bDaily = value;
				if(this.bDaily == true)
				{
					this.IsWeekly = false;
					this.IsMonthly = false;
				}
			}
		}
		public bool IsWeekly
		{
			get{return this.bWeekly;}
			set
			{
				this.bWeekly = value;
				if(this.bWeekly == true)
				{
					this.IsDaily = false;
					this.IsMonthly = false;
				}
			}
		}
		public bool IsMonthly
		{
			get{return this.bMonthly;}
			set
			{
				this.bMonthly = value;
				if(this.bMonthly == true)
				{
					this.IsDaily = false;
					this.IsWeekly = false;
				}
			}
		}

		public bool IsMinuteOfDaily
		{
			get{return this.bDailyIntervalMinute;}
			set
			{
				this.bDailyIntervalMinute = value;
				if(this.bDailyIntervalMinute == true)
				{
					this.IsDayOfDaily = false;
				}
			}
		}
		public bool IsDayOfDaily
		{
			get{return this.bDailyIntervalDay;}
			set
			{
				this.bDailyIntervalDay = value;
				if(this.bDailyIntervalDay == true)
				{
					this.IsMinuteOfDaily = false;
				}
			}
		}

		public bool IsDayOfMonth
		{
			get{return this.bMonthlyIntervalDay;}
			set
			{
				this.bMonthlyIntervalDay = value;
				if(this.bMonthlyIntervalDay == true)
				{
					this.IsWeekDayOfMonth = false;
				}
			}
		}
		public bool IsWeekDayOfMonth
		{
			get{return this.bMonthlyIntervalWeek;}
			set
			{
				this.bMonthlyIntervalWeek = value;
				if(this.bMonthlyIntervalWeek == true)
				{
					this.IsDayOfMonth = false;
				}
			}
		}

		public string StartDateTime
		{
			get{return this.startDateTime;}
			set
			{
				// Blank or whitespace-only text is rejected here; a text that cannot be parsed as
				// a date is only caught later by DateTime.Parse.
				if(value == null || value.Trim() == "")
				{
					throw new TaskServiceException("Start Time can not be null.");
				}
				this.startDateTime = value;
			}
		}

		public string EndDateTime
		{
			get{return this.endDateTime;}
			set
			{
				// No check here; a blank end means IsEndTime always returns false.
				this.endDateTime = value;
			}
		}

		public string DailyIntervalMinutes
		{
			get{return this.dailyIntervalMinutes;}
			set
			{
				if(value != null && value.Trim() != "")
				{
					// Non-numeric text makes int.Parse throw FormatException before the range
					// test; 1439 is one minute short of 24 hours.
					if(int.Parse(value, CultureInfo.CurrentCulture) < 1 || int.Parse(value, CultureInfo.CurrentCulture) > 1439)
					{
						throw new TaskServiceException("Daily minutes '" + value + "' is out of the range: 1 <= minutes <= 1439.");
					}
				}
				this.dailyIntervalMinutes = value;
			}
		}
		public string DailyIntervalDays
		{
			get{return this.dailyIntervalDays;}
			set
			{
				if(value != null && value.Trim() != "")
				{
					// Blank text passes here; IsDailyScheduledTime rejects it only when day mode
					// needs the value.
					if(int.Parse(value, CultureInfo.CurrentCulture) < 1 || int.Parse(value, CultureInfo.CurrentCulture) > 365)
					{
						throw new TaskServiceException("Daily days '" + value + "' is out of the range: 1 <= days <= 365.");
					}
				}
				this.dailyIntervalDays = value;
			}
		}

		public string WeeklyIntervalWeeks
		{
			get{return this.weeklyIntervalWeeks;}
			set
			{
				if(value != null && value.Trim() != "")
				{
					// As with the other intervals, blank text is accepted here and checked only
					// when a weekly run is evaluated.
					if(int.Parse(value, CultureInfo.CurrentCulture) < 1 || int.Parse(value, CultureInfo.CurrentCulture) > 52)
					{
						throw new TaskServiceException("Weekly weeks '" + value + "' is out of the range: 1 <= weeks <= 52.");
					}
				}
				this.weeklyIntervalWeeks = value;
			}
		}
		public string WeeklyWeekDay
		{
			get{return this.weeklyDayOfWeek;}
			set
			{
				// Stored unchecked; HasValue parses each comma item when the weekly check runs.
				this.weeklyDayOfWeek = value;
			}
		}

		public string MonthlyDayOfMonth
		{
			get{return this.monthlyDayOfMonth;}
			set
			{
				this.monthlyDayOfMonth = value;
			}
		}
		public string MonthlyWeekOfMonth
		{
			get{return this.monthlyWeekOfMonth;}
			set
			{
				this.monthlyWeekOfMonth = value;
			}
		}
		public string MonthlyWeekDay
		{
			get{return this.monthlyDayOfWeek;}
			set
			{
				this.monthlyDayOfWeek = value;
			}
		}
		public string MonthlyMonthOfYear
		{
			get{return this.monthlyMonthOfYear;}
			set
			{
				this.monthlyMonthOfYear = value;
			}
		}

		/// <summary>
		/// Returns true once the local clock reaches the start. Blank text returns false, though
		/// the setter already rejects blank starts.
		/// </summary>
		public bool IsStartTime()
		{
			if(this.startDateTime == null || this.startDateTime.Trim() == "")
			{
				return false;
			}
			
			// Sep 19 2005 12:00:00 AM,   2005-10-19T10:10:11-08:00
			DateTime dtStart = DateTime.Parse(startDateTime, CultureInfo.CurrentCulture);
			// DateTime.Parse converts a start that carries an offset to local time, so the
			// comparison is made in local time.
			if(DateTime.Now >= dtStart)
			{	
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// A blank end returns false, so a schedule without an end date never expires.
		/// </summary>
		public bool IsEndTime()
		{
			if(this.endDateTime == null || this.endDateTime.Trim() == "")
			{
				return false;
			}

			DateTime dtEnd = DateTime.Parse(endDateTime, CultureInfo.CurrentCulture);
			if(DateTime.Now >= dtEnd)
			{			
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the wait in milliseconds for the active kind, or -1 when no kind is active.
		/// </summary>
		public double GetIntervalTimes()
		{
			if(this.IsDaily)
			{
				return GetDailyIntervalTime();
			}
			else if(this.IsWeekly)
			{
				return GetWeeklyIntervalTime();
			}
			else if(this.IsMonthly)
			{
				return GetMonthlyIntervalTime();
			}
			return -1;
		}
		/// <summary>
		/// Returns false when no kind is active.
		/// </summary>
		public bool IsScheduledTime()
		{
			if(this.IsDaily)
			{
				return IsDailyScheduledTime();
			}
			else if(this.IsWeekly)
			{
				return IsWeeklyScheduledTime();
			}
			else if(this.IsMonthly)
			{
				return IsMonthlyScheduledTime();
			}
			return false;
		}

		/// <summary>
		/// Before the start, the wait is simply the time left until it. After the start, minute
		/// mode waits for the next multiple of the interval counted from the start. Day mode waits
		/// for the next occurrence of the start's time of day. It returns -1 when neither sub-mode
		/// is set.
		/// </summary>
		private double GetDailyIntervalTime()
		{
			double d = -1;
			DateTime dtStart = DateTime.Parse(startDateTime, CultureInfo.CurrentCulture);
			if(IsStartTime() == false)
			{	
				TimeSpan ts = dtStart.Subtract(DateTime.Now);
				d = ts.TotalMilliseconds;
			}
			else
			{				
				if(this.IsMinuteOfDaily)
				{
					if(this.DailyIntervalMinutes == null || this.DailyIntervalMinutes.Trim() == "")
					{
						throw new TaskServiceException("The Interval minutes for daily schedule can not be null.");
					}
					// compare the time difference serveral 1/1000 seconds
					int intervalMinutes = int.Parse(this.DailyIntervalMinutes, CultureInfo.CurrentCulture);
					TimeSpan ts = DateTime.Now.Subtract(dtStart);
					
					// Example: 15 minutes gives d = 900000. With 20 minutes elapsed since the
					// start, 1200000 % 900000 = 300000, so the wait is 600000 ms, landing on the
					// 30-minute mark.
					d = intervalMinutes*60*1000;
					double d1 = d;
					d = d - (ts.TotalMilliseconds % d);

					d = (d > d1) ? d-d1 : d;
				}
				else if(this.IsDayOfDaily)
				{
					TimeSpan ts1 = dtStart.TimeOfDay;					
					TimeSpan ts2 = DateTime.Now.TimeOfDay;
					// Example with a start time of 10:00: at 09:30 the wait is 30 minutes; at
					// 11:00 it is 24 hours minus 1 hour, so 23 hours.
					if(ts2 >= ts1)
					{
						d = 24*3600*1000 - ts2.Subtract(ts1).TotalMilliseconds;
					}
					else
					{
						d = ts1.Subtract(ts2).TotalMilliseconds;
					}
				}
				
			}
			return d;
		}
		/// <summary>
		/// Weekly timing only wakes once a day at the start's time of day; IsWeeklyScheduledTime
		/// decides which of those wakes actually run.
		/// </summary>
		private double GetWeeklyIntervalTime()
		{
			double d = -1;
			DateTime dtStart = DateTime.Parse(startDateTime, CultureInfo.CurrentCulture);
			if(IsStartTime() == false)
			{	
				TimeSpan ts = dtStart.Subtract(DateTime.Now);
				d = ts.TotalMilliseconds;
			}
			else
			{				
				TimeSpan ts1 = dtStart.TimeOfDay;					
				TimeSpan ts2 = DateTime.Now.TimeOfDay;

				if(ts2 >= ts1)
				{
					d = 24*3600*1000 - ts2.Subtract(ts1).TotalMilliseconds;
				}
				else
				{
					d = ts1.Subtract(ts2).TotalMilliseconds;
				}
			}
			return d;
		}
		/// <summary>
		/// Same calculation as the weekly one: a daily wake at the start's time of day. The month,
		/// day and week filters are applied by IsMonthlyScheduledTime.
		/// </summary>
		private double GetMonthlyIntervalTime()
		{
			double d = -1;
			DateTime dtStart = DateTime.Parse(startDateTime, CultureInfo.CurrentCulture);
			if(IsStartTime() == false)
			{	
				TimeSpan ts = dtStart.Subtract(DateTime.Now);
				d = ts.TotalMilliseconds;
			}
			else
			{				
				TimeSpan ts1 = dtStart.TimeOfDay;					
				TimeSpan ts2 = DateTime.Now.TimeOfDay;

				if(ts2 >= ts1)
				{
					d = 24*3600*1000 - ts2.Subtract(ts1).TotalMilliseconds;
				}
				else
				{
					d = ts1.Subtract(ts2).TotalMilliseconds;
				}
			}
			return d;
		}

		/// <summary>
		/// Minute mode always reports due; day mode also checks the time of day and the count of
		/// days since the start.
		/// </summary>
		private bool IsDailyScheduledTime()
		{
			DateTime dtStart = DateTime.Parse(startDateTime, CultureInfo.CurrentCulture);
			
			if(this.IsMinuteOfDaily)
			{
				return true;
			}
			else if(this.IsDayOfDaily)
			{
				TimeSpan ts1 = dtStart.TimeOfDay;
				TimeSpan ts2 = DateTime.Now.TimeOfDay;
				// Returns false while now is more than one second before the start's time of day.
				// The one-second slack lets a wake that fires slightly early still count, and any
				// later time that day passes this test.
				if(ts1.Subtract(ts2).TotalSeconds > 1) 
				{
					return false;
				}

				if(this.DailyIntervalDays == null || this.DailyIntervalDays.Trim() == "")
				{
					throw new TaskServiceException("Interval days for daily schedule can not be null.");
				}
				int intervalDays = int.Parse(this.DailyIntervalDays, CultureInfo.CurrentCulture);


				TimeSpan ts3 = DateTime.Now.Subtract(dtStart);
				// d equals intervalDays exactly when the whole days since the start are a multiple
				// of the interval, and the setter's 1 to 365 range keeps the divisor nonzero.
				// Example with interval 3: 6 days gives 6 - 6 = 0, so d = 3 and the run is due. 7
				// days gives 7 - 6 = 1, so d = 2 and it is not due.
				int d = intervalDays - (ts3.Days - ts3.Days/intervalDays*intervalDays);
				if(d == intervalDays)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			return false;			
		}

		/// <summary>
		/// Runs only at or after the start's time of day, within the first seven days of each
		/// interval cycle, on a listed weekday.
		/// </summary>
		private bool IsWeeklyScheduledTime()
		{
			DateTime dtStart = DateTime.Parse(startDateTime, CultureInfo.CurrentCulture);
			TimeSpan ts1 = dtStart.TimeOfDay;		
			TimeSpan ts2 = DateTime.Now.TimeOfDay;
			if(ts1.Subtract(ts2).TotalSeconds > 1) 
			{
				return false;
			}

			if(this.WeeklyIntervalWeeks == null || this.WeeklyIntervalWeeks.Trim() == "")
			{
				throw new TaskServiceException("Interval weeks for weekly schedule can not be null.");
			}
			// The interval is converted to days, so 2 weeks becomes 14; the setter's 1 to 52 range
			// keeps the divisor nonzero.
			int intervalWeeks = int.Parse(this.WeeklyIntervalWeeks, CultureInfo.CurrentCulture)*7;


			TimeSpan ts = DateTime.Now.Subtract(dtStart);
			// intervalWeeks - d is the day offset within the current cycle, so the test below
			// accepts offsets 0 to 6. Example with 14: 16 days elapsed gives offset 2, accepted;
			// 21 days gives 21 - 14 = 7, rejected.
			int d = intervalWeeks - (ts.Days - ts.Days/intervalWeeks*intervalWeeks);
			
			if(intervalWeeks - d < 7)
			{	
				
				if(this.WeeklyWeekDay == null || this.WeeklyWeekDay.Trim() == "")
				{
					throw new TaskServiceException("Week Day for weekly schedule can not be null.");
				}
				
				// Each item is compared with today's DayOfWeek value; a non-numeric item makes
				// HasValue throw FormatException.
				string[] weekdays = this.WeeklyWeekDay.Split(',');
				int weekDay = (int)DateTime.Today.DayOfWeek;
				if(this.HasValue(weekdays, weekDay) == true)
				{
					return true;
				}
				return false;
			}
			return false;
			
		}
		
		/// <summary>
		/// Applies the filters in order: start time of day, listed month, then either a listed day
		/// of month or a week index plus weekday. A blank month list throws before any sub-mode is
		/// looked at.
		/// </summary>
		private bool IsMonthlyScheduledTime()
		{
			// check the time
			DateTime dtStart = DateTime.Parse(startDateTime, CultureInfo.CurrentCulture);
			TimeSpan ts1 = dtStart.TimeOfDay;		
			TimeSpan ts2 = DateTime.Now.TimeOfDay;
			if(ts1.Subtract(ts2).TotalSeconds > 1) 
			{
				return false;
			}
				
			if(this.MonthlyMonthOfYear == null || this.MonthlyMonthOfYear.Trim() == "")
			{
				throw new TaskServiceException("Month of year for monthly schedule can not be null.");
			}

			// check the month
			string[] months = this.MonthlyMonthOfYear.Split(',');
			int month = DateTime.Today.Month;
			if(this.HasValue(months, month) == false)
			{
				return false;
			}

			
			if(this.IsDayOfMonth)
			{
				// day of month
				if(this.MonthlyDayOfMonth == null || this.MonthlyDayOfMonth.Trim() == "")
				{
					throw new TaskServiceException("Day of Month for monthly schedule can not be null.");
				}
					
				string[] monthdays = this.MonthlyDayOfMonth.Split(',');
				int monthDay = DateTime.Today.Day;
				if(this.HasValue(monthdays, monthDay) == false)
				{
					return false;
				}
				return true;
			}
			else if(this.IsWeekDayOfMonth)
			{
				// week and day of month
				DateTime dtNow = DateTime.Today;
				// Weekday of the 1st of the month, with Sunday as 0.
				int firstday = (int)new DateTime(dtNow.Year, dtNow.Month, 1).DayOfWeek;
				// tWeek is the zero-based row holding today in a calendar whose weeks start on
				// Sunday. Example: if the 1st is a Wednesday (3), the 15th gives (15 + 3 - 1) / 7
				// = 2, the third row.
				int tWeek = (dtNow.Day+firstday-1)/7;
				if(this.MonthlyWeekOfMonth == null || this.MonthlyWeekOfMonth.Trim() == "")
				{
					throw new TaskServiceException("Week of Month can not be null.");
				}
				if(this.MonthlyWeekDay == null || this.MonthlyWeekDay.Trim() == "")
				{
					throw new TaskServiceException("Week Day for monthly schedule can not be null");
				}

				string tValue = this.MonthlyWeekOfMonth;
				// ex: 2005-2-28 need to substract 1 from tWeek. 
				if(this.MonthlyWeekOfMonth.Trim() == "4" && DateTime.DaysInMonth(dtNow.Year, dtNow.Month)==28 && firstday == 0)
				{
					// A 28-day month that starts on Sunday has only rows 0 to 3, so a configured
					// week 4 is matched against row 3 instead.
					tValue = "3";
				}
				// Week of month and weekday are parsed as single integers, so a comma list here
				// makes int.Parse throw.
				if(int.Parse(tValue, CultureInfo.CurrentCulture) != tWeek || int.Parse(this.MonthlyWeekDay, CultureInfo.CurrentCulture) !=  (int)dtNow.DayOfWeek)
				{
					return false;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Linear scan that parses each item with int.Parse. Spaces around an item are accepted,
		/// but an empty item, such as one left by a trailing comma, throws FormatException.
		/// </summary>
		private bool HasValue(string[] values,int val)
		{
			foreach(string str in values)
			{
				if(val == int.Parse(str, CultureInfo.CurrentCulture))
				{
					return true;
				}
			}
			return false;
		}
	}
}
