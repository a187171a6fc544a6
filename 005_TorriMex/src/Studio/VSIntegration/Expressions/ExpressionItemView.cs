using log4net;
using TorriMex.Common.Utils;
using TorriMex.Studio.Bridge;
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Environment;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using System.ComponentModel;


namespace Studio.VSIntegration.Expressions
{
	/// <summary>
	/// Represents the view of <see cref="Expression"/>
	/// </summary>
	internal class ExpressionItemView : ValidatableItemView
    {
        public static readonly string PlainText_PropertyName;
        private TorriMex.Studio.Program.Expressions.ExpressionsManager expressionManager;
        private string textBeforeEdit;
        private bool isModified;

        public bool ExpressionHasErrors
        {
            get
            {
                return Expression.ErrorMessage != null;
            }
        }

        static ExpressionItemView()
        {
            // The name is taken from a lambda, so renaming PlainExpressionText keeps this string
            // in step. ExpressionEditorView matches notifications against it.
            PlainText_PropertyName = LambdaExpressionsUtils.GetPropertyReflectionHelper<ExpressionItemView>().GetPropertyName(eiv => eiv.PlainExpressionText);

        }
        /// <summary>
        /// An <see cref="ExpressionItemView"/> instance.
        /// </summary>
        /// <param name="expression"></param>
        /// <param name="expressionManager"></param>
        public ExpressionItemView(TorriMex.Studio.Program.Expressions.Expression expression, MultipleElementManager expressionManager)
            : base(expression)
        {
            // The cast throws unless the manager is an ExpressionsManager. The subscription is
            // removed in UnregisterEventHandlers.
            this.expressionManager = (ExpressionsManager)expressionManager;
            Expression.PropertyChanged += Expression_PropertyChanged;
        }

        /// <summary>
        /// Handles the PropertyChanged event of the expression
        /// </summary>
        /// <param name="sender">Object that raised the event</param>
        /// <param name="e">Event args</param>
        private void Expression_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Pass on selected properties
                case "":
                    OnPropertyChanged("DisplayErrorIndicator");
                    OnPropertyChanged(PlainText_PropertyName);
                    break;

                case "DisplayErrorIndicator":
                    OnPropertyChanged("DisplayErrorIndicator");
                    break;

                case "ExecutionMode":
                    OnPropertyChanged("ExecutionMode");
                    break;

                case "ErrorMessage":
                    OnPropertyChanged("ExpressionError");
                    break;

