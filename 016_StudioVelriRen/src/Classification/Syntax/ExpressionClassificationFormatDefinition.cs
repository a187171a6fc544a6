/*
 * Sets the editor appearance of classified expression text. The Classifications class registers
 * four classification type names: "none", "literal", "variable" and "function". Four exported
 * format definitions each attach a foreground color to one of those names. All four formats
 * inherit one font face and size from a shared base class, which looks up the typeface once in its
 * static constructor.
 */
using Microsoft.VisualStudio.Text.Classification;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Media;
using Microsoft.VisualStudio.Utilities;
using TorriMex.Common.Utils;

namespace Studio.VelriRen.Classification.Syntax
{
    /// <summary>
    /// The format information shared by the different portions of an expression.
    /// </summary>
    internal class ExpressionElementClassificationFormatDefintionBase : ClassificationFormatDefinition
    {
        /// <summary>
        /// Resolved a single time by the static constructor and shared by every format instance
        /// built from this base.
        /// </summary>
        public static readonly Typeface ExpressionTypeface;

        static ExpressionElementClassificationFormatDefintionBase()
        {
            string strFontName = CommonEnvironment.GetDefaultFontName(/*isWpf*/false);
            // First throws InvalidOperationException when no system typeface has a family source
            // equal to the default font name. The failure surfaces as a
            // TypeInitializationException, after which no derived format can be constructed.
            ExpressionTypeface = Fonts.SystemTypefaces.First(tf => tf.FontFamily.Source.Equals(strFontName));
        }

        public ExpressionElementClassificationFormatDefintionBase()
        {
            // Every derived format gets the same typeface and size, so the four kinds of text
            // differ only in foreground color.
            FontTypeface = ExpressionTypeface;
            FontRenderingSize = 13.35;
        }
    }

    [Export(typeof(EditorFormatDefinition))]
    [ClassificationType(ClassificationTypeNames = "none")]
    [Name("exp_normal")]
    internal sealed class ExpressionDefault : ExpressionElementClassificationFormatDefintionBase
    {
        public ExpressionDefault()
        {
            // The classification name "none" matches the tag type string that the token tagger
            // gives to text it does not otherwise classify.
            ForegroundColor = Colors.Black;
        }
    }

    [Export(typeof(EditorFormatDefinition))]
    [ClassificationType(ClassificationTypeNames = "variable")]
    [Name("exp_variable")]
    internal sealed class ExpressionVariable : ExpressionElementClassificationFormatDefintionBase
    {
        public ExpressionVariable()
        {
            ForegroundColor = Color.FromRgb(0, 160, 0);
        }
    }

    [Export(typeof(EditorFormatDefinition))]
    [ClassificationType(ClassificationTypeNames = "literal")]
    [Name("exp_literal")]
    internal sealed class ExpressionLiteral : ExpressionElementClassificationFormatDefintionBase
    {
        public ExpressionLiteral()
        {
            ForegroundColor = Colors.BlueViolet;
        }
    }

    [Export(typeof(EditorFormatDefinition))]
    [ClassificationType(ClassificationTypeNames = "function")]
    [Name("exp_function")]
    internal sealed class ExpressionFunction : ExpressionElementClassificationFormatDefintionBase
    {
        public ExpressionFunction()
        {
            ForegroundColor = Colors.Blue;
        }
    }

    /// <summary>
    /// The fields hold no data that is read. Their Export and Name attributes register the four
    /// classification type names that the ClassificationType attributes on the format classes refer
    /// to.
    /// </summary>
    internal static class Classifications
    {
        [Export(typeof(ClassificationTypeDefinition))]
        [Name("none")]
        internal static ClassificationTypeDefinition mgexpNone;

        [Export(typeof(ClassificationTypeDefinition))]
        [Name("literal")]
        internal static ClassificationTypeDefinition mgexpLiteral;

        [Export(typeof(ClassificationTypeDefinition))]
        [Name("variable")]
        internal static ClassificationTypeDefinition mgexpVariable;

        [Export(typeof(ClassificationTypeDefinition))]
        [Name("function")]
        internal static ClassificationTypeDefinition mgexpFunction;
    }
}
