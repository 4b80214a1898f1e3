/*
 * Turns an infix boolean expression over And, Or and Not into prefix order and collects its
 * operand names. Parse reverses the tokens, runs an operator-stack pass with the parentheses roles
 * swapped, then reverses the output. The constructor that takes an expression runs Parse; the
 * parameterless one leaves PrefixArray and FeatureList null.
 */
namespace ralnoDex.Core.Util
{
    using System.Collections.Generic;

    public class ExpressionParser
    {
        string _expression;
        protected string[] _PrefixArray;

        public string[] PrefixArray
        {
            get { return _PrefixArray; }
        }

        /// <summary>
        /// Holds every non-operator token, duplicates included, in reverse order of appearance,
        /// since tokens are visited from the end.
        /// </summary>
        List<string> _FeatureList;
        public List<string> FeatureList
        {
            get { return _FeatureList; }
        }

        public ExpressionParser()
        {

        }

        public ExpressionParser(string expression)
        {
            _expression = expression;
            Parse();
        } 

        /// <summary>
        /// Parse - Mainpulate string and return list of string,
        /// and populate list of features.
        /// </summary>       
        internal void Parse()
        {
            _FeatureList = new List<string>();
            _expression = _expression.Replace("(", " ( ");
            _expression = _expression.Replace(")", " ) ");
            // Tokens are split on spaces only, so operators must be space-separated and are
            // case-sensitive; and or AND would be kept as features.
            string[] tokenCurrentArray = _expression.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            System.Array.Reverse(tokenCurrentArray);
            Stack<string> operators_S = new Stack<string>();
            List<string> postfix = new List<string>();            

            foreach (string token in tokenCurrentArray)
            {
                switch (token)
                {
                    // With the tokens reversed, a ) opens a group and marks the stack; this ( pops
                    // operators to the output until that marker.
                    case "(":
                        while (operators_S.Count > 0)
                        {
                            string opr = operators_S.Pop();
                            if (opr == ")")
                                break;
                            postfix.Add(opr);
                        }
                        break;
                    case ")":
                        operators_S.Push(token);
                        break;
                    // Only one pending Not is emitted before And, since Not binds tighter; a
                    // pending And stays on the stack.
                    case "And":
                        if (operators_S.Count > 0)
                        {
                            if (operators_S.Peek() == "Not")
                            {
                                string opr = operators_S.Pop();
                                postfix.Add(opr);
                            }
                        }
                        operators_S.Push(token);
                        break;
                    case "Or":
                        // Or has the lowest precedence, so a pending And or Not is output first;
                        // every pending And or Not above the group marker is moved per Or.
                        while (operators_S.Count > 0 && (operators_S.Peek() == "And" || operators_S.Peek() == "Not"))
                        {
                            string opr = operators_S.Pop();
                            postfix.Add(opr);
                        }
                        operators_S.Push(token);
                        break;
                    case "Not":
                        operators_S.Push(token);
                        break;

                    default:
                        _FeatureList.Add(token);
                        postfix.Add(token);
                        break;
                }
            }

            while (operators_S.Count != 0)
            {
                string operators = operators_S.Pop();
                postfix.Add(operators);
            }

            // Example: A And Not B Or C yields postfix C B Not A And Or, which reverses to Or And
            // A Not B C; FeatureList is C, B, A.
            _PrefixArray = postfix.ToArray();
            System.Array.Reverse(_PrefixArray);
        }
    }
}
