/*
 * Empty message type; receivers act on its type alone, since it carries no data.
 */
namespace CallaTro.Utils.Messages
{
    class LogoutMessage
    {
    }
}
