/*
 * Declares fifteen string constants whose values equal their own names. Because they are `const`,
 * their values are compiled into each caller, so any assembly using them must be rebuilt after a
 * change.
 */
namespace TorriMex.Studio.Forms
{
    public class PresenterTitles
    {
        public const string Arguments = "Arguments";
        public const string Parameters = "Parameters";
        public const string FormTable = "FormTable";
        public const string ExpressionList = "ExpressionList";
        public const string Rtf = "Rtf";
        public const string IOFormTable = "IOFormTable";
        public const string Sort = "Sort";
        public const string Variables = "Variables";
        public const string Menus = "Menus";
        public const string MenuItems = "MenuItems";
        public const string DataSourceHeader = "DataSourceHeader";
        public const string DataSourceDetails = "DataSourceDetails";
        public const string MetaTree = "MetaTree";
        public const string ColumnsPresenter = "ColumnsPresenter";
        public const string ArgumentsContent = "ArgumentsContent";
    }
}
