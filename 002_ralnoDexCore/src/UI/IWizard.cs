using System.Collections.Generic;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.UI
{
    public enum MethodPageButtonState
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,
        /// <summary>
        /// Initail State: Next = Enable, Back = Disable, cancel = Disable
        /// </summary>
        Initial = 1,
        /// <summary>
        /// MethodInProgress State: Next = Disable, Back = Disable, cancel = Enable
        /// </summary>
        InProgress = 2,
        /// <summary>
        /// Intermediate State: Next = Enable, Back = Enable, cancel = Enable
        /// </summary>
        Intermediate = 3,
        /// <summary>
        /// MethodComplete State: Next = Disable, Back = Disable, cancel = Disable
        /// </summary>
        MethodComplete = 4,
        /// <summary>
        /// Cancel disabled state
        /// </summary>
        CancelDisable = 5,
        /// <summary>
        /// Finish in progress state
        /// </summary>
        FinishInProgress = 6,
        /// <summary>
        /// Intermediate in progress state
        /// </summary>
        IntermediateInProgress = 7
    }

    /// <summary>
    /// Wizard Interface
    /// </summary>
    public interface IWizard
    {
        /// <summary>
        /// called to add a method page.
        /// </summary>
        /// <param name="pageName">Name of the page.</param>
        void AddMethodPage(string pageName);
        
        /// <summary>
        /// Adds the page.
        /// </summary>
        /// <param name="after">The after.</param>
        /// <param name="pageName">Name of the page.</param>
        void AddPageAfter(string after, string pageName);
        
        /// <summary>
        /// Adds the page.
        /// </summary>
        /// <param name="beforePage">The before page.</param>
        /// <param name="pageName">Name of the page.</param>
        void AddPageBefore(string beforePage, string pageName);
        
        /// <summary>
        /// Removes the page.
        /// </summary>
        /// <param name="pageName">Name of the page.</param>
        void RemovePage(string pageName);
        
        /// <summary>
        /// Removes all pages.
        /// </summary>
        void RemoveAllPages();
        
        /// <summary>
        /// Navigates to the last page, ideally after an error condition.
        /// </summary>
        void NavigateBack();
        
        /// <summary>
        /// Sets the state of the action button.
        /// </summary>
        /// <param name="state">The state.</param>
        void SetActionButtonState(MethodPageButtonState state);

        /// <summary>
        /// Loads the abort or error page after read fail.
        /// </summary>
        /// <param name="readResponse">The read response.</param>
        /// <param name="customErrorMsg">The custom error MSG.</param>
        /// <param name="abortPage">The abort page.</param>
        /// <param name="errorPage">The error page.</param>
        /// <param name="resultCallback">The result callback.</param>
        void LoadAbortOrErrorPageAfterReadFail(DpiList<ReadResult> readResponse, string customErrorMsg, string abortPage, string errorPage, LoadNextCallback resultCallback);

        /// <summary>
        /// Loads the abort or error page after write fail.
        /// </summary>
        /// <param name="writeResponse">The write response.</param>
        /// <param name="customErrorMsg">The custom error MSG.</param>
        /// <param name="abortPage">The abort page.</param>
        /// <param name="errorPage">The error page.</param>
        /// <param name="resultCallback">The result callback.</param>
        void LoadAbortOrErrorPageAfterWriteFail( DpiList<WriteResult> writeResponse, string customErrorMsg, string abortPage, string errorPage, LoadNextCallback resultCallback );

        /// <summary>
        /// Loads the error page.
        /// </summary>
        /// <param name="errorMsg">The error MSG.</param>
        /// <param name="errorPage">The error page.</param>
        /// <param name="resultCallback">The result callback.</param>
        void LoadErrorPage(string errorMsg, string errorPage, LoadNextCallback resultCallback);

        /// <summary>
        /// Enables the widget.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is widget enabled]; otherwise, <c>false</c>.
        /// </value>
        bool IsWidgetEnabled { set; }

        #region Abort Methods for Actions
        /// <summary>
        /// Add abort method.
        /// </summary>
        /// <param name="methodName">Method name is the string identification of the method.</param>
        /// <param name="hasGUI">Whether to display abort confirmation to the user.</param>
        void AddAbortMethod(string methodName, bool hasGUI);

        /// <summary>
        /// Removes the abort method.
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        void RemoveAbortMethod(string methodName);

        /// <summary>
        /// Gets the abort method list.
        /// </summary>
        /// <returns></returns>
        Dictionary<string, bool> GetAbortMethodList();

        /// <summary>
        /// Processes the abort methods.
        /// </summary>
        /// <param name="methodCallback">The method callback.</param>
        void ProcessAbortMethods(AbortMethodCallback methodCallback);

        /// <summary>
        /// Processes the abort method.
        /// </summary>
        /// <param name="methodName">Name of the method.</param>
        /// <param name="hasGUI">if set to <c>true</c> [has GUI].</param>
        /// <param name="methodCallback">The method callback.</param>
        void ProcessAbortMethod(string methodName, bool hasGUI, AbortMethodCallback methodCallback);
        #endregion
    }
}
