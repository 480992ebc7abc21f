/*
 * Root settings object whose logger settings serialize under the JSON key "Logger" and start from
 * a default LoggerConfiguration.
 */
using Newtonsoft.Json;

namespace ClientCoreEx.Configuration
{
    public class BaseConfiguration : NotifyPropertyChangedEx
    {
        private LoggerConfiguration loggerConfiguration = new LoggerConfiguration();
        [JsonProperty("Logger")]
        public LoggerConfiguration LoggerConfiguration { get => loggerConfiguration; set => SetProperty(ref loggerConfiguration, value); }
    }
}
