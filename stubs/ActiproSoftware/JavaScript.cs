/*
 * Stand-in for the code editor control's JavaScript language, which no package registry serves.
 * The Acornima package parses the text; the declarations that completion follows are mapped to
 * the syntax tree types the project reads.
 */
using System.Collections.Generic;
using System.Linq;
using Acornima.Ast;
using Acornima;
using ActiproSoftware.Text.Languages.JavaScript.Ast;
using ActiproSoftware.Text.Languages.JavaScript.Ast.Implementation;
using ActiproSoftware.Text.Parsing;

namespace ActiproSoftware.Text.Languages.JavaScript
{
    public interface IJavaScriptParseData : IParseData
    {
        CompilationUnit Ast { get; }
    }
}

namespace ActiproSoftware.Text.Languages.JavaScript.Ast
{
    /// <summary>
    /// A node of the syntax tree.
    /// </summary>
    public abstract class AstNode
    {
        /// <summary>
        /// Maps an identifier, a plain member access or a call; other nodes give null.
        /// </summary>
        internal static AstNode Map(Acornima.Ast.Node node)
        {
            if (node is Acornima.Ast.Identifier identifier)
                return new SimpleName(identifier.Name);
            if (node is Acornima.Ast.MemberExpression member && !member.Computed)
                return new MemberAccess(Map(member.Object), Map(member.Property));
            if (node is Acornima.Ast.CallExpression)
                return new InvocationExpression(node.Start, node.End - node.Start);
            return null;
        }
    }
}

namespace ActiproSoftware.Text.Languages.JavaScript.Ast.Implementation
{
    /// <summary>
    /// The syntax tree of a whole script.
    /// </summary>
    public class CompilationUnit : AstNode
    {
        private Acornima.Ast.Script m_script = null;

        public CompilationUnit(Acornima.Ast.Script script)
        {
            m_script = script;
        }

        /// <summary>
        /// A VariableDeclaration for each declaration of the name, in document order.
        /// </summary>
        public IEnumerable<AstNode> FindAssignments(string name)
        {
            return m_script.DescendantNodes().OfType<Acornima.Ast.VariableDeclarator>()
                .Where(declarator => declarator.Id is Acornima.Ast.Identifier id && id.Name == name)
                .Select(declarator => new VariableDeclaration(Map(declarator.Init)))
                .ToList();
        }
    }

    public class VariableDeclaration : AstNode
    {
        public VariableDeclaration(AstNode initializer)
        {
            m_initializer = initializer;
        }

        private AstNode m_initializer = null;
        public AstNode Initializer
        {
            get
            {
                return m_initializer;
            }
        }
    }

    public class MemberAccess : AstNode
    {
        public MemberAccess(AstNode targetExpression, AstNode name)
        {
            m_targetExpression = targetExpression;
            m_name = name;
        }

        private AstNode m_targetExpression = null;
        public AstNode TargetExpression
        {
            get
            {
                return m_targetExpression;
            }
        }

        private AstNode m_name = null;
        public AstNode Name
        {
            get
            {
                return m_name;
            }
        }
    }

    public class SimpleName : AstNode
    {
        public SimpleName(string text)
        {
            m_text = text;
        }

        private string m_text = null;
        public string Text
        {
            get
            {
                return m_text;
            }
        }
    }

    public class InvocationExpression : AstNode
    {
        public InvocationExpression(int startOffset, int length)
        {
            m_startOffset = startOffset;
            m_length = length;
        }

        private int? m_startOffset = null;
        public int? StartOffset
        {
            get
            {
                return m_startOffset;
            }
        }

        private int m_length = 0;
        public int Length
        {
            get
            {
                return m_length;
            }
        }
    }
}

namespace ActiproSoftware.Text.Languages.JavaScript.Parsing.Implementation
{
    public class JavaScriptParseData : IJavaScriptParseData
    {
        private JavaScriptParseData(CompilationUnit ast)
        {
            m_ast = ast;
        }

        private CompilationUnit m_ast = null;
        public CompilationUnit Ast
        {
            get
            {
                return m_ast;
            }
        }

        /// <summary>
        /// Parses the text as a script; gives null when it does not parse.
        /// </summary>
        public static JavaScriptParseData Parse(string text)
        {
            try
            {
                return new JavaScriptParseData(new CompilationUnit(new Parser().ParseScript(text)));
            }
            catch (ParseErrorException)
            {
                return null;
            }
        }
    }
}
