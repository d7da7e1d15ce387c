// Stand-in for DevExpress.Data.Filtering, written from this program's calls only; not the vendor's code.
using System;
using System.Linq;

namespace DevExpress.Data.Filtering {
    /// <summary>
    /// A filter condition. Parse keeps the criteria text with its '?' parameters; And joins two
    /// conditions.
    /// </summary>
    public abstract class CriteriaOperator {
        public static CriteriaOperator Parse(string criteria, params object[] parameters) {
            if(string.IsNullOrWhiteSpace(criteria))
                return null;
            return new ParsedCriteriaOperator(criteria, parameters ?? new object[0]);
        }
        /// <summary>Both conditions must hold; a null operand is left out.</summary>
        public static CriteriaOperator And(CriteriaOperator left, CriteriaOperator right) {
            if(ReferenceEquals(left, null)) return right;
            if(ReferenceEquals(right, null)) return left;
            return new AndCriteriaOperator(left, right);
        }
    }

    sealed class ParsedCriteriaOperator : CriteriaOperator {
        public ParsedCriteriaOperator(string text, object[] parameters) {
            Text = text;
            Parameters = parameters;
        }
        public string Text { get; private set; }
        public object[] Parameters { get; private set; }
        public override string ToString() {
            return Text + (Parameters.Length == 0 ? string.Empty : " {" + string.Join(", ", Parameters.Select(p => p == null ? "null" : p.ToString())) + "}");
        }
    }

    sealed class AndCriteriaOperator : CriteriaOperator {
        public AndCriteriaOperator(CriteriaOperator left, CriteriaOperator right) {
            Left = left;
            Right = right;
        }
        public CriteriaOperator Left { get; private set; }
        public CriteriaOperator Right { get; private set; }
        public override string ToString() {
            return "(" + Left + ") And (" + Right + ")";
        }
    }
}
