/*
 * Registers a scheduled task that runs the replicator executable from the application's base
 * directory, then writes a default configuration file if none exists. Execute returns 1 early if
 * the task is already registered or the task folder can't be obtained, and returns 0 otherwise.
 */
using System;
using System.IO;
using Microsoft.Win32.TaskScheduler;
using Serilog;
using Garrato.Office.AddressBookReplicator.Configuration;

namespace Garrato.Office.AddressBookReplicator.UI
{
    public static class Install
    {
        public static int Execute()
        {
            Log.Information("Performing INSTALL (adding Task Scheduler configurations)");
            using (TaskService ts = new TaskService())
            {
                // Does the task scheduler task already exists?
                if (ts.GetTask(Path.Combine(Const.GarratoTaskFolder, Const.GarratoTaskName)) != null)
                {
                    // Task already exists, do noting
                    return 1;
                }
                var td = ts.NewTask();
                td.RegistrationInfo.Description = "Replicates Company Address Book to Garrato Cloud";
                td.Principal.LogonType = TaskLogonType.InteractiveToken;
                // The task is registered disabled, so it won't run on its trigger until someone
                // enables it.
                td.Settings.Enabled = false;

                // Trigger
                td.Triggers.Add(new DailyTrigger(1)
                {
                    Id = "GarratoAddressBookReplicator1",
                    StartBoundary = DateTime.Today.AddHours(2),
                    Repetition = new RepetitionPattern(TimeSpan.FromHours(4), TimeSpan.Zero, false)
                });

                // Action
                td.Actions.Add(new ExecAction(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Garrato.Office.AddressBookReplicator.exe")));

                // Register in task scheduler
                var taskFolder = ts.GetFolder(Const.GarratoTaskFolder) ?? ts.RootFolder.CreateFolder(Const.GarratoTaskFolder);
                if (taskFolder == null)
                {
                    // Failed to create folder
                    return 1;
                }
                // Registration passes the SYSTEM account with the ServiceAccount logon type, so no
                // password is supplied.
                taskFolder.RegisterTaskDefinition(
                    Const.GarratoTaskName,
                    td,
                    TaskCreation.CreateOrUpdate,
                    "SYSTEM",
                    null,
                    TaskLogonType.ServiceAccount);
            }

            // An existing configuration file is left untouched, so running Install again keeps the
            // user's settings.
            if (!File.Exists(ReplicatorConfiguration.DefaultConfigFile))
            {
                // Create default configuration file
                ReplicatorConfiguration.SaveToJson(new ReplicatorConfiguration());
            }
            return 0;
        }
    }
}
