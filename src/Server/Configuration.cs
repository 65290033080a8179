/*
 * Holds the server's timing and retry settings as static properties. A static constructor seeds
 * them with defaults, and Create overwrites them from an XML configuration section. Create handles
 * every setting the same way: it copies the current value into a local, passes that local by ref
 * to ConfigurationHelper.GetInteger under the property's own name, and writes the local back.
 * Because Create returns null, code that needs these settings reads the static properties, not the
 * section object.
 */
using System.Diagnostics;
using System.Xml;
using System.Reflection;
using System.Configuration;
using GEst.Common;

namespace ZENDATRA.Server
{
	[Obfuscation(Exclude = true, ApplyToMembers = false)]
	public class Configuration : IConfigurationSectionHandler
	{
        #region Trace Switches

        static readonly BooleanSwitch traceMessageService = BooleanSwitchHolder.Create("TraceMessageService", "Записывает в лог сообщения сервиса сообщений.", null, null);

        #endregion

        #region Constructor

        /// <summary>
        /// Runs once, before any static member is first used, so the defaults are in place before
        /// Create reads them. The timing values are in milliseconds: 3 * 1000 gives a 3000 ms poll
        /// interval. MessageTimeout and MessageServiceInterval get no value here, so they stay 0
        /// unless Create assigns them.
        /// </summary>
        static Configuration()
        {
            ServerPollInterval = 3 * 1000;
            ClientSendTimeout = 30 * 1000;
            ClientAcceptTimeout = 60 * 1000;
            ServerTotalTimeout = 180 * 1000;
            MessageTotalTimeout = 300 * 1000;
            ServerSendTimeout = 35 * 1000;
            ServerAcceptTimeout = 65 * 1000;
            StartConnectAttempt = 3;
            StartConnectTimeout = 5 * 1000;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each setter is public and static, so a value written here applies across the whole
        /// process.
        /// </summary>
        public static int ServerPollInterval { get; set; }
        public static int ClientSendTimeout { get; set; }
        public static int ClientAcceptTimeout { get; set; }
        public static int ServerTotalTimeout { get; set; }
        public static int ServerSendTimeout { get; set; }
        public static int ServerAcceptTimeout { get; set; }
        public static int MessageTotalTimeout { get; set; }
        /// <summary>
        /// Таймаут выполнения сообщения, в миллисекундах
        /// </summary>
        public static int MessageTimeout { get; set; }

        /// <summary>
        /// Интервал проверки сервиса сообщений, в миллисекундах
        /// </summary>
        public static int MessageServiceInterval { get; set; }
        /// <summary>
        /// Количество попыток соединения с сервером при старте
        /// </summary>
        public static int StartConnectAttempt { get; set; }

        /// <summary>
        /// Таймаут соединения с сервером при старте, в миллисекундах
        /// </summary>
        public static int StartConnectTimeout { get; set; }


        #endregion

        #region IConfigurationSectionHandler Members

        public object Create(object parent, object configContext, XmlNode section)
        {
            // GetInteger receives the current value through ref, so whatever it writes back
            // replaces the default. With no ServerPollInterval entry in the section, the property
            // keeps the 3000 it had before this call.
            int value = ServerPollInterval;
            ConfigurationHelper.GetInteger(section, "ServerPollInterval", ref value);
            ServerPollInterval = value;

            value = ClientSendTimeout;
            ConfigurationHelper.GetInteger(section, "ClientSendTimeout", ref value);
            ClientSendTimeout = value;

            value = ClientAcceptTimeout;
            ConfigurationHelper.GetInteger(section, "ClientAcceptTimeout", ref value);
            ClientAcceptTimeout = value;

            value = ServerTotalTimeout;
            ConfigurationHelper.GetInteger(section, "ServerTotalTimeout", ref value);
            ServerTotalTimeout = value;

            value = ServerSendTimeout;
            ConfigurationHelper.GetInteger(section, "ServerSendTimeout", ref value);
            ServerSendTimeout = value;

            value = ServerAcceptTimeout;
            ConfigurationHelper.GetInteger(section, "ServerAcceptTimeout", ref value);
            ServerAcceptTimeout = value;

            value = MessageTotalTimeout;
            ConfigurationHelper.GetInteger(section, "MessageTotalTimeout", ref value);
            MessageTotalTimeout = value;

            value = MessageTimeout;
            ConfigurationHelper.GetInteger(section, "MessageTimeout", ref value);
            MessageTimeout = value;

            value = MessageServiceInterval;
            ConfigurationHelper.GetInteger(section, "MessageServiceInterval", ref value);
            MessageServiceInterval = value;

            value = StartConnectAttempt;
            ConfigurationHelper.GetInteger(section, "StartConnectAttempt", ref value);
            StartConnectAttempt = value;

            value = StartConnectTimeout;
            ConfigurationHelper.GetInteger(section, "StartConnectTimeout", ref value);
            StartConnectTimeout = value;

            // The section object is null, so the results exist only in the static properties
            // above.
            return null;
        }

        #endregion
    }
}
