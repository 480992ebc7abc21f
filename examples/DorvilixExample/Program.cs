/*
 * Reads nine command-line arguments and runs one fixed sequence against a provider server. It
 * prints a provider token, then the store, the reply to uploading a menu file, that menu, the
 * reply to changing one item, and the menu again, with each reply indented for reading. Logging is
 * set up from the default configuration file before the first call and is flushed in finally on
 * every exit from the try. Any exception in the sequence prints its message and gives exit code 1.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ClientCoreEx.AccessToken;
using ClientCoreEx.Configuration;
using ClientCoreEx.JsonFile;
using ClientCoreEx.ProviderClient;
using Dorvilix.ProviderClient;
using Serilog;

namespace DorvilixExample
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            // Arguments past the ninth are ignored; with fewer than nine the run stops before any
            // configuration is read.
            if (args.Length < 9)
            {
                Console.Error.WriteLine("usage: DorvilixExample <tokenUrl> <clientId> <clientSecret> <baseUrl> <storeId> <menuFile> <menuType> <itemId> <itemChangeJson>");
                return 1;
            }
            var configuration = JsonFileEx<BaseConfiguration>.ReadLocationDefaultConfigurationFile();
            var fileLogger = configuration.LoggerConfiguration.FileLoggerConfiguration;
            Log.Logger = new Serilog.LoggerConfiguration().WriteTo.File(fileLogger.FileName, rollingInterval: fileLogger.RollingInterval).CreateLogger();
            try
            {
                Console.WriteLine("Token: " + await AccessToken.GetProviderToken(args[0], args[1], args[2], "client_credentials", "menus"));
                // The token above is only printed; the client is given just the base URL.
                IProviderClient<string> client = new DorvilixProviderClient { BaseUrl = args[3] };
                Console.WriteLine("Store:" + Environment.NewLine + JsonConvertEx.Format(await client.GetStoreAsync(args[4])));
                Console.WriteLine("Upload:" + Environment.NewLine + JsonConvertEx.Format(await client.UploadMenuAsync(args[4], File.ReadAllText(args[5]))));
                Console.WriteLine("Menu:" + Environment.NewLine + JsonConvertEx.Format(await client.GetMenusAsync(args[4], args[6])));
                Console.WriteLine("Updated item:" + Environment.NewLine + JsonConvertEx.Format(await client.UpdateMenuItemAsync(args[4], args[7], args[8])));
                Console.WriteLine("Menu after the change:" + Environment.NewLine + JsonConvertEx.Format(await client.GetMenusAsync(args[4], args[6])));
                return 0;
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception.Message);
                return 1;
            }
            finally
            {
                Log.CloseAndFlush();
            }
        }
    }
}
