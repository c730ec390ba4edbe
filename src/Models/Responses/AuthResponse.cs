/*
 * Response whose data field carries the Auth token and credentials.
 */
namespace CallaTro.Models.Responses
{
    class AuthResponse : Response
    {
        public Auth data { get; set; }
    }
}
