/*
 * Holds a picture description on the managed side and copies it field by field to and from the
 * native PIC structure. Flags are booleans here and one-character markers in the structure. Pad
 * and zero characters become one-character strings, with a space meaning none. Sign and format
 * strings travel with explicit char lengths. Most values are copied both ways, but the blob-type
 * and wchar sizes are only read back from the structure.
 */
using System;
using log4net;
using System.Windows;
using TorriMex.Studio.Bridge;

namespace TorriMex.Studio.Picture
{
    public class PictureDetails : DataElement.IConvertible<StudioDllWrapper.PIC>
    {
        /// <summary>
        /// This and the other private fields are copied verbatim in both directions; only
        /// ConvertFromDllElement changes them.
        /// </summary>
        private char mixed = '\0';
        private char embeded = '\0';
        public bool Negative = false;
        public bool Comma = false;
        public bool Left = false;
        public bool Pfill = false;
        public string Pad = null;
        public bool Zfill = false;
        public string Zero = null;
        public bool Trim = false;
        public bool Askip = false;
        private char Decimal = '\0';
        private char term_flag = '\0';
        private char mask_chars = '\0';
        private int mask_size = 0;
        private char pref_len = '\0';
        private char suff_len = '\0';
        private char dec_pnt_is_first = '\0';
        /// <summary>
        /// Sign strings must stay non-null, because ConvertToDllElement reads their Length.
        /// </summary>
        public string Sign1 = "";
        public string Sign2 = "";
        public string Sign3 = "";
        public string Sign4 = "";
        /// <summary>
        /// Format may be null; ConvertToDllElement then writes a length of '\0'.
        /// </summary>
        public string Format = null;
        private string TermMask = null;

        public char Hebrew { get; set; }
        public char Whole { get; set; }
        public char Dec { get; set; }
        public int Size { get; set; }
       
        /// <summary>
        /// Filled only by ConvertFromDllElement; ConvertToDllElement does not write them back.
        /// </summary>
        public int SizeofBlobType { get; set; }
        public int SizeofWchar { get; set; }

        public int GetMaskSize()
        {
            return this.mask_size;
        }

        /// <summary>
        /// Returns the character code held in mask_chars; for example, a char with code 3 yields 3.
        /// </summary>
        public int GetMaskChars()
        {
            return Convert.ToInt32(this.mask_chars);
        }

        // Converts the element from dotnet type to dll type
        public void ConvertToDllElement(ref StudioDllWrapper.PIC dllElement)
        {
            dllElement.hebrew = this.Hebrew;
            dllElement.mixed = this.mixed;
            dllElement.embeded = this.embeded;
            dllElement.negative = (this.Negative == true ? '\u0001' : '\0');
            dllElement.coma = (this.Comma == true ? '\u0001' : '\0');
            dllElement.left = (this.Left == true ? '\u0001' : '\0');
            dllElement.Pfill = (this.Pfill == true ? '\u0001' : '\0');
            // Only the first character of Pad is sent, and null or empty sends a space. Example:
            // Pad "*" gives '*', and Pad "ab" gives 'a'.
            dllElement.pad = (this.Pad != null && this.Pad.Length > 0 ? this.Pad[0] : ' ');
            dllElement.Zfill = (this.Zfill == true ? '\u0001' : '\0');
            dllElement.zero = (this.Zero != null && this.Zero.Length > 0 ? this.Zero[0] : ' ');
            dllElement.trim = (this.Trim == true ? '\u0001' : '\0');
            dllElement.Askip = (this.Askip == true ? '\u0001' : '\0');
            dllElement.Decimal = this.Decimal;
            dllElement.term_flag = this.term_flag;
            dllElement.mask_chars = this.mask_chars;
            dllElement.whole = this.Whole;
            dllElement.dec = this.Dec;
            dllElement.size = this.Size;
            dllElement.mask_size = this.mask_size;
            dllElement.pref_len = this.pref_len;
            dllElement.suff_len = this.suff_len;
            // The length is cast to char, so the native side receives the count as a character
            // value; a null Format gives zero.
            dllElement.FormatLen = (this.Format != null ? (char)this.Format.Length : '\0');
            dllElement.dec_pnt_is_first = this.dec_pnt_is_first;
            dllElement.sign1.str = this.Sign1;
            // Each sign carries its text and its length as a char; for example, Sign1 "-" sends
            // length 1.
            dllElement.sign1.len = (char)this.Sign1.Length;
            dllElement.sign2.str = this.Sign2;
            dllElement.sign2.len = (char)this.Sign2.Length;
            dllElement.sign3.str = this.Sign3;
            dllElement.sign3.len = (char)this.Sign3.Length;
            dllElement.sign4.str = this.Sign4;
            dllElement.sign4.len = (char)this.Sign4.Length;
            dllElement.format = this.Format;
            dllElement.TermMask = this.TermMask;           
        }

        // Converts the element from dll type to dotnet type
        public void ConvertFromDllElement(StudioDllWrapper.PIC dllElement)
        {
            this.Hebrew = dllElement.hebrew;
            this.mixed = dllElement.mixed;
            this.embeded = dllElement.embeded;
            this.Negative = ((dllElement.negative == '\0' ? 0 : 1) != 0);
            this.Comma = ((dllElement.coma == '\0' ? 0 : 1) != 0);
            this.Left = ((dllElement.left == '\0' ? 0 : 1) != 0);
            this.Pfill = ((dllElement.Pfill == '\0' ? 0 : 1) != 0);
            // A space reads back as null, so a Pad of " " or "" that was written out comes back as
            // null.
            if (dllElement.pad != ' ')
                this.Pad = new string(dllElement.pad, 1);
            else
                this.Pad = null;
            this.Zfill = ((dllElement.Zfill == '\0' ? 0 : 1) != 0);
            if (dllElement.zero != ' ')
                this.Zero = new string(dllElement.zero, 1);
            else
                this.Zero = null;
            this.Trim = ((dllElement.trim == '\0' ? 0 : 1) != 0);
            this.Askip = ((dllElement.Askip == '\0' ? 0 : 1) != 0);
            this.Decimal = dllElement.Decimal;
            this.term_flag = dllElement.term_flag;
            this.mask_chars = dllElement.mask_chars;
            this.Whole = dllElement.whole;
            this.Dec = dllElement.dec;
            this.Size = dllElement.size;
            this.mask_size = dllElement.mask_size;
            this.pref_len = dllElement.pref_len;
            this.suff_len = dllElement.suff_len;
            this.dec_pnt_is_first = dllElement.dec_pnt_is_first;
            // Only the first len characters are kept, so the structure's string must be non-null
            // and at least that long or Substring throws. Example: "-ABC" with len 1 gives "-".
            this.Sign1 = dllElement.sign1.str.Substring(0, (int)dllElement.sign1.len);
            this.Sign2 = dllElement.sign2.str.Substring(0, (int)dllElement.sign2.len);
            this.Sign3 = dllElement.sign3.str.Substring(0, (int)dllElement.sign3.len);
            this.Sign4 = dllElement.sign4.str.Substring(0, (int)dllElement.sign4.len);
            // format is cut to FormatLen characters, so it must be non-null here, unlike Format in
            // the write direction.
            this.Format = dllElement.format.Substring(0, (int)dllElement.FormatLen);
            this.TermMask = dllElement.TermMask;
            // These two size fields are the only values read here that ConvertToDllElement does
            // not write.
            this.SizeofBlobType = dllElement.sizeOfBlobType;
            this.SizeofWchar = dllElement.sizeOfWchar;
        }
    }
}
