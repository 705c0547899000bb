/*
 * Plain data holders for a list of login servers, each with an IP string and a port that defaults
 * to 10001.
 */
using System.Collections.Generic;

namespace Lib
{
    namespace Data
    {
        public class LoginServerList
        {
            public List<IpConfig> servers;
        }

        public class IpConfig
        {
            public string ip = string.Empty;
            public int port = 10001;
        }
    }
}
