/*
 * Result states of a credentials check: valid, invalid or still loading.
 */
namespace Solridex.Entities.Enums.Authentication {
    /// <remarks/>
    public enum UserCredentialsValidationState {
        Valid,
        Invalid,
        Loading,
    }
}
