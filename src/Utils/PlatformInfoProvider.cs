using System.Management;
using GoogleAnalytics;

namespace CallaTro.Utils
{
    internal class PlatformInfoProvider : IPlatformInfoProvider
    {
        /// <summary>
        /// The processor's id from WMI; null where WMI lists no processor.
        /// </summary>
        public string getDeviceId()
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor"))
            {
                foreach (ManagementObject processor in searcher.Get())
                {
                    return (string)processor["ProcessorId"];
                }
            }
            return null;
        }
    }
}
