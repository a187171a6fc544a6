/*
 * A content control that wraps another presenter and exposes it through `IPresenter`.
 * `PresenterContent` returns the wrapped content when it is a presenter. `RealPresenter` forwards
 * to it, so the content must implement `IPresenter` before that property is read. The two
 * event-handler methods are empty hooks for derived classes.
 */
using System.Windows;
using System.Windows.Controls;

using TorriMex.Common.Forms;
using TorriMex.Common.Utils;
using TorriMex.Studio.Builders;
using TorriMex.Studio.Repositories;

namespace TorriMex.Studio.Forms
{
    /// <summary>
    /// Interaction logic for ToolbarPresenter.xaml
    /// </summary>
    public partial class ToolbarPresenter : ContentControl, IPresenter
    {
        public ToolbarPresenter()
        {
            InitializeComponent();
        }

        public IPresenter PresenterContent
        {
            get
            {
                // Returns null when the content is not an `IPresenter`, whereas `RealPresenter`
                // throws in that case.
                return this.content as IPresenter;
            }
        }

        public IPresenter RealPresenter
        {
            get
            {
                return ((IPresenter)this.content).RealPresenter;
            }
        }

        protected UIElement content { get; set; }

        protected virtual void RegisterEventHandlers()
        {
        }

        public virtual void UnregisterEventHandlers()
        {
        }
    }
}
