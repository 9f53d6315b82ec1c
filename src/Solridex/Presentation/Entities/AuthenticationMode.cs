namespace Solridex.Presentation.Entities {
    /// <remarks/>
    public enum AuthenticationMode {
        /// <remarks/>
        SignUp,

        /// <remarks/>
        Login,
    }
}
