/*
 * Carries the result of a collection refresh: integer-keyed maps of added and reparented controls,
 * a list of deleted ones, and two flags that ask for follow-up work.
 */
using System;
using System.Collections.Generic;

namespace TorriMex.Studio.Program.Forms
{
    public class CollectionRefreshedArgs : EventArgs
    {
        public Dictionary<int, int> addedControls { get; set; }
        public List<int> deletedControls { get; set; }
        public Dictionary<int, int> parentChangedControls { get; set; }
        public bool shouldRefreshProperties { get; set; }
        public bool shouldSelectAddedControls { get; set; }

        public CollectionRefreshedArgs() { }
    }
}
