namespace Solridex.Presentation.Entities
{
    /// <summary>
    /// Index of each tab of the authentication page; the converters switch on the selected
    /// index, so these are integer constants.
    /// </summary>
    public static class AuthenticationSelectedItem
    {
        public const int Login = 0;

        public const int SignUp = 1;
    }
}
