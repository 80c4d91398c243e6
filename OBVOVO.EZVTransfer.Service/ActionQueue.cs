/*
 * A lock-guarded first-in, first-out list of IAction work items. Producers append at the tail,
 * optionally skipping an action Equal to one already waiting, or push to the front. A consumer
 * reads and removes from the head and gets null when nothing is queued.
 */
using System;
using System.Collections.Generic;

namespace OBVOVO.EZVTransfer.Service
{
    class ActionQueue
    {
        private object _lock = new object();

        private LinkedList<IAction> _queue = new LinkedList<IAction>();

        public bool IsEmpty
        {
            get { return _queue.Count == 0; }
        }

        public void Enqueue(IAction action)
        {
            lock (_lock)
            {
                _queue.AddLast(action);
            }
        }

        /// <summary>
        /// The duplicate test calls the new action's Equals on each waiting item, so the IAction
        /// type decides what a duplicate is. A match returns false and adds nothing.
        /// </summary>
        public bool EnqueueOnce(IAction action)
        {
            lock (_lock)
            {
                foreach (IAction curAction in _queue)
                {
                    if (action.Equals(curAction))
                    {
                        return false;
                    }
                }

                _queue.AddLast(action);

                return true;
            }
        }

        public IAction Dequeue()
        {
            lock (_lock)
            {
                IAction r = null;
                if (!IsEmpty)
                {
                    r = _queue.First.Value;
                    _queue.RemoveFirst();
                }

                return r;
            }
        }

        public IAction Peek()
        {
            lock (_lock)
            {
                return IsEmpty ? null : _queue.First.Value;
            }
        }

        /// <summary>
        /// Unlike Enqueue, this rejects null, and it places the action ahead of every waiting one.
        /// </summary>
        public void AddFirst(IAction action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }

            lock (_lock)
            {
                _queue.AddFirst(action);
            }
        }
    }
}
