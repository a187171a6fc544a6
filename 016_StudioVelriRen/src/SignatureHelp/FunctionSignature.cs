/*
 * Represents one function signature for signature help and keeps its highlighted parameter in step
 * with the text. The constructor subscribes to buffer edits and to the session's dismissal. Each
 * edit calls ComputeCurrentParameter, which reads the whole buffer and the caret position.
 * FindFuncNameAndArgNum then walks left from the caret to the nearest unclosed '(' or '[' and
 * counts the commas at that level, with helper scanners skipping nested brackets and
 * apostrophe-quoted strings on the way. The resulting one-based argument number selects an entry
 * of Parameters, a change raises CurrentParameterChanged, and dismissal removes both
 * subscriptions.
 */
using System;
using System.Collections.ObjectModel;
using Microsoft.VisualStudio.Language.Intellisense;
using Microsoft.VisualStudio.Text;

namespace Studio.VelriRen.SignatureHelp
{
    internal class FunctionSignature : ISignature
    {
        /// <summary>
        /// Buffer whose full text is rescanned on each change; its Changed event drives
        /// recomputation until the session is dismissed.
        /// </summary>
        private ITextBuffer m_subjectBuffer;
        private IParameter m_currentParameter;
        private string m_content;
        private string m_documentation;
        private ITrackingSpan m_applicableToSpan;
        private ReadOnlyCollection<IParameter> m_parameters;
        private string m_printContent;
        /// <summary>
        /// Supplies the text view whose caret position marks where the argument count is taken.
        /// </summary>
        private ISignatureHelpSession m_session;

        internal FunctionSignature(ITextBuffer subjectBuffer, string content, string doc, ReadOnlyCollection<IParameter> parameters, ISignatureHelpSession session)
        {
            m_subjectBuffer = subjectBuffer;
            m_content = content;
            m_documentation = doc;
            m_parameters = parameters;
            m_session = session;
            
            // The subscription is removed when the session is dismissed, so the buffer does not
            // keep this signature alive after its session ends.
            m_subjectBuffer.Changed += new EventHandler<TextContentChangedEventArgs>(OnSubjectBufferChanged);
            m_session.Dismissed += OnSessionDismissed;

        }

        public ITrackingSpan ApplicableToSpan
        {
            get
            {
                return m_applicableToSpan;
            }
            internal set
            {
                m_applicableToSpan = value;
            }
        }

        public string Content
        {
            get
            {
                return m_content;
            }
            internal set
            {
                m_content = value;
            }
        }

        public string Documentation
        {
            get
            {
                return m_documentation;
            }
            internal set
            {
                m_documentation = value;
            }
        }

        public ReadOnlyCollection<IParameter> Parameters
        {
            get
            {
                return m_parameters;
            }
            internal set
            {
                m_parameters = value;
            }
        }

        public IParameter CurrentParameter
        {
            get
            {
                return m_currentParameter;
            }
            internal set
            {
                // The event fires only on an actual change: typing within the same argument keeps
                // the same parameter and raises nothing, while typing a comma after the first
                // argument moves to the second parameter and raises one event carrying both
                // values.
                if (m_currentParameter != value)
                {
                    IParameter prevCurrentParameter = m_currentParameter;
                    m_currentParameter = value;
                    RaiseCurrentParameterChanged(prevCurrentParameter, m_currentParameter);
                }
            }
        }

        public string PrettyPrintedContent
        {
            get { return m_printContent; }
            internal set { m_printContent = value; }
        }

        public event EventHandler<CurrentParameterChangedEventArgs> CurrentParameterChanged;

        private void RaiseCurrentParameterChanged(IParameter prevCurrentParameter, IParameter newCurrentParameter)
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null invocation.
            var tempHandler = CurrentParameterChanged;
            if (tempHandler != null)
                tempHandler(this, new CurrentParameterChangedEventArgs(prevCurrentParameter, newCurrentParameter));
        }
        internal void ComputeCurrentParameter()
        {
            // With no parameters there is nothing to highlight, so the scan is skipped.
            if (Parameters.Count == 0)
            {
                CurrentParameter = null;
                return;
            }

            string userExpStr = m_subjectBuffer.CurrentSnapshot.GetText();

            if (string.IsNullOrEmpty(userExpStr))
            {
                CurrentParameter = null;
                return;
            }

            // The caret offset is clamped to the text length so the scanners never index past the
            // end of the snapshot text.
            int pos_InUserExpStr = Math.Min(m_session.TextView.Caret.Position.BufferPosition.Position, userExpStr.Length);

            int argNum;

            // Only argNum is used here; the returned flag is ignored.
            FindFuncNameAndArgNum(userExpStr, pos_InUserExpStr, out argNum);

            // argNum is one-based and counts the opening bracket plus each comma at the same
            // level. For 'Func(a, b' with the caret at the end, the scan meets ',' and then '(',
            // giving 2 and index 1, the second parameter. A count beyond the parameter list clears
            // the highlight.
            int parameterIndex = argNum - 1;
            if (parameterIndex >= 0 && parameterIndex < this.Parameters.Count)
            {
                this.CurrentParameter = this.Parameters[parameterIndex];
            }
            else
            {
                this.CurrentParameter = null;
            }
        }


