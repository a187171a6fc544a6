using System;
using System.Threading;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using TorriMex.Studio.Validation;
using TorriMex.Studio.Validation.PropertiesValidation;

namespace TorriMex.Studio.Navigation
{
    /// <summary>
    /// Base class of the navigation hints
    /// </summary>
    abstract public class NavigationHintBase
    {
        /// <summary>
        /// Data is the hint's payload, and its type depends on the hint class. Hints whose
        /// constructor sets nothing leave it null.
        /// </summary>
        public Object Data;
    }

    /// <summary>
    /// Navigation hint to navigate to a selected repository
    /// </summary>
    public class NavigateToRepositoryHint : NavigationHintBase
    {
        /// <summary>
        /// The payload is the repository id, a string.
        /// </summary>
        public NavigateToRepositoryHint(string repositoryId)
        {
            this.Data = repositoryId;
        }
    }

    /// <summary>
    /// Navigation hint to navigate to a selected program
    /// </summary>
    public class NavigateToProgramHint : NavigationHintBase
    {
        /// <summary>
        /// The payload is the program ISN, a boxed int.
        /// </summary>
        public NavigateToProgramHint(int isn)
        {
            this.Data = isn;
        }
    }

    /// <summary>
    /// The payload is the given AutoResetEvent.
    /// </summary>
    public class NavigateToPulseOnObjectHint : NavigationHintBase
    {
        public NavigateToPulseOnObjectHint(AutoResetEvent obj)
        {
            this.Data = obj;
        }
    }

    /// <summary>
    /// Navigation hint to navigate to the form designer
    /// </summary>
    public class NavigateToFormDesignerHint : NavigationHintBase
    {
        /// <summary>
        /// No payload; Data stays null.
        /// </summary>
        public NavigateToFormDesignerHint() { }
    }

    /// <summary>
    /// Navigation hint to navigate to the control with the given isn
    /// </summary>
    public class NavigateToControlIsnHint : NavigationHintBase
    {
        public NavigateToControlIsnHint(int isn)
        {
            // The payload is the control ISN, a boxed int.
            this.Data = isn;
        }
    }

    /// <summary>
    /// Navigation hint to navigate to a the given line
    /// </summary>
    public class NavigateToLineHint : NavigationHintBase
    {
        public NavigateToLineHint(IItemLookupStrategy lookupStrategy)
        {
            // The payload is an IItemLookupStrategy, such as FindItemByISN or
            // FindItemByDisplayIndex, that picks the line.
            this.Data = lookupStrategy;
        }
    }

    /// <summary>
    /// Navigation hint to navigate to the expression editor
    /// </summary>
    public class NavigateToExpressionEditorHint : NavigationHintBase
    {
        public NavigateToExpressionEditorHint() { }
    }

    /// <summary>
    /// Navigation hint to navigate to the line in expression editor
    /// </summary>
    public class NavigateToExpressionLineHint : NavigationHintBase
    {
        public NavigateToExpressionLineHint(IItemLookupStrategy lookupStrategy)
        {
            // The payload is an IItemLookupStrategy that picks the line inside the expression
            // editor.
            this.Data = lookupStrategy;
        }
    }

    /// <summary>
    /// Navigation hint to navigate in tabbed control
    /// </summary>
    public class NavigateInTabbedPresenterHint : NavigationHintBase
    {
        public NavigateInTabbedPresenterHint(string tab)
        {
            // The payload is the tab name.
            this.Data = tab;
        }
    }

    /// <summary>
    /// The payload is an ICreateTaskPathStrategy, such as CreateTaskPathByIsn or
    /// CreateTaskPathByPathString.
    /// </summary>
    public class NavigateToSubTaskHint : NavigationHintBase
    {
        /// <summary>
        /// Navigates to the selected subtask
        /// </summary>
        /// <param name="createSubTaskStrategy">The strategy that creates the path of the sub task</param>
        public NavigateToSubTaskHint(ICreateTaskPathStrategy createSubTaskStrategy)
        {
            this.Data = createSubTaskStrategy;
        }
    }

    /// <summary>
    /// Data holds either an IValidationId or an IValidationIDLookupStrategy, depending on which
    /// constructor ran, so readers must check its type.
    /// </summary>
    public class NavigateToFieldHint : NavigationHintBase
    {
        public NavigateToFieldHint(IValidationId validationId)
        {
            Data = validationId;
        }


        public NavigateToFieldHint(IValidationIDLookupStrategy validationIDLookupStrategy)
        {
            Data = validationIDLookupStrategy;
        }
    }

    public class NavigateToFieldInDialogWindowHint : NavigationHintBase
    {
        public NavigateToFieldInDialogWindowHint(int fieldId)
        {
            // The payload is the field id, a boxed int.
            Data = fieldId;
        }
    }

    public class NavigateToPropertyHint : NavigationHintBase
    {
        public NavigateToPropertyHint(PropertyValidationId propertyId)
        {
            // The payload is a PropertyValidationId.
            Data = propertyId;
        }
    }

    public class NavigateToPropertyEditorHint : NavigationHintBase
    {
        public NavigateToPropertyEditorHint(PropType propType)
        {
            // The payload is a PropType.
            this.Data = propType;
        }
    }

    /// <summary>
    /// Navigates to the value of a property.
    /// </summary>
    public class NavigateToPropertyValueHint : NavigationHintBase
    {
        public NavigateToPropertyValueHint()
        {
        }
    }

    /// <summary>
    /// Navigates to the zoom dialog.
    /// </summary>
    public class NavigateToZoomDialogHint : NavigationHintBase
    {
        public NavigateToZoomDialogHint()
        {
        }
    }

    /// <summary>
    /// Navigates to the dialog of a program.
    /// </summary>
    public class NavigateToDialogHint : NavigationHintBase
    {
        public NavigateToDialogHint()
        {
        }
    }

    /// <summary>
    /// Navigation hint to navigate to a presneter which has to be opened in a specific composite presenter.
    /// </summary>
    public class NavigateInCompositePresenterHint : NavigationHintBase
    {
        public NavigateInCompositePresenterHint(string title)
        {
            // The payload is the title of the composite presenter to open in.
            this.Data = title;
        }
    }


}
