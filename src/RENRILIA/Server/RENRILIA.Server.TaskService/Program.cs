namespace TaskService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            System.ServiceProcess.ServiceBase[] ServicesToRun;
            ServicesToRun = new System.ServiceProcess.ServiceBase[]
            {
                new TaskScheduler()
            };

            // Blocks until the service control manager stops the services in the array.
            System.ServiceProcess.ServiceBase.Run(ServicesToRun);
        }
    }
}
