// Stand-in of the host program: its environment and settings, property grid, feature manager (licence check),
// application with its component list, parameterization, traffic object manager, model configuration,
// navigator items and migration information.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MDLDParameterizationInternalLib;
using ProjectMigrationInterfacesLib;
using torneTec.Common.Configuration;
using torneTec.Common.FeatureManager;
using torneTec.ProjectExperimentInternalLib5;
using torneTec.ScenarioManagement.ScenarioAccess.Data.ModelConfiguration.Interfaces;
using torneTec.ScenarioManagement.ScenarioAccess.Data.TrafficObject.Interfaces;
using torneTec.Visualization.PropertyGrid;
using torneTec.XDeskFrameLib2;

namespace HostStandIn
{
    /// <summary>
    /// Settings from &lt;project&gt;/settings.ini ("[Section]" lines, then "Key=Value"); the temp
    /// folder is &lt;project&gt;/Temp.
    /// </summary>
    public class EnvironmentAccessor : IEnvironmentAccessor, IReadSettings
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public EnvironmentAccessor(string projectFolder)
        {
            this.TempPath = Path.Combine(projectFolder, "Temp");
            Directory.CreateDirectory(this.TempPath);
            string settingsFile = Path.Combine(projectFolder, "settings.ini");
            string section = string.Empty;
            foreach (string line in File.Exists(settingsFile) ? File.ReadAllLines(settingsFile) : new string[0])
            {
                string text = line.Trim();
                if (text.StartsWith("[") && text.EndsWith("]"))
                {
                    section = text.Substring(1, text.Length - 2);
                }
                else if (text.Contains("="))
                {
                    int split = text.IndexOf('=');
                    this.values[section + "|" + text.Substring(0, split).Trim()] = text.Substring(split + 1).Trim();
                }
            }
        }

        public IReadSettings ReadSettings => this;

        public string TempPath { get; }

        public bool IsSet(string section, string key) => this.values.ContainsKey(section + "|" + key);

        public int ReadInt32(string section, string key, int defaultValue) =>
            this.values.TryGetValue(section + "|" + key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;

        public double ReadFloat64(string section, string key, double defaultValue) =>
            this.values.TryGetValue(section + "|" + key, out string value) ? double.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
    }

    public class PropertyGrid : IXGrid2
    {
        public object[] SelectedObjects { get; set; }

        public void Refresh()
        {
        }
    }

    /// <summary>
    /// The licence check of the host's features: no feature is enabled.
    /// </summary>
    public class FeatureManager : IDSFeatureManager
    {
        public bool IsFeatureEnabled(string featureName) => false;
    }

    public class Application : _Application, IXFApplication, IApplicationInternal
    {
        private readonly ComponentList components;

        public Application(params object[] components)
        {
            this.components = new ComponentList(components);
        }

        public Components Components => this.components;

        private class ComponentList : Components
        {
            private readonly object[] items;

            public ComponentList(object[] items)
            {
                this.items = items;
            }

            public IEnumerator GetEnumerator() => this.items.GetEnumerator();
        }
    }

    /// <summary>
    /// The parameterization component: records what a download writes to the model.
    /// </summary>
    public class ParameterizationComponent : _MDLDParameterization, IDSParameterization
    {
        public List<string> Calls { get; } = new List<string>();

        public object Parameterization => this;

        public void WriteAllocationParameter(AllocationParameter pAllocationParameter) =>
            this.Calls.Add("WriteAllocationParameter " + pAllocationParameter.AllocationParameterAddress);

        public void DownloadSwitch(string ParameterAddress, int OnlineValue, int OfflineValue, SwitchDownloadConstants DownloadConstraints) =>
            this.Calls.Add($"DownloadSwitch {ParameterAddress} {OnlineValue} {OfflineValue}");

        public void OpenAllocationParameterDownload() => this.Calls.Add("OpenAllocationParameterDownload");

        public void CloseAllocationParameterDownload() => this.Calls.Add("CloseAllocationParameterDownload");

        public bool DoesParameterExistInModel(int InstanceId, string ParameterAddress) => true;
    }

    /// <summary>
    /// The traffic object manager component: records the traffic objects downloaded with a road.
    /// </summary>
    public class TrafficObjectManager : ITrafficObjectManager
    {
        public List<string> Downloads { get; } = new List<string>();

        public bool Download(IEnumerable<ITrafficObject> trafficObjects, DownloadTypes downloadType, string roadFileName)
        {
            this.Downloads.Add($"{roadFileName}: {trafficObjects.Count()} traffic objects");
            return true;
        }
    }

    /// <summary>
    /// The active model configuration, from the settings section "ModelConfiguration".
    /// </summary>
    public class ModelConfigurationData : IModelConfigurationData, IScenarioConfiguration, IRoadConfiguration
    {
        private const string Section = "ModelConfiguration";
        private readonly IReadSettings settings;

        public ModelConfigurationData(IReadSettings settings)
        {
            this.settings = settings;
        }

        public IScenarioConfiguration ScenarioConfiguration => this;

        public IRoadConfiguration RoadConfiguration => this;

        public int FellowCount => this.settings.ReadInt32(Section, "FellowCount", 10);

        public bool ActivateOsiRoadSupport => this.settings.ReadInt32(Section, "ActivateOsiRoadSupport", 0) != 0;

        public double MaxLaneBoundaryPointDistance => this.settings.ReadFloat64(Section, "MaxLaneBoundaryPointDistance", 1.0);
    }

    /// <summary>
    /// An item of the project navigator.
    /// </summary>
    public class NavigatorItem : IDSNavigatorItem3
    {
        public NavigatorItem(string name, string storagePath, int flags = 0)
        {
            this.Name = name;
            this.StoragePath = storagePath;
            this.Flags = flags;
        }

        public int Flags { get; set; }

        public string Name { get; }

        public string StoragePath { get; }
    }

    /// <summary>
    /// What the host hands a component for a migration of one step.
    /// </summary>
    public class MigrationInfo : IDsMigrationSupportInfo, IDsVersionSteps, IDsVersionStep
    {
        public MigrationInfo(string sourceVersion, string targetVersion, string logFilePath)
        {
            this.SourceVersion = new Version { VersionString = sourceVersion };
            this.TargetVersion = new Version { VersionString = targetVersion };
            this.LogFilePath = logFilePath;
        }

        public IDsVersionStep VersionStep { get => this; set { } }

        public string LogFilePath { get; set; }

        public IDsVersion SourceVersion { get; set; }

        public IDsVersion TargetVersion { get; set; }

        public IDsVersionStep Item(int Index) => this;

        public IEnumerator GetEnumerator()
        {
            yield return this;
        }

        private class Version : IDsVersion
        {
            public string VersionString { get; set; }
        }
    }
}