        /// <summary>
        /// FindFuncNameAndArgNum give a position in text, check to see where is left side it find function name and arg number of that.
        /// </summary>
        /// <param name="userExpStr">String of text to check.</param>
        /// <param name="pos_InUserExpStr">Position in text to check from left to right.</param>
        /// <param name="argNum">Out parameter , number of argument.</param>
        /// <returns>true if a function name was found; the argument number is returned in argNum.</returns>
        private bool FindFuncNameAndArgNum(string userExpStr, int pos_InUserExpStr, out int argNum)
        {
            int pos_InUserExpStr_Left = 0;
            int tempPos = 0;
            bool foundFun = false;

            int startArrayPosition = 0;
            bool isArray = false;

            // Scanning starts at the character just left of the caret; a caret at offset 0 starts
            // at 0.
            if (pos_InUserExpStr > 0)
            {
                pos_InUserExpStr_Left = tempPos = pos_InUserExpStr - 1;
            }
            else
            {
                pos_InUserExpStr_Left = tempPos = 0;
            }

            // Apostrophes delimit strings, so an odd count before the caret means the caret is
            // inside an open literal. ReadString walks back to the opening quote and the decrement
            // steps past it, so commas and brackets inside the literal are not counted; for
            // "F('ab" with the caret at the end, the scan resumes at index 1, the '('.
            if ((CountQuotes(userExpStr, pos_InUserExpStr) % 2) > 0)//chech if quotes is open and the current position is after this open quotes
            {
                pos_InUserExpStr_Left = ReadString(userExpStr, pos_InUserExpStr_Left);//read the string until open quotes
                pos_InUserExpStr_Left--;
            }

            tempPos = pos_InUserExpStr_Left;
            // Returns the index where the backward scan stopped, normally the enclosing '(' or
            // '['. argNum is already set even when the method returns early below.
            int funcStartPos = FindFuncArgNum(userExpStr, tempPos, out argNum);
          
            // A negative index comes from a quote scan that reached the start of the text without
            // finding its opening apostrophe.
            if (funcStartPos < 0)
            {
                return foundFun;
            }
            if (userExpStr[funcStartPos] == '[')
            {
                isArray = true;
            }
            // Blanks between the name and the bracket are skipped, so for 'Max (' funcStartPos
            // lands on the last character of the name.
            if (userExpStr[funcStartPos] == '(' || userExpStr[funcStartPos] == '[')
            {
                int i = 0;
                tempPos = funcStartPos - 1;
                for (i = tempPos; i >= 0 && isBlank(userExpStr[i]); i--)
                { }
                funcStartPos = i;
            }

            if (funcStartPos >= 0)
            {
                if (isArray)// if it is array then we should take array as is.
                {
                    startArrayPosition = funcStartPos;
                    foundFun = true;
                }
                else
                    foundFun = GetSubExpression(userExpStr, funcStartPos, startArrayPosition, true);//look for func name and get it 

            }
            return foundFun;
        }

