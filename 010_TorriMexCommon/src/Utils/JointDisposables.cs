/*
 * Disposes a group of disposables, in the order added, with a single Dispose call.
 */
using System;
using System.Collections.Generic;

namespace TorriMex.Common.Utils
{
    public class JointDisposables : IDisposable
    {
        private List<IDisposable> jointDisposables;

        public JointDisposables(params IDisposable[] disposables)
        {
            jointDisposables = new List<IDisposable>(disposables);
        }

        public void Add(params IDisposable[] disposables)
        {
            jointDisposables.AddRange(disposables);
        }

        public void Dispose()
        {
            // The list is kept, so a second Dispose disposes each one again.
            jointDisposables.ForEach(d => d.Dispose());
        }
    }
}
