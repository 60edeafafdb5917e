/*
 * Adds completion and signature tips driven by Javadoc data to a JavaScript syntax editor. The
 * constructor subscribes to text changes and registers a JavaScriptParameterInfoProvider, given
 * this object, as the language's parameter info service. When a "." is typed, the token before it
 * goes to resolveObjectByToken. That method resolves it through the JavaDocReader, if needed
 * widening it to the dotted chain before it and following var initializers in the document's
 * parsed AST. ShowCompletionList then lists the resolved class's members, and ShowParameters opens
 * signature tips for one method name.
 */
using System;
using System.Collections.Generic;
using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation;
using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using ActiproSoftware.Text.Languages.JavaScript;
using ActiproSoftware.Text.Languages.JavaScript.Ast;
using ActiproSoftware.Text.Languages.JavaScript.Ast.Implementation;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Lexing;

namespace Belveza.Forms.Wpf.IDE
{
    public class JavaScriptEnhancements
    {
        private CodeEditorControl m_editor = null;
        /// <summary>
        /// These completion matching settings are turned into CompletionMatchOptions each time a
        /// list opens. With these values, matching ignores case, accepts acronyms and shorthand,
        /// highlights the matched text and does not require exact matches.
        /// </summary>
        private bool m_isCaseSensitive = false;
        private bool m_useAcronyms = true;
        private bool m_useShorthand = true;
        private bool m_highlightMatches = true;
        private bool m_requiresExact = false;

        /// <summary>
        /// When null, resolveObjectByToken resolves nothing and no completion list opens.
        /// </summary>
        private JavaDocReader m_docReader = null;

        public JavaScriptEnhancements(CodeEditorControl editor, JavaDocReader docReader)
        {
            m_editor = editor;
            m_editor.SyntaxEditor.DocumentTextChanged += OnEditorDocumentTextChanged;
            m_docReader = docReader;

            // Register our parameter info provider
            editor.SyntaxEditor.Document.Language.RegisterService<IParameterInfoProvider>(new JavaScriptParameterInfoProvider(this));
        }

        /// <summary>
        /// Looks at every assignment to varName in the latest parse data. Each var declaration
        /// found overwrites expression, so the last one wins, and expression stays unchanged when
        /// there is none. A member access initializer such as "var d = a.b" gives "a.b" from its
        /// simple-name parts. A call initializer gives the call's source text and sets
        /// needsResolve, so the caller resolves that text's leading name in turn; needsResolve is
        /// never cleared here.
        /// </summary>
        private void resolveVariable(string varName, ref string expression, ref bool needsResolve)
        {
            IJavaScriptParseData parseData = (IJavaScriptParseData)m_editor.SyntaxEditor.Document.ParseData;
            var allAsts = parseData.Ast.FindAssignments(varName);

            foreach (var assignmentAst in allAsts)
            {
                if (assignmentAst is VariableDeclaration)
                {
                    VariableDeclaration varDecl = (VariableDeclaration)assignmentAst;
                    if (varDecl.Initializer is MemberAccess)
                    {
                        MemberAccess memberAccess = (MemberAccess)varDecl.Initializer;
                        List<string> nameParts = new List<string>();
                        if (memberAccess.TargetExpression is SimpleName)
                            nameParts.Add(((SimpleName)memberAccess.TargetExpression).Text);

                        if (memberAccess.Name is SimpleName)
                            nameParts.Add(((SimpleName)memberAccess.Name).Text);

                        expression = string.Join(".", nameParts.ToArray());
                    }
                    else if (varDecl.Initializer is InvocationExpression)
                    {
                        InvocationExpression invokeExpr = (InvocationExpression)varDecl.Initializer;
                        expression = m_editor.SyntaxEditor.Document.CurrentSnapshot.GetSubstring(invokeExpr.StartOffset.Value, invokeExpr.Length);
                        needsResolve = true;
                    }
                }
            }
        }

