// Stand-in for DevExpress.Data.Filtering, written from this program's calls only; not the vendor's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace DevExpress.Data.Filtering {
    /// <summary>
    /// A filter condition over an object's properties. Parse reads the criteria language as far as
    /// this program and the gallery search write it: [Property] references, '?' parameters (filled
    /// from the parameters in order), 'text' literals, =, And/&amp;&amp;, Or/||, parentheses and
    /// Contains(text, part). And joins two conditions.
    /// </summary>
    public abstract class CriteriaOperator {
        /// <summary>Null for empty text; a FormatException for text it cannot read.</summary>
        public static CriteriaOperator Parse(string criteria, params object[] parameters) {
            if(string.IsNullOrWhiteSpace(criteria))
                return null;
            // This stub reads only the grammar in CriteriaParser: =, And, Or, parentheses, ?
            // parameters, 'text' literals, property names and the Contains function. The library's
            // criteria language also has operators such as <>, <, >, Not, Like, In and Between,
            // and many more functions. The stub does not read them; text that uses them gives a
            // FormatException from the parser.
            return new CriteriaParser(criteria, parameters ?? new object[0]).ParseAll();
        }
        /// <summary>Both conditions must hold; a null operand is left out.</summary>
        public static CriteriaOperator And(CriteriaOperator left, CriteriaOperator right) {
            if(ReferenceEquals(left, null)) return right;
            if(ReferenceEquals(right, null)) return left;
            return new GroupOperator(true, left, right);
        }

        /// <summary>The value of the expression for the object (properties are read from it).</summary>
        internal abstract object Evaluate(object target);
        /// <summary>True when the condition holds for the object; a null condition holds for all.</summary>
        internal static bool Fit(CriteriaOperator criteria, object target) {
            if(ReferenceEquals(criteria, null))
                return true;
            object value = criteria.Evaluate(target);
            return value is bool && (bool)value;
        }
        internal static string Format(object value) {
            if(value == null) return "null";
            string text = value as string;
            if(text != null) return "'" + text.Replace("'", "''") + "'";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    sealed class OperandProperty : CriteriaOperator {
        public OperandProperty(string name) {
            Name = name;
        }
        public string Name { get; private set; }
        internal override object Evaluate(object target) {
            if(target == null)
                return null;
            PropertyInfo property = FindProperty(target.GetType(), Name);
            return property == null ? null : property.GetValue(target, null);
        }
        static readonly Dictionary<Tuple<Type, string>, PropertyInfo> properties = new Dictionary<Tuple<Type, string>, PropertyInfo>();
        /// <summary>The public property of that name, the most derived one when a type hides another.</summary>
        static PropertyInfo FindProperty(Type type, string name) {
            var key = Tuple.Create(type, name);
            lock(properties) {
                PropertyInfo property;
                if(!properties.TryGetValue(key, out property)) {
                    for(Type t = type; t != null && property == null; t = t.BaseType)
                        property = t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                            .FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
                    properties[key] = property;
                }
                return property;
            }
        }
        public override string ToString() {
            return "[" + Name + "]";
        }
    }

    sealed class OperandValue : CriteriaOperator {
        public OperandValue(object value) {
            Value = value;
        }
        public object Value { get; private set; }
        internal override object Evaluate(object target) {
            return Value;
        }
        public override string ToString() {
            return Format(Value);
        }
    }

    sealed class BinaryOperator : CriteriaOperator {
        public BinaryOperator(CriteriaOperator left, CriteriaOperator right) {
            Left = left;
            Right = right;
        }
        public CriteriaOperator Left { get; private set; }
        public CriteriaOperator Right { get; private set; }
        internal override object Evaluate(object target) {
            return AreEqual(Left.Evaluate(target), Right.Evaluate(target));
        }
        static bool AreEqual(object a, object b) {
            if(a == null || b == null)
                return a == null && b == null;
            if(a is string || b is string || a is Enum || b is Enum)
                return string.Equals(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture), StringComparison.Ordinal);
            if(a is IConvertible && b is IConvertible && !(a is bool) && !(b is bool)) {
                try {
                    return Convert.ToDecimal(a, CultureInfo.InvariantCulture) == Convert.ToDecimal(b, CultureInfo.InvariantCulture);
                }
                catch(FormatException) { }
                catch(InvalidCastException) { }
                catch(OverflowException) { }
            }
            return a.Equals(b);
        }
        public override string ToString() {
            return Left + " = " + Right;
        }
    }

    /// <summary>And / Or over its operands.</summary>
    sealed class GroupOperator : CriteriaOperator {
        public GroupOperator(bool isAnd, params CriteriaOperator[] operands) {
            IsAnd = isAnd;
            Operands = operands;
        }
        public bool IsAnd { get; private set; }
        public CriteriaOperator[] Operands { get; private set; }
        internal override object Evaluate(object target) {
            return IsAnd ? Operands.All(o => Fit(o, target)) : Operands.Any(o => Fit(o, target));
        }
        public override string ToString() {
            return string.Join(IsAnd ? " And " : " Or ", Operands.Select(o => "(" + o + ")"));
        }
    }

    /// <summary>Contains(text, part): the text holds the part, ignoring case (as a text search does).</summary>
    sealed class ContainsOperator : CriteriaOperator {
        public ContainsOperator(CriteriaOperator text, CriteriaOperator part) {
            Text = text;
            Part = part;
        }
        public CriteriaOperator Text { get; private set; }
        public CriteriaOperator Part { get; private set; }
        internal override object Evaluate(object target) {
            string text = Convert.ToString(Text.Evaluate(target), CultureInfo.InvariantCulture);
            string part = Convert.ToString(Part.Evaluate(target), CultureInfo.InvariantCulture);
            if(text == null || part == null)
                return false;
            return text.IndexOf(part, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }
        public override string ToString() {
            return "Contains(" + Text + ", " + Part + ")";
        }
    }

    /// <summary>
    /// Recursive descent over: or := and (("Or"|"||") and)*; and := comparison (("And"|"&amp;&amp;")
    /// comparison)*; comparison := operand ("=" operand)?; operand := [name] | name | ? | 'text' |
    /// Contains(or, or) | (or).
    /// </summary>
    sealed class CriteriaParser {
        readonly string text;
        readonly object[] parameters;
        int pos, parameterIndex;

        public CriteriaParser(string text, object[] parameters) {
            this.text = text;
            this.parameters = parameters;
        }
        public CriteriaOperator ParseAll() {
            CriteriaOperator result = ParseOr();
            SkipSpaces();
            if(pos < text.Length)
                throw Error("unexpected '" + text[pos] + "'");
            return result;
        }
        CriteriaOperator ParseOr() {
            var operands = new List<CriteriaOperator> { ParseAnd() };
            while(TakeSymbol("||") || TakeWord("Or"))
                operands.Add(ParseAnd());
            return operands.Count == 1 ? operands[0] : new GroupOperator(false, operands.ToArray());
        }
        CriteriaOperator ParseAnd() {
            var operands = new List<CriteriaOperator> { ParseComparison() };
            while(TakeSymbol("&&") || TakeWord("And"))
                operands.Add(ParseComparison());
            return operands.Count == 1 ? operands[0] : new GroupOperator(true, operands.ToArray());
        }
        CriteriaOperator ParseComparison() {
            CriteriaOperator left = ParseOperand();
            if(TakeSymbol("="))
                return new BinaryOperator(left, ParseOperand());
            return left;
        }
        CriteriaOperator ParseOperand() {
            SkipSpaces();
            if(pos >= text.Length)
                throw Error("an operand is missing");
            char c = text[pos];
            if(c == '(') {
                pos++;
                CriteriaOperator inner = ParseOr();
                Expect(")");
                return inner;
            }
            if(c == '[') {
                int end = text.IndexOf(']', pos + 1);
                if(end < 0)
                    throw Error("']' is missing");
                string name = text.Substring(pos + 1, end - pos - 1).Trim();
                pos = end + 1;
                return new OperandProperty(name);
            }
            if(c == '?') {
                pos++;
                if(parameterIndex >= parameters.Length)
                    throw Error("no value for parameter " + (parameterIndex + 1));
                return new OperandValue(parameters[parameterIndex++]);
            }
            if(c == '\'')
                return new OperandValue(ReadString());
            if(char.IsLetter(c) || c == '_') {
                string word = ReadWord();
                if(string.Equals(word, "Contains", StringComparison.OrdinalIgnoreCase)) {
                    Expect("(");
                    CriteriaOperator first = ParseOr();
                    Expect(",");
                    CriteriaOperator second = ParseOr();
                    Expect(")");
                    return new ContainsOperator(first, second);
                }
                // A bare name is a property, as in "Category = ?".
                return new OperandProperty(word);
            }
            throw Error("unexpected '" + c + "'");
        }
        string ReadString() {
            var sb = new StringBuilder();
            pos++;
            while(pos < text.Length) {
                char c = text[pos++];
                if(c == '\'') {
                    if(pos < text.Length && text[pos] == '\'') {
                        sb.Append('\'');
                        pos++;
                        continue;
                    }
                    return sb.ToString();
                }
                sb.Append(c);
            }
            throw Error("a closing quote is missing");
        }
        string ReadWord() {
            int start = pos;
            while(pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.'))
                pos++;
            return text.Substring(start, pos - start);
        }
        void SkipSpaces() {
            while(pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
        }
        bool TakeSymbol(string symbol) {
            SkipSpaces();
            if(string.CompareOrdinal(text, pos, symbol, 0, symbol.Length) != 0)
                return false;
            pos += symbol.Length;
            return true;
        }
        bool TakeWord(string word) {
            SkipSpaces();
            if(string.Compare(text, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0)
                return false;
            int end = pos + word.Length;
            if(end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_'))
                return false;
            pos = end;
            return true;
        }
        void Expect(string symbol) {
            if(!TakeSymbol(symbol))
                throw Error("'" + symbol + "' is missing");
        }
        FormatException Error(string message) {
            return new FormatException("Criteria \"" + text + "\" at " + pos + ": " + message);
        }
    }
}
