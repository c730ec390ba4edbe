// Stand-in for TigerService. It starts no tunnel: connect reads the configuration that the app
// wrote, logs what OpenVPN would be given, and reports CONNECTED.
using System;
using System.IO;
using System.ServiceModel;
using System.Text;
using TigerService.Utils;

namespace TigerService
{
    /// <summary>
    /// A single instance serves every call, so the state and log persist between clients. connect
    /// only echoes the configuration's remote lines and checks that its ca and auth-user-pass files
    /// exist, then ends CONNECTED unless the file is unreadable.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class TigerService : ITigerService
    {
        private ConnectionState state = ConnectionState.DISCONNECTED;
        private StringBuilder log = new StringBuilder();

        public void connect(string openvpnPath, string configPath)
        {
            write("connect: OpenVPN at " + openvpnPath + ", configuration " + configPath);
            string[] lines;
            try
            {
                lines = File.ReadAllLines(configPath);
            }
            catch (Exception ex)
            {
                write("cannot read the configuration: " + ex.Message);
                state = ConnectionState.DISCONNECTED;
                return;
            }

            foreach (string line in lines)
            {
                string[] words = line.Trim().Split(new[] { ' ' }, 2);
                if (words[0] == "remote")
                {
                    write(line.Trim());
                }
                else if ((words[0] == "ca" || words[0] == "auth-user-pass") && words.Length == 2)
                {
                    // The app doubles each backslash of a quoted path, as OpenVPN reads it.
                    string path = words[1].Trim().Trim('"').Replace("\\\\", "\\");
                    write(words[0] + " " + path + (File.Exists(path) ? " exists" : " is missing"));
                }
            }

            state = ConnectionState.CONNECTED;
            write("CONNECTED (no tunnel started)");
        }

        public void disconnect()
        {
            state = ConnectionState.DISCONNECTED;
            write("DISCONNECTED");
        }

        public ConnectionState getVPNConnectionState()
        {
            return state;
        }

        public string getLog()
        {
            return log.ToString();
        }

        public void resetLog()
        {
            log.Clear();
        }

        private void write(string line)
        {
            Console.WriteLine(line);
            log.Append(DateTime.Now.ToString("s")).Append(' ').Append(line).Append("\r\n");
        }
    }
}
