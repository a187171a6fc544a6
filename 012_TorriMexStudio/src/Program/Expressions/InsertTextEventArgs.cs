/*
 * Carries the text a pick list produces for insertion into an expression.
 */
using System;

namespace TorriMex.Studio.Program.Expressions
{
    public class InsertTextEventArgs : EventArgs
    {
        internal string Text { get; private set; }

        public InsertTextEventArgs(string text)
        {
            Text = text;
        }
    }
}
