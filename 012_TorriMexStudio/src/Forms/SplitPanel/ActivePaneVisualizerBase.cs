/*
 * Tracks a set of split panes and tells a subclass which pane gains or loses keyboard focus inside
 * the owner element. Two flags control listening. Focus handlers are attached to every pane only
 * while the visualizer is active and not paused, so Activate, Deactivate, Pause and Resume attach
 * or detach handlers only when their change crosses that combined state. Pause returns a
 * disposable whose disposal calls Resume. Reset resumes, deactivates and then forgets all panes.
 * Once loaded, a new pane is reported as deactivated unless it holds focus.
 */
using TorriMex.Common.Controls;
using TorriMex.Common.Utils;
using System;
using System.Collections.Generic;
using System.Windows;

namespace TorriMex.Studio.Forms.SplitPanel
{
    public abstract class ActivePaneVisualizerBase
    {
        /// <summary>
        /// Set by Activate and Deactivate; handlers are attached only while this is true and
        /// isPaused is false.
        /// </summary>
        private bool isActive = false;
        private bool isPaused = false;
        private FrameworkElement owner;
        /// <summary>
        /// A set, so adding the same pane twice keeps a single entry.
        /// </summary>
        private HashSet<SplitPane> panes = new HashSet<SplitPane>();

        protected abstract void PaneActivated(SplitPane activatedPane);

        protected abstract void PaneDeactivated(SplitPane deactivatedPane);

        public IEnumerable<SplitPane> Panes
        {
            get
            {
                foreach (var pane in panes)
                {
                    yield return pane;
                }
            }
        }

        public ActivePaneVisualizerBase(FrameworkElement owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Calling this while already active does nothing; when paused, only the flag is set and
        /// the handlers wait for Resume.
        /// </summary>
        public void Activate()
        {
            if (!isActive)
            {
                if (!isPaused)
                {
                    StartEventListening();
                }
                isActive = true;
            }
        }

        public void AddPane(SplitPane pane)
        {
            panes.Add(pane);

            // This needs to be duplicated in Resume() since when
            // paused the handlers are removed.
            if (isActive && !isPaused)
            {
                RegisterKeyboardFocusEventHandler(pane);
            }

            UIUtils.ExecuteOnceOnLoaded(
                pane,
                p =>
                {
                    // Treat the pane as deactivated if it does not hold the focus.
                    if (!p.IsKeyboardFocusWithin)
                    {
                        PaneDeactivated((SplitPane)p);
                    }
                });
        }

        public void Reset()
        {
            // Resume runs first so that, if paused, the handlers are reattached and then removed
            // by Deactivate, leaving both flags false before the set is cleared.
            Resume();
            Deactivate();
            panes.Clear();
        }

        /// <summary>
        /// While paused the handlers are already detached, so only the flag changes, and a later
        /// Resume attaches nothing.
        /// </summary>
        public void Deactivate()
        {
            if (isActive)
            {
                if (!isPaused)
                {
                    StopEventListening();
                }
                isActive = false;
            }
        }

        public IDisposable Pause()
        {
            // Pause only once. Note that this code is called twice when dragging a tab.
            // This is probably not ideal, but this if protect against locking.
            if (isActive && !isPaused)
            {
                StopEventListening();
            }
            isPaused = true;

            // Each Pause returns its own disposer, but a single Resume clears the flag for all of
            // them.
            return new DisposalActionCaller(Resume);
        }

        public void Resume()
        {
            if (isActive && isPaused)
            {
                StartEventListening();
            }
            isPaused = false;
        }

        private void pane_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Focus changes are ignored while keyboard focus is outside the owner, so moving focus
            // out of the whole owner leaves the pane states as they were.
            if (owner.IsKeyboardFocusWithin)
            {
                if ((bool)e.NewValue)
                {
                    PaneActivated((SplitPane)sender);
                }
                else
                {
                    PaneDeactivated((SplitPane)sender);
                }
            }
        }

        private void RegisterKeyboardFocusEventHandler(SplitPane pane)
        {
            pane.IsKeyboardFocusWithinChanged += pane_IsKeyboardFocusWithinChanged;
        }

        private void StartEventListening()
        {
            foreach (SplitPane pane in panes)
            {
                RegisterKeyboardFocusEventHandler(pane);
            }
        }

        private void StopEventListening()
        {
            foreach (SplitPane pane in panes)
            {
                UnregisterKeyboardFocusEventHandler(pane);
            }
        }

        private void UnregisterKeyboardFocusEventHandler(SplitPane pane)
        {
            pane.IsKeyboardFocusWithinChanged -= pane_IsKeyboardFocusWithinChanged;
        }
    }
}
