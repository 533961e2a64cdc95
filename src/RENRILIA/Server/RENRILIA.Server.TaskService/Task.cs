/*
 * Schedules external programs described by XML task nodes and keeps them in step with a
 * configuration that can be reloaded. Task reads its settings from one node. While its schedule
 * has not ended, a one-shot timer re-arms itself after each tick and launches the program on
 * scheduled ticks when no earlier run is still alive. TaskManager loads the document through
 * TaskConfig, and GetTasks then matches active task nodes against a hashtable keyed by task name:
 * unchanged tasks are kept, changed ones are reinitialized, and unlisted ones are stopped and
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Timers;
using System.Diagnostics;
using System.Globalization;

namespace TaskService
{
    /// <summary>
    /// This class stores task information.
    /// </summary>
    public class Task : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Frees the timer and the Process object only when called from Dispose, and nulls them so
        /// a second call does nothing. Disposing the Process object does not end the program it
        /// started; Stop does that.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }

                if (process != null)
                {
                    process.Dispose();
                    process = null;
                }
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="task">Task Node.</param>
        public Task(XmlNode task)
        {
            taskNode = task;

            this.Initial();
        }

        private void Initial()
        {
            // Initial also runs when TaskNode is reassigned, so each call resets State to NEW_TASK
            // and rebuilds the schedule.
            this.state = TaskManager.NEW_TASK;
            // Every one of these child elements must exist, because SelectSingleNode returns null
            // for a missing one and reading InnerText then throws NullReferenceException.
            this.ID = taskNode.SelectSingleNode(".//TaskID").InnerText;
            this.Name = taskNode.SelectSingleNode(".//TaskName").InnerText;
            this.Mode = taskNode.SelectSingleNode(".//TaskMode").InnerText;
            this.Parameter = taskNode.SelectSingleNode(".//TaskParameter").InnerText;
            this.Type = taskNode.SelectSingleNode(".//TaskType").InnerText;

            // A path that exists as given is kept. Otherwise it is taken as relative to the
            // TaskService assembly folder, so 'bin\job.exe' becomes that folder followed by
            // 'bin\job.exe'.
            string path = taskNode.SelectSingleNode(".//TaskFullPath").InnerText;
            if (System.IO.File.Exists(path))
            {
                this.FullPath = path;
            }
            else
            {
                this.FullPath = TaskConfig.GetInstance().GetCurrentPath() + path;
            }
            XmlNode node = taskNode.SelectSingleNode(".//Schedule");
            this.schedule = null;
            // Only a status of 'A', in any case and ignoring surrounding spaces, gives a schedule.
            // Any other value leaves RunSchedule null, so Start refuses the task. The status
            // attribute itself must be present.
            if (node.Attributes.GetNamedItem("status").Value.ToUpper(System.Globalization.CultureInfo.CurrentCulture).Trim() == "A")//Active.
            {
                this.schedule = new Schedule(node);
            }
        }

        /// <summary>
        /// Runs on a timer thread each time the one-shot timer fires. The early returns arm no new
        /// timer, so the task stays idle until Start is called again.
        /// </summary>
        private void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (this.RunSchedule == null)
            {
                LogManager.WriteErrorLog("Can not find schedule for task '" + this.name + "'.");
                return;
            }

            if (RunSchedule.IsEndTime())
            {
                LogManager.WriteDebugInfo("Task '" + this.name + "' meets its end time.");
                return;
            }

            // bProcessExited lets at most one copy of the program run per task. A scheduled tick
            // that finds the previous run still alive is skipped, but the timer is still re-armed
            // below.
            if (RunSchedule.IsScheduledTime() && this.bProcessExited)
            {
                // The flag is cleared before starting so the next tick cannot launch a second
                // copy. EnableRaisingEvents is needed for Exited to fire and set the flag back.
                this.bProcessExited = false;
                this.process = new Process();
                this.process.Exited += new EventHandler(process_Exited);
                this.process.EnableRaisingEvents = true;
                this.process.StartInfo.FileName = this.FullPath;
                this.process.StartInfo.Arguments = this.Parameter;
                try
                {
                    this.process.Start();
                    LogManager.WriteDebugInfo("Task '" + this.name + "' is running from '" + this.FullPath + "' based on parameter '" + this.Parameter + "'.");
                }
                catch (Exception ex)
                {
                    // Restoring the flag after a failed start lets a later scheduled tick try
                    // again.
                    this.bProcessExited = true;
                    LogManager.WriteErrorLog("Can not run task '" + this.name + "' from '" + this.FullPath + "': " + ex.Message);
                }
            }

            // AutoReset is false, so each timer fires once and the interval is recomputed from the
            // schedule on every tick. Timer takes the value in milliseconds.
            double intervals = RunSchedule.GetIntervalTimes();
            this.timer = new Timer(intervals);
            this.timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            this.timer.AutoReset = false;
            this.timer.Enabled = true;
            LogManager.WriteDebugInfo("Task '" + this.name + "' is scheduled for next " + intervals + " millisecond");
        }

        /// <summary>
        /// Raised on a thread-pool thread when the launched program ends, which reopens the gate
        /// checked in timer_Elapsed.
        /// </summary>
        private void process_Exited(object sender, EventArgs e)
        {
            this.bProcessExited = true;
            LogManager.WriteDebugInfo("Task '" + this.name + "' is finished.");
        }

        /// <summary>
        /// Start Task.
        /// </summary>
        /// <returns></returns>
        public bool Start()
        {
            // A task with no active schedule, or one already past its end time, gets no timer, and
            // false is returned.
            if ((this.RunSchedule == null) || RunSchedule.IsEndTime())
            {
                LogManager.WriteErrorLog("Can not start task '" + this.name + "', either no schedule or passed end time");
                return false;
            }

            double intervals = RunSchedule.GetIntervalTimes();
            this.timer = new Timer(intervals);
            this.timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            this.timer.AutoReset = false;
            this.timer.Enabled = true;
            LogManager.WriteDebugInfo("Task '" + this.name + "' is scheduled for next " + intervals + " millisecond");
            return true;
        }

        /// <summary>
        /// Stop Task.
        /// </summary>
        public void Stop()
        {
            // Disabling the timer cancels the pending tick; the Timer object itself is only
            // released by Dispose.
            if (this.timer != null)
            {
                this.timer.Enabled = false;
            }

            // Only a process that has not reported its exit is killed. The flag is then set so
            // that a later Start can launch the program again.
            if ((this.process != null) && (!this.bProcessExited))
            {
                this.process.Kill();
            }
            this.bProcessExited = true;

            LogManager.WriteDebugInfo("Task '" + this.name + "' is stopped.");
        }
        #region Properities
        /// <summary>
        /// Task ID
        /// </summary>
        public string ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Task Name
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Task Mode(New/Old/Keep Running)
        /// </summary>
        public string Mode
        {
            get { return this.mode; }
            set { this.mode = value; }
        }

        /// <summary>
        /// Task Execute File full path
        /// </summary>
        public string FullPath
        {
            get { return this.fullPath; }
            set
            {
                // A running program is killed only when an earlier non-blank path is replaced by a
                // different one, compared case-insensitively after trimming. The first assignment
                // from Initial leaves it alone, and so does reassigning the same path. Once a path
                // is set, value must not be null, because it is uppercased here.
                if ((fullPath != null) && (fullPath.Trim() != "") &&
                    (fullPath.ToUpper(System.Globalization.CultureInfo.CurrentCulture).Trim() != value.ToUpper(System.Globalization.CultureInfo.CurrentCulture).Trim()))
                {
                    if ((this.process != null) && (!this.bProcessExited))
                    {
                        this.process.Kill();
                    }
                    this.bProcessExited = true;
                }

                this.fullPath = value;
            }
        }

        /// <summary>
        /// Task execute file's parameters.
        /// </summary>
        public string Parameter
        {
            get { return this.parameter; }
            set { this.parameter = value; }
        }

        /// <summary>
        /// Task Type.
        /// </summary>
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        //State=0, Created.(New)
        //State=1, Removed.(Old)
        //State=2, On schedule.(Keep Running)
        /// <summary>
        /// Task state.
        /// </summary>
        public int State
        {
            get { return this.state; }
            set { this.state = value; }
        }

        /// <summary>
        /// Task schedule.
        /// </summary>
        public Schedule RunSchedule
        {
            get { return this.schedule; }
            set { this.schedule = value; }
        }

        /// <summary>
        /// Task XmlNode.
        /// </summary>
        public XmlNode TaskNode
        {
            get { return this.taskNode; }
            set
            {
                // Initial re-reads every field, resets State to NEW_TASK and may kill the program
                // if its path changed. The existing timer is left as it is, which is why GetTasks
                // calls Stop first.
                this.taskNode = value;
                this.Initial();
            }
        }
        #endregion

        private XmlNode taskNode = null;
        private Schedule schedule = null;
        private Process process = null;
        private Timer timer = null;
        private bool bProcessExited = true;
        private string id = null;
        private string name = null;
        private string mode = null;
        private string fullPath = null;
        private string parameter = null;
        private string type = null;
        private int state;
    }

    /// <summary>
    /// This class will manage all tasks.
    /// </summary>
    public class TaskManager
    {
        /// <summary>
        /// Create new task.
        /// </summary>
        public const int NEW_TASK = 0;

        /// <summary>
        /// Has been removed.
        /// </summary>
        public const int OLD_TASK = 1;

        /// <summary>
        /// Keep running.
        /// </summary>
        public const int KEEP_RUNNING = 2;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TaskManager()
        {
            // Maps the TaskName text of each task to its Task. GetTasks updates this table in
            // place.
            ht = new System.Collections.Hashtable();
        }

        /// <summary>
        /// Will load config XML file.
        /// </summary>
        /// <returns>.</returns>
        public bool LoadTaskConfig()
        {
            // A blank name returns false and leaves taskXml untouched. A failed load sets taskXml
            // to null, after which GetTasks returns the held tasks unchanged.
            string configFile = TaskService.Properties.Settings.Default.TaskConfig;
            if (configFile == null || configFile.Trim() == string.Empty)
            {
                LogManager.WriteErrorLog("Failed to load '" + configFile + "'.");
                return false;
            }
            this.taskXml = TaskConfig.GetInstance().GetTaskConfig(configFile);
            if (this.taskXml == null)
            {
                LogManager.WriteErrorLog("Failed to load '" + configFile + "'.");
                return false;
            }
            LogManager.WriteDebugInfo("Load '" + configFile + "' successfully!" + System.Environment.NewLine + System.Environment.NewLine + taskXml.OuterXml);
            return true;
        }

        /// <summary>
        /// Should auto refresh tasks between intervals. If the property is set -1 will not
        /// refresh tasks.
        /// </summary>
        public bool IsAutoRefresh
        {
            get
            {
                // A blank setting means refresh is on and '-1' turns it off. Any other integer,
                // such as '60000', turns it on, with IntervalTimer giving 60000. A non-numeric
                // value makes int.Parse throw FormatException.
                string sAutoRefresh = TaskService.Properties.Settings.Default.AutoRefresh;
                if (sAutoRefresh == null || sAutoRefresh.Trim() == string.Empty)
                {
                    return true;
                }

                if (int.Parse(sAutoRefresh, System.Globalization.CultureInfo.CurrentCulture) != -1)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Will return interval in mileseconds for auto refresh.
        /// </summary>
        public int IntervalTimer
        {
            get
            {
                // This parses the same setting without the blank check, so a blank value throws
                // FormatException here.
                return int.Parse(TaskService.Properties.Settings.Default.AutoRefresh, System.Globalization.CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Return all available tasks.
        /// </summary>
        /// <returns>Task hashtable.</returns>
        public System.Collections.Hashtable GetTasks()
        {
            if (taskXml == null)
            {
                return this.ht;
            }

            //Mark all task to OLD.
            foreach (Task oldTask in this.ht.Values)
            {
                // Mark and sweep: every held task starts as OLD_TASK, and the loop below re-marks
                // each task that is still listed as active. Tasks left as OLD_TASK are stopped and
                // removed by RemoveOldTasks.
                oldTask.State = OLD_TASK;
            }

            System.Xml.XmlNodeList nodes = taskXml.SelectNodes(".//Task");
            foreach (System.Xml.XmlNode node in nodes)
            {
                System.Xml.XmlNode attribute = node.Attributes.GetNamedItem("status");
                // Nodes with no status attribute, or with a status other than 'A', are skipped, so
                // their existing tasks end up removed.
                if (attribute == null || attribute.Value.ToUpper(System.Globalization.CultureInfo.CurrentCulture).Trim() != "A")
                {
                    continue;
                }
                string sKey = node.SelectSingleNode(".//TaskName").InnerText;
                Task currentTask = (Task)ht[sKey];
                // A task counts as unchanged only if its stored inner XML matches the node's
                // exactly after trimming, so any inner change reinitializes it. When two active
                // nodes share a TaskName, the later node wins because it differs from the task
                // built from the earlier one.
                if (currentTask != null && currentTask.TaskNode.InnerXml.Trim() == node.InnerXml.Trim())
                {//Keep running mode.
                    currentTask.State = KEEP_RUNNING;
                    LogManager.WriteDebugInfo("Task '" + sKey + "' is on schedule.");
                }
                else if (currentTask != null)//Exists and schedule has been changed.
                {
                    // The running program and the timer are stopped before the node is re-read,
                    // and the task is left unstarted as NEW_TASK.
                    currentTask.Stop();
                    currentTask.TaskNode = node;
                    currentTask.State = NEW_TASK;
                    LogManager.WriteDebugInfo("Task '" + sKey + "' is rescheduled.");
                }
                else //New Task.
                {
                    Task task = new Task(node);
                    task.State = NEW_TASK;
                    ht.Add(task.Name, task);
                    LogManager.WriteDebugInfo("Task '" + sKey + "' is created.");
                }
            }

            // Tasks in the NEW_TASK state are not started here; Start must be called on each one.
            this.RemoveOldTasks();
            return this.ht;
        }

        /// <summary>
        /// Removed tasks.
        /// </summary>
        private void RemoveOldTasks()
        {
            //Copy keys to array. If not, it will be error when removing expired task.
            int j = 0;
            string[] sKeys = new string[this.ht.Keys.Count];
            foreach (string sKey in this.ht.Keys)
            {
                sKeys[j++] = sKey;
            }

            // Each removed task is stopped before it leaves the table, which kills any program
            // still running.
            for (int i = 0; i < sKeys.Length; i++)
            {
                Task current = (Task)ht[sKeys[i]];
                if (current.State == OLD_TASK)
                {
                    current.Stop();
                    this.ht.Remove(sKeys[i]);
                    LogManager.WriteDebugInfo("Task '" + current.Name + "' is removed.");
                }
            }
        }

        private System.Xml.XmlDocument taskXml = null;
        private System.Collections.Hashtable ht = null;
    }
}
