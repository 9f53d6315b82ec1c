/*
 * Init returns an IDisposable handle that the caller keeps and disposes.
 */
using System;

namespace Solridex.Presentation.Content.Diagnostics {
    /// <remarks/>
    public interface IDiagnosticListener {
        IDisposable Init();
    }
}
