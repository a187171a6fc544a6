/*
 * Registers the Magic Expression content type, based on the built-in code type, binds the .mgexp
 * extension to it, and supplies a classification tagger for its buffers. Each tagger gets its own
 * aggregator of expression token tags from the imported factory, plus the classification registry;
 * MEF fills both imports before CreateTagger runs.
 */
using Studio.VelriRen.Classification.Syntax;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Utilities;
using System.ComponentModel.Composition;

namespace Studio.VelriRen.Classification
{
    [Export(typeof(ITaggerProvider))]
    [ContentType("Magic Expression")]
    [TagType(typeof(ClassificationTag))]
    public sealed class ExpressionClassifierProvider : ITaggerProvider
    {
        /// <summary>
        /// Same text as the literal ContentType attributes here and on the completion source
        /// provider; changing only one of them splits them apart.
        /// </summary>
        public const string ContentTypeName = "Magic Expression";

        #region "Definitions"

        [Export(typeof(ContentTypeDefinition))]
        [Name(ContentTypeName)]
        [BaseDefinition("code")]
        [Microsoft.VisualStudio.Text.Classification.UserVisible(true)]
        public static ContentTypeDefinition MagicExpressionContentType = new ContentTypeDefinition();

        //Defines the .mgexp file
        [Export]
        [FileExtension(".mgexp")]
        [ContentType(ContentTypeName)]
        public static FileExtensionToContentTypeDefinition ExpressionFileType;
        #endregion

        #region Member fields

        [Import]
        public IClassificationTypeRegistryService ClassificationTypeRegistry = null;

        [Import]
        public IBufferTagAggregatorFactoryService aggregatorFactory = null;

        #endregion

        #region ITaggerProvider Members

        /// <summary>
        /// A new aggregator and classifier are made on every call; the as-cast yields null when the
        /// classifier cannot serve as ITagger&lt;T&gt;.
        /// </summary>
        public ITagger<T> CreateTagger<T>(ITextBuffer buffer) where T : ITag
        {
            //get a tag aggregator of expression token tags
            ITagAggregator<MagicExpressionTokenTag> tagAggregator =
            aggregatorFactory.CreateTagAggregator<MagicExpressionTokenTag>(buffer);

            return new ExpressionClassifier(buffer, tagAggregator, ClassificationTypeRegistry) as ITagger<T>;
        }

        #endregion
    }
}
