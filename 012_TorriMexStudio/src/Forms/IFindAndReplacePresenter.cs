/*
 * Find and replace hooks on the current text box: read its text, mark a span by position and
 * length, replace the selection.
 */
namespace TorriMex.Studio.Forms
{
    public interface IFindAndReplacePresenter
    {
        string GetCurrentTextInCurrentTextBox();
        void MarkTextInCurrentTextBox(int pos, int length);
        void ReplaceSelectedTextInCurrentTextBox(string newText, int maxNewLen);
        void SetForceCommitEditAlthoughControlNotInFocus(bool set);
    }
}
