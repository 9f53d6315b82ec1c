/*
 * Hands a component from one point in a view model to another through a TaskCompletionSource kept
 * in the view model's VolatileStore under the component type's full name. Get returns its Task,
 * which completes once Set supplies the value, whether Set runs before or after Get.
 */
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Components
{
    public static class Component
    {
        private static TaskCompletionSource<TComponent> GetComponentStorage<TComponent>(IViewModelExtensionSource viewModel)
        {
            return (TaskCompletionSource<TComponent>) viewModel.VolatileStore.FindOrCreate(typeof (TComponent).FullName, () => new TaskCompletionSource<TComponent>());
        }

        public static void Set<TComponent>(ViewModelBase viewodel, TComponent component)
        {
            // A second Set for the same type throws InvalidOperationException, since a
            // TaskCompletionSource completes only once.
            GetComponentStorage<TComponent>(viewodel).SetResult(component);
        }

        public static Task<TComponent> Get<TComponent>(ViewModelBase viewmodel, CancellationToken ct)
        {
            return GetComponentStorage<TComponent>(viewmodel).Task;
        }
    }
}
