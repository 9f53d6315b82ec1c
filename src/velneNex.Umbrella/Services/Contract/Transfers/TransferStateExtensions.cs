/*
 * Treats any TransferState whose numeric value exceeds 500 as final.
 */
namespace velneNex.Umbrella.Services.Contract.Transfers
{
    public static class TransferStateExtensions
    {
        public static bool IsFinal(this TransferState state)
        {
            return (int) state > 500;
        }
    }
}