        /// <summary>
        /// GetSubExpression get a position of open '(' of function and return subexpression is function name
        /// </summary>
        /// <param name="userExpStr">String expression.</param>
        /// <param name="startPos">Start of searck from left.</param>
        /// <param name="funcStartPos">Start position of the function name.</param>
        /// <param name="getFuncName">true to look for a function name, false for a dotnet type.</param>
        /// <returns></returns>
        private bool GetSubExpression(string userExpStr, int startPos, int funcStartPos, bool getFuncName)
        {
            bool foundFun = false;
            int length = 0;

            int i = 0;

            bool foundNameStart = false;//is was a name of function,need to know to break, in case '(' or ',' before will break
            bool foundBlank = false;//found a blank, useble in case  of part of dotnetType
            int posOfBlank = -1;

            // Walks left from startPos. A closing ')' or ']' jumps over its whole bracketed group
            // through ReadFunc or ReadArr and resets the blank tracking, so a call or index inside
            // the name region stays part of it.
            i = startPos;
            for (; i > 0; i--)
            {
                switch (userExpStr[i])
                {
                    case ')':
                        i = ReadFunc(userExpStr, i);
                        foundNameStart = false;
                        foundBlank = false;
                        posOfBlank = -1;

                        break;
                    case ']':
                        i = ReadArr(userExpStr, i);
                        foundNameStart = false;
                        foundBlank = false;
                        posOfBlank = -1;
                        break;

                    default:
                        // In function-name mode the first character that is not a letter, digit or
                        // underscore ends the name. For 'a+Max(' scanned from the 'x' at index 4,
                        // the '+' at index 1 stops the loop, and the i++ below moves to index 2.
                        if (getFuncName)
                        {
                            if (!IsValidFunctionNameChar(userExpStr[i]))
                            {
                                foundFun = true;
                            }
                        }
                        else
                            if (!IsValidDotnetTypeChar(userExpStr[i]))
                            {
                                foundFun = true;
                            }
                            else
                                if (userExpStr[i] == ' ')//if its a blank then continue but remember 
                                {
                                    if (foundNameStart)
                                    {
                                        foundBlank = true;
                                    }
                                }
                                else
                                    if (userExpStr[i] == '.')//if its a point then continue but clear remember since we not want that.
                                    {
                                        foundNameStart = false;
                                        foundBlank = false;
                                        posOfBlank = -1;
                                    }
                                    else
                                        if (foundBlank && foundNameStart)//found a second blank in dotnet type we can break here we go out if( and then we search for '.' and class name.
                                        {
                                            // In type mode, a name character found after a blank
                                            // that followed a name ends the scan at posOfBlank,
                                            // the leftmost character of the word to its right. For
                                            // 'new System.Text.StringBuilder' scanned from the
                                            // end, the dots clear the tracking, the blank at index
                                            // 3 is remembered, and 'w' stops the scan, so the
                                            // result starts at index 4, 'System'.
                                            foundFun = true;
                                            i = posOfBlank - 1;
                                        }

                                        else
                                        {
                                            foundNameStart = true;
                                            posOfBlank = i;
                                        }
                        break;
                }
                if (foundFun)
                {
                    // Steps back right onto the first character of the name, since i points at the
                    // terminating character.
                    i++;
                    break;
                }

            }


            // If the loop ran down to index 0 without meeting a terminator, the name is taken from
            // index 0.
            if (i >= 0)
            {

                // Continuing the 'a+Max' case, length is 4 - 2 + 1 = 3, which gives 'Max'.
                length = startPos - i + 1;
                if (length > 0)
                {
                    string name = userExpStr.Substring(i, length);

                    name.TrimStart(new char[] { ' ', '\t', '\f', '\n', '\r' });

                    if (name.Length > 0)
                    {
                        foundFun = true;
                        funcStartPos = i;


                    }
                    else
                    {
                        foundFun = false;
                    }
                }
                else
                {
                    foundFun = false;
                }
            }
            else
            {
                foundFun = false;

            }



            return foundFun;

        }

        private bool IsValidFunctionNameChar(char c)
        {

            if (Char.IsLetterOrDigit(c) || c == '_')
            {
                return true;
            }


            return false;
        }
        /// <summary>
        /// Type names may also contain dots and spaces, which GetSubExpression treats separately.
        /// </summary>
        private bool IsValidDotnetTypeChar(char c)
        {

            if (IsValidFunctionNameChar(c) || c == '.' || c == ' ')
            {
                return true;
            }


            return false;
        }

        /// <summary>
        /// Starting at a ']' at start_pos, walks left to its matching '[', recursing for nested ']'
        /// and jumping over quoted strings. It returns the index of the '[' so the caller's own
        /// decrement moves past it. Parentheses inside are passed over as plain characters.
        /// </summary>
        private int ReadArr(string userExpStr, int start_pos)
        {
            int i = 0;
            bool found_begin_of_array = false;


            i = start_pos - 1;
            for (; i > 0; i--)
            {
                switch (userExpStr[i])
                {
                    case '[':
                        {
                            found_begin_of_array = true;
                            break;
                        }
                    case '\'':
                        {
                            i = ReadString(userExpStr, i - 1);
                            break;
                        }
                    case ']':
                        {
                            i = ReadArr(userExpStr, i);
                            break;
                        }

                }
                if (found_begin_of_array)
                {
                    break;
                }
            }

            return i;


        }

