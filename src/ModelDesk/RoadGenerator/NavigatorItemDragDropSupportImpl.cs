/*
 * Sets navigator drag-and-drop rules: dragging is always refused, and a drop is allowed only when
 * the target accepts a link of the source's item type. Dropping a road item activates that road by
 * name, and other item types are ignored.
 */
using torneTec.ModelDesk.BaseLibraries.ProjectAccess;
using ProjectExperiment = torneTec.ProjectExperimentInternalLib5;

namespace torneTec.ModelDesk.RoadGenerator
{
    internal class NavigatorItemDragDropSupportImpl : ProjectExperiment.IDSNavigatorItemDragDropSupport
    {
        #region IDSNavigatorItemDragDropSupport Members

        public int CanDragItem(ProjectExperiment.IDSNavigatorItem? DragSource)
        {
            return (int)ProjectExperiment.dsCanDrag.cdNo;
        }

        public int CanDropItem(ProjectExperiment.IDSNavigatorItem? DragSource, ProjectExperiment.IDSNavigatorItem? DropTarget)
        {
            int result = (int)ProjectExperiment.dsCanDrop.cpNo;
            if ((DropTarget.Flags & 0x400) == 0) // not static item
            {
                ProjectItemHelper? sourceHelper = new(DragSource);
                ProjectItemHelper? targetHelper = new(DropTarget);
                // Both items are wrapped in ProjectItemHelper so the target can be checked against
                // the source's internal item type; every other case stays cpNo.
                if (targetHelper.AcceptsLinkOfType(sourceHelper.InternalItemType))
                    result = (int)ProjectExperiment.dsCanDrop.cpYes;
            }
            return result;
        }

        public void ItemDropped(ProjectExperiment.IDSNavigatorItem? DragSource, ProjectExperiment.IDSNavigatorItem? DropTarget, int Action)
        {
            ProjectItemHelper? projectItemHelper = new(DragSource);
            switch (projectItemHelper.InternalItemType)
            {
                case ProjectAccessInterfaces.Enums.MdldProjectItemType.Road:
                    ProjectExperimentAdapter.ActivateRoad(DragSource.Name);
                    break;
                default:
                    break;
            }

        }
        #endregion
    }
}
