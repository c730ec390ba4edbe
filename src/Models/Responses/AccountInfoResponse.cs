/*
 * Response whose data field carries a single AccountInfo object.
 */
namespace CallaTro.Models.Responses
{
    class AccountInfoResponse : Response
    {
        public AccountInfo data { get; set; }
    }
}
