/*
 * Turns token tags from a tag aggregator into editor classifications for the same spans. Each
 * token tag's Type string is upper-cased and used as the classification type name in the registry,
 * so tag types and registered names must match that way.
 */
using Studio.VelriRen.Classification.Syntax;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Tagging;
using System.Collections.Generic;

namespace Studio.VelriRen.Classification
{
    internal class ExpressionClassifier : ITagger<ClassificationTag>
    {
        private ITextBuffer buffer;
        private ITagAggregator<MagicExpressionTokenTag> tagAggregator;
        private IClassificationTypeRegistryService typeService;

        /// <summary>
        /// Subscriptions are dropped, so the editor is never told of changes and only gets
        /// classifications by calling GetTags.
        /// </summary>
        public event System.EventHandler<SnapshotSpanEventArgs> TagsChanged
        {
            add {
            }
            remove
            {
            }
        }

        public ExpressionClassifier(ITextBuffer buffer, ITagAggregator<MagicExpressionTokenTag> tagAggregator, IClassificationTypeRegistryService classificationTypeRegistryService)
        {
            this.typeService = classificationTypeRegistryService;
            this.buffer = buffer;
            this.tagAggregator = tagAggregator;
        }

        /// <summary>
        /// Yields one classification per aggregated token tag, mapped onto the snapshot of the
        /// first requested span; only the first mapped span of each tag is used. Example: a tag of
        /// type "number" is classified with the registered type "NUMBER".
        /// </summary>
        public IEnumerable<ITagSpan<ClassificationTag>> GetTags(NormalizedSnapshotSpanCollection spans)
        {
            foreach (IMappingTagSpan<MagicExpressionTokenTag> mte in tagAggregator.GetTags(spans))
            {
                NormalizedSnapshotSpanCollection normSS = mte.Span.GetSpans(spans[0].Snapshot);
                string typeName = mte.Tag.Type.ToUpper();
                IClassificationType clSifiType = typeService.GetClassificationType(typeName);

                yield return new TagSpan<ClassificationTag>(normSS[0], new ClassificationTag(clSifiType));
            }
        }
    }
}
