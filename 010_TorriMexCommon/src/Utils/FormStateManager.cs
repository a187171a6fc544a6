using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;

namespace TorriMex.Common.Utils
{
    /// <summary>
    /// Keeps the bounds and splitter positions of the Studio's windows and dialogs while the
    /// Studio runs, keyed by their registry key (see WindowLocationRegistryUtils). A key not seen
    /// yet in this session is read from the registry; Serialize writes every kept state back.
    /// </summary>
    public class FormStateManager
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static readonly FormStateManager instance = new FormStateManager();

        private readonly Dictionary<string, FormState> states = new Dictionary<string, FormState>();

        private class FormState
        {
            public object Left;
            public object Top;
            public object Width;
            public object Height;
            public object Splitter;
        }

        private FormStateManager()
        {
        }

        public static FormStateManager GetInstance()
        {
            return instance;
        }

        public void Add(string key, object left, object top, object width, object height)
        {
            FormState state = GetState(key);
            state.Left = left;
            state.Top = top;
            state.Width = width;
            state.Height = height;
        }

        public void Add(string key, object splitter)
        {
            GetState(key).Splitter = splitter;
        }

        /// <summary>
        /// Each bound is null when none was ever saved for the key.
        /// </summary>
        public void GetWindowRectangle(string key, out object left, out object top, out object width, out object height)
        {
            FormState state = GetState(key);
            left = state.Left;
            top = state.Top;
            width = state.Width;
            height = state.Height;
        }

        public object GetSplitterValue(string key)
        {
            return GetState(key).Splitter;
        }

        /// <summary>
        /// Writes the kept states to the registry.
        /// </summary>
        public void Serialize()
        {
            foreach (KeyValuePair<string, FormState> pair in states)
            {
                FormState state = pair.Value;
                WindowLocationRegistryUtils.WriteValues(pair.Key, state.Left, state.Top, state.Width, state.Height, state.Splitter);
            }
            log.DebugFormat("Saved the state of {0} windows", states.Count);
        }

        /// <summary>
        /// Drops the kept states, so that each window reads its state from the registry again.
        /// </summary>
        public void Deserialize()
        {
            states.Clear();
        }

        private FormState GetState(string key)
        {
            if (key == null)
            {
                // No registry root is known yet: nothing is read or kept.
                return new FormState();
            }
            FormState state;
            if (!states.TryGetValue(key, out state))
            {
                state = new FormState();
                WindowLocationRegistryUtils.ReadValues(key, out state.Left, out state.Top, out state.Width, out state.Height, out state.Splitter);
                states.Add(key, state);
            }
            return state;
        }
    }
}
