/*
 * Constant view-state names; Portrait, Landscape, Small and Big match PageState member names.
 */
namespace Solridex.Presentation.Layout {
    public static class ViewStates {
        public const string Portrait = "Portrait";
        public const string Landscape = "Landscape";
        public const string Default = "Default";
        public const string Small = "Small";
        public const string Big = "Big";
    }
}
