/*
 * Contract to list languages, read and set the current one, and observe changes. The change signal
 * carries no value, so the new language is read with GetCurrentLanguage.
 */
using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface ILanguagesService {
        Task<LanguageData[]> GetLanguages(CancellationToken ct);
        Task SetLanguage(CancellationToken ct, LanguageData language);
        Task<LanguageData> GetCurrentLanguage(CancellationToken ct);
        IObservable<Unit> ObserveLanguageChanged();
    }
}
