using System;
using System.Collections.Generic;
using ralnoDex.Core.Common;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.UI.Validators
{
    /// <summary>
    /// This is the Validator manager
    /// </summary>
    public interface IValidatorManager : IDisposable
    {
        /// <summary>
        /// Initialize the validator manager
        /// </summary>
        /// <returns></returns>
        bool Initialize();

        /// <summary>
        /// Use to subscribe for validator items.
        /// </summary>
        /// <param name="validators">The validators.</param>
        /// <param name="operationMode"></param>
        /// <returns></returns>
        String Subscribe( List<string> validators, OperationMode operationMode );

        /// <summary>
        /// Use to unsubscribe a valiator item
        /// </summary>
        /// <param name="subscriptionId">The subscription id.</param>
        void Unsubscribe( String subscriptionId );

        /// <summary>
        /// Gets a validator from the manager.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        IValidator GetValidator( string name );
    }
}
