/*
 * Wraps a Steam AccountID_t as the platform layer's IAccountId; ToString gives the account number
 * in decimal.
 */
namespace Obvovo.UnivarsalPlatform.Steam.Utilities
{
    public struct SteamAccountId : IAccountId
    {
        public Steamworks.AccountID_t AccountId { get; }

        public SteamAccountId(Steamworks.AccountID_t parAccountId)
        {
            AccountId = parAccountId;
        }

        public override string ToString()
        {
            return AccountId.m_AccountID.ToString();
        }
    }
}
