using System;

namespace Common
{
    // 客户端启动配置
    public class ClientConfig
    {
        /// <summary>
        /// These fields have no defaults; unset strings are null and the port is 0.
        /// </summary>
        public String ServerIp;     // IP
        public Int32 ServerPort;    // Port
        public String Download_IP;  // 下载IP
        public String Download_Path;// 下载路径
    }
}
