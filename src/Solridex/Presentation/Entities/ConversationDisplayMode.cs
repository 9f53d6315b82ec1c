/*
 * Ways a conversation can be shown: explicitly, implicitly, collapsed, or in the small inbox.
 */
namespace Solridex.Presentation.Entities {
    /// <remarks/>
    public enum ConversationDisplayMode {

        ExplicitlyVisible,
        
        ImplicitlyVisible,
        
        Collapsed,

        SmallInboxVisible
    }
}
