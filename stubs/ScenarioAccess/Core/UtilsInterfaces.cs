// Replacement of the maker's scenario access library (stand-in written for this project): content and scope codes, the temp file helper, the environment accessor and the register-only holder and factory interfaces.
using System;
using System.IO;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces
{
    /// <summary>
    /// Kinds of experiment content; Road = 2 is the code the host uses for roads.
    /// </summary>
    public enum ExperimentContentType
    {
        Documents = 0,
        Road = 2,
        ContentType_ScenarioData_Road = Road
    }

    /// <summary>
    /// Where project data is looked up: current experiment, active experiment pool, project pool, data pool.
    /// </summary>
    public enum ScopeType
    {
        Current = 1,
        ActiveExperimentPool = 2,
        Pool = 3,
        Scope_DataPool = 4
    }

    /// <summary>
    /// Helps with file paths.
    /// </summary>
    public class PathHelper
    {
        /// <summary>
        /// Returns a new unique file path in the temp folder; the file is not created.
        /// </summary>
        public string GetTempFileName()
        {
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".tmp");
        }
    }

    /// <summary>
    /// The environment of the application.
    /// </summary>
    public interface IEnvironmentAccessor2
    {
        /// <summary>
        /// Absolute path of a writable temporary folder.
        /// </summary>
        string TempPath { get; }
    }

    /// <summary>
    /// Holds the environment accessor.
    /// </summary>
    public interface IEnvironmentAccessor2Holder
    {
        IEnvironmentAccessor2 Instance { get; }
    }

    /// <summary>
    /// Register-only holder of the application wrapper.
    /// </summary>
    public interface IApplicationWrapperHolder
    {
    }

    /// <summary>
    /// Register-only holder of the message handling for the messages <typeparamref name="T"/>.
    /// </summary>
    public interface IMessageHandlingHolder<T>
    {
    }

    /// <summary>
    /// Register-only holder of the path wrapper.
    /// </summary>
    public interface IPathWrapperHolder
    {
    }

    /// <summary>
    /// Register-only holder of the file wrapper.
    /// </summary>
    public interface IFileWrapperHolder
    {
    }

    /// <summary>
    /// Register-only holder of the directory wrapper.
    /// </summary>
    public interface IDirectoryWrapperHolder
    {
    }

    /// <summary>
    /// Register-only factory of the Guid wrapper.
    /// </summary>
    public interface IGuidWrapperFactory
    {
    }

    /// <summary>
    /// Register-only factory of text readers.
    /// </summary>
    public interface ITextReaderFactory
    {
    }

    /// <summary>
    /// Register-only factory of XML validators.
    /// </summary>
    public interface IXmlValidatorFactory
    {
    }
}
