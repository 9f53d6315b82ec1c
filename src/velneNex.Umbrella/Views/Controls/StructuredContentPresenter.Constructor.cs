namespace velneNex.Umbrella.Views.Controls {
    using velneNex.Umbrella.Utilities.Collections;

    public partial class StructuredContentPresenter {
        /// <summary>
        /// The generated controls come from a pool of the templates file's templates, and the
        /// structure is torn down on unload (see StructuredContentPresenter_Unloaded).
        /// </summary>
        public StructuredContentPresenter() {
            _pool = new StructuredContentTemplatePool();
            PartialInitialize();
            Unloaded += StructuredContentPresenter_Unloaded;
        }
    }
}
