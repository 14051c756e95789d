// Stand-in of the host program (migration step info) and replacement of the maker's migration support library (stand-in written for this project): status and step info objects.
using ProjectMigrationInterfacesLib;

namespace ProjectMigrationInterfacesLib
{
    /// <summary>
    /// A component's information on one migration step.
    /// </summary>
    public interface IDsMigrationStepInfo
    {
    }
}

namespace ProjectMigrationSupportLib
{
    /// <summary>
    /// Whether a component needs migrating and can migrate now.
    /// </summary>
    public class MigrationStatusInfo : IDsMigrationStatusInfo
    {
        public bool MigrationRequired { get; set; }

        public bool ReadyForMigration { get; set; }
    }

    /// <summary>
    /// A component's information on one migration step (no content).
    /// </summary>
    public class MigrationStepInfo : IDsMigrationStepInfo
    {
    }
}
