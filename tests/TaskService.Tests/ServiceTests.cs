using System;
using System.IO;
using System.Linq;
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
		public void InstallerNamesTheServiceFromTheConfig()
		{
			ServiceInstaller installer = new ProjectInstaller().Installers.OfType<ServiceInstaller>().Single();
			Assert.Equal("TaskService", installer.ServiceName);
			Assert.Equal(ServiceStartMode.Automatic, installer.StartType);
		}
	}
}
