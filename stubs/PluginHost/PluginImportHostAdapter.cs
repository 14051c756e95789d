// Replacement of the maker's plug-in host library (stand-in written for this project): the base of the import host adapters with the tasks that end a migration.
using System;
using System.Collections.Generic;

namespace torneTec.ModelDesk.BaseLibraries.PluginHost
{
    /// <summary>
    /// Base of a component's import host adapter. Conversions may leave a task per file that runs
    /// when the migration of that file is complete; the converters of this replacement leave none.
    /// </summary>
    public class PluginImportHostAdapter
    {
        protected PluginImportHostAdapter(ImportHost host)
        {
            this.Host = host;
        }

        /// <summary>
        /// The tasks left by conversions, keyed by file path.
        /// </summary>
        public IDictionary<string, Action> PluginCompletionTasks { get; } = new Dictionary<string, Action>();

        protected ImportHost Host { get; }

        /// <summary>
        /// Runs and removes the task of the file, if there is one.
        /// </summary>
        public void CompleteMigration(string filePath)
        {
            if (this.PluginCompletionTasks.TryGetValue(filePath, out Action task))
            {
                this.PluginCompletionTasks.Remove(filePath);
                task();
            }
        }
    }
}
