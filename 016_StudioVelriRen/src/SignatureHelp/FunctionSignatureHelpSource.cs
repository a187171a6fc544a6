using System.Collections.Generic;
using System.Runtime.InteropServices;

using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.Text;
using System;
using System.Linq;
using static TorriMex.Studio.Utils.MarshalObject;
using TorriMex.Studio.Bridge;

namespace Studio.VelriRen.SignatureHelp
{
    /// <summary>
    /// FunctionSignatureHelpSource is providing function signature help information.
    /// </summary>
    internal class FunctionSignatureHelpSource : ISignatureHelpSource
    {
        #region Private Members

        /// <summary>
        /// TextBuffer property.
        /// </summary>
        private ITextBuffer m_textBuffer;

        /// <summary>
        /// Obejct is disposed flag.
        /// </summary>
        private bool m_isDisposed;

        #endregion

        #region Ctor

        /// <summary>
        /// Constructor using text buffer.
        /// </summary>
        /// <param name="textBuffer">Text buffer.</param>
        public FunctionSignatureHelpSource(ITextBuffer textBuffer)
        {
            m_textBuffer = textBuffer;
        }

        #endregion

        #region ISignatureHelpSource Members

        /// <summary>
        /// This method is calling when signature help session is triggering.
        /// </summary>
        /// <param name="session">The trigglering session.</param>
        /// <param name="signatures">Signatures list.</param>
        public void AugmentSignatureHelpSession(ISignatureHelpSession session, IList<ISignature> signatures)
        {
            ITextSnapshot snapshot = m_textBuffer.CurrentSnapshot;

            // Signatures are computed from the text before the trigger point only.
            int position = session.GetTriggerPoint(m_textBuffer).GetPosition(snapshot);

            // The applicable span is the last line of the buffer, so multi-line formulas only
            // track that line.
            var line = snapshot.Lines.ElementAt(snapshot.LineCount - 1);
            var span = new SnapshotSpan(snapshot, new Span(line.Start.Position, line.End.Position - line.Start.Position));

            //Create Tracking Span
            ITrackingSpan applicableToSpan = snapshot.CreateTrackingSpan(span, SpanTrackingMode.EdgeInclusive);

            // Get signatures string text.
            var exp = MarshalStringUni(snapshot.GetText().Substring(0, position));
            var sigs = StudioDllWrapper.Instance.GetFunctionSignatureText(exp);
            Marshal.FreeCoTaskMem(exp);
            // The native result is a block whose first int is the count, followed by string
            // pointers one pointer-width apart from slot 1; e.g. with two signatures on 64-bit the
            // pointers are at offsets 8 and 16.
            var nbrOfSigs = Marshal.ReadInt32(sigs);
            // Loop on signatures and create object accordingly.
            for (int i = 1; i <= nbrOfSigs; i++)
            {
                // Each string is freed as it is read; the block itself is freed after the loop, so
                // it must not be read afterwards.
                var sigStr = UnmarshalAndFreeUnicode(Marshal.ReadIntPtr(sigs + (Marshal.SizeOf(typeof(IntPtr)) * i)));
                if (!String.IsNullOrEmpty(sigStr))
                    signatures.Add(CreateSignature(session, m_textBuffer, sigStr, null, applicableToSpan));
            }
            // Free struct intptr.
            Marshal.FreeCoTaskMem(sigs);
        }

        /// <summary>
        /// This method is calling for adding more parameters information.
        /// </summary>
        /// <param name="session">The triggering session.</param>
        /// <param name="methodSig">The triggering signature.</param>
        /// <param name="methodDoc">The triggering documentation.</param>
        /// <param name="span">Tracking span.</param>
        private FunctionSignature CreateSignature(ISignatureHelpSession session, ITextBuffer textBuffer, string methodSig, string methodDoc, ITrackingSpan span)
        {
            FunctionSignature sig = new FunctionSignature(textBuffer, methodSig, methodDoc, null, session);

            // Parameters are taken from the text between the first '(' and the next ')'; a
            // signature without '(' throws here.
            string[] paramList = methodSig.Split('(', ')')[1].Split(',');
            var parameters = new List<IParameter>();
            int offset = 0;

            for (int i = 0; i < paramList.Length; i++)
            {
                string paramName = paramList[i].Trim();

                if (!String.IsNullOrEmpty(paramName))
                {
                    // Searches from the end of the previous match so repeated names like "x, x"
                    // get separate loci.
                    int locusStart = methodSig.IndexOf(paramName, offset);
                    if (locusStart >= 0)
                    {
                        Span locus = new Span(locusStart, paramName.Length);
                        offset = locusStart + paramName.Length;

                        string paramDoc = null;

                        parameters.Add(new FunctionParameter(paramDoc, locus, paramName, sig));
                    }
                }
            }

            sig.Parameters = new System.Collections.ObjectModel.ReadOnlyCollection<IParameter>(parameters);
            sig.ApplicableToSpan = span;

            sig.ComputeCurrentParameter();

            sig.PrettyPrintedContent = sig.Content;

            return sig;
        }

        /// <summary>
        /// This method is calling when the signature type returns multiple signatures and the caller needs to know
        /// what is the best match for the provided input.
        /// </summary>
        /// <param name="session">The triggering session.</param>
        /// <returns>Function singature that match the expression.</returns>
        public ISignature GetBestMatch(ISignatureHelpSession session)
        {
            // No best match is chosen; returning null leaves the selection to the broker.
            if (session.Signatures.Count > 0)
            {
                ITrackingSpan applicableToSpan = session.Signatures[0].ApplicableToSpan;

                string textContainedInSpan = applicableToSpan.GetText(applicableToSpan.TextBuffer.CurrentSnapshot);
            }
            return null;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose of the object. Object is marked as GC finalizing that there is no need
        /// to call for dispose explicitly.
        /// </summary>
        public void Dispose()
        {
            if (!m_isDisposed)
            {
                GC.SuppressFinalize(this);
                m_isDisposed = true;
            }
        }

        #endregion
    }
}
