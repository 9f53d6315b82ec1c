/*
 * Exposes localized messaging text from the app's main resource map. The map is fetched from the
 * current resource manager on first use and cached in a static field. Each property reads its
 * resource using a key made of a fixed prefix plus the property's name.
 */
namespace velneNex.Umbrella.Views.Resources {
    public class MessagingStrings {

        private const string ResourcePrefix = "velneNex.Umbrella.Views/MessagingStrings/";
        private static global::Windows.ApplicationModel.Resources.Core.ResourceMap resourceMan;

        internal MessagingStrings() {
        }
        internal static global::Windows.ApplicationModel.Resources.Core.ResourceMap ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = global::Windows.ApplicationModel.Resources.Core.ResourceManager.Current.MainResourceMap;
                }
                return resourceMan;
            }
        }
        /// <summary>
        /// The value of "Don't Ask Again" text.
        /// </summary>
        public static string Show_DontAskAgain {
            get {
                // The key is looked up under ResourcePrefix.
                return ResourceManager.GetValue(ResourcePrefix + "Show_DontAskAgain").ValueAsString;
            }
        }
    }
}
