/*
 * A recursive-descent evaluator over a shared Position passed by ref. ParseSum handles + and -
 * between products, ParseProduct handles * and / between factors, and ParseFactor reads a number,
 * a signed factor or a parenthesised sum. This layering gives * and / precedence over + and -, and
 * each loop applies its operators left to right. For example, "1*(0+1)" is parsed as 1 times the
 * sum 0+1, which gives 1.
 */
using System;
using System.Globalization;

namespace WavPlayer
{
    /// <summary>
    /// Evaluates arithmetic text of numbers, + - * / and parentheses, as GeneralFunctions.CheckString
    /// builds it from a filter: "1*(0+1)" for "a AND (b OR c)".
    /// </summary>
    public static class EvalMathExpression
    {
        /// <summary>
        /// The evaluator keeps no state between calls, so there is nothing to reset here.
        /// </summary>
        public static void Initialize()
        {
        }

        /// <summary>
        /// Spaces are skipped. Text that is not a whole expression throws FormatException.
        /// </summary>
        public static double EvaluateStringAsDouble(string Expression)
        {
            // Evaluation starts at the first character. Whatever ParseSum leaves unconsumed, once
            // spaces are skipped, must be the end of the text. For "1 2", parsing stops at '2' and
            // the method throws.
            int nPosition = 0;
            double dResult = ParseSum(Expression, ref nPosition);
            SkipSpaces(Expression, ref nPosition);
            if (nPosition < Expression.Length)
            {
                throw new FormatException("Unexpected '" + Expression[nPosition] + "' at " + nPosition + " in \"" + Expression + "\"");
            }
            return dResult;
        }

        private static double ParseSum(string Expression, ref int Position)
        {
            double dValue = ParseProduct(Expression, ref Position);
            // Looping rather than recursing keeps subtraction left-associative: "8-2-1" becomes
            // (8-2)-1 = 5, not 8-(2-1) = 7.
            while (true)
            {
                SkipSpaces(Expression, ref Position);
                // The bounds check must come first, because ParseProduct may have consumed the
                // rest of the text.
                if (Position < Expression.Length && Expression[Position] == '+')
                {
                    Position++;
                    dValue += ParseProduct(Expression, ref Position);
                }
                else if (Position < Expression.Length && Expression[Position] == '-')
                {
                    Position++;
                    dValue -= ParseProduct(Expression, ref Position);
                }
                else
                {
                    return dValue;
                }
            }
        }

        private static double ParseProduct(string Expression, ref int Position)
        {
            double dValue = ParseFactor(Expression, ref Position);
            // Same left-to-right rule: "8/2/2" = 2. Dividing by zero follows double arithmetic and
            // yields infinity or NaN rather than an exception.
            while (true)
            {
                SkipSpaces(Expression, ref Position);
                if (Position < Expression.Length && Expression[Position] == '*')
                {
                    Position++;
                    dValue *= ParseFactor(Expression, ref Position);
                }
                else if (Position < Expression.Length && Expression[Position] == '/')
                {
                    Position++;
                    dValue /= ParseFactor(Expression, ref Position);
                }
                else
                {
                    return dValue;
                }
            }
        }

        /// <summary>
        /// A number, a signed factor or a parenthesised sum.
        /// </summary>
        private static double ParseFactor(string Expression, ref int Position)
        {
            SkipSpaces(Expression, ref Position);
            // Reached on empty text or a trailing operator such as "1+" or "2*".
            if (Position >= Expression.Length)
            {
                throw new FormatException("Missing operand at the end of \"" + Expression + "\"");
            }

            char c = Expression[Position];
            // Signs are handled at factor level and recursively, so "--2" = 2 and "-2*3" = (-2)*3
            // = -6.
            if (c == '-' || c == '+')
            {
                Position++;
                double dOperand = ParseFactor(Expression, ref Position);
                return c == '-' ? -dOperand : dOperand;
            }
            if (c == '(')
            {
                // The opening parenthesis is skipped and a full sum is parsed inside. The matching
                // ')' must follow, which allows nesting to any depth.
                Position++;
                double dValue = ParseSum(Expression, ref Position);
                SkipSpaces(Expression, ref Position);
                if (Position >= Expression.Length || Expression[Position] != ')')
                {
                    throw new FormatException("Missing ')' in \"" + Expression + "\"");
                }
                Position++;
                return dValue;
            }

            int nStart = Position;
            // Only digits and dots are collected, with no exponents or names. A run such as
            // "1.2.3" is still collected here and then rejected by double.Parse with a
            // FormatException.
            while (Position < Expression.Length && ((Expression[Position] >= '0' && Expression[Position] <= '9') || Expression[Position] == '.'))
            {
                Position++;
            }
            // No digit was consumed, so the character cannot start a factor, such as '*' or a
            // letter.
            if (Position == nStart)
            {
                throw new FormatException("Unexpected '" + c + "' at " + Position + " in \"" + Expression + "\"");
            }
            // The invariant culture makes '.' the decimal separator on every locale. Signs and
            // spaces never reach this call, because the code above consumes them first.
            return double.Parse(Expression.Substring(nStart, Position - nStart), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        private static void SkipSpaces(string Expression, ref int Position)
        {
            // char.IsWhiteSpace also skips tabs and line breaks, not just spaces.
            while (Position < Expression.Length && char.IsWhiteSpace(Expression[Position]))
            {
                Position++;
            }
        }
    }
}
