/*
 * Produces task XML strings, writes them as the list file the service loads, and parses one into a
 * node for direct construction. Parallel test runs are switched off because the tests share this
 * file on disk and the TaskConfig instance.
 */
using System;
using System.Xml;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TaskService.Tests
{
	/// Builds task lists in the form the service reads.
	internal static class TaskLists
	{
		public const string File = "TaskConfig.xml";

		public static string Task(string name, string status = "A", string parameter = "-c true", DateTime? start = null, string end = "",
			string minutes = "1", string days = "", string weeks = "", string weekDays = "",
			string months = "", string monthDays = "", string weekOfMonth = "", string monthWeekDay = "")
		{
			// A null start leaves StartDateTime empty; otherwise the "s" format gives
			// yyyy-MM-ddTHH:mm:ss.
			string startText = start == null ? "" : start.Value.ToString("s");
			return "<Task status='" + status + "'><TaskID>" + name + "</TaskID><TaskName>" + name + "</TaskName><TaskMode>New</TaskMode>"
				+ "<TaskParameter>" + parameter + "</TaskParameter><TaskType>exe</TaskType><TaskFullPath>/bin/sh</TaskFullPath>"
				+ "<Schedule status='A'><StartDateTime>" + startText + "</StartDateTime><EndDateTime>" + end + "</EndDateTime>"
				+ "<DailySchedule status='" + Active(minutes + days) + "'><IntervalMinutes status='" + Active(minutes) + "'>" + minutes
				+ "</IntervalMinutes><IntervalDays status='" + Active(days) + "'>" + days + "</IntervalDays></DailySchedule>"
				+ "<WeeklySchedule status='" + Active(weeks) + "'><IntervalWeeks>" + weeks + "</IntervalWeeks><DayOfWeek>" + weekDays + "</DayOfWeek></WeeklySchedule>"
				+ "<MonthlySchedule status='" + Active(months) + "'><IntervalDays status='" + Active(monthDays) + "'><DayOfMonth>" + monthDays
				+ "</DayOfMonth></IntervalDays><IntervalWeeks status='" + Active(weekOfMonth) + "'><WeekOfMonth>" + weekOfMonth
				+ "</WeekOfMonth><DayOfWeek>" + monthWeekDay + "</DayOfWeek></IntervalWeeks><MonthOfYear>" + months + "</MonthOfYear></MonthlySchedule>"
				+ "</Schedule></Task>";
		}

		public static void Write(params string[] tasks)
		{
			// Overwrites the file in the current directory with all tasks under one Tasks root.
			System.IO.File.WriteAllText(File, "<Tasks>" + string.Join("", tasks) + "</Tasks>");
		}

		public static XmlNode Node(string task)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(task);
			return doc.DocumentElement;
		}

		private static string Active(string value)
		{
			return value == "" ? "I" : "A";
		}
	}
}
