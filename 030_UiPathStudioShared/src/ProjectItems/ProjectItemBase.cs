/*
 * Shared base for project tree nodes. It holds name, parent, tooltip and validity, a mutable child
 * list that subclasses fill or rebuild, and a lazily computed CanModify flag. The base GetChildren
 * only creates an empty list, and Delete and Rename refuse by returning false. Subclasses override
 * these to give real behavior.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.ProjectItems;
using UiPath.Studio.Shared.Validation;

namespace UiPath.Studio.Shared.ProjectItems
{
    public class ProjectItemBase : ValidableItem, IProjectItem
    {
        public bool IsValid { get; set; } = true;
        protected Nullable<bool> _canModify = null;
        protected Predicate<string> _checkCanModify = null;

        protected virtual IComparer<IProjectItem> Comparer { get; } = DefaultProjectItemComparer.Instance;

        protected ProjectItemBase(IProjectItem parent)
        {
            // This sets the auto-property's backing field. Subclasses that override
            // ProjectItemType return their own value, so this value only shows for items that do
            // not override it.
            ProjectItemType = ProjectItemType.DummyProject;
            Parent = parent;
        }

        /// <summary>
        /// Copies only validity and tooltip from the other item; name, location and children stay
        /// as they are.
        /// </summary>
        public virtual void SyncItem(IProjectItem otherItem)
        {
            IsValid = otherItem.IsValid;
            ToolTip = otherItem.ToolTip;
        }

        #region IProjectItem Members

        public virtual string Location { get; protected set; }

        public virtual ProjectItemType ProjectItemType { get; }

        public virtual bool CanSetAsMain { get; }

        public virtual string IconUri { get; }

        public string ToolTip { get; set; }

        /// <summary>
        /// Reading Children never refreshes; it only creates the list on first access.
        /// </summary>
        public IReadOnlyCollection<IProjectItem> Children => GetChildren(false);

        public virtual IReadOnlyCollection<IProjectItem> GetChildren(bool refresh = false)
        {
            if (_children == null || refresh)
            {
                _children = new List<IProjectItem>();
            }

            return _children;
        }

        /// <summary>
        /// AddChild uses _children without a null check, so GetChildren or Children must have run
        /// first. ClearChildren and RemoveChild tolerate a missing list.
        /// </summary>
        public void AddChild(IProjectItem child)
        {
            this._children.Add(child);
        }

        public void ClearChildren()
        {
            this._children?.Clear();
        }

        public void RemoveChild(IProjectItem child)
        {
            this._children?.Remove(child);
        }

        public virtual bool Delete(IProjectItem itemToRemove, bool refresh = false)
        {
            return false;
        }

        public virtual Task<bool> Rename(string newName)
        {
            return Task.FromResult(false);
        }

        #endregion

        #region ITreeModel<IProjectItem> Members

        public string Name { get; protected set; }
        public IProjectItem Parent { get; protected set; }

        protected List<IProjectItem> _children;
        #endregion

        public virtual bool CanModify
        {
            get
            {
                if (!_canModify.HasValue)
                {
                    // The check is computed on first read and then cached. With no predicate the
                    // item is modifiable, and a later Location change does not re-run the check.
                    _canModify = _checkCanModify == null || _checkCanModify(this.Location);
                }
                return _canModify.Value;
            }
        }
    }
}
