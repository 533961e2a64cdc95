/*
 * Registers the service with Windows at install time. The process installer runs it under
 * LocalSystem, and the service installer sets automatic start. The service name comes from
 * TaskScheduler.GetServiceName, so installation and runtime use the same configured name.
 */
using System.ComponentModel;
using System.Configuration.Install;

namespace TaskService
{
	[RunInstaller(true)]
	public class ProjectInstaller : Installer
	{
		private System.ComponentModel.IContainer components;
		private System.ServiceProcess.ServiceProcessInstaller serviceProcessInstaller1;
		private System.ServiceProcess.ServiceInstaller serviceInstaller1;
		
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
			this.serviceProcessInstaller1 = new System.ServiceProcess.ServiceProcessInstaller();
			this.serviceInstaller1 = new System.ServiceProcess.ServiceInstaller();
            
			this.serviceProcessInstaller1.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
			this.serviceProcessInstaller1.Password = null;
			this.serviceProcessInstaller1.Username = null;
			
			this.serviceInstaller1.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
			this.serviceInstaller1.ServiceName = TaskScheduler.GetServiceName();
			
			
            this.serviceInstaller1.Description = 
                "Provides scheduled task windows service by dalnetix & consulting, Inc.";
            

			this.Installers.AddRange(new System.Configuration.Install.Installer[] {this.serviceProcessInstaller1,
																					  this.serviceInstaller1});
		}

		public ProjectInstaller()
		{
			InitializeComponent();			
		}
	}
}
