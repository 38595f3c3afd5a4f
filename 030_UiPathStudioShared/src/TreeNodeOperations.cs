/*
 * Keeps trees of TreeNodeViewModel in step with their ITreeModel models, and walks those trees.
 * The sync methods fetch each node's child models, match them against the existing child view
 * models and create view models only for unmatched models. Matched view models are reused and
 * given the new model instance. Depth-first sync recurses per child, while width-first sync calls
 * the one-level sync through a queue. The remaining helpers walk up, walk down, collect or prune
 * view-model trees, or enumerate a model tree level by level.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UiPath.Studio.Contracts.Interfaces;
using UiPath.Studio.Shared.MVVM;
using UiPath.Studio.Shared.TreeNodes.Models;
using UiPath.Studio.Shared.ViewModels;

namespace UiPath.Studio.Shared
{
    public static class TreeNodeOperations
    {
        /// <summary>
        /// Builds the view model for a child model; the sync methods call it with the model and the
        /// parent node it will be inserted under.
        /// </summary>
        public delegate TreeNodeViewModel<T> CreateNodeDelegate<T>(T model, TreeNodeViewModel<T> parent) where T : ITreeModel<T>;

        /// <summary>
        /// Returning true stops ConditionalWalkDown from descending below the node just visited.
        /// </summary>
        public delegate bool ShouldStopAction<T>(TreeNodeViewModel<T> model) where T : ITreeModel<T>;

        /// <summary>
        /// One-level sync: the same matching as SyncChildrenDepthFirst, but grandchildren are not
        /// touched and no counter is used.
        /// </summary>
        public static void SyncFirstLevelChildren<T>(this TreeNodeViewModel<T> node, CreateNodeDelegate<T> nodeCreatorFunc, bool recreateExisting = false, bool removeOldItems = false) where T : class, ITreeModel<T>
        {
            SyncChildrenDepthFirst(node, nodeCreatorFunc, recreateExisting, removeOldItems, shouldContinueRecursion: false);
        }

        /// <summary>
        /// Pass recreateExisting to throw away every child view model and build new ones, and
        /// removeOldItems to trim surplus view models from the end. The counter, when given, is
        /// incremented once per view model created, across the whole recursion.
        /// </summary>
        public static void SyncChildrenDepthFirst<T>(this TreeNodeViewModel<T> node, CreateNodeDelegate<T> nodeCreatorFunc, bool recreateExisting = false, bool removeOldItems = false, bool shouldContinueRecursion = true, TreeNodesCounter counter = null)
            where T : class, ITreeModel<T>
        {
            Argument.IsNotNull(nameof(node), node);
            Argument.IsNotNull(nameof(nodeCreatorFunc), nodeCreatorFunc);
            var childrenChanged = false;
            // Snapshots of the view models and their models taken before any change, so reused
            // view models and their old models can still be found by index after the list is
            // edited.
            var oldChildren = node.Children.ToList();
            var oldChildrenModels = node.Children.Select(x => x.Model).ToList();
            // Every new model starts with OldIndex -1 (new). The flag passed to GetChildren is
            // true whenever recreation or removal was asked for.
            var newChildren = node.Model.GetChildren(recreateExisting || removeOldItems).Select(newModel => new SkipableTreeModel<T>() {Model = newModel, OldIndex = -1}).ToArray() ?? new SkipableTreeModel<T>[0];
            // Nothing to reconcile, so the method returns without suspending or resuming the
            // selected-item updates.
            if (newChildren.Length == 0 && oldChildren.Count == 0)
            {
                return;
            }

            if (oldChildren.Count > 0)
            {
                // Fills OldIndex for the new models that match an existing child; the rest stay
                // new.
                ComputeOldIndex(oldChildren, newChildren);
            }

            try
            {
                // The try/finally guarantees the resume call runs even if node creation throws.
                // That call is told whether the children list was actually changed.
                node.SuspendUpdatingSelectedItem();
                if (recreateExisting)
                {
                    node.Children.Clear();
                    childrenChanged = true;
                }

                for (var i = 0; i < newChildren.Length; i++)
                {
                    var childSkipableModel = newChildren[i];
                    // A null entry or an entry without a model is skipped, and no view model is
                    // created for that position.
                    if (childSkipableModel?.Model == null)
                    {
                        continue;
                    }

                    // A new node is inserted at the same position as its model, so the view models
                    // follow the order of the models.
                    if (recreateExisting || newChildren[i].IsNew)
                    {
                        counter?.Increment();
                        var child = nodeCreatorFunc(childSkipableModel.Model, node);
                        node.Children.Insert(i, child);
                        childrenChanged = true;
                        if (shouldContinueRecursion)
                        {
                            SyncChildrenDepthFirst(child, nodeCreatorFunc, recreateExisting, removeOldItems, true, counter);
                        }
                    }
                    else
                    {
                        // The existing view model at this position already holds this exact model
                        // instance, so it is left in place and only recursed into.
                        if (!ReferenceEquals(node.Children[i].Model, childSkipableModel.Model))
                        {
                            // The matched old view model is put at position i, takes the new model
                            // instance and receives the old model through SyncItem.
                            node.Children[i] = oldChildren.ElementAt(childSkipableModel.OldIndex);
                            node.Children[i].Model = childSkipableModel.Model;
                            node.Children[i].Model.SyncItem(oldChildrenModels.ElementAt(childSkipableModel.OldIndex));
                            childrenChanged = true;
                        }

                        if (shouldContinueRecursion)
                        {
                            SyncChildrenDepthFirst(node.Children[i], nodeCreatorFunc, recreateExisting, removeOldItems, true, counter);
                        }
                    }
                }

                // The surplus is cut from the end: with 5 view models and 3 new models, the last 2
                // are removed. With recreateExisting this is unnecessary, because the list was
                // cleared.
                if (removeOldItems && !recreateExisting)
                {
                    var count = node.Children.Count;
                    var newCount = newChildren.Length;
                    for (var i = newCount; i < count; i++)
                    {
                        node.Children.RemoveLast();
                        childrenChanged = true;
                    }
                }
            }
            finally
            {
                node.ResumeUpdatingSelectedItem(childrenChanged);
            }
        }

        /// <summary>
        /// Greedy in-order matching. Each new model is looked for only after the last matched old
        /// position. Example: old [A,B,C] and new [B,A,C] gives B→1 and C→2, while A stays new,
        /// because the search for it starts at index 2.
        /// </summary>
        private static void ComputeOldIndex<T>(List<TreeNodeViewModel<T>> oldChildren, SkipableTreeModel<T>[] childModels)
            where T : class, ITreeModel<T>
        {
            var j = 0;
            foreach (var child in childModels)
            {
                for (var i = j; i < oldChildren.Count; i++)
                {
                    if (child.Model.Equals(oldChildren[i].Model))
                    {
                        child.OldIndex = i;
                        j = i + 1;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Syncs one level at a time, breadth first. Nodes already in a queue supplied by the
        /// caller are synced before this node's children, and every synced node's non-null children
        /// are queued behind them.
        /// </summary>
        public static void SyncChildrenWidthFirst<T>(this TreeNodeViewModel<T> node, CreateNodeDelegate<T> nodeCreatorFunc, bool recreateExisting = false, bool removeOldItems = false, Queue<TreeNodeViewModel<T>> queue = null)
            where T : class, ITreeModel<T>
        {
            SyncFirstLevelChildren(node, nodeCreatorFunc, recreateExisting, removeOldItems);
            if (queue == null)
            {
                queue = new Queue<TreeNodeViewModel<T>>();
            }

            foreach (var child in node.Children)
            {
                if (child != null)
                {
                    queue.Enqueue(child);
                }
            }

            while (queue.Count != 0)
            {
                var next = queue.Dequeue();
                SyncFirstLevelChildren(next, nodeCreatorFunc, recreateExisting, removeOldItems);
                foreach (var child in next.Children)
                {
                    if (child != null)
                    {
                        queue.Enqueue(child);
                    }
                }
            }
        }

        /// <summary>
        /// Returns all descendants in depth-first pre-order; the node itself is not included.
        /// </summary>
        public static List<TreeNodeViewModel<T>> GetAllChildren<T>(this TreeNodeViewModel<T> node) where T : ITreeModel<T>
        {
            var children = new List<TreeNodeViewModel<T>>();
            AddChildrenToList(node, children);
            return children;
        }

        /// <summary>
        /// Deletes child view models whose model no longer appears among the model's current
        /// children, then repeats this for the remaining subtree.
        /// </summary>
        public static void RemoveOrphanedChildren<T>(this TreeNodeViewModel<T> node) where T : ITreeModel<T>
        {
            Argument.IsNotNull(nameof(node), node);
            if (node.Model == null)
            {
                return;
            }

            IEnumerable<T> childModels = null;
            try
            {
                // A failure while fetching children is only traced. The node is then left
                // unchanged, as it is when the model returns null.
                childModels = node.Model.GetChildren(true);
            }
            catch (Exception e)
            {
                Trace.TraceError(e.ToString());
            }

            if (childModels == null)
            {
                return;
            }

            // View models without a model are kept. Membership is tested with Contains, which uses
            // the models' default equality.
            var toRemove = node.Children.Where(vm => vm.Model != null && !childModels.Contains(vm.Model)).ToList();
            foreach (var child in toRemove)
            {
                node.Children.Remove(child);
            }

            node.Children.ForEach(n => RemoveOrphanedChildren(n));
        }

        /// <summary>
        /// Pre-order visit that skips a node's descendants once the action returns true for that
        /// node; its siblings are still visited.
        /// </summary>
        public static void ConditionalWalkDown<T>(this TreeNodeViewModel<T> node, ShouldStopAction<T> action)
            where T : ITreeModel<T>
        {
            var stop = action(node);
            if (stop)
            {
                return;
            }

            if (node?.Children == null || node.Children.Count == 0)
            {
                return;
            }

            foreach (var child in node.Children)
            {
                ConditionalWalkDown(child, action);
            }
        }

        /// <summary>
        /// Runs the action on the node and then on every descendant, in depth-first pre-order.
        /// </summary>
        public static void WalkDown<T>(this TreeNodeViewModel<T> node, Action<TreeNodeViewModel<T>> action)
            where T : ITreeModel<T>
        {
            action(node);
            if (node?.Children == null || node.Children.Count == 0)
            {
                return;
            }

            foreach (var child in node.Children)
            {
                WalkDown(child, action);
            }
        }

        /// <summary>
        /// Runs the action on the node, then on its parent and so on up to the root, stopping at
        /// the first null.
        /// </summary>
        public static void WalkUp<T>(this TreeNodeViewModel<T> node, Action<TreeNodeViewModel<T>> action)
            where T : ITreeModel<T>
        {
            if (node == null)
            {
                return;
            }

            action(node);
            WalkUp(node.Parent, action);
        }

        /// <summary>
        /// Post-order pruning: each child's subtree is pruned before the condition is tested on the
        /// child itself.
        /// </summary>
        public static void RemoveChildren<T>(this TreeNodeViewModel<T> node, Predicate<TreeNodeViewModel<T>> condition)
            where T : ITreeModel<T>
        {
            if (node == null)
            {
                return;
            }

            var markedForRemoval = new List<TreeNodeViewModel<T>>();
            foreach (var child in node.Children)
            {
                child.RemoveChildren(condition);
                if (condition(child))
                {
                    markedForRemoval.Add(child);
                }
            }

            // Removal waits until the loop above has finished, so the collection is not changed
            // while it is being enumerated.
            foreach (var child in markedForRemoval)
            {
                node.Children.Remove(child);
            }
        }

        /// <summary>
        /// Lazily yields a model tree level by level. GetChildren(false) is called on an item only
        /// after every item queued before it has been yielded. Example: a root with children A and
        /// B, where A has A1 and B has B1, yields root, A, B, A1, B1.
        /// </summary>
        public static IEnumerable<T> EnumerateTreeModelItems<T>(this T root)
            where T : ITreeModel<T>
        {
            if (root == null)
            {
                yield break;
            }

            var queue = new Queue<T>();
            // Holds the items already yielded whose children have not been fetched yet, in the
            // order they were yielded.
            var delayedQueue = new Queue<T>();
            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                var item = queue.Dequeue();
                if (item != null)
                {
                    delayedQueue.Enqueue(item);
                    yield return item;
                    // When the current queue runs dry, the oldest pending item that has children
                    // is expanded. Items without children are dropped, and the loop stops after
                    // expanding one item.
                    if (queue.Count == 0)
                    {
                        while (delayedQueue.Count > 0)
                        {
                            item = delayedQueue.Dequeue();
                            var children = item.GetChildren(false);
                            if (children == null || children.Count == 0)
                            {
                                continue;
                            }

                            foreach (var child in children)
                            {
                                queue.Enqueue(child);
                            }

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends each descendant before its own children, giving depth-first pre-order.
        /// </summary>
        private static void AddChildrenToList<T>(TreeNodeViewModel<T> current, List<TreeNodeViewModel<T>> list)
            where T : ITreeModel<T>
        {
            if (current?.Children == null || current.Children.Count == 0)
            {
                return;
            }

            foreach (var child in current.Children)
            {
                list.Add(child);
                AddChildrenToList(child, list);
            }
        }

        /// <summary>
        /// Pairs a new child model with the index of the old view model it matched; -1 means no
        /// match, so the model is new.
        /// </summary>
        private class SkipableTreeModel<T>
        {
            public T Model;
            public int OldIndex;
            public bool IsNew => OldIndex == -1;
        }
    }
}
