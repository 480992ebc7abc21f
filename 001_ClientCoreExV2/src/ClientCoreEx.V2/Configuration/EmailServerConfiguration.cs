/*
 * Settings objects for the logger: LoggerConfiguration holds an email section and a file section.
 * Every field is stored through SetProperty, so assigning a different value raises
 * PropertyChanged. Each object starts from built-in defaults, so a freshly constructed tree is
 * complete before any JSON is applied.
 */
namespace ClientCoreEx.Configuration
{
    /// <summary>
    /// User name and password pair for the mail server, both kept as plain strings.
    /// </summary>
    public class NetworkCredentialConfiguration : NotifyPropertyChangedEx
    {
        private string userName;
        private string secureStringOrPassword;
        public NetworkCredentialConfiguration()
        {
        }
        public NetworkCredentialConfiguration(string userName, string secureStringOrPassword)
        {
            UserName = userName; SecureStringOrPassword = secureStringOrPassword;
        }

        public string UserName { get => userName; set => SetProperty(ref userName, value); }
        public string SecureStringOrPassword { get => secureStringOrPassword; set => SetProperty(ref secureStringOrPassword, value); }
    }

    /// <summary>
    /// Sender, recipient, server, credentials and subject for mailing log output, each starting
    /// with a default value.
    /// </summary>
    public class EmailLoggerConfiguration : NotifyPropertyChangedEx
    {
        private string fromEmail = "logger@mail.example";
        private string toEmail = "admin@mail.example";
        private string mailServer = "smtp.qq.com";
        private NetworkCredentialConfiguration networkCredential = new NetworkCredentialConfiguration("logger", "YOUR_SMTP_PASSWORD");
        private string mailSubject = "应用程序日志";

        public EmailLoggerConfiguration()
        {
        }

        /// <summary>
        /// Sets each field through its property, but writes the credentials into the existing
        /// NetworkCredential object rather than replacing it, so that object's own PropertyChanged
        /// is what fires for them.
        /// </summary>
        public EmailLoggerConfiguration(string fromEmail, string toEmail, string mailServer, string userName, string secureStringOrPassword, string mailSubject)
        {
            FromEmail = fromEmail;
            ToEmail = toEmail;
            MailServer = mailServer;
            NetworkCredential.UserName = userName;
            NetworkCredential.SecureStringOrPassword = secureStringOrPassword;
            MailSubject = mailSubject;
        }

        public string FromEmail { get => fromEmail; set => SetProperty(ref fromEmail, value); }

        public string ToEmail { get => toEmail; set => SetProperty(ref toEmail, value); }

        public string MailServer { get => mailServer; set => SetProperty(ref mailServer, value); }

        public NetworkCredentialConfiguration NetworkCredential { get => networkCredential; set => SetProperty(ref networkCredential, value); }

        public string MailSubject { get => mailSubject; set => SetProperty(ref mailSubject, value); }
    }

    public class FileLoggerConfiguration : NotifyPropertyChangedEx
    {
        private string fileName = "Logs.txt";
        /// <summary>
        /// Serilog's rolling interval for the log file, defaulting to one file per day.
        /// </summary>
        private Serilog.RollingInterval rollingInterval = Serilog.RollingInterval.Day;
        public FileLoggerConfiguration()
        {
        }

        public string FileName { get => fileName; set => SetProperty(ref fileName, value); }

        public Serilog.RollingInterval RollingInterval { get => rollingInterval; set => SetProperty(ref rollingInterval, value); }
    }

    /// <summary>
    /// Groups the email and file sections; the JsonProperty names make them appear as "Email" and
    /// "File" inside the serialized Logger section.
    /// </summary>
    public class LoggerConfiguration : NotifyPropertyChangedEx
    {
        private EmailLoggerConfiguration emailLoggerConfiguration = new EmailLoggerConfiguration();
        private FileLoggerConfiguration fileLoggerConfiguration = new FileLoggerConfiguration();
        public LoggerConfiguration()
        {
        }
        [Newtonsoft.Json.JsonProperty("Email")]
        public EmailLoggerConfiguration EmailLoggerConfiguration { get => emailLoggerConfiguration; set => SetProperty(ref emailLoggerConfiguration, value); }
        [Newtonsoft.Json.JsonProperty("File")]
        public FileLoggerConfiguration FileLoggerConfiguration { get => fileLoggerConfiguration; set => SetProperty(ref fileLoggerConfiguration, value); }
    }
}
