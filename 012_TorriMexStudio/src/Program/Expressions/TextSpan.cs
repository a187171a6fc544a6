/*
 * Copies one native TEXT_SPAN, given by pointer, into start and end positions plus a
 * TextClassification cast from its native type value.
 */
using System;
using TorriMex.Studio.Bridge;


namespace TorriMex.Studio.Program.Expressions
{
    public class TextSpan
    {
        public int start;
        public int end;
        public TextClassification textType;

        public void ConvertFromDllElement(IntPtr dllElement)
        {
            StudioDllWrapper.TEXT_SPAN nativeTextSpan = (StudioDllWrapper.TEXT_SPAN)System.Runtime.InteropServices.Marshal.PtrToStructure(dllElement, typeof(StudioDllWrapper.TEXT_SPAN));
            start = nativeTextSpan.start;
            end = nativeTextSpan.end;
            textType =(TextClassification) nativeTextSpan.type;

        }
    }
}
