using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Formatting;
using Microsoft.VisualStudio.Text.Tagging;
using Xunit;

namespace Enterprise.Tests.VelriRen
{
    /// <summary>
    /// 016's signature help (which parameter the caret stands in) and brace matching, on text
    /// snapshots built here; the caret is at the end of the text unless a test places it.
    /// </summary>
    public class VelriRenTests
    {
        private static readonly Assembly velriRen = Assembly.Load("Studio.VelriRen");

        private string m_text;
        private int? m_caret;
        private ISignatureHelpSession m_session;

        private ITextView View(ITextBuffer buffer)
        {
            var caret = Double<ITextCaret>.Of(new Dictionary<string, Func<object[], object>>
            {
                { "get_Position", a => Position(buffer) },
            });
            var lines = Double<ITextViewLineCollection>.Of(new Dictionary<string, Func<object[], object>>
            {
                { "get_Count", a => buffer.CurrentSnapshot.LineCount },
            });
            return Double<ITextView>.Of(new Dictionary<string, Func<object[], object>>
            {
                { "get_Caret", a => caret },
                { "get_TextBuffer", a => buffer },
                { "get_TextSnapshot", a => buffer.CurrentSnapshot },
                { "get_TextViewLines", a => lines },
            });
        }

        private CaretPosition Position(ITextBuffer buffer)
        {
            var point = new SnapshotPoint(buffer.CurrentSnapshot, m_caret ?? m_text.Length);
            var mapping = Double<IMappingPoint>.Of(new Dictionary<string, Func<object[], object>>
            {
                { "GetPoint", a => (SnapshotPoint?)point },
            });
            return new CaretPosition(new VirtualSnapshotPoint(point), mapping, PositionAffinity.Successor);
        }

        /// <summary>Signature help's CreateSignature for <paramref name="signature"/> on the current text.</summary>
        private ISignature Signature(ITextBuffer buffer, string signature)
        {
            var view = View(buffer);
            var session = m_session = Double<ISignatureHelpSession>.Of(new Dictionary<string, Func<object[], object>>
            {
                { "get_TextView", a => view },
            });
            var provider = (ISignatureHelpSourceProvider)Activator.CreateInstance(velriRen.GetType("Studio.VelriRen.SignatureHelp.FunctionSignatureHelpSourceProvider"), true);
            var source = provider.TryCreateSignatureHelpSource(buffer);
            var create = source.GetType().GetMethod("CreateSignature", BindingFlags.NonPublic | BindingFlags.Instance);
            return (ISignature)create.Invoke(source, new object[] { session, buffer, signature, null, null });
        }

        private static string Current(ISignature signature)
        {
            return signature.CurrentParameter == null ? null : signature.CurrentParameter.Name;
        }

        [Fact]
        public void TheCurrentParameterFollowsTheCaretAsTheUserTypes()
        {
            m_text = "Mid('a,b', ";
            var buffer = TextModel.Buffer(() => m_text);
            var sig = Signature(buffer, "Mid(string, start, length)");

            Assert.Equal(new[] { "string", "start", "length" }, sig.Parameters.Select(p => p.Name));
            Assert.Equal(new Span(12, 5), sig.Parameters[1].Locus);
            Assert.Equal("start", Current(sig));

            m_text += "3, ";
            Double<ITextBuffer>.Raise(buffer, "Changed", null);
            Assert.Equal("length", Current(sig));

            // more arguments than the signature declares: nothing is highlighted
            m_text += "4, ";
            Double<ITextBuffer>.Raise(buffer, "Changed", null);
            Assert.Null(Current(sig));
        }

        [Fact]
        public void ADismissedSignatureNoLongerFollowsTheText()
        {
            m_text = "Mid('a,b', ";
            var buffer = TextModel.Buffer(() => m_text);
            var sig = Signature(buffer, "Mid(string, start, length)");
            Double<ISignatureHelpSession>.Raise(m_session, "Dismissed", EventArgs.Empty);

            // the buffer no longer holds the signature: an edit does not recompute it
            m_text += "3, ";
            Double<ITextBuffer>.Raise(buffer, "Changed", null);
            Assert.Equal("start", Current(sig));
        }

        [Theory]
        [InlineData("f(g(a, b), x[1, 2], ", "c")]    // closed calls and indexes are skipped whole
        [InlineData("f(a, 'it''s, ", "b")]           // commas of an open literal are not counted
        [InlineData("f(a[b[1]], ", "b")]             // an index nested in an index
        [InlineData("", null)]
        public void ArgumentsLeftOfTheCaretAreCountedUpToTheOpenCall(string text, string expected)
        {
            m_text = text;
            Assert.Equal(expected, Current(Signature(TextModel.Buffer(() => m_text), "f(a, b, c)")));
        }

        /// <summary>The braces the tagger highlights with the caret at <paramref name="caret"/>.</summary>
        private int[] Braces(string text, int caret)
        {
            m_text = text;
            m_caret = caret;
            var buffer = TextModel.Buffer(() => m_text);
            var view = View(buffer);
            var provider = (IViewTaggerProvider)Activator.CreateInstance(velriRen.GetType("VelriRen.BracesMatching.BraceMatchingTaggerProvider"), true);
            var tagger = provider.CreateTagger<TextMarkerTag>(view, buffer);
            Double<ITextCaret>.Raise(view.Caret, "PositionChanged", new CaretPositionChangedEventArgs(view, view.Caret.Position, view.Caret.Position));
            var snapshot = buffer.CurrentSnapshot;
            return tagger.GetTags(new NormalizedSnapshotSpanCollection(new SnapshotSpan(snapshot, 0, snapshot.Length)))
                .Select(t => t.Span.Start.Position).ToArray();
        }

        [Fact]
        public void TheBraceAtTheCaretAndItsPartnerAreHighlighted()
        {
            const string text = "Trim(A[1]+'(')";
            Assert.Equal(new[] { 4, 13 }, Braces(text, 4));      // before '(' : its ')' past the literal
            Assert.Equal(new[] { 13, 4 }, Braces(text, 14));     // after ')'
            Assert.Equal(new[] { 6, 8 }, Braces(text, 6));
            Assert.Equal(new[] { 10, 12 }, Braces(text, 10));    // a literal's quotes
            Assert.Equal(new[] { 12, 10 }, Braces(text, 13));
        }

        [Fact]
        public void BracesInsideALiteralAreNotMatched()
        {
            Assert.Empty(Braces("Trim(A[1]+'(')", 11));
            Assert.Empty(Braces("Trim(A", 4));                  // no partner
        }

        [Fact]
        public void LiteralsOnLaterLinesAreSkipped()
        {
            const string text = "Trim(\r\n')'+A)";
            Assert.Equal(new[] { 4, 12 }, Braces(text, 4));
            Assert.Equal(new[] { 12, 4 }, Braces(text, 13));
        }
    }
}
