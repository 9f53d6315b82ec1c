namespace Solridex.Business.Contracts
{
    public partial class LibraryResponseData
    {
        /// <summary>
        /// The id of the story the user read last; set by
        /// LibraryRepositoryExtensions.GetLibrary, not part of the server's reply.
        /// </summary>
        public string LastReadBookId { get; internal set; }
    }
}
