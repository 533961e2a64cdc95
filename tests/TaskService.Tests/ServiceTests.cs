/*
 * Runs the service end to end: a Host subclass exposes the protected OnStart and OnStop, a task
 * list is written to disk, and the test polls for a marker file that the task's shell command
 * appends to. Another case drives a task's private timer handler through reflection, and the last
 * reads the installer's settings.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using Xunit;

namespace TaskService.Tests
{
	public class ServiceTests
	{
		private class Host : TaskScheduler
		{
			public void Start() { OnStart(new string[0]); }
			public void Halt() { OnStop(); }
		}

		[Fact]
		public void StartedServiceLoadsTheListAndRunsItsTask()
		{
			File.Delete("started.mark");
			// A start 32 s ahead and up to 100 one-second polls give the service time to load the
			// list and fire the task.
			TaskLists.Write(TaskLists.Task("Mark", parameter: "-c \"echo run >> started.mark\"", start: DateTime.Now.AddSeconds(32)));
			Host host = new Host();
			host.Start();
			for (int i = 0; i < 100 && !File.Exists("started.mark"); i++)
			{
				Thread.Sleep(1000);
			}
			host.Halt();
			Assert.True(File.Exists("started.mark"));
		}

		[Fact]
		public void TaskWhoseProgramCanNotStartRunsAtItsNextTime()
		{
			File.Delete("again.mark");
			File.Delete("again-sh");
			string task = TaskLists.Task("Again", parameter: "-c \"echo run >> again.mark\"", start: DateTime.Now.AddMinutes(-1));
			// The program path points at again-sh, which does not exist on the first tick, so that
			// run cannot start; after the copy, the second tick is expected to run it and write
			// the marker.
			Task again = new Task(TaskLists.Node(task.Replace("/bin/sh", Path.GetFullPath("again-sh"))));
			MethodInfo elapsed = typeof(Task).GetMethod("timer_Elapsed", BindingFlags.NonPublic | BindingFlags.Instance);
			elapsed.Invoke(again, new object[] { null, null });
			File.Copy("/bin/sh", "again-sh");
			elapsed.Invoke(again, new object[] { null, null });
			for (int i = 0; i < 20 && !File.Exists("again.mark"); i++)
			{
				Thread.Sleep(500);
			}
			again.Dispose();
			Assert.True(File.Exists("again.mark"));
		}

		[Fact]
		public void InstallerNamesTheServiceFromTheConfig()
		{
			ServiceInstaller installer = new ProjectInstaller().Installers.OfType<ServiceInstaller>().Single();
			Assert.Equal("TaskService", installer.ServiceName);
			Assert.Equal(ServiceStartMode.Automatic, installer.StartType);
		}
	}
}
