using System;
using System.Collections.Specialized;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;
using System.Xml;

namespace Kolokolchik
{
    public static class UniParserGeneral
    {
        /// <summary>
        /// Файл активации (лежит в рабочей папке, как и sources.xml)
        /// </summary>
        const string activationFilename = "activation.key";
        /// <summary>
        /// Идентификатор процессора, определяется один раз
        /// </summary>
        static string cpuID = null;

        public static string CPUInfo()
        {
            //
            // определяем идентификатор процессора пользователя
            //
            if (cpuID != null)
                return cpuID;
            string id = "";
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor");
                foreach (ManagementObject processor in searcher.Get())
                {
                    id = processor["ProcessorId"].ToString();
                    break;
                }
            }
            catch (Exception)
            {
                // WMI недоступен (Mono его не реализует) - берем то, что среда знает о компьютере
                id = Environment.MachineName + "-" + Environment.ProcessorCount;
            }
            // идет в запрос без экранирования - оставляем только буквы, цифры и тире
            cpuID = Regex.Replace(id, "[^A-Za-z0-9-]", "");
            return cpuID;
        }

        public static bool IsActivationFilePresent()
        {
            return File.Exists(activationFilename);
        }

        public static OrderedDictionary loadXMLFile(OrderedDictionary settings, string fileName)
        {
            //
            // читаем значения ключей из файла настроек (каждый ключ - дочерний элемент корня)
            //
            if (!File.Exists(fileName))
                return null;
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(fileName);
            }
            catch (XmlException)
            {
                return null;
            }
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && settings.Contains(node.Name))
                    settings[node.Name] = node.InnerText;
            }
            return settings;
        }

        public static void saveXMLFile(OrderedDictionary settings, string fileName)
        {
            //
            // записываем ключи в файл настроек в том же формате
            //
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", null, null));
            XmlElement root = doc.CreateElement("Settings");
            doc.AppendChild(root);
            foreach (System.Collections.DictionaryEntry entry in settings)
            {
                XmlElement element = doc.CreateElement(entry.Key.ToString());
                element.InnerText = entry.Value.ToString();
                root.AppendChild(element);
            }
            doc.Save(fileName);
        }

        public static bool checkIfStringArrayHasEmptyElement(string[] array)
        {
            foreach (string element in array)
            {
                if (String.IsNullOrWhiteSpace(element))
                    return true;
            }
            return false;
        }
    }
}
