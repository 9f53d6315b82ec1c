/*
 * Keeps the service locator given to its constructor, after a validation call, and exposes it
 * through the read-only ServiceLocator property.
 */
using CommonServiceLocator;
using velneNex.Umbrella.Extensions;

namespace Solridex.Business.Repositories
{
    public class RepositoryProvider : IRepositoryProvider
    {
        public RepositoryProvider(IServiceLocator serviceLocator)
        {
            ServiceLocator = serviceLocator.Validation().NotNull("serviceLocator");
        }

        public IServiceLocator ServiceLocator { get; }
    }
}
