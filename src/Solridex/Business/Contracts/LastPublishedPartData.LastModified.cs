using System;

namespace Solridex.Business.Contracts
{
    public partial class LastPublishedPartData
    {
        /// <summary>
        /// When the story last changed: the creation date of its last published part (the
        /// default value when unknown).
        /// </summary>
        public DateTimeOffset LastModified => CreateDate ?? default(DateTimeOffset);
    }
}
