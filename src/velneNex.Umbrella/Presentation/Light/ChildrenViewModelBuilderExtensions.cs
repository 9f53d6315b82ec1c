/*
 * Registers child view models on a builder and publishes each one through a dynamic property on
 * the builder's parent. The instance and factory overloads pass the child to the builder's own Add
 * along with a callback. When the builder reports the child as created, that callback pushes it
 * into a subject and then runs the caller's onCreated. The parent then gets an object-typed
 * property under the given name whose value is that subject, not the child. The other overloads
 * reduce to these two, either by creating an instance or by taking a property's name.
 */
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using System;

namespace velneNex.Umbrella.Presentation.Light
{
    public static class ChildrenViewModelBuilderExtensions
    {
        public static IChildrenViewModelBuilder Add<T>(
            this IChildrenViewModelBuilder builder,
            string propertyName,
            Action<T> onCreated = null,
            string viewName = null)
            where T : ViewModelBase, new()
        {
            var result = builder.Add(
                propertyName,
                new T(), // MUST be instantiated to use its type to declare the Dynamic Property that will contain it.
                onCreated,
                viewName);

            return result;
        }

        public static IChildrenViewModelBuilder Add<T>(
            this IChildrenViewModelBuilder builder,
            string propertyName,
            T instance,
            Action<T> onCreated = null,
            string viewName = null)
            where T : ViewModelBase
        {
            // The subject is created before the child is registered so the creation callback can
            // capture it; it runs on the owner's thread pool scheduler.
            var subject = new ReplayOneSubject<object>(builder.Parent.Owner.ThreadPoolScheduler);

            builder.Add(
                instance,
                vm =>
                {
                    // Publishing comes before onCreated, so observers of the property get the
                    // child before the caller's callback runs.
                    subject.OnNext(vm);

                    if (onCreated != null)
                        onCreated(vm);
                },
                viewName);

            // The property factory returns this same subject every time, so all readers share one
            // stream of created children.
            builder.Parent
                   .Properties(b => b.Attach<object>(propertyName, () => subject));

            // Returns the builder it was given, so calls can be chained.
            return builder;
        }

        public static IChildrenViewModelBuilder Add<T>(
            this IChildrenViewModelBuilder builder,
            string propertyName,
            Func<T> instanceFactory,
            Action<T> onCreated = null,
            string viewName = null)
            where T : ViewModelBase
        {
            // Works like the instance overload, except that the factory is passed on to the
            // builder.
            var subject = new ReplayOneSubject<object>(builder.Parent.Owner.ThreadPoolScheduler);

            builder.Add(
                instanceFactory,
                vm =>
                {
                    subject.OnNext(vm);

                    if (onCreated != null)
                        onCreated(vm);
                },
                viewName);

            builder.Parent
                   .Properties(b => b.Attach<object>(propertyName, () => subject));

            return builder;
        }

        public static IChildrenViewModelBuilder Add<T>(this IChildrenViewModelBuilder builder, IDynamicProperty property, Action<T> onCreated = null, string viewName = null) where T : ViewModelBase, new()
        {
            // With the new() constraint, this resolves to the overload that instantiates T, using
            // the property's name.
            return builder.Add(property.Name, onCreated, viewName);
        }

        public static IChildrenViewModelBuilder Add<T>(this IChildrenViewModelBuilder builder, IDynamicProperty property, T instance, Action<T> onCreated = null, string viewName = null) where T : ViewModelBase
        {
            return builder.Add(property.Name, instance, onCreated, viewName);
        }

        public static IChildrenViewModelBuilder Add<T>(this IChildrenViewModelBuilder builder, IDynamicProperty property, Func<T> instanceFactory, Action<T> onCreated = null, string viewName = null) where T : ViewModelBase
        {
            return builder.Add(property.Name, instanceFactory, onCreated, viewName);
        }
    }
}
