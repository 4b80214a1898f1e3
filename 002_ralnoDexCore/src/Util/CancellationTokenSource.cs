namespace ralnoDex.Core.Util
{
    /// <summary>
    /// Provides method to cancel the instance of the CancellationToken source. 
    /// </summary>
    public class CancellationTokenSource
    {
        #region Member
        /// <summary>
        /// Hands out the single token created in the constructor; every caller sees the same
        /// instance, so one Cancel reaches all of them.
        /// </summary>
        public CancellationToken Token
        {
            get
            {
                return _Token;
            }
        }
        #endregion

        private CancellationToken _Token = null;
        #region Constructor
        public CancellationTokenSource()
        {
            _Token = new CancellationToken();
        }
        #endregion

        #region Method

        /// <summary>
        /// Calls cancel method for token
        /// </summary>
       public void Cancel()
       {
           // Cancellation is one-way: there is no call that clears the request again.
           _Token.Cancel();
       }
        #endregion
    }
}