        /// <summary>
        /// The typed token is first tried as a known object name. Otherwise the reader keeps
        /// stepping back over '.' and '(' characters, prefixing each earlier token, so typing
        /// "doc.body." with "body" unknown yields "doc.body". A closing parenthesis token is
        /// dropped, and an opening one right before it is stepped over like a dot, so for "open()."
        /// the chain starts from "open".
        /// </summary>
        internal ObjectInfo resolveObjectByToken(string tokenText, ITextSnapshotReader reader, IToken token)
        {
            ObjectInfo objInfo = null;
            if (m_docReader != null)
            {
                if (!string.IsNullOrEmpty(tokenText))
                {
                    objInfo = m_docReader.ResolveObject(tokenText);
                }
                if (objInfo == null)
                {
                    if (tokenText == ")")
                    {
                        tokenText = "";
                    }

                    while (true)
                    {
                        char chPeek = reader.PeekCharacterReverse();
                        if (chPeek == '.' || chPeek == '(')
                        {
                            reader.ReadCharacterReverseThrough(chPeek);
                            token = reader.ReadTokenReverse();
                            if (!string.IsNullOrEmpty(tokenText))
                            {
                                tokenText = reader.TokenText + "." + tokenText;
                            }
                            else
                            {
                                tokenText = reader.TokenText;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }

                    // A dotted name always goes through the substitution loop below. A single name
                    // goes through it only when its declaration is a call; otherwise a member
                    // access declaration supplies the expression directly, e.g. "var d = a.b"
                    // resolves as "a.b".
                    string expression = null;
                    bool loopResolve = false;
                    if (tokenText.Contains("."))
                    {
                        loopResolve = true;
                    }
                    else
                    {
                        resolveVariable(tokenText, ref expression, ref loopResolve);
                    }

                    // Repeatedly replaces the leading variable with its initializer expression,
                    // keeping the rest of the chain, until a step does not ask for another
                    // resolve. When no declaration replaces the leading name, the expression
                    // stays as it was.
                    while (loopResolve)
                    {
                        loopResolve = false;
                        string[] parts = string.IsNullOrEmpty(expression) ? tokenText.Split(new char[] { '.' }) : expression.Split(new char[] { '.' });
                        string varName = parts[0];

                        string replacement = null;
                        resolveVariable(varName, ref replacement, ref loopResolve);
                        if (!string.IsNullOrEmpty(replacement) && replacement.Split(new char[] { '.' })[0] == varName)
                        {
                            // A declaration that starts from its own name, such as
                            // "var a = a.b()", is replaced once and not followed again.
                            loopResolve = false;
                        }
                        if (!string.IsNullOrEmpty(replacement))
                        {
                            // With "var doc = app.open()", the chain "doc.body" becomes
                            // "app.open().body", and the next pass tries to replace "app" the same
                            // way.
                            expression = replacement + "."
                                + string.Join(".", parts, 1, parts.Length - 1);
                        }
                        else if (string.IsNullOrEmpty(expression))
                        {
                            expression = tokenText;
                        }
                    }

                    if (!string.IsNullOrEmpty(expression))
                    {
                        objInfo = m_docReader.ResolveExpression(expression);
                    }
                }

                // If the expression route finds nothing, the possibly widened name is tried once
                // more as a plain object name.
                if (!string.IsNullOrEmpty(tokenText) && objInfo == null)
                {
                    objInfo = m_docReader.ResolveObject(tokenText);
                }
            }

            return objInfo;
        }


        /// <summary>
        /// Only a typed text of exactly "." acts. The editor's ObjectResolver must be set for a
        /// list to open, although the lookup itself uses m_docReader, and nothing opens when the
        /// name does not resolve.
        /// </summary>
        private void OnEditorDocumentTextChanged(object sender, EditorSnapshotChangedEventArgs e)
        {
            string text = e.TypedText;
            switch (text)
            {
                case ".":
                    ITextSnapshotReader reader = m_editor.SyntaxEditor.ActiveView.GetReader();
                    reader.ReadCharacterReverseThrough('.');
                    IToken token = reader.ReadTokenReverse();
                    if (token != null)
                    {
                        if (m_editor.ObjectResolver != null)
                        {
                            string tokenText = reader.TokenText;

                            ObjectInfo objInfo = resolveObjectByToken(tokenText, reader, token);

                            if (objInfo != null)
                            {
                                this.ShowCompletionList(false, objInfo);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The first matching signature is preselected, and the tip opens at the empty range at
        /// endOffset. When no member has that name, no session opens.
        /// </summary>
        internal void ShowParameters(string methodName, ObjectInfo objInfo, int endOffset)
        {
            m_editor.Focus();

            var session = new ParameterInfoSession();

            foreach (ObjectMemberInfo item in objInfo.Members)
            {
                if (item.Name.CompareTo(methodName) == 0)
                {
                    // Each overload that matches the name shows its own signature: return type,
                    // Name.method and the parameters' types and names.
                    string parameters = string.Join(", ", item.Parameters.ConvertAll(p => p.ParameterType + " " + p.Name));
                    session.Items.Add(new SignatureItem(new HtmlContentProvider(string.Format("<span style=\"color: blue;\">{0}</span> {1}.{2}({3})", item.ReturnType, objInfo.Name, item.Name, parameters))));
                }
            }
            if (session.Items.Count > 0)
            {
                session.Selection = session.Items[0];

                session.Open(m_editor.SyntaxEditor.ActiveView, new TextRange(endOffset));
            }
        }

        private void ShowCompletionList(bool allowAutoComplete, ObjectInfo objInfo)
        {
            m_editor.Focus();

            CompletionSession session = new CompletionSession();
            session.CanCommitWithoutPopup = allowAutoComplete;
            session.CanHighlightMatchedText = m_highlightMatches;
            session.MatchOptions = CompletionMatchOptions.None;
            if (!m_isCaseSensitive) session.MatchOptions |= CompletionMatchOptions.IsCaseInsensitive;
            if (m_useAcronyms) session.MatchOptions |= CompletionMatchOptions.UseAcronyms;
            if (m_useShorthand) session.MatchOptions |= CompletionMatchOptions.UseShorthand;
            if (m_requiresExact) session.MatchOptions |= CompletionMatchOptions.RequiresExact;

            foreach (ObjectMemberInfo item in objInfo.Members)
            {
                string imageName = null;
                if (item.IsField) imageName = "Field";
                else if (item.IsMethod) imageName = "Method";
                else if (item.IsProperty) imageName = "Property";
                // The image name is the member kind plus its Modifiers text, e.g. "Method" for a
                // method with empty Modifiers. It must name a CommonImage member exactly, since
                // Enum.Parse below throws for any other name.
                imageName += item.Modifiers;

                // Each entry's description shows the icon, the return type in blue and Name.member
                // in bold, with the description on a second line in green when there is one. The
                // item's own text, which is what typing matches against, is just the member name.
                string headerText = string.Format("<img src=\"resource:{0}\" align=\"absbottom\" /> <span style=\"color: #0000ff;\">{1}</span> <b>{2}.{3}</b>", imageName, item.ReturnType, objInfo.Name, item.Name);
                if (!string.IsNullOrEmpty(item.Description))
                {
                    headerText += string.Format("<br/><span style=\"color: #008000;\">{0}</span>", item.Description);
                }
                HtmlContentProvider descriptionProvider = new HtmlContentProvider(headerText);

                CommonImageSourceProvider imageProv = new CommonImageSourceProvider((CommonImage)Enum.Parse(typeof(CommonImage), imageName));

                session.Items.Add(new CompletionItem(item.Name, imageProv, descriptionProvider));
            }

            session.Open(m_editor.SyntaxEditor.ActiveView);
        }
    }
}
