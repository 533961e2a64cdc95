/*
 * Runs as a Windows service that polls a task configuration on one-shot timers. OnStart arms a
 * 30-second timer. Each elapsed event asks TaskManager to load the configuration, starts the tasks
 * still marked new and marks every task old. It arms a timer again only when auto-refresh is on.
 * Any exception on that path is logged and a fresh 30-second timer is armed, so failures are
 * retried. GetServiceName reads the service name directly from the TaskService assembly's
 * configuration and is shared with ProjectInstaller.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Security.Permissions;
using System.ServiceProcess;
using System.Timers;
using System.Reflection;
using System.Configuration;
using System.Configuration.Install;
using System.Xml.XPath;

namespace TaskService
{
	public class TaskScheduler : ServiceBase
	{
		/// <summary>
		/// Delay in milliseconds for the first check after start and for retries after an
		/// exception.
		/// </summary>
		private int intervalTimer = 30000;
		private TaskManager taskMgr;
		private System.Timers.Timer timer;
		private IContainer components;

		public TaskScheduler()
		{
			InitializeComponent();
			
			taskMgr = new TaskManager();
		}

		protected override void OnStart(string[] args)
		{
			timer = new System.Timers.Timer(this.intervalTimer);
			timer.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Elapsed);
			// With AutoReset false, each timer fires only once; timer_Elapsed decides each time
			// whether to arm another.
			timer.AutoReset = false;
			timer.Enabled = true;
		}

		protected override void OnStop()
		{
			if (timer != null)
			{
				timer.AutoReset = false;
				timer.Enabled = false;
			}
		}
        /// <summary>
        /// Finds the loaded assembly named TaskService and opens the configuration tied to its file
        /// location, so the lookup does not depend on which executable loaded the assembly, as
        /// during installation. If no ServiceName setting is found, the method returns the assembly
        /// location still held in path.
        /// </summary>
        public static string GetServiceName()
        {
            string path = "";
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in assemblies)
            {
                if (assembly.GetName().Name == "TaskService")
                {
                    path = assembly.Location;
                    break;
                }
            }
            Configuration config =
                ConfigurationManager.OpenExeConfiguration(path);
            ConfigurationSectionGroup sectionGroup =
                config.GetSectionGroup("applicationSettings");

            ConfigurationSection section =
                sectionGroup.Sections["TaskService.Properties.Settings"];

            XPathDocument xmlDoc = 
                new XPathDocument(new StringReader(section.SectionInformation.GetRawXml()));
            
            XPathNavigator nav = xmlDoc.CreateNavigator();

            XPathNavigator sNode = 
                nav.SelectSingleNode( ".//setting[@name='ServiceName']");

            if (sNode != null)
            {
                path = sNode.
                    SelectSingleNode("value").InnerXml;
            }
           
            return path;
        }
		private void timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			bool isAutorefresh = false;
			try
			{
				// if load the task config file successfuly, start the each task thread.
				if(taskMgr.LoadTaskConfig() == true)
				{
					if(taskMgr.IsAutoRefresh)
					{
						// A new timer using TaskManager's interval replaces the field. The timer
						// that just fired had AutoReset false, so it stays idle. The Enabled
						// assignment below starts the new one.
						timer = new System.Timers.Timer(this.taskMgr.IntervalTimer);
						timer.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Elapsed);
						timer.AutoReset = false;
						isAutorefresh = true;		
					}
					else
					{
						timer.AutoReset = false;
						isAutorefresh = false;
					}
					
					Hashtable taskHash = taskMgr.GetTasks();
					Task task;
					foreach(string key in taskHash.Keys)
					{
						task = (Task)taskHash[key];
						// Only tasks marked new are started, and every task is then marked old, so
						// a later reload does not start the same task again.
						if(task.State == TaskManager.NEW_TASK)
						{
							task.Start();
						}
						task.State = TaskManager.OLD_TASK;
					}
				}
				else
				{
					// After a failed load, the current timer is re-enabled with its previous
					// interval when auto-refresh is on.
					if(taskMgr.IsAutoRefresh)
					{						
						isAutorefresh = true;
					}
					else
					{
						isAutorefresh = false;
					}
				}
				timer.Enabled = isAutorefresh;

			}
			catch(Exception ex)
			{
				// Any exception arms a fresh 30-second timer before logging, so the service keeps
				// polling after errors.
				timer = new System.Timers.Timer(this.intervalTimer);
				timer.Elapsed += new System.Timers.ElapsedEventHandler(this.timer_Elapsed);
				timer.AutoReset = false;
				timer.Enabled = true;
				
				LogManager.WriteErrorLog(ex.ToString());
			}
		}
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();

            ServiceName = GetServiceName();
		}
	}
}
