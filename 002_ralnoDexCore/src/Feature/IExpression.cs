using System;

namespace ralnoDex.Core.Feature
{
    /// <summary>
    /// IExpression interface to implement expression evaluation interface.
    /// </summary>
    public interface IExpression
    {
        /// <summary>
        /// Evaluates the boolean expression.
        /// </summary>
        /// <param name="expression">Boolean string representation</param>
        /// <returns>Boolean value based on evaluation, never throws exception.</returns>
        bool Evaluate(string expression);
    }
}
