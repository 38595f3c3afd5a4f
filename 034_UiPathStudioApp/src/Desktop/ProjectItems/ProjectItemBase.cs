/*
 * Supplies default behaviour for project tree nodes. It keeps a child list created on demand,
 * which derived items fill, sort or rebuild, and it sets defaults for type, order number, icon and
 * location. Delete and rename are refused. Modify permission is computed once from an optional
 * predicate over Location and then cached.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UiPath.Studio.Contracts;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Contracts.Project;

namespace UiPath.Studio.App.Desktop.ProjectItems;

public class ProjectItemBase : IProjectItem, ITreeModel<IProjectItem>
{
    protected List<IProjectItem> _children;

    protected bool? _canModify;

    /// <summary>
    /// The default ordering for derived items that sort their children.
    /// </summary>
    protected virtual IComparer<IProjectItem> Comparer { get; } = DefaultProjectItemComparer.Instance;

    protected Predicate<string> _checkCanModify;

    public bool IsValid { get; set; } = true;

    /// <summary>
    /// ProjectItemType is set to ProjectRoot here and OrderNumber starts at 100; derived types that
    /// override ProjectItemType report their own value instead.
    /// </summary>
    protected ProjectItemBase(IProjectItem parent)
    {
        ProjectItemType = ProjectItemType.ProjectRoot;
        Parent = parent;
        OrderNumber = 100;
    }

    public virtual void SyncItem(IProjectItem otherItem)
    {
        IsValid = otherItem.IsValid;
        ToolTip = otherItem.ToolTip;
    }

    public virtual string Location { get; protected set; }

    public virtual ProjectItemType ProjectItemType { get; }

    public virtual double OrderNumber { get; protected set; }

    public virtual bool CanSetAsMain { get; }

    public virtual string IconUri { get; }

    public virtual string ToolTip { get; set; }

    public IReadOnlyCollection<IProjectItem> Children => GetChildren();

    /// <summary>
    /// A refresh replaces the list with a new empty one, which drops any children added through
    /// AddChild.
    /// </summary>
    public virtual IReadOnlyCollection<IProjectItem> GetChildren(bool refresh = false)
    {
        if (_children is null || refresh)
        {
            _children = new List<IProjectItem>();
        }

        return _children;
    }

    public void AddChild(IProjectItem child)
    {
        _children ??= new List<IProjectItem>();

        _children.Add(child);
    }

    public void ClearChildren() => _children?.Clear();

    public void RemoveChild(IProjectItem child) => _children?.Remove(child);

    public virtual bool Delete(IProjectItem child, bool refresh = false) => false;

    public virtual Task<bool> Rename(string newName) => Task.FromResult(false);

    public string Name { get; protected set; }

    public IProjectItem Parent { get; protected set; }

    public virtual bool CanModify
    {
        get
        {
            // Evaluated on first access only. With no predicate the item can be modified;
            // otherwise the predicate's answer for the Location at that moment is cached, and
            // later changes to Location or the predicate are not seen.
            _canModify ??= _checkCanModify == null || _checkCanModify(Location);
            return _canModify.Value;
        }
    }

    public virtual string ProjectItemId { get; }
}
