/*
 * Tests the configuration and JSON helpers: writing the default configuration file beside the
 * entry assembly and reading it back, reading a hand-written file with comment lines, change
 * notification on a logger setting, and indented formatting. The second test writes a uniquely
 * named temporary file and deletes it before its last check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ClientCoreEx.Configuration;
using ClientCoreEx.JsonFile;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Libraries.Tests
{
    public class ClientCoreExTests
    {
        [Fact]
        public void DefaultConfigurationFileIsWrittenBesideTheEntryAssemblyAndReadBack()
        {
            var configuration = new BaseConfiguration();
            configuration.LoggerConfiguration.FileLoggerConfiguration.FileName = "app.log";
            configuration.LoggerConfiguration.FileLoggerConfiguration.RollingInterval = Serilog.RollingInterval.Hour;
            configuration.LoggerConfiguration.EmailLoggerConfiguration.ToEmail = "ops@mail.example";

            Assert.True(JsonFileEx<BaseConfiguration>.WriteLocationDefaultConfigurationFile(configuration));

            var path = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Configuration.json");
            var written = JObject.Parse(File.ReadAllText(path));
            // On disk the sections are named Logger, File and Email, not after the C# properties.
            Assert.Equal("app.log", (string)written["Logger"]["File"]["FileName"]);
            Assert.Equal("ops@mail.example", (string)written["Logger"]["Email"]["ToEmail"]);
            var read = JsonFileEx<BaseConfiguration>.ReadLocationDefaultConfigurationFile();
            Assert.Equal("app.log", read.LoggerConfiguration.FileLoggerConfiguration.FileName);
            Assert.Equal(Serilog.RollingInterval.Hour, read.LoggerConfiguration.FileLoggerConfiguration.RollingInterval);
            Assert.Equal("ops@mail.example", read.LoggerConfiguration.EmailLoggerConfiguration.ToEmail);
            // UserName is never set here, so this checks that a default from BaseConfiguration
            // survives the write and the read.
            Assert.Equal("logger", read.LoggerConfiguration.EmailLoggerConfiguration.NetworkCredential.UserName);
        }

        [Fact]
        public void ReadFileSkipsCommentLinesKeepsDefaultsAndReadsAMissingFileAsNull()
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
            // Two of the four lines are // comments, one of them indented inside the object, and
            // only FileName is given.
            File.WriteAllLines(path, new[] { "// settings", "{\"Logger\": {", "    // the file sink", "    \"File\": {\"FileName\": \"x.log\"}}}" });
            try
            {
                var read = JsonFileEx<BaseConfiguration>.ReadFile(path);
                Assert.Equal("x.log", read.LoggerConfiguration.FileLoggerConfiguration.FileName);
                // Settings absent from the file keep their defaults: RollingInterval stays Day and
                // the mail server keeps its built-in value.
                Assert.Equal(Serilog.RollingInterval.Day, read.LoggerConfiguration.FileLoggerConfiguration.RollingInterval);
                Assert.Equal("smtp.qq.com", read.LoggerConfiguration.EmailLoggerConfiguration.MailServer);
            }
            finally { File.Delete(path); }
            // Once the file is deleted, ReadFile gives null instead of throwing.
            Assert.Null(JsonFileEx<BaseConfiguration>.ReadFile(path));
        }

        [Fact]
        public void SetterRaisesPropertyChangedOnlyOnARealChange()
        {
            var file = new FileLoggerConfiguration();
            var names = new List<string>();
            file.PropertyChanged += (sender, e) => names.Add(e.PropertyName);
            file.FileName = "a.log";
            // Assigning the same value again raises nothing, and Day is already the default
            // interval, so only the first FileName change is recorded.
            file.FileName = "a.log";
            file.RollingInterval = Serilog.RollingInterval.Day;
            Assert.Equal(new[] { "FileName" }, names);
        }

        [Fact]
        public void FormatIndentsByFourSpacesAndLeavesNullTextUnchanged()
        {
            var nl = Environment.NewLine;
            // Each nesting level adds four spaces and lines are joined with Environment.NewLine,
            // so {"a":[1]} becomes five lines with 1 indented eight spaces.
            Assert.Equal("{" + nl + "    \"a\": [" + nl + "        1" + nl + "    ]" + nl + "}", JsonConvertEx.Format("{\"a\":[1]}"));
            Assert.Equal("null", JsonConvertEx.Format("null"));
        }
    }
}
