namespace CallaTro.Utils.Messages
{
    /// <summary>
    /// The service answered 402 Payment Required.
    /// </summary>
    class Error402
    {
    }
}
