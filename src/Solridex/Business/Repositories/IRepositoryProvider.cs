/*
 * Exposes an IServiceLocator from CommonServiceLocator for resolving instances.
 */
using CommonServiceLocator;

namespace Solridex.Business.Repositories {
    /// <remarks/>
    public interface IRepositoryProvider {
        IServiceLocator ServiceLocator {
            get;
        }
    }
}
