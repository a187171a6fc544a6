/*
 * Declares expression contracts: a factory for auditor and browser presenters, a text
 * classification enum and two string callbacks.
 */
namespace TorriMex.Studio.Program
{
  namespace Expressions
  {
    using TorriMex.Studio.Forms;

    public interface IExpressionsAuditorFactory
    {
      PresenterBase CreateExpressionAuditor(Task task, int brkIsn, int initiallySelectedItemDisplayIndex);
      PresenterBase CreateExpressionsBrowser(Task task, int brkIsn, int initiallySelectedItemDisplayIndex);
    }

    /// <summary>
    /// The values are implicit, so function is 0 and none is 3.
    /// </summary>
    public enum TextClassification { function, variable, literal, none }

    public delegate void ObjectPicked(string text);
    public delegate void ActivatePresenterDelegate(string presenterTitle);
  }
}
