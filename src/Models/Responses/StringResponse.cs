/*
 * Response whose data field carries one plain string.
 */
namespace CallaTro.Models.Responses
{
    class StringResponse : Response
    {
        public string data { get; set; }
    }
}
