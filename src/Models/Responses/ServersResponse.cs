/*
 * Response whose data field carries a list of Server entries.
 */
using System.Collections.Generic;
namespace CallaTro.Models.Responses
{
    class ServersResponse : Response
    {
        public List<Server> data { get; set; }
    }
}
