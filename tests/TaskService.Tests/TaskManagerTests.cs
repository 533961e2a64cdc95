using System.Collections;
using System.IO;
using Xunit;

namespace TaskService.Tests
{
	public class TaskManagerTests
	{
		[Fact]
		public void FileSourceGivesActiveTasksOnly()
		{
			TaskLists.Write(TaskLists.Task("On", start: System.DateTime.Now), TaskLists.Task("Off", "I", start: System.DateTime.Now));
			TaskManager manager = new TaskManager();
			Assert.True(manager.LoadTaskConfig());
			Assert.Equal(new[] { "On" }, manager.GetTasks().Keys);

			File.Delete(TaskLists.File);
			Assert.False(new TaskManager().LoadTaskConfig());
		}

		[Fact]
		public void RefreshKeepsReschedulesAndRemovesTasks()
		{
			System.DateTime start = System.DateTime.Now;
			TaskLists.Write(TaskLists.Task("Same", start: start), TaskLists.Task("Changed", start: start), TaskLists.Task("Dropped", start: start));
			TaskManager manager = new TaskManager();
			manager.LoadTaskConfig();
			Hashtable first = (Hashtable)manager.GetTasks().Clone();

			TaskLists.Write(TaskLists.Task("Same", start: start), TaskLists.Task("Changed", parameter: "-c false", start: start));
			manager.LoadTaskConfig();
			Hashtable tasks = manager.GetTasks();

			Assert.Equal(2, tasks.Count);
			Assert.Same(first["Same"], tasks["Same"]);
			Assert.Equal(TaskManager.KEEP_RUNNING, ((Task)tasks["Same"]).State);
			Assert.Equal(TaskManager.NEW_TASK, ((Task)tasks["Changed"]).State);
			Assert.Equal("-c false", ((Task)tasks["Changed"]).Parameter);
			Assert.Equal(TaskManager.OLD_TASK, ((Task)first["Dropped"]).State);
		}
	}
}
