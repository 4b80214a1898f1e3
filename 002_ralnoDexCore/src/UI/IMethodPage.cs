using System;
using System.Xml.XPath;
using ralnoDex.Core.Common;

namespace ralnoDex.Core.UI
{
    /// <summary>
    /// Call back routine for the next page navigation
    /// </summary>
    public delegate void LoadNextCallback();
    /// <summary>
    /// Call back routine for the cancel navigation
    /// </summary>
    public delegate void LoadCancelCallback();

    /// <summary>
    /// Page interface, inherit from user control
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Leave")]
    public interface IMethodPage : IDisposable
    {
        /// <summary>
        /// Gets or sets the Parent wizard object
        /// </summary>
        IWizard Wizard { get; set; }
        
        /// <summary>
        /// Gets or sets the Parent WidgetController.
        /// </summary>
        /// <value>
        /// The controller.
        /// </value>
        IWidgetController Controller { get; set; }
        
        /// <summary>
        /// Gets or sets the parent PageDefinition object
        /// </summary>
        LayoutDefinition PageDefinition { get; set; }
        
        /// <summary>
        /// This is called when the Page enters
        /// </summary>
        void Enter();
        
        /// <summary>
        /// This is called when the Page leaves
        /// </summary>
        void Leave();
        
        /// <summary>
        /// Re-enters this page.
        /// </summary>
        void ReEnter();

        /// <summary>
        /// Events to perform when page needs to navigate to the next page.
        /// </summary>
        /// <param name="nextCallback">The next callback.</param>
        void OnNext(LoadNextCallback nextCallback);
        
        /// <summary>
        /// Called when Wizard is retracing the flow logic -
        /// Implementing widget may need to save/restore state on the page
        /// </summary>
        void OnBack();

        /// <summary>
        /// Events to perform when the cancel is called for.
        /// </summary>
        /// <param name="nextCallback">Post abort action to be executed.</param>
        void OnCancel(LoadCancelCallback nextCallback);

        /// <summary>
        /// Called when Wizard is finishing up - widget can perform specific finalization step
        /// </summary>
        void OnFinish();

        /// <summary>
        /// This is called when Widget is closing
        /// </summary>
        void WidgetClosing();

        /// <summary>
        /// Gets next page flow from the active page
        /// </summary>
        /// <param name="callback">The callback.</param>
        void GetFlow(GenericCallback callback);
    }
}
