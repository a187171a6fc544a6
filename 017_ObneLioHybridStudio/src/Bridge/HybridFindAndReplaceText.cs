namespace ObneLio.HybridStudio.Bridge
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Runtime.CompilerServices;
  using System.Threading;
  using TorriMex.Studio.Bridge;
  using TorriMex.Studio.Forms;
  using TorriMex.Studio.MgCustomMessageBox;
  using CrfMessageBoxResult = TorriMex.Studio.MgCustomMessageBox.FindAndReplaceMessageBox.CrfMessageBoxResult;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell;
  using Microsoft.VisualStudio.Shell.Interop;
  using System.Windows.Threading;
  ///
  /// <summary>
  /// Class that will handle the find
  /// and replace text the same as in Studio C150X
  /// We will take the string DMG the searchText,
  /// and replace it with the replaceText.
  /// All of that is with a lot of logic, like check out
  /// or not having write access.
  /// We have reused the logic from Studio C150X, that is the same that
  /// is present in Studio D150X.
  /// </summary>
  internal abstract class HybridFindAndReplaceText
  {
    /// <summary>
    /// No Match found to replace unless showing a message.. on both the find and
    /// Replace on.
    /// </summary>
    private const bool NO_MATCH_FOUND = false;

    // -----------------------------------------------------------------------------
    // FindReplaceText Utilities
    // -----------------------------------------------------------------------------

    /// <summary>
    /// Define the values for CRFOpeationStatus
    /// </summary>
    public enum CrfOpeationStatus
    {
      /// <summary>
      /// searching
      /// </summary>
      Searching = 0,

      /// <summary>
      /// Navigation
      /// </summary>
      Navigation,

      /// <summary>
      /// Paused
      /// </summary>
      Paused,

      /// <summary>
      /// Completed
      /// </summary>
      Completed,

      /// <summary>
      /// Aborted
      /// </summary>
      Aborted
    }

    /// <summary>
    /// Define the values for the replace Status
    /// </summary>
    private enum CrfReplStat
    {
      /// <summary>
      /// None
      /// </summary>
      None = 0,

      /// <summary>
      /// Repl
      /// </summary>
      Repl,

      /// <summary>
      /// ReplByInherit
      /// </summary>
      ReplByInherit,

      /// <summary>
      /// ReplAlready
      /// </summary>
      ReplAlready,

      /// <summary>
      /// ReplPartly
      /// </summary>
      ReplPartly,

      /// <summary>
      /// ReplSkip
      /// </summary>
      ReplSkip,
      
      /// <summary>
      /// ReplNoAccess
      /// </summary>
      ReplNoAccess,

      /// <summary>
      /// ReplError
      /// </summary>
      ReplError,

      /// <summary>
      /// ReplItemNotFound
      /// </summary>
      ReplItemNotFound,

      /// <summary>
      /// Update the Current Item, we mark a KeyBoard Key to indicate this
      /// </summary>
      ReplItemToBeCheckOut
    }

    /// <summary>
    /// Define the values for CRF operation
    /// </summary>
    public enum CrfOperation
    {
      /// <summary>
      /// None
      /// </summary>
      None = 0,

      /// <summary>
      /// Crf
      /// </summary>
      Crf,

      /// <summary>
      /// FindReplaceObj
      /// </summary>
      FindReplaceObj,

      /// <summary>
      /// FindText
      /// </summary>
      FindText,

      /// <summary>
      /// ReplaceText
      /// </summary>
      FindReplaceText,

      /// <summary>
      /// Bookmark
      /// </summary>
      Bookmark,


      /// <summary>
      /// Simulate
      /// </summary>
      Simulate,

      /// <summary>
      /// For Sync Index Repeat
      /// </summary>
      SyncIdxRepeat,

      /// <summary>
      /// For Sync Index to move component
      /// </summary>
      SyncIdxMove,

      /// <summary>
      /// For Sync Index to Create component
      /// </summary>
      SyncIdxCreate,

      /// <summary>
      /// For Sync Index to Delete component
      /// </summary>
      SyncIdxDelete,

      /// <summary>
      /// Checker
      /// </summary>
      Checker
    }

    /// <summary>
    /// Gets or sets the package.
    /// </summary>
    /// <value>
    /// The package.
    /// </value>
    protected HybridStudioPackage Package { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="HybridFindAndReplaceText"/> class.
    /// </summary>
    /// <param name="package">The package.</param>
    internal HybridFindAndReplaceText(HybridStudioPackage package)
    {
      this.Package = package;
    }


    // =================================================================
    // function CRF_ConfirmTabOpen
    // Purpose: Ask the user to confirm the replacement.
    // =================================================================
    /// <summary>
    /// CRF confirm tab open.
    /// </summary>
    /// <param name="showReplaceText">We are showing the Replace Text OR search text</param>
    /// <param name="text">The text.</param>
    /// <param name="posOfCurrentOccurance">The pos of current occurance.</param>
    /// <param name="lenOfMatch">The len of match.</param>
    /// <param name="replaceText">The replace text.</param>
    /// <returns> CrfMessageBoxResult </returns>
    CrfMessageBoxResult CRF_ConfirmTabOpen(bool showReplaceText, string text, int posOfCurrentOccurance, int lenOfMatch, string replaceText)
    {
      // Replace is returned if the dispatcher call does not assign a result.
      CrfMessageBoxResult restult = CrfMessageBoxResult.Replace;

      // The box is shown on the studio dispatcher while the search thread waits, because the
      // result is needed before the replace can go on.
      Package.StudioCurrentDispatcher.Invoke(
      new Action(() =>
      {
        var titleBarText = this.GetReplaceDialogMessage();

        //We have to show Replace, otherwise we show search
        restult = FindAndReplaceMessageBox.Show(showReplaceText, titleBarText, text, posOfCurrentOccurance, lenOfMatch, replaceText);
      }), DispatcherPriority.Render);

      return restult;
    }

    /// <summary>
    /// Will be searching the given Text on a Expression Editor and Property grid tha match the string
    /// basically this is like a Find and Replace Console dialog
    /// </summary>
    /// <param name="oparation">The oparation.</param>
    /// <param name="replaceAll">if set to <c>true</c> [replace all].</param>
    /// <param name="replConfirm">if set to <c>true</c> [repl confirm].</param>
    /// <param name="mvcsCheckOutObj">if set to <c>true</c> [MVCS Check Out Obj].</param>
    /// <param name="searchText">The search text.</param>
    /// <param name="len">The length.</param>
    /// <param name="replaceText">The replace text.</param>
    /// <returns>MagicMessageBoxResultType</returns>
    internal int FindReplaceText(int oparation, bool replaceAll, bool replConfirm, bool mvcsCheckOutObj, string searchText, int len, string replaceText)
    {
      CrfMessageBoxResult ret = default(CrfMessageBoxResult);
      // NO_MATCH_FOUND is false.
      bool contToNextString = NO_MATCH_FOUND;
      int offset = 0;

      //In case of repeat text.. we have to also perform, as in Studio..
      do
      {
        // Each pass handles one match and moves the offset on; the loop stops when the helper
        // reports no further match in the current text. replaceAll is passed by ref so a
        // ReplaceAll answer stops the prompts in later passes.
        ret = this.FindReplaceText(
          oparation,
          ref replaceAll,
          replConfirm,
          mvcsCheckOutObj,
          ref offset,
          searchText,
          len,
          replaceText,
          out contToNextString);
      }
      // This was the loop we had in D150X (VcBaseInterface.uv_oq_perform_crf)
      while (contToNextString);

      return (int)ret;
    }

    // Function that actually manipulates the find and replace request
    /// <summary>
    /// Crfs the find replace text.
    /// </summary>
    /// <param name="oparation">The oparation.</param>
    /// <param name="replaceAll">if set to <c>true</c> [replace all].</param>
    /// <param name="ReplConfirm">if set to <c>true</c> [repl confirm].</param>
    /// <param name="MvcsCheckOutObj">if set to <c>true</c> [MVCS Check Out Obj].</param>
    /// <param name="Offset">The offset.</param>
    /// <param name="searchText">The search text.</param>
    /// <param name="len">The length.</param>
    /// <param name="replaceText">The replace text.</param>
    /// <param name="contToNextString">if set to <c>true</c> [cont to next string].</param>
    /// <returns></returns>
    private CrfMessageBoxResult FindReplaceText(int oparation,
                                                ref bool replaceAll,
                                                bool ReplConfirm,
                                                bool MvcsCheckOutObj,
                                                ref int Offset,
                                                string searchText,
                                                int len,
                                                string replaceText,
                                                out bool contToNextString)
    {
      // Starts as true; each branch below sets it to false once no further match is left in the
      // current text.
      contToNextString = true;

      bool userWantsToSkipCurrentReplace = false;

      bool DidReplaceText = false;

      CrfReplStat FRTStatus = CrfReplStat.None;

      // changes deferring the text from the original
      bool strcmpOriginalText = true;

      int posOfCurrentOccurance = 0;

      // Find sub string
      bool FoundSubStr = false;

      // Replacement found
      bool ReplaceSubStr = false;

      // Mark Current Offset
      int offSetStart = 0;

      // Number of Offset in the grid to mark
      int lenOfMatch = 0;

      // strstr(str, search string)
      bool SubStrPresent = false;


      // will have holds Current  Dialog msg Status
      CrfMessageBoxResult messageBoxResult = default(CrfMessageBoxResult);

      // The user asked to stop replacing
      bool userStoppedReplace = false;


      string curText;
      CrfOperation crfOperation;

      crfOperation = (CrfOperation)oparation;

      string valueStr = string.Empty;

      Package.StudioCurrentDispatcher.Invoke(
      new Action(() =>
      {
        // The text is read on the studio dispatcher, as the item belongs to its UI.
        valueStr = this.GetTextValueOfSelectedItem();
      }), DispatcherPriority.Render);
      // An offset at or beyond the text length means nothing is left to search. If the replace
      // text is present, the item counts as already replaced; if not, it is recorded as not found.
      if ((string.IsNullOrEmpty(valueStr) ? 0 : valueStr.Length) <= Offset)
      {
        posOfCurrentOccurance = 0;
        SubStrPresent = false;
        if (crfOperation == CrfOperation.FindReplaceText)
        {
          if (StudioDllWrapper.Instance.Hybrid_CRF_SearchTextInStr(valueStr, replaceText, out offSetStart, out lenOfMatch))
          {
            ReplaceSubStr = true;
          }
          else
          {
            // if the content is empty..... then replace...must skip currentfield
            FoundSubStr = true;
          }
        }
      }
      else
      {
        // get match before going to current offset
        curText = valueStr.Substring(Offset);

        posOfCurrentOccurance = Offset;

        // offSetStart is relative to curText, so it is added to Offset. Example: Offset 10 and a
        // match at 3 within curText give position 13.
        SubStrPresent = StudioDllWrapper.Instance.Hybrid_CRF_SearchTextInStr(curText, searchText, out offSetStart, out lenOfMatch);

        if (SubStrPresent)
        {
          posOfCurrentOccurance += offSetStart;
        }
        else
        {
          posOfCurrentOccurance = 0;
          if (crfOperation == CrfOperation.FindReplaceText)
          {
            if (StudioDllWrapper.Instance.Hybrid_CRF_SearchTextInStr(curText, replaceText, out offSetStart, out lenOfMatch))
            {
              ReplaceSubStr = true;
            }
            else
            {
              FoundSubStr = true;
            }
          }
        }
      }

      int markPos   = 0;
      int markLength = 0; 
      // If there is no match, marking with 0,0 clears the previous mark.
      if (SubStrPresent)
      {
        markPos = posOfCurrentOccurance;
        markLength = lenOfMatch;
      }

      Package.StudioCurrentDispatcher.Invoke(
      new Action(() =>
      {
        MarkTextOnSelectedItem(markPos, markLength);
      }), DispatcherPriority.Render);

      // Check the Repeat Search
      if (crfOperation != CrfOperation.FindReplaceText)
      {
        // For Find text//find ref
        // Here FindRepeatStatus has 0 if Found otherwise (3)No more strings
        int findRet = 0;

        if (SubStrPresent)
        {
          posOfCurrentOccurance += lenOfMatch;
        }
        else
        {
          // No More strings
          findRet = (int)CrfOpeationStatus.Completed;
        }

        // Completed is sent when no match is left, 0 when a match is found; find-only operations
        // never loop.
        CRF_ReplaceVarSet(findRet);

        contToNextString = false;
      }
      else if (crfOperation == CrfOperation.FindReplaceText)
      {
        // for repl text
        if (SubStrPresent)
        {
          if (replaceAll)
          {
            messageBoxResult = CrfMessageBoxResult.ReplaceAll;
          }
          else if (ReplConfirm)
          {
            // ask for confirmation
            messageBoxResult = this.CRF_ConfirmTabOpen(true, valueStr, posOfCurrentOccurance, lenOfMatch, replaceText);
          }
          else
          {
            messageBoxResult = CrfMessageBoxResult.Replace;
            // Without confirmation, the short pause slows successive replacements.
            System.Threading.Thread.Sleep(50);
          }

          switch (messageBoxResult)
          {
            // ok
            case CrfMessageBoxResult.ReplaceAll:

            // Change
            case CrfMessageBoxResult.Replace:
              // Text is changed only when checkout is allowed; otherwise the native side is told
              // the item still has to be checked out.
              if (MvcsCheckOutObj)
              {
                Package.StudioCurrentDispatcher.Invoke(
                  new Action(() =>
                  {
                    // Will perform the Replace action only when requested.
                    valueStr = this.ReplaceSelectedText(valueStr, posOfCurrentOccurance, lenOfMatch, replaceText);
                  }), DispatcherPriority.Render);

                DidReplaceText = true;

                // The search resumes after the inserted text, so a replace text that contains the
                // search text is not matched again.
                posOfCurrentOccurance += replaceText.Length;

                break;
              }
              else
              {
                // If we detect a property that can't be modified we don't want to keep lookin on the remaining items
                // The search of this text ends here; the status is sent once below.
                FRTStatus = CrfReplStat.ReplItemToBeCheckOut;
                SubStrPresent = false;
                userStoppedReplace = true;
              }
              break;

            // Skip
            case CrfMessageBoxResult.Skip:
              userWantsToSkipCurrentReplace = true;
              posOfCurrentOccurance += lenOfMatch;
              break;

            // Stop
            case CrfMessageBoxResult.Cancel:
              // done, stop searching and end the operation
              SubStrPresent = false;
              userStoppedReplace = true;
              // Aborted is the value sent when the user stops.
              CRF_ReplaceVarSet((int)CrfOpeationStatus.Aborted);
              break;

            default:
              break;
          }
        }

        // look for the next occurrence unless the user stopped
        if (!userStoppedReplace)
        {
          // Find sub string
          if (valueStr != null)
          {
            // posOfCurrentOccurance must not exceed valueStr.Length, or Substring throws.
            curText = valueStr.Substring(posOfCurrentOccurance);
          }
          else
          {
            curText = string.Empty;
          }

          SubStrPresent = StudioDllWrapper.Instance.Hybrid_CRF_SearchTextInStr(curText, searchText, out offSetStart, out lenOfMatch);
        }

        if (!SubStrPresent)
        {
          // if not found in the current field, proceed to the next one...
          contToNextString = false;

          // ======================================================
          // Part of logic to get complete replace all from Studio.
          // ======================================================
          if (DidReplaceText && !userWantsToSkipCurrentReplace)
          {
            // A field where one match was replaced and another skipped is reported as partly
            // replaced.
            strcmpOriginalText = true;
          }
          else
          {
            strcmpOriginalText = false;
          }

          if (DidReplaceText)
          {
            if (strcmpOriginalText)
            {
              FRTStatus = CrfReplStat.Repl;
            }
            else
            {
              FRTStatus = CrfReplStat.ReplPartly;
            }
          }
          else if (userWantsToSkipCurrentReplace)
          {
            FRTStatus = CrfReplStat.ReplSkip;
          }
          else if (ReplaceSubStr)
          {
            FRTStatus = CrfReplStat.ReplAlready;
          }
          else if (FoundSubStr)
          {
            FRTStatus = CrfReplStat.ReplItemNotFound;
          }

          // This is reached only once the current text has no match left, so the native side gets
          // one status per text.
          this.LetUnManageCodeContinue(messageBoxResult, 
            HybridErrorMsgId.None, 
            (int)FRTStatus, 
            false);

          // after going to next text (field ,attr etc)...these two must b false..
          userWantsToSkipCurrentReplace = false;
          DidReplaceText = false;
        }
        else
        {
          // only way this gets called is in repeat so default behavior should be no changes
          contToNextString = true;
        }
      }

      // The caller passes this offset into the next pass of the loop.
      Offset = posOfCurrentOccurance;

      if (messageBoxResult == CrfMessageBoxResult.ReplaceAll)
      {
        replaceAll = true;
      }

      // End of FindReplaceText
      return messageBoxResult;
    }

    /// <summary>
    /// Will release the unmanage code to Continue.
    /// we have now to cases that have to be handled.
    /// - Hybrid_OnAfterReplace: Will leave the unmanage code to continue to the next change
    /// - Hybrid_CRF_Error: Will make the unmanage code abort, making the hybrid return an error.
    /// </summary>
    /// <param name="messageBoxResult">The message box result.</param>
    /// <param name="errorMsg">The error message.</param>
    /// <param name="replaceStatus">The replace status.</param>
    /// <param name="callHybrid_OnAfterReplace">if set to <c>true</c> [call hybrid on after replace].</param>
    private void LetUnManageCodeContinue(CrfMessageBoxResult messageBoxResult, HybridErrorMsgId errorMsg, int replaceStatus, bool callHybrid_OnAfterReplace)
    {
      // The native side is told only on Cancel or when CloseVSWindow returns true; otherwise it is
      // not called here.
      if ((messageBoxResult == CrfMessageBoxResult.Cancel) || CloseVSWindow())
      {
        // IMPORTANT: The Hybrid_OnAfterReplace is used in the code in the Dll,
        // to manage the find and replace on the dview items of the visual studio editor
        if (callHybrid_OnAfterReplace)
        {
          StudioDllWrapper.Instance.Hybrid_OnAfterReplace(replaceStatus);
        }
        else
        {
          // IMPORTANT: The Hybrid_CRF_Error is used to finalize the Find and Replace Object on the hybrid dll.
          StudioDllWrapper.Instance.Hybrid_CRF_Error((int)errorMsg, replaceStatus);
        }
      }
    }

    /// <summary>
    /// Crfs the replace var set.
    /// </summary>
    /// <param name="crfOpeationStatus">The crf opeation status.</param>
    public static void CRF_ReplaceVarSet(int crfOpeationStatus)
    {
      StudioDllWrapper.Instance.Hybrid_CRF_ReplaceVarSet(crfOpeationStatus);
    }

    /// <summary>
    /// Will perform the Find and Replace as in the attributeForm.c.
    /// in the method of DMG with name If shouldReplace
    /// We do not have access to focus the items on the treegrid Replacement, so we just
    /// update the select target and invoke the update as in the original method.
    /// </summary>
    /// <param name="replaceAll">if set to <c>true</c> [replace all].</param>
    /// <param name="ReplConfirm">if set to <c>true</c> [repl confirm].</param>
    /// <param name="MvcsCheckOutObj">if set to <c>true</c> [MVCS Check Out Obj].</param>
    /// <param name="Offset">The offset.</param>
    /// <param name="searchText">The search text.</param>
    /// <param name="len">The length.</param>
    /// <param name="replaceText">The replace text.</param>
    /// <returns>
    /// result if the find and replace was successfull
    /// </returns>
    internal int FindReplaceObject(ref bool replaceAll,
                              bool ReplConfirm,
                              bool MvcsCheckOutObj,
                              ref int Offset,
                              string searchText,
                              int len,
                              string replaceText)
    {
      // replaceAll skips the prompt and goes straight to ReplaceAll.
      CrfMessageBoxResult messageBoxResult = replaceAll ? CrfMessageBoxResult.ReplaceAll : CrfMessageBoxResult.Replace;

      var FRTStatus = CrfReplStat.Repl;

      // Let's show the MessageBox to see if they want to Change the item
      if ((messageBoxResult != CrfMessageBoxResult.ReplaceAll) & ReplConfirm)
      {
        // ask for confirmation
        messageBoxResult = this.CRF_ConfirmTabOpen(false, searchText, 0, searchText.Length, replaceText);
      }
      else
      {
        // Without a prompt, even ReplaceAll becomes Replace here, so replaceAll is not set again
        // through the case below.
        messageBoxResult = CrfMessageBoxResult.Replace;
        Thread.Sleep(50);
      }

      // Evaluate what did the user selected to do..
      switch (messageBoxResult)
      {
        // ok
        case CrfMessageBoxResult.ReplaceAll:
        // Change
        case CrfMessageBoxResult.Replace:

          if (messageBoxResult == CrfMessageBoxResult.ReplaceAll)
          {
            replaceAll = true;
          }

          // Since we do NOT have access to select the items on the TreeGrid, we have directly
          // call the Button that is updating the target.
          if (!Package.PropertyGridHelper.OnReplaceObject())
          {
            FRTStatus = CrfReplStat.ReplSkip;
          }

          break;

        // Skip
        case CrfMessageBoxResult.Skip:
          FRTStatus = CrfReplStat.ReplSkip;
          break;

        // Stop
        case CrfMessageBoxResult.Cancel:
          // Aborted is sent when the user stops; on Cancel, LetUnManageCodeContinue is not called.
          CRF_ReplaceVarSet((int)CrfOpeationStatus.Aborted);
          break;
      }

      if (messageBoxResult != CrfMessageBoxResult.Cancel)
      {
        // For cases Cancel we dont have to 
        this.LetUnManageCodeContinue(messageBoxResult, 
            HybridErrorMsgId.None,
            (int)FRTStatus,
            HybridStudioConnector.CurrentVisualStudioWindowInfo.WindowOpen == HybridStudioConnector.WindowOpenType.FormEditor);
      }

      return (int)messageBoxResult;
    }


    protected abstract string GetReplaceDialogMessage();
    protected abstract string GetTextValueOfSelectedItem();
    protected abstract void MarkTextOnSelectedItem(int pos, int length);

    /// <summary>
    /// Replaces the selected text.
    /// </summary>
    /// <param name="orgText">The org text.</param>
    /// <param name="pos">The pos.</param>
    /// <param name="length">The length.</param>
    /// <param name="replaceText">The replace text.</param>
    /// <returns>The replaced text</returns>
    protected abstract string ReplaceSelectedText(string orgText, int pos, int length, string replaceText);

    protected abstract bool CloseVSWindow();
  }

  internal class HybridFindAndReplacePropertyText : HybridFindAndReplaceText
  {
    internal HybridFindAndReplacePropertyText(HybridStudioPackage package) : base(package)
    {

    }

    protected override string GetReplaceDialogMessage()
    {
      // The title bar needs to be appended to the user entered text
      return this.Package.PropertyGridHelper.GetPropertyNameOfSelectedItem() + " : ";
    }

    protected override string GetTextValueOfSelectedItem()
    {
      return this.Package.PropertyGridHelper.GetTextValueOfSelectedItem();
    }

    protected override void MarkTextOnSelectedItem(int pos, int length)
    {
      ((TorriMex.Studio.Property.PropertyGridHelper)this.Package.PropertyGridHelper).MarkTextOnSelectedItem(pos, length);
    }

    protected override string ReplaceSelectedText(string orgText, int pos, int length, string replaceText)
    {
      var newStr = CRF_ChangeText(orgText, replaceText, pos, length);
      this.Package.PropertyGridHelper.SetTextValueOfSelectedItem(newStr);
      return newStr;
    }

    protected override bool CloseVSWindow()
    {
      return this.Package.CloseTaskEditor();
    }

    /// <summary>
    /// Will replace the
    /// Souce 
    /// --> -char *Str = "String to Search";
    /// --> +char *Str = "New replacing";
    /// Target: to be search
    /// Pos: Position on Current Offset
    /// Len: Len of the match string
    /// </summary>
    /// <param name="Str">The string.</param>
    /// <param name="ReplaceStr">The replace string.</param>
    /// <param name="Pos">The position.</param>
    /// <param name="Len">The length.</param>
    /// <returns>The New Replaced String</returns>
    private string CRF_ChangeText(string Str, string ReplaceStr, int Pos, int Len)
    {
      // Remove then Insert. Example: "abcdef" with Pos 2, Len 2 and "XY" gives "abXYef". Pos + Len
      // must be within Str.
      return Str.Remove(Pos, Len).Insert(Pos, ReplaceStr);
    }
  }

  internal class HybridFindAndReplaceExpressionText : HybridFindAndReplaceText
  {
    private Studio.VSIntegration.Expressions.ExpressionEditorPresenter expressionEditorPresenter;

    internal HybridFindAndReplaceExpressionText(HybridStudioPackage package, Studio.VSIntegration.Expressions.ExpressionEditorPresenter expressionEditorPresenter) : base(package)
    {
      this.expressionEditorPresenter = expressionEditorPresenter;
    }

    protected override string GetReplaceDialogMessage()
    {
      return string.Empty;
    }

    protected override string GetTextValueOfSelectedItem()
    {
      return this.expressionEditorPresenter.GetCurrentExpressionText();
    }

    protected override void MarkTextOnSelectedItem(int pos, int length)
    {
      this.expressionEditorPresenter.MarkTextInCurrentExpression(pos, length);
    }

    protected override string ReplaceSelectedText(string orgText, int pos, int length, string replaceText)
    {
      // pos and length are ignored; the editor replaces its current selection, which
      // MarkTextOnSelectedItem set earlier.
      this.expressionEditorPresenter.ReplaceSelectedTextInCurrentExpression(replaceText);

      // We need to refresh the text
      return this.expressionEditorPresenter.GetCurrentExpressionText();
    }

    protected override bool CloseVSWindow()
    {
      return this.Package.HybridStudioConnector.CloseExpressionEditor();
    }
  }

  internal class HybridFindAndReplaceDialogTextHelper : HybridFindAndReplaceText
  {
    private IFindAndReplacePresenter presenter;

    internal HybridFindAndReplaceDialogTextHelper(HybridStudioPackage package, IFindAndReplacePresenter presenter) : base(package)
    {
      this.presenter = presenter;
    }

    protected override string GetReplaceDialogMessage()
    {
      return string.Empty;
    }

    protected override string GetTextValueOfSelectedItem()
    {
      return this.presenter.GetCurrentTextInCurrentTextBox();
    }

    protected override void MarkTextOnSelectedItem(int pos, int length)
    {
      this.presenter.MarkTextInCurrentTextBox(pos, length);
    }

    protected override string ReplaceSelectedText(string orgText, int pos, int length, string replaceText)
    {
      // Replaces the current selection marked earlier, then reads the text back so the caller
      // searches the updated text.
      this.presenter.ReplaceSelectedTextInCurrentTextBox(replaceText, -1);
      return this.presenter.GetCurrentTextInCurrentTextBox();
    }

    protected override bool CloseVSWindow()
    {
      return this.Package.HybridStudioConnector.CloseDialogWindow();
    }
  }
}
