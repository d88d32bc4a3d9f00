// Stand-in for the definition types of the TaskScheduler package (Microsoft.Win32.TaskScheduler),
// which needs Windows' Task Scheduler: only the members that Install sets. TaskService.cs keeps
// each registered definition as JSON, so these are plain serializable classes.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Microsoft.Win32.TaskScheduler
{
    public class TaskDefinition
    {
        public RegistrationInfo RegistrationInfo { get; } = new RegistrationInfo();
        public TaskPrincipal Principal { get; } = new TaskPrincipal();
        public TaskSettings Settings { get; } = new TaskSettings();
        /// <summary>
        /// This list holds only daily triggers, whereas the library's trigger collection takes any
        /// trigger type.
        /// </summary>
        public List<DailyTrigger> Triggers { get; } = new List<DailyTrigger>();
        public List<ExecAction> Actions { get; } = new List<ExecAction>();
    }

    public class RegistrationInfo
    {
        public string Description { get; set; }
    }

    public class TaskPrincipal
    {
        public TaskLogonType LogonType { get; set; }
    }

    public class TaskSettings
    {
        public bool Enabled { get; set; } = true;
    }

    public class DailyTrigger
    {
        public DailyTrigger(short daysInterval = 1)
        {
            DaysInterval = daysInterval;
        }

        public short DaysInterval { get; }
        public string Id { get; set; }
        public DateTime StartBoundary { get; set; }
        public RepetitionPattern Repetition { get; set; }
    }

    public class RepetitionPattern
    {
        public RepetitionPattern(TimeSpan interval, TimeSpan duration, bool stopAtDurationEnd)
        {
            Interval = interval;
            Duration = duration;
            StopAtDurationEnd = stopAtDurationEnd;
        }

        public TimeSpan Interval { get; }
        public TimeSpan Duration { get; }
        public bool StopAtDurationEnd { get; }
    }

    public class ExecAction
    {
        /// <summary>
        /// The library's ExecAction also takes arguments and a working directory, but this stub
        /// keeps only the program path.
        /// </summary>
        public ExecAction(string path)
        {
            Path = path;
        }

        public string Path { get; }
    }

    public enum TaskCreation
    {
        CreateOrUpdate = 6
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum TaskLogonType
    {
        InteractiveToken = 3,
        ServiceAccount = 5
    }
}
