/*
 * Drives a linear wizard with two page stacks. backwardStack holds the visited pages with the
 * current one on top. forwardStack keeps the pages left by MoveBack, so MoveNext returns to them
 * before building new ones. Subclasses create new pages through GetWizardPage and decide through
 * CanPerformWizardAction when finishing is allowed, which also turns off moving next. Each actual
 * change of CurrentPage is logged and raises CurrentPageChanged. MoveNext must run once before
 * MoveBack has a page to return to.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TorriMex.Common.Wizard
{
    public abstract class LinearWizardNavigatorBase : IWizardNavigator
    {
        public IWizardPage CurrentPage
        {
            get
            {
                return currentPage;
            }

            // Setting the page that is already current does nothing, so no event is raised.
            private set
            {
                if (currentPage != value)
                {
                    currentPage = value;
                    log.DebugFormat(@"Wizard {0}: CurrentPage is changed to {1}", ToString(), currentPage.ToString());
                    OnCurrentPageChanged();
                }
            }
        }

        public event EventHandler CurrentPageChanged;

        public LinearWizardNavigatorBase(object wizardData)
        {
            this.wizardData = wizardData;
            forwardStack = new Stack<IWizardPage>();
            backwardStack = new Stack<IWizardPage>();
        }

        private void OnCurrentPageChanged()
        {
            if (CurrentPageChanged != null)
            {
                CurrentPageChanged.Invoke(this, new EventArgs());
            }
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private IWizardPage currentPage;
        private Stack<IWizardPage> forwardStack;
        private Stack<IWizardPage> backwardStack;
        /// <summary>
        /// The object passed to the constructor, kept so subclasses can use it.
        /// </summary>
        protected object wizardData;

        /// <summary>
        /// Refresh runs before the page is assigned, so CurrentPageChanged handlers see the page
        /// already refreshed.
        /// </summary>
        public void MoveNext()
        {
            log.DebugFormat(@"Wizard {0}: Moving to next page", ToString());
            IWizardPage newPage;
            if (forwardStack.Count > 0)
            {
                newPage = forwardStack.Pop();
                log.DebugFormat(@"Wizard {0}: Forward stack contains pages. Get Page from forwarStack. Page: {1}", ToString(), newPage.ToString());
            }
            else
            {
                newPage = GetWizardPage();
                log.DebugFormat(@"Wizard {0}: Forward stack is empty. Create newPage. Page: {1}", ToString(), newPage.ToString());
            }
            backwardStack.Push(newPage);
            log.DebugFormat(@"Wizard {0}: Pushed {1} to backwardStack", ToString(), newPage.ToString());
            newPage.Refresh();
            CurrentPage = newPage;
            log.DebugFormat(@"Wizard {0}: Current Page changed: {1}", ToString(), CurrentPage.ToString());
        }

        /// <summary>
        /// The caller needs at least two pages on backwardStack, as CanMoveBack checks, or Pop or
        /// Peek throws. For example, with A below B, B moves to forwardStack and A becomes current,
        /// and the next MoveNext pops B again.
        /// </summary>
        public void MoveBack()
        {
            log.DebugFormat(@"Wizard {0}: Moving to previous page", ToString());
            var pageToMoveBack = backwardStack.Pop();
            log.DebugFormat(@"Wizard {0}: Get page from backwardStack. Page: {1}", ToString(), pageToMoveBack.ToString());
            forwardStack.Push(pageToMoveBack);
            log.DebugFormat(@"Wizard {0}: Pushed {1} to forwardStack", ToString(), pageToMoveBack.ToString());
            CurrentPage = backwardStack.Peek();
            log.DebugFormat(@"Wizard {0}: Get CurrentPage as current page from backwardStack and set as current page in wizard. Page: {1}", ToString(), CurrentPage.ToString());
        }

        public virtual object HandleFinish()
        {
            return null;
        }

        /// <summary>
        /// Next is allowed exactly when finish is not, unless a subclass overrides this.
        /// </summary>
        public virtual bool CanMoveNext()
        {
            return !CanFinish();
        }

        public bool CanMoveBack()
        {
            // The page on top is the current one, so a previous page exists only when there are at
            // least two.
            return backwardStack.Count > 1;
        }

        public bool CanFinish()
        {
            return CanPerformWizardAction();
        }

        protected abstract IWizardPage GetWizardPage();

        protected abstract bool CanPerformWizardAction();
    }
}
