/*
 * Which input failed validation; None comes last, so the default value 0 is Username.
 */
namespace Solridex.Presentation.Entities { 
    public enum ValidationErrorType {
        Username,
        Password,
        Email,
        None
    }
}
