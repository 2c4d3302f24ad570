using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace dravatro.Models.Help
{
	public class ReferenceReader
	{
		/// <summary>
		/// Читает файл справочника системы.
		/// </summary>
		/// <param name="filePath">Путь к файлу справочника.</param>
		/// <param name="xpath">Строка XPath для доступа к данным.</param>
		public Dictionary<string, HelpItem> Read(string filePath, string xpath)
		{
			var xmlDoc = new XmlDocument();
			// Load file
			xmlDoc.Load(filePath);
			// Get items
			XmlNodeList? nl = xmlDoc.SelectNodes(xpath);
			if (nl == null)
			{
				throw new FileNotFoundException("Файл ресурсов подсказок не найден.", "Reference.xml");
			}
			var l = new Dictionary<string, HelpItem>();
			foreach (XmlNode xn in nl)
			{
				var key = xn.Attributes!["Id"]!.Value;

				var item = new HelpItem { 
					Id = key, 
					Title = xn.Attributes?["Title"] != null 
						? xn.Attributes?["Title"]?.Value.TrimIfNotNull()
						: null,
					Content = xn.InnerText.TrimEnd().TrimStart("\r\n".ToCharArray())
				};

				if(string.IsNullOrEmpty(item.Title)) {
					item.Title = _generageTitleFromKey(key);
				}
				l[key] = item;
			}
			return l;
		}
		
		private string _generageTitleFromKey(string key)
		{
			// recordFull -> record full
			// dic:noKon -> dic: no kon
			var title = key;
			for(int i=1; i < title.Length; i++)
			{
				char c = title[i];
				if(c == ':') {
					title = title.Insert(++i, " ");
					continue;
				}
				
				if(!char.IsUpper(c))
				{
					continue;
				}
				// Symbol is big
				char ucase = char.ToLower(c);
				// Delete current symbol
				title = title.Remove(i, 1);
				// Insert low case symbol
				title = title.Insert(i, ucase.ToString());
				// Insert space
				title = title.Insert(i, " ");
			}
			title = title.Replace(":  ", ": ");
			return title.Trim();
		}
	}
}