                case "Description":
                    // A Description change is reported as a change of the plain text.
                    OnPropertyChanged("PlainExpressionText");
                    break;
            }
        }

        /// <summary>
        /// Gets the expression's execution mode
        /// </summary>
        public string ExecutionMode
        {
            get
			{
                // The mask comes from the first matching task kind: rich client, browser, web
                // client, then main program by ShowHandlingInfo. If nothing matches, the mask
                // stays null and the result is "".
                ExecutionMask mask = null;

				//in task rich client mode - RC
				if (Expression.Task.IsTaskRichClient)
				{
					mask = Expression.ExecutionFlagsRC;
				}//in task browser - BC or BC & CAL
				else if (Expression.Task.IsTaskBrowser)
				{
					//task BC - on entire task
					mask = Expression.ExecutionFlagsBC;
				}
				//in task webclient mode - WV
				else if (Expression.Task.IsTaskWebClient)
				{
					mask = Expression.ExecutionFlagsWebC;
				}//check for main program
				else if (Expression.Task.IsMainProgram)
				{
					//check for handling info BC
					if (StudioEnvironment.ShowHandlingInfo == StudioEnvironment.HandlingInfo.ShowBC)
					{
						//set the mask to BC if handling info is radio button BC
						mask = Expression.ExecutionFlagsBC;
					}
					//check whether rich client is selected
					else if (StudioEnvironment.ShowHandlingInfo ==
						StudioEnvironment.HandlingInfo.ShowRC)
					{
						//otherwise set mask to RC
						mask = Expression.ExecutionFlagsRC;
					}
					//check whether Web client is selected
					else if (StudioEnvironment.ShowHandlingInfo == StudioEnvironment.HandlingInfo.ShowWebC)
					{
						//otherwise set mask to WV
						mask = Expression.ExecutionFlagsWebC;
					}
				}
				//return the value suggested by the following flags...
				if (mask != null)
				{
					//check if the mask has the execute enabled
					if ((mask.Mask & ExecutionMaskFlags.Error) == ExecutionMaskFlags.Error)
					{
						return "E";
					}
					if (mask.Mask == ExecutionMaskFlags.OnClient) //client
					{
						//set mask for only client
						return "C";
					}
					if (mask.Mask == ExecutionMaskFlags.OnServer) //server
					{
						//set mask for only server
						return "S";
					}
					//check for both
					if (mask.Mask == (ExecutionMaskFlags.OnClient | ExecutionMaskFlags.OnServer))
					{
						//set mask for both
						return "M";
					}
				}
				return "";
			}
        }

        /// <summary>
        /// Overriden to return false because this view model is not a header.
        /// </summary>
        public override bool IsHeader
        {
            get { return false; }
        }

        /// <summary>
        /// Gets the Plain text version of the Expression.
        /// </summary>
        public string PlainExpressionText
        {
            get { return Expression.ShortFormat; }
            set
            {
                // Only the first non-null value that differs during an edit session counts as a
                // modification. Clearing clearErrors stops later assignments from being
                // re-evaluated. isModified hides the error indicator until EndCurrentEdit runs.
                if (IsInEditMode && clearErrors)
                {
                    if (value != Expression.ShortFormat && value != null)
                    {
                        isModified = true;
                        clearErrors = false;
                    }
                }

                // The value is written and all dependent properties are notified even when the
                // text is unchanged.
                Expression.ShortFormat = value;

                OnPropertyChanged(PlainText_PropertyName);
                OnPropertyChanged("ExecutionMode");
                OnPropertyChanged("DisplayErrorIndicator");
                OnPropertyChanged("ExpressionError");
            }
        }

        /// <summary>
        /// Returns a value indicating whether
        /// the error ellipsis should be visible
        /// </summary>
        public bool DisplayErrorIndicator
        {
            get
            {
                return Expression.DisplayErrorIndicator && !isModified;
            }
        }

        public string ExpressionError
        {
            get
            {
                return Expression.ErrorMessage;
            }
        }

        /// <summary>
        /// Returns the underlying object as an <see cref="Expression"/>
        /// </summary>
        private Expression Expression
        {
            get { return (Expression)Data; }
        }

		private bool clearErrors = true;

        public override void BeginEdit()
        {
            // A second BeginEdit, or one with no Data, keeps the earlier snapshot used by
            // CancelEdit.
            if (!IsInEditMode && Data != null)
            {
                base.BeginEdit();
                textBeforeEdit = PlainExpressionText;
                clearErrors = true;
            }
        }

        public override void CancelEdit()
        {

           
            if (IsInEditMode)
            {
                // clearErrors is turned off before the text is restored, so restoring it isn't
                // counted as a user modification.
                clearErrors = false;
                base.CancelEdit();
                PlainExpressionText = textBeforeEdit;
                // With empty restored text EndCurrentEdit is skipped, so isModified keeps its
                // value.
                if (!string.IsNullOrEmpty(PlainExpressionText))
                {
                    EndCurrentEdit();
                }
            }
        }

        public void ClearErrorMessage()
        {
            Expression.ClearErrorMessage();
        }

        public override void EndEdit()
        {
            if (IsInEditMode)
            {
                clearErrors = false;
                base.EndEdit();
                EndCurrentEdit();
            }
        }

        /// <summary>
        /// Clears any modified expression state, removes any edit errors and updates dependent properties.
        /// </summary>
        private void EndCurrentEdit()
        {
            isModified = false;
            // An empty expression has its error message cleared.
            if (string.IsNullOrEmpty(PlainExpressionText))
            {
                Expression.ClearErrorMessage();
            }
            OnPropertyChanged("DisplayErrorIndicator");
        }

        /// <summary>
        /// Unregisters event handler registered on this view model's data object.
        /// </summary>
        public override void UnregisterEventHandlers()
        {
            // This mirrors the subscription made in the constructor.
            if (Data != null)
            {
                ((Expression)Data).PropertyChanged -= Expression_PropertyChanged;
            }
            base.UnregisterEventHandlers();
        }
    }
}
