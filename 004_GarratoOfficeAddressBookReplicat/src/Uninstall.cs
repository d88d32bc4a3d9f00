using System.IO;
using Microsoft.Win32.TaskScheduler;
using Serilog;

namespace Garrato.Office.AddressBookReplicator.UI
{
    public static class Uninstall
    {
        /// <summary>
        /// Returns 0 after deleting the task, or 1 when there is no such task. The settings file is
        /// left in place.
        /// </summary>
        public static int Execute()
        {
            Log.Information("Performing UNINSTALL (removing Task Scheduler configurations)");
            using (TaskService ts = new TaskService())
            {
                // Does the task scheduler task exist?
                if (ts.GetTask(Path.Combine(Const.GarratoTaskFolder, Const.GarratoTaskName)) == null)
                {
                    // No task, nothing to delete
                    return 1;
                }
                ts.GetFolder(Const.GarratoTaskFolder).DeleteTask(Const.GarratoTaskName);
            }
            return 0;
        }
    }
}
