using ralnoDex.Core.Common;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.UI.Validators
{
    /// <summary>
    /// Validator Interface
    /// </summary>
    public interface IValidator
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; }

        /// <summary>
        /// Gets and sets the validator definition.
        /// </summary>
        /// <value>
        /// The definition.
        /// </value>
        ValidatorDefinition Definition { get; set; }

        /// <summary>
        /// Gets the validator items.
        /// </summary>
        /// <returns></returns>
        DpiList<ReadSpecifier> GetValidatorItems();

        /// <summary>
        /// Updates the values.
        /// </summary>
        /// <param name="readResults">The read results.</param>
        void UpdateValues( DpiList<ReadResult> readResults );
        
        /// <summary>
        /// Determines whether the specified value is valid.
        /// </summary>
        /// <param name="value">value.</param>
        /// <returns>
        ///   <c>true</c> if the specified value is valid; otherwise, <c>false</c>.
        /// </returns>
        bool IsValid(object value);
    }
}
