// Stand-in for the Equationator formula evaluator, handing on to NCalcSync.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using NCalc;

namespace Equationator
{
    /// <summary>
    /// A formula parsed once and solved many times. $1..$n are the parameters handed to Solve,
    /// $name calls a function added by AddFunction.
    /// </summary>
    public class Equation
    {
        private readonly Dictionary<string, Func<float>> functions = new Dictionary<string, Func<float>>();
        private Expression expression;

        public void AddFunction(string name, Func<float> function)
        {
            functions[name] = function;
        }

        public void Parse(string text)
        {
            // $1 becomes the NCalc parameter p1, $rand the function call rand().
            string translated = Regex.Replace(text, @"\$(\d+)", "p$1");
            translated = Regex.Replace(translated, @"\$([A-Za-z_]\w*)", "$1()");
            expression = new Expression(translated, CultureInfo.InvariantCulture);
            foreach (KeyValuePair<string, Func<float>> function in functions)
            {
                Func<float> call = function.Value;
                expression.Functions[function.Key] = args => call();
            }
            if (expression.HasErrors())
            { throw new FormatException("Can't parse the formula \"" + text + "\": " + expression.Error.Message); }
        }

        /// <summary>
        /// parameters[0] is $1, parameters[1] is $2 and so on.
        /// </summary>
        public float Solve(float[] parameters)
        {
            for (int i = 0; i < parameters.Length; i++)
            {
                expression.Parameters["p" + (i + 1)] = parameters[i];
            }
            return Convert.ToSingle(expression.Evaluate(), CultureInfo.InvariantCulture);
        }
    }
}
