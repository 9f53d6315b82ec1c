using Solridex.Entities.Enums.Authentication;
using velneNex.Umbrella;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// The outcome of validating a new user name, e-mail or password, with the server's message
    /// when it refused it.
    /// </summary>
    [Immutable]
    public class CredentialsValidationResult
    {
        public CredentialsValidationResult(UserCredentialsValidationState state)
            : this(state, null)
        {
        }

        public CredentialsValidationResult(UserCredentialsValidationState state, string errorMessage)
        {
            this.ValidationState = state;
            this.ErrorMessage = errorMessage;
        }

        public UserCredentialsValidationState ValidationState { get; }

        /// <summary>
        /// The message to show under the field; null when there is none.
        /// </summary>
        public string ErrorMessage { get; }
    }
}
