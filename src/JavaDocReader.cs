/*
 * Builds ObjectInfo descriptions of Java classes from Javadoc HTML pages for code completion.
 * ResolveClass turns a dotted class name into a relative .html path, takes the first input path
 * where that file exists and parses it with readFromFile. ResolveObject first maps an object name
 * to a class name through m_objectTable. ResolveExpression follows a dotted chain from such an
 * object, moving on to the class named by each matched member's return type. readFromFile takes
 * the base class from the page's description block and the members from the summary tables
 * captioned as methods or fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace Belveza.Forms.Wpf.IDE
{
    public class JavaDocReader : ObjectInfoResolver
    {
        private const string EXTENDS_TEXT = "extends ";

        /// <summary>
        /// Takes everything before the first '(' as the name and everything up to the first ')' as
        /// the optional parameter list. "indexOf(String str, int from)" gives "indexOf" and "String
        /// str, int from", while "size()" gives an empty Parameters group.
        /// </summary>
        static Regex m_regexFunction = new Regex(@"(?<FunctionName>[^\(]+)\((?<Parameters>[^\)]+)?\)");

        /// <summary>
        /// The type at the end of a member's first column, such as "String" in "static String" or
        /// "List&lt;T&gt;" in "static &lt;T&gt; List&lt;T&gt;".
        /// </summary>
        static Regex m_regexType = new Regex(@"[^\s<>]+(<.*>)?(\[\])*$");

        public JavaDocReader()
        {
        }

        /// <summary>
        /// Turns non-breaking spaces and line breaks into plain spaces and decodes &amp;lt; and
        /// &amp;gt;, so member text reads as one line with its generic brackets restored.
        /// </summary>
        private string cleanTags(string strin)
        {
            string[] entities = new string[] { "&nbsp;", "\r", "\n", "&lt;", "&gt;" };
            string[] replaceWith = new string[] { " ", " ", " ", "<", ">" };
            for (int index = 0; index < entities.Length; index++)
            {
                strin = strin.Replace(entities[index], replaceWith[index]);
            }
            return strin;
        }

        /// <summary>
        /// Splits on commas only at bracket depth zero, so commas inside generic arguments stay
        /// with their type: "Map&lt;K,V&gt; m, int n" gives "Map&lt;K,V&gt; m" and "int n". Each
        /// part is trimmed, and the final part is added only when it is non-empty.
        /// </summary>
        private string[] splitParameters(string strin)
        {
            List<string> resultArray = new List<string>();

            int ignoreLevel = 0;
            string next = "";
            for (int pos = 0; pos < strin.Length; pos++)
            {
                char ch = strin[pos];
                if (ch == '<')
                    ignoreLevel++;
                else if (ch == '>')
                    ignoreLevel--;
                else if (ch == ',' && ignoreLevel == 0)
                {
                    resultArray.Add(next.Trim());
                    next = "";
                    continue;
                }
                next += ch;
            }

            next = next.Trim();
            if (!string.IsNullOrEmpty(next))
                resultArray.Add(next);

            return resultArray.ToArray();
        }

        private ObjectInfo readFromFile(string fileName, string className)
        {
            HtmlDocument html = new HtmlDocument();
            html.Load(fileName);

            ObjectInfo objInfo = new ObjectInfo();
            objInfo.ClassName = className;

            HtmlNode node = html.DocumentNode.SelectSingleNode("//div[@class='description']");
            string desc = node.InnerText;
            // The base class is the text after the first "extends " up to the next line break,
            // e.g. a description holding "extends java.lang.Object" followed by a newline gives
            // "java.lang.Object".
            if (node.InnerText.Contains(EXTENDS_TEXT))
            {
                string[] baseClassName = desc.Substring(desc.IndexOf(EXTENDS_TEXT) + EXTENDS_TEXT.Length).Split(new char[] { '\r', '\n' });
                objInfo.BaseClassName = baseClassName[0];
            }

            // Parses the member summary tables of the Javadoc page; a page with none gives a class
            // with no members.
            HtmlNodeCollection nodeCollection = html.DocumentNode.SelectNodes("//table[@class='overviewSummary']") ?? new HtmlNodeCollection(null);

            foreach (HtmlNode table in nodeCollection)
            {
                HtmlNode captionNode = table.SelectSingleNode("caption");
                string captionText = captionNode.InnerText;

                bool isProperty = false;
                bool isMethod = false;
                bool isField = false;

                // Captions are compared lower-cased by prefix. A table whose caption starts with
                // neither word leaves all three flags false and is skipped, and no caption sets
                // isProperty.
                if(captionText.ToLower().StartsWith("methods"))
                    isMethod = true;
                else if(captionText.ToLower().StartsWith("fields"))
                    isField = true;

                if (isMethod | isField | isProperty)
                {
                    HtmlNodeCollection propNodes = table.SelectNodes("tr");
                    foreach (HtmlNode entry in propNodes)
                    {
                        HtmlNode firstNode = entry.SelectSingleNode("td[@class='colFirst']");
                        HtmlNode lastNode = entry.SelectSingleNode("td[@class='colLast']");

                        // Rows without both a colFirst and a colLast cell, such as heading rows,
                        // add no member.
                        if (firstNode != null && lastNode != null)
                        {
                            ObjectMemberInfo objMember = new ObjectMemberInfo();

                            string strFunc = cleanTags(lastNode.InnerText);
                            Match m = m_regexFunction.Match(strFunc);
                            if (isField)
                            {
                                // For fields the raw line breaks become null characters before
                                // cleanTags runs, because cleanTags would turn them into spaces.
                                // Splitting on those characters then gives the field name first
                                // and, when present, its description second.
                                strFunc = cleanTags(lastNode.InnerText.Replace("\r", "\0").Replace("\n", "\0"));
                                string[] funcParts = strFunc.Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
                                objMember.Name = funcParts[0].Trim();
                                if (funcParts.Length > 1)
                                {
                                    objMember.Description = funcParts[1].Trim();
                                }
                            }
                            else
                            {
                                if (m.Success)
                                {
                                    objMember.Name = m.Groups["FunctionName"].Value;
                                    string parameterString = m.Groups["Parameters"].Value;
                                    if (!string.IsNullOrEmpty(parameterString))
                                    {
                                        string[] parameters = splitParameters(parameterString);
                                        for (int i = 0; i < parameters.Length; i++)
                                        {
                                            parameters[i] = parameters[i].Trim();
                                            // Each parameter splits at its first space into type
                                            // and name, e.g. "java.lang.String str" gives type
                                            // "java.lang.String" and name "str".
                                            string[] paramParts = parameters[i].Split(new char[] { ' ' }, 2);
                                            Parameter p = new Parameter();
                                            p.ParameterType = paramParts[0];
                                            p.Name = paramParts[1];
                                            objMember.Parameters.Add(p);
                                        }
                                    }
                                }
                            }

                            objMember.IsField = isField;
                            objMember.IsMethod = isMethod;
                            objMember.IsProperty = isProperty;
                            // The return type is the type alone, without modifiers such as
                            // "static".
                            objMember.ReturnType = m_regexType.Match(cleanTags(firstNode.InnerText).Trim()).Value;
                            objInfo.Members.Add(objMember);
                        }
                    }
                }
            }

            return objInfo;
        }

        public override ObjectInfo ResolveObject(string objName)
        {
            ObjectInfo objInfo = null;
            if (m_objectTable.ContainsKey(objName))
            {
                objInfo = ResolveClass(m_objectTable[objName]);
            }

            return objInfo;
        }

        public override ObjectInfo ResolveClass(string className)
        {
            string fileName = className.Replace(".", "\\");
            fileName += ".html";

            ObjectInfo objInfo = null;
            foreach (string path in m_inputPaths)
            {
                string fullPath = System.IO.Path.Combine(path, fileName);
                if (System.IO.File.Exists(fullPath))
                {
                    objInfo = readFromFile(fullPath, className);
                    break;
                }
            }

            return objInfo;
        }

        /// <summary>
        /// The first part must resolve as an object, and each later part is looked up among the
        /// previous class's members. Any step without a match returns null at once. A part
        /// containing '(' matches a method by the name before the parenthesis, while a plain part
        /// matches any member, field or method, of exactly that name. E.g. "doc.getBody()" resolves
        /// "doc", finds the method getBody and continues with the class named by its return type.
        /// </summary>
        public override ObjectInfo ResolveExpression(string expression)
        {
            string[] strParts = expression.Split(new char[] { '.' });
            ObjectInfo objInfoNext = null;
            for (int i = 0; i < strParts.Length; i++)
            {
                if (i == 0)
                {
                    objInfoNext = ResolveObject(strParts[i]);
                }
                else
                {
                    ObjectInfo lastObjInfo = objInfoNext;
                    objInfoNext = null;
                    foreach (ObjectMemberInfo item in lastObjInfo.Members)
                    {
                        bool isActiveItem = item.Name.CompareTo(strParts[i]) == 0;
                        if (strParts[i].Contains("("))
                        {
                            var strPart = strParts[i].Substring(0, strParts[i].IndexOf("("));
                            if (item.IsMethod && item.Name.CompareTo(strPart) == 0)
                            {
                                isActiveItem = true;
                            }
                        }

                        if (isActiveItem)
                        {
                            string newclassname = item.ReturnType;
                            // A return type without a package is taken to be in the package of the
                            // declaring class: "Element" returned from "pkg.sub.Document" becomes
                            // "pkg.sub.Element".
                            if (!newclassname.Contains("."))
                            {
                                if (lastObjInfo.ClassName.Contains("."))
                                {
                                    newclassname = lastObjInfo.ClassName.Substring(0, lastObjInfo.ClassName.LastIndexOf(".") + 1) + newclassname;
                                }
                            }
                            objInfoNext = ResolveClass(newclassname);
                            break;
                        }
                    }
                }

                if (objInfoNext == null)
                {
                    return null;
                }
            }

            return objInfoNext;
        }
    }
}