        /// <summary>
        /// Same walk as ReadArr but for parentheses: returns the index of the '(' matching the ')'
        /// at start_pos, or the index where the scan ran out when there is none.
        /// </summary>
        private int ReadFunc(string userExpStr, int start_pos)
        {
            int i = 0;
            bool found_begin_of_func = false;


            i = start_pos - 1;
            for (; i > 0; i--)
            {
                switch (userExpStr[i])
                {
                    case ')':
                        {
                            i = ReadFunc(userExpStr, i);
                            break;
                        }
                    case '(':
                        {
                            found_begin_of_func = true;
                            break;
                        }
                    case '\'':
                        {
                            i = ReadString(userExpStr, i - 1);
                            break;
                        }
                }
                if (found_begin_of_func)
                {
                    break;
                }
            }

            return i;


        }

        /// <summary>
        /// Tabs are not treated as blanks here.
        /// </summary>
        private bool isBlank(char ch)
        {
            return ch == ' ' || ch == '\n' || ch == '\r';
        }

        /// <summary>
        /// Walks left from startPos, skipping closed groups and strings, and stops at the first
        /// unclosed '(' or '['. Each comma at this level and the bracket itself add one to argNum.
        /// If no opener exists, the loop runs down to index 1 and returns 0.
        /// </summary>
        private int FindFuncArgNum(string userExpStr, int startPos, out int argNum)
        {
            bool start_fun = false;

            int i = 0;
            argNum = 0;//function argument number


            i = startPos;
            for (; i > 0; i--)
            {
                switch (userExpStr[i])
                {
                    case ')':
                        {
                            i = ReadFunc(userExpStr, i);
                            break;
                        }
                    case ']':
                        {
                            i = ReadArr(userExpStr, i);
                            break;
                        }
                    case '(':
                    case '[':
                        {
                            argNum++;//if we found '(' we get into the last arg of checking function
                            start_fun = true;
                            break;
                        }
                    case ',':
                        {
                            argNum++;
                            break;
                        }
                    case '\'':// if exit is test what is a string we need to check also multi string it can be 'abc#Double#xyz'
                        {

                            // The scan starts left of the closing quote, so ReadString returns the
                            // matching opening quote and the loop's decrement then moves past the
                            // whole literal.
                            i = ReadString(userExpStr, i - 1);
                            break;
                        }
                    case '*':
                        break;

                    case '+':
                        break;



                }
                if (start_fun)
                {
                    break;
                }
            }


            return i;
        }

        /// <summary>
        /// Counts apostrophes strictly before the position. An escaped '' adds two, so it leaves
        /// unchanged the parity the caller tests.
        /// </summary>
        private int CountQuotes(string userExpStr, long pos_InUserExpStr)
        {
            int i = 0;
            int result = 0;

            for (i = 0; i < pos_InUserExpStr; i++)
            {
                if (userExpStr[i] == '\'')
                {
                    result++;
                }
            }


            return result;
        }


        /// <summary>
        /// Walks left from start_pos to the apostrophe that opens a string and returns its index,
        /// or -1 if there is none. A doubled '' is an escaped quote, and both characters are
        /// skipped: for 'it''s' scanned from index 5, the pair at 3-4 is passed and the opening
        /// quote at 0 is returned.
        /// </summary>
        private int ReadString(string userExpStr, int start_pos)
        {
            int i = 0;

            i = start_pos;
            for (; i >= 0; i--)
            {
                if (userExpStr[i] == '\'')
                {
                    if (i != 0 && userExpStr[i - 1] == '\'')//case when chars was escaped!we need to go back one char
                    {
                        i--;
                    }
                    else
                    {
                        break;
                    }

                }
            }

            return i;

        }

        /// <summary>
        /// Runs on every edit of the buffer, so the highlighted parameter follows typing.
        /// </summary>
        internal void OnSubjectBufferChanged(object sender, TextContentChangedEventArgs e)
        {
            ComputeCurrentParameter();
        }

        /// <summary>
        /// A newly created delegate still removes the earlier subscription, because delegates
        /// compare equal by target and method. Removing both handlers stops further recomputation
        /// once the session ends.
        /// </summary>
        private void OnSessionDismissed(object sender, EventArgs e)
        {
            m_subjectBuffer.Changed -= new EventHandler<TextContentChangedEventArgs>(OnSubjectBufferChanged);
            m_session.Dismissed -= OnSessionDismissed;
        }
    }
}
