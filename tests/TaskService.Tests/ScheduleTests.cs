/*
 * Builds one task's XML with TaskLists.Task, parses it into a node and hands its Schedule child to
 * Schedule. Each case then checks IsScheduledTime, whether the present moment is a run time, or
 * GetIntervalTimes, the wait until the next run, which the expected ranges put in milliseconds, an
 * hour being 3600000. Start times come from DateTime.Now, so every case is built relative to the
 * moment the test runs.
 */
using System;
using Xunit;

namespace TaskService.Tests
{
	public class ScheduleTests
	{
		/// <summary>
		/// Reads only the Schedule element of the task, so the task fields around it play no part
		/// in these cases.
		/// </summary>
		private static Schedule Of(string task)
		{
			return new Schedule(TaskLists.Node(task).SelectSingleNode("Schedule"));
		}

		[Fact]
		public void DailyRunsEveryIntervalOfMinutesOrDays()
		{
			// Start 90 s ago with a 2 minute interval leaves 120 - 90 = 30 s to the next run,
			// hence a wait of about 30000 ms.
			Schedule minutes = Of(TaskLists.Task("T", start: DateTime.Now.AddSeconds(-90), minutes: "2"));
			Assert.True(minutes.IsScheduledTime());
			Assert.InRange(minutes.GetIntervalTimes(), 28000, 31000);

			DateTime now = DateTime.Now;
			Assert.True(Of(TaskLists.Task("T", start: now.AddDays(-2), minutes: "", days: "2")).IsScheduledTime());
			Assert.False(Of(TaskLists.Task("T", start: now.AddDays(-1), minutes: "", days: "2")).IsScheduledTime());
			// Here the due time, start plus one day, is still 61 s away, which the test expects
			// not to count as now.
			Assert.False(Of(TaskLists.Task("T", start: now.AddDays(-1).AddSeconds(61), minutes: "", days: "1")).IsScheduledTime());
			// Start a day ago plus an hour puts the next daily run one hour off, about 3600000 ms.
			Assert.InRange(Of(TaskLists.Task("T", start: now.AddDays(-1).AddHours(1), minutes: "", days: "1")).GetIntervalTimes(), 3590000, 3601000);
		}

		[Fact]
		public void WeeklyRunsOnListedWeekdaysOfEveryIntervalOfWeeks()
		{
			DateTime start = DateTime.Now.AddDays(-7);
			// Weekdays are written as DayOfWeek numbers, Sunday being 0.
			string today = ((int)DateTime.Today.DayOfWeek).ToString();
			string tomorrow = ((int)DateTime.Today.AddDays(1).DayOfWeek).ToString();
			Assert.True(Of(TaskLists.Task("T", start: start, minutes: "", weeks: "1", weekDays: tomorrow + "," + today)).IsScheduledTime());
			Assert.False(Of(TaskLists.Task("T", start: start, minutes: "", weeks: "1", weekDays: tomorrow)).IsScheduledTime());
			Assert.False(Of(TaskLists.Task("T", start: start.AddSeconds(61), minutes: "", weeks: "1", weekDays: today)).IsScheduledTime());
			// Only one week has passed since start, so a two-week interval is not due.
			Assert.False(Of(TaskLists.Task("T", start: start, minutes: "", weeks: "2", weekDays: today)).IsScheduledTime());
		}

		[Fact]
		public void MonthlyRunsInListedMonthsOnDaysOrWeekdaysOfAWeek()
		{
			DateTime now = DateTime.Now;
			string month = now.Month.ToString(), otherMonth = now.AddMonths(1).Month.ToString();
			Assert.True(Of(TaskLists.Task("T", start: now, minutes: "", months: month, monthDays: now.Day.ToString())).IsScheduledTime());
			Assert.False(Of(TaskLists.Task("T", start: now, minutes: "", months: otherMonth, monthDays: now.Day.ToString())).IsScheduledTime());
			// On the last day of a month this gives 1, still a day other than today.
			Assert.False(Of(TaskLists.Task("T", start: now, minutes: "", months: month, monthDays: now.AddDays(1).Day.ToString())).IsScheduledTime());
			Assert.False(Of(TaskLists.Task("T", start: now.AddSeconds(61), minutes: "", months: month, monthDays: now.Day.ToString())).IsScheduledTime());

			// The week of month is the calendar row, from 0: a new row starts on each Sunday after the 1st.
			int week = 0;
			// For example, if the 1st is a Wednesday, the Sunday on the 5th bumps the row, so the
			// 10th is in week 1.
			for (int day = 2; day <= now.Day; day++)
			{
				week += new DateTime(now.Year, now.Month, day).DayOfWeek == DayOfWeek.Sunday ? 1 : 0;
			}
			string weekDay = ((int)now.DayOfWeek).ToString();
			Assert.True(Of(TaskLists.Task("T", start: now, minutes: "", months: month, weekOfMonth: week.ToString(), monthWeekDay: weekDay)).IsScheduledTime());
			Assert.False(Of(TaskLists.Task("T", start: now, minutes: "", months: month, weekOfMonth: (week + 1).ToString(), monthWeekDay: weekDay)).IsScheduledTime());
		}

		[Fact]
		public void StartAndEndTimesBoundTheTask()
		{
			Assert.InRange(Of(TaskLists.Task("T", start: DateTime.Now.AddHours(1))).GetIntervalTimes(), 3590000, 3600000);

			Task ended = new Task(TaskLists.Node(TaskLists.Task("T", start: DateTime.Now.AddDays(-1), end: DateTime.Now.AddMinutes(-1).ToString("s"))));
			Assert.False(ended.Start());
		}

		[Fact]
		public void EmptyStartOrValueOutOfRangeThrows()
		{
			DateTime now = DateTime.Now;
			// An empty start, 1440 minutes, 366 days and 53 weeks are each expected to make the
			// constructor throw.
			Assert.Throws<TaskServiceException>(() => Of(TaskLists.Task("T")));
			Assert.Throws<TaskServiceException>(() => Of(TaskLists.Task("T", start: now, minutes: "1440")));
			Assert.Throws<TaskServiceException>(() => Of(TaskLists.Task("T", start: now, minutes: "", days: "366")));
			Assert.Throws<TaskServiceException>(() => Of(TaskLists.Task("T", start: now, minutes: "", weeks: "53", weekDays: "1")));
		}
	}
}
