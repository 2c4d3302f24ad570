/*
 * Turns JSON into a tree of Node objects and back into flat PersonUpdateTask lists, and prepares
 * package and person JSON for display. GetNodeTree builds a root and passes the parsed token to
 * GetChildren, which recurses through properties, arrays and values. GetNodeFromPersonUpdateTask
 * builds a single branch from a dotted path and reuses GetChildren for JSON values.
 * GetListPersonUpdateTask walks a tree the other way, joining names into paths and passing each
 * leaf value through ChangeValue. MakeJsonFromPackage and MakeJsonFromPersonsList serialize model
 * objects with Newtonsoft.Json, blank default dates and strip fields with JSONPath queries, the
 * first via GetPackageFormat.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Utils;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Norrivio.Xsb.Utils
{
	public static class JsonUtils
	{
		/// <summary>
		/// Holds the root built by the latest GetNodeTree call.
		/// </summary>
		private static Node _root;

		/// <summary>
		/// Метод преобразует json-строку в древовидную структуру.
		/// </summary>
		/// <param name="json">json-строка</param>
		/// <param name="insert_null">вставлять ли в стурктуру дерева узлы со значением null</param>
		/// <returns>корневой элемент древовидной структуры</returns>
		public static Node GetNodeTree(OperationType operationType, string json, bool insert_null = true)
		{
			// Builds a root with an empty name and lets GetChildren attach everything below it; a
			// top-level JSON value is stored on the root itself.
			Node node = null;

			// The root is also kept in a static field, so each call replaces it.
			node = new Node(null, operationType, "", TypeJson.Root);

			_root = node;

			// JSON text "null" yields a null token, which GetChildren rejects with an exception.
			object jsonObject = JsonConvert.DeserializeObject(json);

			GetChildren(operationType, (JToken)jsonObject, node, insert_null);

			return node;
		}

		/// <summary>
		/// Метод преобразует json-строку в древовидную структуру.
		/// </summary>
		/// <param name="obj">Маркер JSON</param>
		/// <param name="insert_null">Вставлять ли в структуру дерева узлы со значением null</param>
		/// <returns>Корневой элемент древовидной структуры</returns>
		public static Node GetNodeTree(OperationType operationType, object obj, bool insert_null = true)
		{
			// Same as the string overload, but takes an already parsed token. obj must be a JToken
			// or null; any other object fails the cast below with InvalidCastException.
			Node node = null;

			node = new Node(null, operationType, "", TypeJson.Root);

			_root = node;

			GetChildren(operationType, (JToken)obj, node, insert_null);

			return node;
		}

		/// <summary>
		/// От текущего json-объекта обходит рекурсивно все его дочерние потомки и для их значений создает узлы.
		/// </summary>
		/// <param name="jToken">json-объект</param>
		/// <param name="node">текущий узел дерева json-объекта</param>
		/// <param name="insert_null">вставлять ли в стурктуру дерева узлы со значением null</param>
		public static int GetChildren(
			OperationType operationType,
			JToken jToken,
			Node node,
			bool insert_null = true
		)
		{
			// node_1 is where the children of jToken are attached: the parent itself for an
			// object, a new named node for a property, and a new index node per element for an
			// array. Returns -1 only for a null JValue when insert_null is false, which tells the
			// caller to drop the node it passed in; every other token returns 0.
			Node node_1 = node;
			int index = 0;

			if (jToken != null)
			{
				if (jToken is JProperty)
				{
					TypeJson type = TypeJson.Property;

					// A property whose name is a non-negative integer, such as "2" in {"2":"x"},
					// is typed Index rather than Property.
					if (int.TryParse(((JProperty)jToken).Name, out int ind) && ind >= 0)
					{
						type = TypeJson.Index;
					}

					node_1 = new Node(node, operationType, ((JProperty)jToken).Name, type);

					node.ChildrenNodes.Add(node_1);
				}
				if (jToken is JValue)
				{
					// The value goes onto the node passed in, which is the property or
					// array-element node created one level up, and that node's type becomes Value.
					// A null JSON value is stored as an empty string.
					node.Value = ((JValue)jToken).Value?.ToString() ?? string.Empty;
					node.Type = TypeJson.Value;

					// The value is written before this check, but the caller then removes the
					// whole node.
					if (((JValue)jToken).Value == null && !insert_null)
					{
						return -1;
					}
				}

				foreach (var jChild in jToken.Children())
				{
					// Array elements are named by position; index keeps counting past dropped
					// nulls, so [1,null,3] with insert_null false leaves nodes "0" and "2".
					if (jToken is JArray)
					{
						node_1 = new Node(node, operationType, index.ToString(), TypeJson.Index);

						node.ChildrenNodes.Add(node_1);

						index++;
					}

					// For a property, node_1 is the property node, so a null value removes that
					// property from its parent.
					if (GetChildren(operationType, jChild, node_1, insert_null) == -1)
					{
						node.ChildrenNodes.Remove(node_1);
					}
				}

				jToken = jToken.Next;
			}
			else
			{
				throw new System.Exception("JToken don't must be null");
			}

			return 0;
		}

		/// <summary>
		/// Метод возвращает жсон-дерево для отображения на странице
		/// </summary>
		/// <param name="jToken"></param>
		/// <returns></returns>
		public static JToken GetPackageFormat(JToken jToken)
		{
			// Each query matches property values, so i.Parent is the JProperty and removing it
			// drops name and value together; ToList collects the matches before the tree is
			// changed. The token is edited in place and the same instance is returned.
			jToken.SelectTokens("$..Sections").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..ЛичныеДанныеДляОтображения").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..IsCompleted").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..IsEnabled").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..IsRequired").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..IsSelected").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..SectionNumber").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..KeyIndex").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..Category").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..IsDuplicate").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..CompareGroup").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..КС").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..Фильтр").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..DisplayName").ToList().ForEach(i => i.Parent?.Remove());
			// Removes any property whose name ends with the suffix, such as "АдресДляПечати";
			// array elements are not matched because their paths end with "]".
			jToken.SelectTokens("$..*").Where(x => x.Path.EndsWith("ДляПечати")).ToList()
					.ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..*").Where(x => x.Path.EndsWith("ДляОтчета")).ToList()
					.ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..*").Where(x => x.Path.EndsWith("БезАдреса")).ToList()
					.ForEach(i => i.Parent?.Remove());
			// Unlike the suffix tests, this matches any path with a segment beginning with
			// Категория, including names such as КатегорияЗемли.
			jToken.SelectTokens("$..*").Where(x => x.Path.Contains(".Категория")).ToList()
					.ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..ТипДохода").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..СведениеОДоходе").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..СодержаниеОбязательства").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..НаименованиеНедвижимогоИмуществаСПояснением").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..ОписаниеОператора").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..path").ToList().ForEach(i => i.Parent?.Remove());
			// reviews and compareResult are removed only when their value is JSON null.
			jToken.SelectTokens("$..reviews").Where(x => x.Type == JTokenType.Null).ToList()
					.ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..Id").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..Check").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..ОСКод").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..IdВерсии").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..ДатаКоррекции").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..LastSaveIdВерсии").ToList().ForEach(i => i.Parent?.Remove());
			jToken.SelectTokens("$..compareResult").Where(x => x.Type == JTokenType.Null).ToList()
					.ForEach(i => i.Parent?.Remove());
			return jToken;
		}

		public static List<string> ClearListReturn(List<string> listfull)
		{
			// Returns a new list without entries containing any substring below; the input is not
			// changed. A trailing space confines a match to a whole name, so ".Type " drops
			// "x.Type y" but keeps "x.TypeCode y"; patterns without a dot match anywhere.
			// ".Наименование " entries survive when they also contain "ЦенныеБумаги." or
			// "Приложения.".
			return listfull
				.Where(s => s.IndexOf(".Type ") < 0)
				.Where(s => s.IndexOf(".Id ") < 0)
				.Where(s => s.IndexOf(".guid ") < 0)
				.Where(s => s.IndexOf(".ЭлементПакетаId ") < 0)
				.Where(s => s.IndexOf(".compareResult ") < 0)
				.Where(s => s.IndexOf(".path ") < 0)
				.Where(s => s.IndexOf(".InitialOrder ") < 0)
				.Where(s => s.IndexOf(".Order ") < 0)
				.Where(s => s.IndexOf(".Фильтр ") < 0)
				.Where(s => s.IndexOf(".КС ") < 0)
				.Where(s => s.IndexOf(".IsDuplicate ") < 0)
				.Where(s => s.IndexOf(".ДляПечати ") < 0)
				.Where(s => s.IndexOf(".ПолныйАдрес ") < 0)
				.Where(s => s.IndexOf(".СуммарнаяДекларированнаяСтоимостьЦенныхБумаг ") < 0)
				.Where(s => s.IndexOf("ВидИногоДохода") < 0)
				.Where(s => s.IndexOf("ВидДохода") < 0)
				.Where(s => s.IndexOf("НаименованиеИмущества") < 0)
				.Where(s => s.IndexOf("ОснованиеПриобретения value=\"Идентификационный номер:") < 0)
				.Where(s => s.IndexOf("ОснованиеПриобретения value=\"Реквизиты записи:") < 0)
				.Where(s => s.IndexOf("ЦифровыеФинансовыеАктивы.ВидАктива") < 0)
				.Where(s => !(s.IndexOf("ЦифровыеИныеПрава") >= 0 && s.IndexOf(".ВидАктива") >= 0))
				.Where(s => !(s.IndexOf("ЦифровыеАктивы") >= 0 && s.IndexOf(".ВидАктива") >= 0))
				.Where(s => !(s.IndexOf("ЦифровыеУтилитарныеПрава") >= 0 && s.IndexOf(".ВидАктива") >= 0))
				.Where(s => !(s.IndexOf("ЦифроваяВалюта") >= 0 && s.IndexOf(".ВидАктива") >= 0))
				.Where(s => s.IndexOf(".Наименование ") < 0 || s.IndexOf("ЦенныеБумаги.") >= 0 || s.IndexOf("Приложения.") >= 0)
				.Where(s => s.IndexOf(".Приобретатель ") < 0)
				.Where(s => s.IndexOf(".СуммарнаяДекларированнаяСтоимостьЦенныхБумаг ") < 0)
				.Where(s => s.IndexOf("ДокументУдостоверяющийЛичность.Страна") < 0)
				.Where(s => s.IndexOf("ДокументУдостоверяющийЛичность.Примечание") < 0)
				.ToList();
		}

		/// <summary>
		/// По списку задач построить правильное дерево относительно пакета
		/// </summary>
		/// <param name="personUpdateTask"></param>
		public static Node GetNodeFromPersonUpdateTask(PersonUpdateTask personUpdateTask)
		{
			// Builds one branch: root, then (unless isPackagePath) a spravki node and a node named
			// by personIndex, then one node per dot-separated segment. Every node but the last
			// keeps CHANGE and TypePath.Middle.
			var root = new Node(null, OperationType.CHANGE, DravatroUtils.packetName, TypeJson.Root)
			{ TypePath = TypePath.Root };

			// Example: "А.Б[1].В" with isPackagePath false and personIndex 0 gives root → spravki
			// → "0" → "А" → "Б" → "1" → "В", with "В" marked End.
			string[] paths = personUpdateTask.path.Split('.');

			Node parentNode = root;

			if (!personUpdateTask.isPackagePath)
			{
				Node sprNode = new Node(parentNode, OperationType.CHANGE, DravatroUtils.spravkiName, TypeJson.Property)
				{ TypePath = TypePath.Middle };
				parentNode.ChildrenNodes.Add(sprNode);

				parentNode = sprNode;

				sprNode = new Node(parentNode, OperationType.CHANGE, personUpdateTask.personIndex.ToString(),
					TypeJson.Index)
				{ TypePath = TypePath.Middle };
				parentNode.ChildrenNodes.Add(sprNode);

				parentNode = sprNode;
			}

			for (var index = 0; index < paths.Length; index++)
			{
				var path = paths[index];

				var node = new Node(parentNode, OperationType.CHANGE, path, TypeJson.Property)
				{ TypePath = TypePath.Middle };
				parentNode.ChildrenNodes.Add(node);
				parentNode = node;

				// support arrays, I.E: ДанныеОПравообладании[1]
				Regex regex = new Regex(@"^(?<one>[A-Za-zА-Яа-я]+)\[(?<index>\d+)\]$");
				// Only a segment of Latin or Cyrillic letters followed by one bracketed number is
				// split: the node just added takes the bare name and an Index child for the number
				// goes below it, so later segments hang under the index.
				Match match = regex.Match(path);
				if (match.Success)
				{
					parentNode.Name = match.Groups["one"].Value;
					var index1 = match.Groups["index"].Value;
					node = new Node(parentNode, OperationType.CHANGE, index1, TypeJson.Index)
					{ TypePath = TypePath.Middle };
					parentNode.ChildrenNodes.Add(node);
					parentNode = node;
				}

				// The last segment, or its index node when bracketed, takes the task's operation
				// and TypePath.End.
				if (1 + index == paths.Length)
				{
					parentNode.Operation = personUpdateTask.operation;
					parentNode.TypePath = TypePath.End;

					if (personUpdateTask.operation == OperationType.ADD ||
						personUpdateTask.operation == OperationType.CHANGE)
					{
						if (personUpdateTask.value is JToken)
						{
							// A JToken value is expanded under the end node with nulls dropped; a
							// bare null JValue still leaves the end node with Value "" because the
							// -1 result is ignored here.
							GetChildren(personUpdateTask.operation, (JToken)personUpdateTask.value, parentNode, false);
						}
						else
						{
							// For a scalar the end node's parent also takes the operation; with a
							// bracketed last segment that is the named node above the index.
							// Operations other than ADD and CHANGE attach no value.
							parentNode.Parent.Operation = personUpdateTask.operation;

							parentNode.Value = personUpdateTask.value?.ToString() ?? "";
							parentNode.Type = TypeJson.Value;
						}
					}
				}
			}

			return root;
		}

		/// <summary>
		/// Рекурсивно получить список изменений для одного из списков
		/// </summary>
		/// <param name="node">current</param>
		/// <param name="path">path base</param>
		/// <param name="list">результирующий список</param>
		public static void GetListPersonUpdateTask(Node node, string path,
			ref List<PersonUpdateTask> list,
			OperationType operation, long personIndex = 0)
		{
			// The path grows with each name on the way down; an index name replaces the trailing
			// dot with brackets. Example: "А" (Property) → "0" (Index) → "Б" with Value "5",
			// called with path "", yields one task with path "А[0].Б" and value "4".
			if (node.Type == TypeJson.Index)
			{
				if (path.Length > 0 && path[path.Length - 1] == '.')
					path = path.Substring(0, path.Length - 1);
				path = path + "[" + node.Name + "]";
			}
			else
			{
				path += node.Name;
			}

			// Only leaves produce tasks; a node with children never emits its own Value, and a
			// leaf with a null Value is skipped. All tasks share the given operation and
			// personIndex.
			if (node.ChildrenNodes.Count > 0)
			{
				foreach (var nodeChild in node.ChildrenNodes)
					GetListPersonUpdateTask(nodeChild, path + ".", ref list, operation, personIndex);
			}
			else if (node.Value != null)
			{
				var personUpdateTask = new PersonUpdateTask();
				personUpdateTask.path = path;
				personUpdateTask.operation = operation;
				personUpdateTask.personIndex = personIndex;
				personUpdateTask.value = ChangeValue(node.Value);

				list.Add(personUpdateTask);
			}
		}

		/// <summary>
		/// Returns a changed value of the same kind; tests run in order and the check flag lets
		/// only the first match apply, so "Нет" made from "Да" is not flipped back. nodeValue must
		/// not be null, as Replace below would throw.
		/// </summary>
		internal static string ChangeValue(string nodeValue)
		{
			bool check = true;


			// Non-negative integers step toward zero, except zero which becomes one: "5" → "4",
			// "0" → "1". Leading zeros are lost: "007" → "6".
			if (check && uint.TryParse(nodeValue, out uint nodeValueUint))
			{
				check = false;
				if (nodeValueUint > 0)
					--nodeValueUint;
				else
					nodeValueUint++;
				nodeValue = nodeValueUint.ToString();
			}
			if (check && bool.TryParse(nodeValue, out bool nodeValueBool))
			{
				check = false;
				// bool.ToString gives "True" or "False", so "true" becomes "False".
				nodeValue = (!nodeValueBool).ToString();
			}
			if (check && (string.Equals("Да", nodeValue, StringComparison.OrdinalIgnoreCase)))
			{
				check = false;
				nodeValue = "Нет";
			}
			if (check && (string.Equals("Нет", nodeValue, StringComparison.OrdinalIgnoreCase)))
			{
				check = false;
				nodeValue = "Да";
			}

			// Commas become dots and spaces are removed before invariant parsing, so "1 234,5"
			// becomes 1233.5; negatives such as "-3" reach here and move up to -2. The result is
			// formatted with the current culture.
			if (check && decimal.TryParse(nodeValue.Replace(",", ".").Replace(" ", string.Empty), NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out decimal nodeValueDecimal))
			{
				if (nodeValueDecimal > 0)
					--nodeValueDecimal;
				else
					nodeValueDecimal++;
				check = false;
				nodeValue = nodeValueDecimal.ToString();
			}

			// Parsing and formatting use the current culture; a parsed date moves forward one day.
			if (check && DateTime.TryParse(nodeValue, out DateTime nodeValueDateTime))
			{
				check = false;
				nodeValue = nodeValueDateTime.AddDays(1).ToString();
			}
			// Text matching none of the kinds above gets " test" appended.
			if (check)
			{
				check = false;
				nodeValue += " test";
			}



			return nodeValue;
		}


		/// <summary>
		/// Сформировать json-form из объекта Пакет
		/// </summary>
		/// <param name="package"></param>
		/// <returns></returns>
		public static string MakeJsonFromPackage(Пакет package)
		{
			// Default DateTime values serialize as that text, so replacing it leaves an empty
			// string in their place; the JSON is then parsed back into a token tree for editing.
			object packageAsJson = JsonConvert.DeserializeObject(JsonConvert.SerializeObject(package, Newtonsoft.Json.Formatting.Indented).Replace("0001-01-01T00:00:00", ""));
			// When the first справка is filled in for oneself, its ЛичныеДанные token is replaced
			// with the ЛичныеДанныеЗаявителя token.
			if (package.Справки.Count > 0 && package.Справки[0].ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя)
			{
				((JToken)packageAsJson).SelectToken("Справки.[0].ТитульныйЛист.ЛичныеДанные")?.Replace(((JToken)packageAsJson).SelectToken("Справки.[0].ТитульныйЛист.ЛичныеДанныеЗаявителя"));
			}

			packageAsJson = GetPackageFormat((JToken)packageAsJson);
			return packageAsJson.ToString();
		}

		/// <summary>
		/// Сделать json-structure list of persons
		/// </summary>
		/// <param name="persons"></param>
		/// <returns></returns>
		public static string MakeJsonFromPersonsList(List<Справка> persons)
		{
			// A null list gives an empty string and an empty list gives "[]".
			string schema = "";

			if (persons == null)
				return schema;

			for (int i = 0; i < persons.Count; i++)
			{
				// A null ТитульныйЛист is skipped. Otherwise a missing ЛичныеДанные is filled
				// from the applicant's data, changing the given objects.
				if (persons[i].ТитульныйЛист != null && persons[i].ТитульныйЛист.ЛичныеДанные == null)
					persons[i].ТитульныйЛист.ЛичныеДанные = persons[i].ТитульныйЛист.ЛичныеДанныеЗаявителя;
			}

			schema = JsonConvert.SerializeObject(persons, Newtonsoft.Json.Formatting.Indented);
			schema = schema.Replace("0001-01-01T00:00:00", "");

			var tokenSchema = (JToken)JsonConvert.DeserializeObject(schema);

			// packageSolution is removed only when null; ЛичныеДанныеЗаявителя is removed
			// outright, after its data was copied into any empty ЛичныеДанные above.
			tokenSchema.SelectTokens("$..packageSolution").Where(x => x.Type == JTokenType.Null).ToList()
				.ForEach(i => i.Parent?.Remove());
			tokenSchema.SelectTokens("$..ЛичныеДанныеДляОтображения").ToList().ForEach(i => i.Parent?.Remove());
			tokenSchema.SelectTokens("$..ЛичныеДанныеЗаявителя").ToList().ForEach(i => i.Parent?.Remove());

			schema = tokenSchema.ToString();

			return schema;
		}
	}
}
