/*
 * Response whose data field carries the certificate as one string.
 */
namespace CallaTro.Models.Responses
{
    class CertificateResponse : Response
    {
        public string data { get; set; }
    }
}
