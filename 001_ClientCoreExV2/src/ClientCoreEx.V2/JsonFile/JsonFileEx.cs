/*
 * Reads and writes objects of type T as JSON files, either at a given path or next to the entry
 * assembly. The location methods build the path from the executable's directory and delegate to
 * ReadFile or WriteFile. The default variants use Configuration.json as the file name.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;

namespace ClientCoreEx.JsonFile
{
    public class JsonFileEx<T>
    {
        #region Static Method
        public static readonly string DEFAULT_CONFIGURATION_FILENAME = "Configuration.json";

        /// <summary> 取得JSON檔案中的設定資料 </summary>
        /// <param name="fileFullPath">JSON檔名路徑</param>
        public static T ReadFile(string fileFullPath)
        {
            string jsonString = string.Empty;

            // A missing file leaves jsonString empty, so empty text goes to the deserializer
            // instead of raising a file error; lines whose trimmed text starts with "//" are
            // dropped, but a trailing comment on a data line is kept.
            if (File.Exists(fileFullPath))
            {
                // 讀取設定檔
                string[] strAllLines = File.ReadAllLines(fileFullPath);

                // 去除註解並合併字串
                foreach (string strLine in strAllLines)
                    if (!(strLine.Trim().StartsWith("//")))
                        jsonString += strLine.Replace(Environment.NewLine, "");
            }

            // JSON轉換物件
            return JsonConvert.DeserializeObject<T>(jsonString);
        }

        /// <summary> 將資料寫入JSON檔案 </summary>
        /// <param name="serializeObject">JSON格式</param>
        /// <param name="fileFullPath">ＪＳＯＮ檔案名稱路徑</param>
        public static bool WriteFile(T serializeObject, string fileFullPath)
        {
            // 物件轉換JSON
            string stringJSON = JsonConvert.SerializeObject(serializeObject);

            // The false argument overwrites any existing file, and the JSON is written unindented
            // on a single line.
            using (StreamWriter streamWriter = new StreamWriter(fileFullPath, false, Encoding.UTF8))
            {
                streamWriter.Write(stringJSON);
            }

            // Returns true whenever it returns at all; write failures surface as exceptions.
            return true;
        }

        /// <summary> 讀取組態檔 </summary>
        public static T ReadLocationFile(string fileName)
        {
            // Leading slashes are trimmed so Path.Combine keeps the directory instead of treating
            // the name as rooted, so "/Configuration.json" becomes Configuration.json beside the
            // executable; null gives the directory itself.
            string strSettingFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), (fileName ?? string.Empty).TrimStart('\\', '/'));
            return ReadFile(strSettingFilePath);
        }

        /// <summary> 讀取預設設定檔 </summary>
        public static T ReadLocationDefaultConfigurationFile()
        {
            return ReadLocationFile(DEFAULT_CONFIGURATION_FILENAME);
        }

        /// <summary> 寫入組態檔 </summary>
        public static bool WriteLocationFile(T args, string fileName)
        {
            string strSettingFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), (fileName ?? string.Empty).TrimStart('\\', '/'));
            return WriteFile(args, strSettingFilePath);
        }

        /// <summary> 寫入組態檔 </summary>
        public static bool WriteLocationDefaultConfigurationFile(T args)
        {
            return WriteLocationFile(args, DEFAULT_CONFIGURATION_FILENAME);
        }
        #endregion
    }
}
