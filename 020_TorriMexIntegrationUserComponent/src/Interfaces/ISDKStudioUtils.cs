using System.Collections.Generic;

namespace TorriMex.Integration.UserComponents.Interfaces
{
    /// <summary>
    /// Provide UI utilities to be used by the user component.
    /// </summary>
    public interface ISDKStudioUtils : ISystemPropertiesService
    {
        /// <summary>
        /// Gets the Studio value of the given system property.
        /// </summary>
        /// <param name="key">
        /// the system property key value.
        /// Examples, like in the configuration file - 
        ///   Project[TestProj1].StudioInstallationFolder
        /// </param>
        /// <returns>The value of the requeted system property</returns>
        string GetSystemProperty(string key);

        /// <summary>
        /// Returns a list of all the possible system properties keys 
        /// </summary>
        /// <returns> a list of the string representing the possible keys</returns>
        IEnumerable<string> GetSystemPropertiesKeys();

        /// <summary>
        /// Opens the DataView Expression Editor
        /// </summary>
        /// <param name="expression">Expression to be edited.</param>
        /// <param name="type">The expression const type - the string literals in the expression are treated according to const type.
        /// If the expression is a magic program the return type is the DataView.
        /// </param>
        /// <param name="propertyDisplayName">The property name. This name will be displayed as the property name in the expression editor window. </param>
        /// <returns>The edited expression. or the original expression if cancel hit in the expression.</returns>
        /// <example>
        ///     this method may be called in this way:
        ///     
        ///     ComponentModel cmpModel = (ComponentModel)dataObject;
        ///     cmpModel.key = utils.OpenExpressionEditor(cmpModel.key, DataType.Alpha,"Customer ID");
        /// </example>
        Expression OpenExpressionEditor(Expression expression, DataType type, string propertyDisplayName);

        /// <summary>
        /// Opens the DataView Expression Editor
        /// </summary>
        /// <param name="expression">Expression to be edited.</param>
        /// <param name="type">The expression const type - the string literals in the expression are treated according to const type.
        /// If the expression is a magic program the return type is the DataView.
        /// </param>
        /// <returns>The edited expression. or the original expression if cancel hit in the expression.</returns>
        Expression PrettyPrintExpression(Expression expression, DataType type);
        
        /// <summary>
        /// Opens the Variable Extended Picklist
        /// </summary>
        /// <param name="variable">Variable to be choosen.</param>
        /// <param name="variableFilter">The Variable filter, used for filtering system variables only.
        /// </param>
        /// <param name="expectedType">The desired picklist returned variable type, types: A (alpha), N (numeric), L (logical), D (date) and T (time).            
        /// </param>
        /// <returns>Variable</returns>
        Variable OpenVariablePicklist(Variable variable, VariableFilter variableFilter, DataType expectedType);

        /// <summary>
        /// Opens the WinForm FileDialog
        /// </summary>
        /// <param name="dialogTitle">The file dialog title.</param>
        /// <param name="filter">A string represents the file filter for example "Flat Files (*.txt)|*.txt|All files (*.*)|*.*"</param>
        /// <param name="fileName">The initial file path requested to be selected.</param>
        /// <param name="returnFileName">The return (selected) file name.</param>
        /// <returns>true if the File Dialog was displayed, false otherwise.</returns>
        bool OpenFileSelectionDailog( string dialogTitle, string filter, string fileName, out string returnFileName);
        

        /// <summary>
        /// Opens a Folder browser dialog
        /// </summary>
        /// <param name="dialogTitle">The folder selection dialog title.</param>
        /// <param name="displayNewFolderButton">Indication to show the new folder button( if not relevant pass false).</param>
        /// <param name="folderName">The initial file path requested to be selected.</param>
        /// <param name="returnFolderName">return (selected) folder.</param>
        /// <returns> true if the folder dialog was successefuly opened, false otherwise.</returns>
        bool OpenFolderSelectionDialog( string dialogTitle, bool displayNewFolderButton,string folderName, out string returnFolderName);
        
        /// <summary>
        /// Sends a message box through the studio utils
        /// </summary>
        /// <param name="message">The message to be displayed.</param>
        void OpenMessageBox(string message);

        /// <summary>
        /// Sends a error message box through the studio utils
        /// </summary>
        /// <param name="message">The message to be displayed.</param>
        /// <param name="showCancel">The indication to show cancel button.</param>
        /// <returns>true if Retry else false.</returns>
        bool OpenErrorBox(string message, bool showCancel);

        /// <summary>
        /// Sends a confirmation message box through the studio utils
        /// </summary>
        /// <param name="message">The message to be displayed.</param>
        /// <returns>true if Yes else false.</returns>
        bool OpenConfirmationBox(string message);
    }
}
