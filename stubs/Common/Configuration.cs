// Stand-in of the host program: the interfaces of its configuration services (environment, settings, profile).
using System.Runtime.InteropServices;

namespace torneTec.Common.Configuration
{
    /// <summary>
    /// The host's environment: settings and the temporary folder.
    /// </summary>
    [Guid("48378D36-055E-5C07-8115-51F25292736A")]
    public interface IEnvironmentAccessor
    {
        IReadSettings ReadSettings { get; }

        /// <summary>
        /// Absolute path of a writable temporary folder.
        /// </summary>
        string TempPath { get; }
    }

    /// <summary>
    /// Reads settings by section and key; the read methods return the default when the key is missing.
    /// </summary>
    public interface IReadSettings
    {
        bool IsSet(string section, string key);

        int ReadInt32(string section, string key, int defaultValue);

        double ReadFloat64(string section, string key, double defaultValue);
    }

    /// <summary>
    /// The host's user profile.
    /// </summary>
    [Guid("9A887310-F28D-538B-A72E-FCBD0D8F1A65")]
    public interface IProfile
    {
    }

    /// <summary>
    /// Second version of the user profile.
    /// </summary>
    public interface IProfile2 : IProfile
    {
    }
}
