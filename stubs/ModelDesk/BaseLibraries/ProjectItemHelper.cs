// Replacement of the maker's project access library (stand-in written for this project): the kind of a project navigator item.
using System;
using torneTec.ModelDesk.ProjectAccessInterfaces.Enums;
using torneTec.ProjectExperimentInternalLib5;

namespace torneTec.ModelDesk.BaseLibraries.ProjectAccess
{
    /// <summary>
    /// Derives the kind of a navigator item from its flags, storage path and name:
    /// flag bit 32 (the experiment's road slot, showing the active road) or a storage path (an entry
    /// of the road pool tree: StoragePath is its folder, Name its file name) give
    /// Scenario_DataPools_Road; otherwise a Name ending in ".rd" (a road file named by its path
    /// alone, pool-relative or absolute) gives Road; anything else is Simulator_Miscellaneous (the
    /// component's own node).
    /// </summary>
    public class ProjectItemHelper
    {
        /// <summary>
        /// Flag bit of the experiment's road slot.
        /// </summary>
        private const int RoadSlotFlag = 32;

        private readonly IDSNavigatorItem item;

        public ProjectItemHelper(IDSNavigatorItem item)
        {
            this.item = item;
        }

        /// <summary>
        /// The kind of the item.
        /// </summary>
        public MdldProjectItemType InternalItemType
        {
            get
            {
                if (this.IsRoadSlot || !string.IsNullOrEmpty((this.item as IDSNavigatorItem3)?.StoragePath))
                {
                    return MdldProjectItemType.Scenario_DataPools_Road;
                }

                if (this.item.Name != null && this.item.Name.EndsWith(".rd", StringComparison.OrdinalIgnoreCase))
                {
                    return MdldProjectItemType.Road;
                }

                return MdldProjectItemType.Simulator_Miscellaneous;
            }
        }

        /// <summary>
        /// Tells whether an item of the kind may be linked here: only the road slot takes a road.
        /// </summary>
        public bool AcceptsLinkOfType(MdldProjectItemType type)
        {
            return this.IsRoadSlot && type == MdldProjectItemType.Road;
        }

        private bool IsRoadSlot => (this.item.Flags & RoadSlotFlag) == RoadSlotFlag;
    }
}
