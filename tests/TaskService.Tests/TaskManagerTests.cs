/*
 * Loads task lists through TaskManager and checks which tasks GetTasks holds, keyed by TaskID:
 * from the file, from a database row, and after a second load over an existing set.
 */
using System;
using System.Collections;
using System.Data.Odbc;
using System.IO;
using Xunit;

namespace TaskService.Tests
{
	public class TaskManagerTests
	{
		[Fact]
		public void FileSourceGivesActiveTasksOnly()
		{
			TaskLists.Write(TaskLists.Task("On", start: DateTime.Now), TaskLists.Task("Off", "I", start: DateTime.Now));
			TaskManager manager = new TaskManager();
			Assert.True(manager.LoadTaskConfig());
			Assert.Equal(new[] { "On" }, manager.GetTasks().Keys);

			File.Delete(TaskLists.File);
			// With the list file gone, loading reports false.
			Assert.False(new TaskManager().LoadTaskConfig());
		}

		[Fact]
		public void DatabaseSourceGivesTheTaskListOfTheKeyRow()
		{
			// Needs an ODBC connection string in TASKSERVICE_TEST_DB and a tasklists table with a
			// unique name column, which the upsert writes the test row into.
			string dataSource = Environment.GetEnvironmentVariable("TASKSERVICE_TEST_DB");
			using (OdbcConnection connection = new OdbcConnection(dataSource))
			using (OdbcCommand command = new OdbcCommand("INSERT INTO tasklists VALUES ('test', ?) ON CONFLICT (name) DO UPDATE SET config = EXCLUDED.config", connection))
			{
				command.Parameters.AddWithValue("config", "<Tasks>" + TaskLists.Task("FromTable", start: DateTime.Now) + "</Tasks>");
				connection.Open();
				command.ExecuteNonQuery();
			}
			TaskConfig config = TaskConfig.GetInstance();
			config.SourceType = "Database";
			config.DataSource = dataSource;
			config.TableName = "tasklists";
			config.KeyColumnName = "name";
			config.SrcColumnName = "config";
			try
			{
				config.KeyValue = "test";
				TaskManager manager = new TaskManager();
				Assert.True(manager.LoadTaskConfig());
				Assert.Equal(new[] { "FromTable" }, manager.GetTasks().Keys);

				config.KeyValue = "none";
				Assert.False(new TaskManager().LoadTaskConfig());
			}
			finally
			{
				// TaskConfig is shared, so the source is set back to File for the other tests,
				// which read the list file.
				config.SourceType = "File";
			}
		}

		[Fact]
		public void RefreshKeepsReschedulesAndRemovesTasks()
		{
			DateTime start = DateTime.Now;
			TaskLists.Write(TaskLists.Task("Same", start: start), TaskLists.Task("Changed", start: start), TaskLists.Task("Dropped", start: start), TaskLists.Task("Paused", start: start));
			TaskManager manager = new TaskManager();
			manager.LoadTaskConfig();
			// The shallow clone keeps the first load's Task objects reachable, so identity and the
			// dropped task's state can be checked after reloading.
			Hashtable first = (Hashtable)manager.GetTasks().Clone();

			TaskLists.Write(TaskLists.Task("Same", start: start), TaskLists.Task("Changed", parameter: "-c false", start: start),
				TaskLists.Task("Paused", start: start).Replace("<Schedule status='A'>", "<Schedule status='I'>"));
			manager.LoadTaskConfig();
			Hashtable tasks = manager.GetTasks();

			// Same is kept as the same object, Changed comes back new with its new parameter,
			// Dropped is gone and marked old, and Paused, whose schedule is inactive, has no
			// RunSchedule.
			Assert.Equal(3, tasks.Count);
			Assert.Same(first["Same"], tasks["Same"]);
			Assert.Equal(TaskManager.KEEP_RUNNING, ((Task)tasks["Same"]).State);
			Assert.Equal(TaskManager.NEW_TASK, ((Task)tasks["Changed"]).State);
			Assert.Equal("-c false", ((Task)tasks["Changed"]).Parameter);
			Assert.Equal(TaskManager.OLD_TASK, ((Task)first["Dropped"]).State);
			Assert.Null(((Task)tasks["Paused"]).RunSchedule);
		}
	}
}
