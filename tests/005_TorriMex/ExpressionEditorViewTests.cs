using System;
using System.Collections.Generic;
using System.ComponentModel;
using Moq;
using Studio.VSIntegration.CommandHandling;
using TorriMex.Studio.DataElement;
using Xunit;

namespace Enterprise.Tests.VSIntegration
{
    /// <summary>
    /// The view model behind the expression editor's list and wide mode.
    /// </summary>
    public class ExpressionEditorViewTests
    {
        [Fact]
        public void ACurrentItemChangeIsIgnoredAfterDisposeAndFollowedAgainAfterInit()
        {
            var items = new Mock<IMultipleElementManagerViewModel>();
            var type = typeof(MappedCommandsService).Assembly.GetType("Studio.VSIntegration.Expressions.ExpressionEditorView");
            var view = (IDisposable)Activator.CreateInstance(type, items.Object, null);
            var changed = new List<string>();
            ((INotifyPropertyChanged)view).PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // the editor is unloaded, the list moves on, the editor is loaded again
            view.Dispose();
            items.Raise(i => i.CurrentChanged += null, EventArgs.Empty);
            Assert.Empty(changed);
            type.GetMethod("Init").Invoke(view, null);
            items.Raise(i => i.CurrentChanged += null, EventArgs.Empty);

            Assert.Contains("InlineText", changed);
        }
    }
}
