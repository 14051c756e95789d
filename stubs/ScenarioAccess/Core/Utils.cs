// Replacement of the maker's scenario access library (stand-in written for this project): the register-only holders and factories of the utility namespace.
using torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils.Interfaces;

namespace torneTec.ScenarioManagement.ScenarioAccess.Data.Core.Utils
{
    /// <summary>
    /// Register-only holder of the path wrapper.
    /// </summary>
    public class PathWrapperHolder : IPathWrapperHolder
    {
    }

    /// <summary>
    /// Register-only holder of the file wrapper.
    /// </summary>
    public class FileWrapperHolder : IFileWrapperHolder
    {
    }

    /// <summary>
    /// Register-only holder of the directory wrapper.
    /// </summary>
    public class DirectoryWrapperHolder : IDirectoryWrapperHolder
    {
    }

    /// <summary>
    /// Register-only factory of the Guid wrapper.
    /// </summary>
    public class GuidWrapperFactory : IGuidWrapperFactory
    {
    }

    /// <summary>
    /// Register-only factory of text readers.
    /// </summary>
    public class TextReaderFactory : ITextReaderFactory
    {
    }

    /// <summary>
    /// Register-only factory of XML validators.
    /// </summary>
    public class XmlValidatorFactory : IXmlValidatorFactory
    {
    }
}
