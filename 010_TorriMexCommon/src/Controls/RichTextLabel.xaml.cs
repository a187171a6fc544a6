/*
 * Shows an RTF string in the control's rtfBox by loading it into the box's FlowDocument whenever
 * RichText changes, and switches that document between wrapping and non-wrapping layout when
 * WrapText changes. Both work through static property-changed callbacks that cast the sender back
 * to RichTextLabel before touching its instance members. IsCaretVisible has no change callback.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
namespace TorriMex.Common.Controls
{
	public partial class RichTextLabel : UserControl
	{
		public static readonly DependencyProperty IsCaretVisibleProperty = DependencyProperty.Register(
				"IsCaretVisible",
				typeof(Boolean),
				typeof(RichTextLabel),
				new UIPropertyMetadata(false)
		);

		public static readonly DependencyProperty RichTextProperty = DependencyProperty.Register(
				"RichText",
				typeof(String),
				typeof(RichTextLabel),
				new UIPropertyMetadata("", OnRichTextChanged)
		);

		public static readonly DependencyProperty WrapTextProperty = DependencyProperty.Register(
				"WrapText",
				typeof(Boolean),
				typeof(RichTextLabel),
				new UIPropertyMetadata(true, OnWrapTextChanged)
		);

		public RichTextLabel()
		{
			InitializeComponent();
		}

		public Boolean IsCaretVisible
		{
			get { return (Boolean)GetValue(IsCaretVisibleProperty); }
			set { SetValue(IsCaretVisibleProperty, value); }
		}

		public String RichText
		{
			get { return (String)GetValue(RichTextProperty); }
			set { SetValue(RichTextProperty, value); }
		}

		public Boolean WrapText
		{
			get { return (Boolean)GetValue(WrapTextProperty); }
			set { SetValue(WrapTextProperty, value); }
		}


		/// <summary>
		/// Exceptions from loading the new value are caught and discarded, so a string that fails
		/// to parse as RTF does not escape from the RichText setter.
		/// </summary>
		private static void OnRichTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			RichTextLabel richTextLabel = obj as RichTextLabel;
			String richTextString = args.NewValue as String;

			if (richTextLabel != null)
			{
				try
				{
					richTextLabel.SetRichText(richTextString);
				}
				catch (Exception)
				{
				}
			}
		}

		private static void OnWrapTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
		{
			RichTextLabel richTextLabel = obj as RichTextLabel;
			Boolean wrapText = (Boolean)args.NewValue;

			if (richTextLabel != null)
			{
				if (wrapText)
				{
					// NaN lets the page width follow the control so text wraps; 60000 makes the
					// page wide enough that lines do not wrap in practice.
					richTextLabel.rtfBox.Document.PageWidth = double.NaN;
				}
				else
				{
					richTextLabel.rtfBox.Document.PageWidth = 60000;
				}
			}
		}

		private void SetRichText(String richText)
		{
			FlowDocument fd = this.rtfBox.Document;
			TextRange range = new TextRange(fd.ContentStart, fd.ContentEnd);

			// Null and empty both clear the document instead of loading an empty RTF stream.
			if (String.IsNullOrEmpty(richText))
			{
				range.Text = "";
			}
			else
			{
				// The string becomes bytes in the system's default encoding, and TextRange.Load
				// replaces the whole document content with the parsed RTF.
				using (Stream stream = new MemoryStream(Encoding.Default.GetBytes(richText)))
				{
					range.Load(stream, DataFormats.Rtf);
				}
			}
		}
	}
}
