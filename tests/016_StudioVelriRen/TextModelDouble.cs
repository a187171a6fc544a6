using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.VisualStudio.Text;

namespace Enterprise.Tests.VelriRen
{
    /// <summary>
    /// Test double of an editor interface: only the members given by name answer (a property's
    /// getter is get_X); event handlers are added, removed and raised with Raise. Any other call
    /// throws.
    /// </summary>
    internal class Double<T> : RealProxy where T : class
    {
        private readonly Dictionary<string, Func<object[], object>> m_members;
        private readonly Dictionary<string, Delegate> m_events = new Dictionary<string, Delegate>();

        private Double(Dictionary<string, Func<object[], object>> members) : base(typeof(T))
        {
            m_members = members;
        }

        public static T Of(Dictionary<string, Func<object[], object>> members)
        {
            return (T)new Double<T>(members).GetTransparentProxy();
        }

        public static void Raise(T target, string eventName, object e)
        {
            var double_ = (Double<T>)RemotingServices.GetRealProxy(target);
            Delegate handler;
            if (double_.m_events.TryGetValue(eventName, out handler) && handler != null)
                handler.DynamicInvoke(target, e);
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            string name = call.MethodName;
            object result = null;
            Func<object[], object> member;
            if (name.StartsWith("add_"))
            {
                Delegate d;
                m_events.TryGetValue(name.Substring(4), out d);
                m_events[name.Substring(4)] = Delegate.Combine(d, (Delegate)call.Args[0]);
            }
            else if (name.StartsWith("remove_") && m_events.ContainsKey(name.Substring(7)))
                m_events[name.Substring(7)] = Delegate.Remove(m_events[name.Substring(7)], (Delegate)call.Args[0]);
            else if (m_members.TryGetValue(name, out member))
                result = member(call.Args);
            else
                throw new NotSupportedException(typeof(T).Name + "." + name);
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }

    /// <summary>
    /// Builds an <see cref="ITextSnapshot"/> of a text (lines split at "\r\n") with what 016's
    /// classes read of it, and an <see cref="ITextBuffer"/> whose text the test replaces.
    /// </summary>
    internal static class TextModel
    {
        public static ITextSnapshot Snapshot(string text, ITextBuffer buffer = null)
        {
            ITextSnapshot snapshot = null;
            var lines = new List<ITextSnapshotLine>();
            Func<int, ITextSnapshotLine> lineAt = p => lines.Last(l => l.Start.Position <= p);
            snapshot = Double<ITextSnapshot>.Of(new Dictionary<string, Func<object[], object>>
            {
                { "get_Length", a => text.Length },
                { "get_Item", a => text[(int)a[0]] },
                { "GetText", a => a.Length == 0 ? text : text.Substring(((Span)a[0]).Start, ((Span)a[0]).Length) },
                { "get_LineCount", a => lines.Count },
                { "get_Lines", a => lines },
                { "GetLineFromLineNumber", a => lines[(int)a[0]] },
                { "GetLineFromPosition", a => lineAt((int)a[0]) },
                { "GetLineNumberFromPosition", a => lineAt((int)a[0]).LineNumber },
                { "get_TextBuffer", a => buffer },
            });
            int start = 0;
            foreach (string lineText in text.Split(new[] { "\r\n" }, StringSplitOptions.None))
            {
                int lineStart = start, number = lines.Count;
                lines.Add(Double<ITextSnapshotLine>.Of(new Dictionary<string, Func<object[], object>>
                {
                    { "get_Snapshot", a => snapshot },
                    { "get_Start", a => new SnapshotPoint(snapshot, lineStart) },
                    { "get_End", a => new SnapshotPoint(snapshot, lineStart + lineText.Length) },
                    { "get_Length", a => lineText.Length },
                    { "get_LineNumber", a => number },
                    { "GetText", a => lineText },
                }));
                start += lineText.Length + 2;
            }
            return snapshot;
        }

        /// <summary>A buffer whose CurrentSnapshot is the text that <paramref name="text"/> gives at the call.</summary>
        public static ITextBuffer Buffer(Func<string> text)
        {
            ITextBuffer buffer = null;
            string last = null;
            ITextSnapshot current = null;
            buffer = Double<ITextBuffer>.Of(new Dictionary<string, Func<object[], object>>
            {
                { "get_CurrentSnapshot", a => last == text() ? current : (current = Snapshot(last = text(), buffer)) },
            });
            return buffer;
        }
    }
}
