/*
 * Keeps a browser control's info text in step with its Data property, which can point at a
 * variable or at an expression. SetDataProperty picks which of two references to fill. Each
 * reference raises PropertyChanged, and while the handlers are registered those events rewrite the
 * text. Both references are created from the parent form's task the first time they are read. The
 * text falls back to a localized default whenever no variable or expression resolves.
 */
using TorriMex.Studio.DataElement;
using TorriMex.Studio.Program;
using TorriMex.Studio.Program.Expressions;
using TorriMex.Studio.Property;
using TorriMex.Studio.Utils;
using System.ComponentModel;

namespace TorriMex.Studio.FormDesignerControls.DesignerControlsPeers
{
    class DesignerBrowserControlPeer : DesignerControlPeer
    {
        /// <summary>
        /// Loaded once in the constructor. It is shown when nothing is chosen, and it is written
        /// first by each update method before a more specific text replaces it.
        /// </summary>
        readonly string defaultInfoText;
        DataElementReference expressionReference;
        MgVar variableReference;

        DataElementReference ExpressionReference
        {
            get
            {
                // Created on first read from the parent form's task. While ParentForm is null this
                // returns null and nothing is cached, so the next read tries again.
                if (expressionReference == null)
                    expressionReference = ParentForm != null ?
                        ParentForm.Task.CreateExpressionReference() : null;
                return expressionReference;
            }
        }

        MgVar VariableReference
        {
            get
            {
                if (variableReference == null)
                    variableReference = ParentForm != null ?
                        ParentForm.Task.CreateVariableReference() : null;
                return variableReference;
            }
        }

        public DesignerBrowserControlPeer(IDesignerComponent control) : base(control)
        {
            defaultInfoText = Localization.GetStringByKey("BroswerControlDefaultInfoText_s");
        }


        #region overrides

        public override void RegisterEventHandlers()
        {
            base.RegisterEventHandlers();

            // The null checks skip subscribing while no parent form exists; the same references,
            // once cached, are what UnRegisterEventHandlers later detaches from.
            if (ExpressionReference != null)
                ExpressionReference.PropertyChanged += ExpressionReference_PropertyChanged;
            if (VariableReference != null)
                VariableReference.PropertyChanged += VariableReference_PropertyChanged;
        }

        public override void UnRegisterEventHandlers()
        {
            base.UnRegisterEventHandlers();
            if (ExpressionReference != null)
                ExpressionReference.PropertyChanged -= ExpressionReference_PropertyChanged;
            if (VariableReference != null)
                VariableReference.PropertyChanged -= VariableReference_PropertyChanged;
        }

        protected override void SetDataProperty(object value)
        {
            base.SetDataProperty(value);

            // A ReferencedKey value means a variable was picked. Any other value sends the code to
            // the Data property's expression number instead.
            ReferencedKey refKey = value as ReferencedKey;
            // A positive number identifies the chosen expression; zero or less means no
            // expression.
            int expressionValue = PropertyListContainer.PropertiesViewModel.GetPropertyExpression(PropType.Data);

            // If variable is chosen
            if (refKey != null)
            {
                // The variable wins over the expression. If value is a ReferencedKey and
                // expressionValue is also positive, only the variable branch runs.
                VariableReference.ReferencedElementKey = refKey;
                UpdateTextFromVariable();
            }
            // If expression is target
            else if (expressionValue > 0)
            {
                ExpressionReference.ReferencedElementKey = expressionValue;
                UpdateTextFromExpression();
            }
            // nothing is chosen
            else
            {
                // With neither chosen, both references are cleared and the default text is set
                // directly, so no update method runs.
                VariableReference.ReferencedElementKey.reset();
                ExpressionReference.ReferencedElementKey = 0;
                ((DesignerBrowser)Control).BrowserInfoText = defaultInfoText;
            }
        }

        #endregion

        private void ExpressionReference_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;
            // Only changes to the referenced element or its display index alter the text; all
            // other property names are ignored.
            if (propertyName == "ReferencedElement" || propertyName == "DisplayIndex")
            {
                UpdateTextFromExpression();
            }
        }

        private void VariableReference_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = e.PropertyName;
            if (propertyName == "ReferencedElement" || propertyName == "DisplayIndex")
            {
                UpdateTextFromVariable();

            }
        }

        // Sets text to the dataControl Label
        private void UpdateTextFromExpression()
        {
            ((DesignerBrowser)Control).BrowserInfoText = defaultInfoText;

            // DisplayIndex 0 means no expression, so the default text set just above stays.
            // Otherwise the localized format gets DisplayIndex as argument {0} and the description
            // as {1}. The description stays empty if the referenced element is null.
            if (ExpressionReference.DisplayIndex != 0)
            {
                string format = Localization.GetStringByKey("BroswerControlInfoTextFromExpression_s");
                string description = "";
                if (ExpressionReference.ReferencedElement != null)
                {
                    description = ((Expression)ExpressionReference.ReferencedElement).Description;
                }
                ((DesignerBrowser)Control).BrowserInfoText = string.Format(format, ExpressionReference.DisplayIndex, description);
            }
        }

        //Sets text to the dataControl Label
        private void UpdateTextFromVariable()
        {
            ((DesignerBrowser)Control).BrowserInfoText = defaultInfoText;

            // Isn 0 or less means no variable, so the default text stays. Otherwise the format
            // receives the variable's Literal and Description.
            if (VariableReference.ReferencedElementKey.Isn > 0)
            {
                string format = Localization.GetStringByKey("BroswerControlInfoTextFromVariable_s");
                ((DesignerBrowser)Control).BrowserInfoText = string.Format(format,
                                                                           VariableReference.Literal, VariableReference.Description);
            }
        }
    }
}
