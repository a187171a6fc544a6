/*
 * Holds the data for one signature parameter: its documentation, its span within the signature
 * text, its name and the signature it belongs to, all set once by the constructor.
 */
using System;
using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.Text;

namespace Studio.VelriRen.SignatureHelp
{
    internal class FunctionParameter : IParameter
    {
        public string Documentation { get; private set; }
        public Span Locus { get; private set; }
        public string Name { get; private set; }
        public ISignature Signature { get; private set; }
        public Span PrettyPrintedLocus { get; private set; }     

        public FunctionParameter(string documentation, Span locus, string name, ISignature signature)
        {
            Documentation = documentation;
            Locus = locus;
            Name = name;
            Signature = signature;
        }
    }
}
