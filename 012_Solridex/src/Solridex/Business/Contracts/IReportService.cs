using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Entities;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IReportService {
        /// <summary>
        /// The support tree holds the nodes the user walks to choose a report.
        /// </summary>
        Task<SupportTreeData> GetSupportTree(CancellationToken ct);
        /// <summary>
        /// Returns the updated flow to carry into the next submission step.
        /// </summary>
        Task<ReportFlow> SubmitTicket(CancellationToken ct, SupportNodeData currentNode, ReportFlow currentFlow, string comment);
    }
}
