// Stand-in for the TaskService, TaskFolder and Task of the TaskScheduler package
// (Microsoft.Win32.TaskScheduler), whose TaskService type initializer throws under Mono, having no
// Windows Task Scheduler to talk to. Only the members that MainForm, Install and Uninstall call.
// Folders and registered tasks are kept in one JSON file, %ProgramData%\Garrato\TaskScheduler\tasks.json,
// so that a restarted control panel sees them. A task's path is its folder and name joined by '/'
// or '\' (Path.Combine's separator on the system at hand).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Microsoft.Win32.TaskScheduler
{
    public class TaskService : IDisposable
    {
        public TaskFolder RootFolder => new TaskFolder("");

        public Task GetTask(string taskPath)
        {
            var path = taskPath.Replace('\\', '/');
            return TaskStore.Load().Tasks.ContainsKey(path) ? new Task(path) : null;
        }

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }

        public TaskFolder GetFolder(string folderName)
        {
            return TaskStore.Load().Folders.Contains(folderName) ? new TaskFolder(folderName) : null;
        }

        // There is no Task Scheduler console to start here, so the registered tasks are listed instead.
        public void StartSystemTaskSchedulerManager()
        {
            var tasks = TaskStore.Load().Tasks.Select(t => $"{t.Key}: {(t.Value.Settings.Enabled ? "Enabled" : "Disabled")}");
            MessageBox.Show("Registered tasks:\r\n\r\n" + string.Join("\r\n", tasks), "Task Scheduler");
        }

        public void Dispose()
        {
        }
    }

    public class TaskFolder
    {
        private readonly string _path;

        internal TaskFolder(string path)
        {
            _path = path;
        }

        public TaskFolder CreateFolder(string subFolderName)
        {
            var store = TaskStore.Load();
            var path = PathOf(subFolderName);
            if (!store.Folders.Contains(path))
            {
                store.Folders.Add(path);
                store.Save();
            }
            return new TaskFolder(path);
        }

        // Replaces any task of that name (CreateOrUpdate); the task runs with the given logon type.
        public Task RegisterTaskDefinition(string path, TaskDefinition definition, TaskCreation createType,
            string userId, string password, TaskLogonType logonType)
        {
            var store = TaskStore.Load();
            definition.Principal.LogonType = logonType;
            store.Tasks[PathOf(path)] = definition;
            store.Save();
            return new Task(PathOf(path));
        }

        public void DeleteTask(string name)
        {
            var store = TaskStore.Load();
            if (!store.Tasks.Remove(PathOf(name)))
            {
                throw new FileNotFoundException("The task does not exist.", PathOf(name));
            }
            store.Save();
        }

        private string PathOf(string name)
        {
            return _path == "" ? name : _path + "/" + name;
        }
    }

    public class Task
    {
        private readonly string _path;

        internal Task(string path)
        {
            _path = path;
        }

        public bool Enabled
        {
            get { return TaskStore.Load().Tasks[_path].Settings.Enabled; }
            set
            {
                var store = TaskStore.Load();
                store.Tasks[_path].Settings.Enabled = value;
                store.Save();
            }
        }

        public void Run()
        {
            foreach (var action in TaskStore.Load().Tasks[_path].Actions)
            {
                var startInfo = new ProcessStartInfo(action.Path)
                {
                    UseShellExecute = false,
                    WorkingDirectory = Path.GetDirectoryName(action.Path)
                };
                // Windows runs a .NET Framework .exe itself; elsewhere Mono has to run it.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                {
                    startInfo.FileName = "mono";
                    startInfo.Arguments = $"\"{action.Path}\"";
                }
                Process.Start(startInfo)?.Dispose();
            }
        }

        // Shows the definition as it is kept; nothing in it is edited. True when closed with OK.
        public bool ShowEditor()
        {
            using (var form = new Form { Text = _path, Width = 600, Height = 450, StartPosition = FormStartPosition.CenterScreen })
            {
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
                buttons.Controls.AddRange(new Control[] { cancel, ok });
                form.Controls.Add(new TextBox
                {
                    Multiline = true,
                    TabStop = false,
                    ReadOnly = true,
                    ScrollBars = ScrollBars.Both,
                    Dock = DockStyle.Fill,
                    Text = JsonConvert.SerializeObject(TaskStore.Load().Tasks[_path], Formatting.Indented)
                });
                form.Controls.Add(buttons);
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK;
            }
        }
    }

    internal class TaskStore
    {
        private static string FilePath => Path.Combine(Environment.ExpandEnvironmentVariables("%ProgramData%"),
            "Garrato", "TaskScheduler", "tasks.json");

        public List<string> Folders { get; } = new List<string>();
        public Dictionary<string, TaskDefinition> Tasks { get; } = new Dictionary<string, TaskDefinition>();

        public static TaskStore Load()
        {
            return File.Exists(FilePath) ? JsonConvert.DeserializeObject<TaskStore>(File.ReadAllText(FilePath)) : new TaskStore();
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(this, Formatting.Indented));
        }
    }
}
