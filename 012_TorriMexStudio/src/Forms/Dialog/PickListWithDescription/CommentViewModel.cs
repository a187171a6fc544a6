using System;
using System.Linq;
using System.Text;
using TorriMex.Studio.DataElement;
using System.Windows;
using TorriMex.Studio.Environment;
using System.Globalization;
using TorriMex.Studio.Properties;

namespace TorriMex.Studio.Forms.Dialog.PickListWithDescription
{
	public class CommentViewModel : DescriptionViewModel
	{
		public override object Header
		{
			get { return Resources.Description_s; }

			set
			{	}
		}

		static string GetRtfUnicodeEscapedString(string s)
		{
			var sb = new StringBuilder();
			foreach (var c in s)
			{
				if (c == '\\' || c == '{' || c == '}')
					sb.Append(@"\" + c);
				else if (c <= 0x7f)
					sb.Append(c);
				else
					sb.Append(@"\u" + Convert.ToUInt32(c) + "?");
			}
			return sb.ToString();
		}

		public override string GetRTFDescriptionFromItem(object item)
        {
			// Items that do not implement IComment reach ExtractComment as null and yield an empty
			// string.
			string cmd = ExtractComment(item as IComment);
			if (!String.IsNullOrEmpty(cmd))
			{
				// Escaping runs before CreateRTFForDescription, so the \par codes inserted there
				// are not escaped again.
				cmd = GetRtfUnicodeEscapedString(cmd);
				return CreateRTFForDescription(cmd);
			}

			return String.Empty;       
        }

		string ExtractComment(IComment item)
		{
			if (item == null || String.IsNullOrEmpty(item.Comment))
			{
				return String.Empty;
			}


			string prgstr = item.Comment;

			// Comments of four characters or fewer yield nothing, since an opener plus a closer
			// already takes four.
			if (string.IsNullOrEmpty(prgstr) || prgstr.Length <= 4)
				return String.Empty;

			StringBuilder cmd = new StringBuilder();

			char[] pPrgBuffer = prgstr.ToCharArray();
			char shortCommentChar = StudioEnvironment.EnvironmentItem.ShortDescriptionChar;

			int index = 0;
		
			bool isFirstFound = true;

			for (int i = 0; i + 1 < prgstr.Length; i++)
			{
				if (index == 0 && pPrgBuffer[i] == '/')
				{
					if (pPrgBuffer[i + 1] == '*' || pPrgBuffer[i + 1] == shortCommentChar)
					{
						i += 2;
						index = i;
						if (isFirstFound)
						{
							isFirstFound = false;
						}
						else
						{
							cmd.Append(System.Environment.NewLine);
						}
						continue;
					}
				}

				if (index > 0)
				{
					if (pPrgBuffer[i] == '*' || pPrgBuffer[i] == shortCommentChar)
					{
						if (pPrgBuffer[i + 1] == '/')
						{
							cmd.Append(pPrgBuffer, index, i - index);
							index = 0;
							++i;
						}
					}
				}
			}

			if (0 < index && index < prgstr.Length)
			{
				cmd.Append(pPrgBuffer, index, prgstr.Length - index);
			}

			return cmd.ToString();
		}

		string CreateRTFForDescription(string comment)
		{
			// Builds the RTF header with the current culture's ANSI code page, font 0, and font
			// size 17 half-points.
			string formatInfo = "{\\rtf1" +
								 string.Format("\\ansicpg{0}", CultureInfo.CurrentCulture.TextInfo.ANSICodePage) +
								 "\\deff0" +
								 "\\viewkind4" +
								 "\\uc1" +
								 "\\pard" +
								 "\\f0" +
								 "\\fs17 ";

			// Newlines become RTF paragraph breaks, and a final \par closes the document.
			comment = comment.Replace(System.Environment.NewLine, @"\par ");

			return formatInfo + comment + "\\par}";
		}
    }
}
