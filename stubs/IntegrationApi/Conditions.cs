// Part of the stand-in for the business system's integration API: the condition language of
// reports and finds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace IntegrationApi.StandIn
{
    /// <summary>
    /// One row of a report or find: column name to text, names matched case-insensitively. A
    /// find row keeps the record it was made from.
    /// </summary>
    public class Row : Dictionary<string, string>
    {
        public Row() : base(StringComparer.OrdinalIgnoreCase) { }

        public XElement Source { get; set; }

        public bool Has(string column)
        {
            return ContainsKey(column);
        }

        public string Value(string column)
        {
            string value;
            return TryGetValue(column, out value) ? value : "";
        }

        public Row With(string column, object value)
        {
            this[column] = ApiServer.Str(value);
            return this;
        }
    }

    /// <summary>
    /// Parses and evaluates conditions such as
    /// <c>First_Name = 'Ann' and (Email like '%@acme.%' or Default_Flag = true)</c>:
    /// and/or with parentheses (and binds tighter), the operators = != &lt;&gt; &lt; &gt; &lt;= &gt;= like and
    /// not like, single- or double-quoted text with '' or backslash escapes, numbers, true/false
    /// and NULL. Column names are matched case-insensitively; % and * are wildcards in like.
    /// </summary>
    public class Conditions
    {
        readonly string text;
        int pos;

        Conditions(string text)
        {
            this.text = text;
        }

        public static List<Row> Query(IEnumerable<Row> rows, string conditions, string orderBy, int? limit, int skip)
        {
            var result = rows.Where(Parse(conditions));
            IOrderedEnumerable<Row> ordered = null;
            var comparer = Comparer<string>.Create(CompareValues);
            foreach (var part in (orderBy ?? "").Split(','))
            {
                var words = part.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                var column = words[0];
                var descending = words.Length > 1 && words[1].Equals("desc", StringComparison.OrdinalIgnoreCase);
                Func<Row, string> key = row => row.Value(column);
                ordered = ordered == null
                    ? (descending ? result.OrderByDescending(key, comparer) : result.OrderBy(key, comparer))
                    : (descending ? ordered.ThenByDescending(key, comparer) : ordered.ThenBy(key, comparer));
            }
            result = (ordered ?? result).Skip(skip);
            if (limit > 0) result = result.Take(limit.Value);
            return result.ToList();
        }

        public static Func<Row, bool> Parse(string conditions)
        {
            if (string.IsNullOrWhiteSpace(conditions)) return row => true;
            var parser = new Conditions(conditions);
            var predicate = parser.ParseOr();
            parser.SkipSpace();
            if (parser.pos < conditions.Length) throw parser.Error("unexpected text");
            return predicate;
        }

        /// <summary>
        /// Compares as numbers when both sides are numbers (true and false count as 1 and 0),
        /// otherwise as text, ignoring case.
        /// </summary>
        public static int CompareValues(string a, string b)
        {
            decimal x, y;
            if (decimal.TryParse(AsNumber(a), NumberStyles.Number, CultureInfo.InvariantCulture, out x)
                && decimal.TryParse(AsNumber(b), NumberStyles.Number, CultureInfo.InvariantCulture, out y))
            {
                return x.CompareTo(y);
            }
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsTrue(string value)
        {
            return AsNumber(value) == "1";
        }

        static string AsNumber(string value)
        {
            if (string.Equals(value, "true", StringComparison.OrdinalIgnoreCase)) return "1";
            if (string.Equals(value, "false", StringComparison.OrdinalIgnoreCase)) return "0";
            return value;
        }

        Func<Row, bool> ParseOr()
        {
            var left = ParseAnd();
            while (Keyword("or"))
            {
                var first = left;
                var second = ParseAnd();
                left = row => first(row) || second(row);
            }
            return left;
        }

        Func<Row, bool> ParseAnd()
        {
            var left = ParseComparison();
            while (Keyword("and"))
            {
                var first = left;
                var second = ParseComparison();
                left = row => first(row) && second(row);
            }
            return left;
        }

        Func<Row, bool> ParseComparison()
        {
            SkipSpace();
            if (pos < text.Length && text[pos] == '(')
            {
                pos++;
                var inner = ParseOr();
                SkipSpace();
                if (pos >= text.Length || text[pos] != ')') throw Error("missing )");
                pos++;
                return inner;
            }
            var left = ParseOperand();
            var op = ParseOperator();
            var right = ParseOperand();
            return row => Compare(left(row), op, right(row));
        }

        static bool Compare(string a, string op, string b)
        {
            if (op == "like" || op == "not like")
            {
                if (a == null || b == null) return false;
                var pattern = "^" + Regex.Escape(b).Replace("%", ".*").Replace("\\*", ".*") + "$";
                return Regex.IsMatch(a, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline) == (op == "like");
            }
            if (a == null || b == null)
            {
                // NULL equals only NULL; an empty column counts as NULL.
                if (op == "=") return a == b;
                if (op == "!=" || op == "<>") return a != b;
                return false;
            }
            var c = CompareValues(a, b);
            switch (op)
            {
                case "=": return c == 0;
                case "<": return c < 0;
                case ">": return c > 0;
                case "<=": return c <= 0;
                case ">=": return c >= 0;
                default: return c != 0;
            }
        }

        string ParseOperator()
        {
            SkipSpace();
            foreach (var op in new[] { "!=", "<>", "<=", ">=", "=", "<", ">" })
            {
                if (string.CompareOrdinal(text, pos, op, 0, op.Length) == 0)
                {
                    pos += op.Length;
                    return op;
                }
            }
            if (Keyword("like")) return "like";
            if (Keyword("not") && Keyword("like")) return "not like";
            throw Error("expected an operator");
        }

        /// <summary>
        /// A literal gives its text (null for NULL); a column name gives the row's value, null
        /// when the column is missing or empty.
        /// </summary>
        Func<Row, string> ParseOperand()
        {
            SkipSpace();
            if (pos >= text.Length) throw Error("expected a value");
            var c = text[pos];
            if (c == '\'' || c == '"')
            {
                var literal = ParseQuoted(c);
                return row => literal;
            }
            var start = pos;
            while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_' || text[pos] == '.' || text[pos] == '-')) pos++;
            var word = text.Substring(start, pos - start);
            if (word.Length == 0) throw Error("expected a value");
            if (word.Equals("null", StringComparison.OrdinalIgnoreCase)) return row => null;
            if (char.IsDigit(word[0]) || word[0] == '-' || word.Equals("true", StringComparison.OrdinalIgnoreCase)
                || word.Equals("false", StringComparison.OrdinalIgnoreCase))
            {
                return row => word;
            }
            return row =>
            {
                var value = row.Value(word);
                return value.Length == 0 ? null : value;
            };
        }

        string ParseQuoted(char quote)
        {
            var value = new StringBuilder();
            pos++;
            while (pos < text.Length)
            {
                var c = text[pos++];
                if (c == '\\' && pos < text.Length)
                {
                    value.Append(text[pos++]);
                }
                else if (c == quote)
                {
                    if (pos < text.Length && text[pos] == quote)
                    {
                        value.Append(quote);
                        pos++;
                    }
                    else
                    {
                        return value.ToString();
                    }
                }
                else
                {
                    value.Append(c);
                }
            }
            throw Error("unterminated text");
        }

        bool Keyword(string word)
        {
            SkipSpace();
            var end = pos + word.Length;
            if (end > text.Length || string.Compare(text, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
            if (end < text.Length && (char.IsLetterOrDigit(text[end]) || text[end] == '_')) return false;
            pos = end;
            return true;
        }

        void SkipSpace()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos])) pos++;
        }

        Exception Error(string problem)
        {
            return ApiServer.Fault("Conditions: " + problem + " at position " + pos + " in: " + text);
        }
    }
}
