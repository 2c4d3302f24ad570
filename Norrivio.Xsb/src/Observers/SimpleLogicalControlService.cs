/*
 * Turns one compared pair of items into reminder remarks. It picks the rules for the current
 * section and item class, narrows them by item name when there is one, and skips rules whose
 * ClassDetails does not fit the item's type. It then decides whether each rule applies from the
 * reporting year, the person and the pair's equality. Each applicable rule's message is formatted
 * with person and item data and added to the solution. Nothing is produced when the comparison
 * concerns the current person.
 */
using Norrivio.Xsb.Providers;
using static Norrivio.Xsb.Providers.PackageComparer;
using System.Linq;

namespace Norrivio.Xsb.Observers
{
    /// <summary>
    /// Приложение анализа требующее простого набора данных без вложенности.
    /// </summary>
    public class SimpleLogicalControlService : BaseLogicalControlService
    {
        /// <summary>
        /// Replaced by ValidateAuthor on each MakeSolution call, and the replaced value is passed
        /// in on later calls.
        /// </summary>
        private string _author = "Результат сравнения справок";

        private string _type = "Напоминание";

        /// <summary>
        /// Фильтр правил по типу. Только simple
        /// </summary>
        public override string RuleTypeFilter { get; set; } = "simple";

        /// <summary>
        /// Файл правил проверок 
        /// </summary>
        public override string RuleFile { get; set; } = "SimpleRules";

        /// <summary>
        /// Генерация замечаний.
        /// </summary>
        public override void MakeSolution(CompareResultClass compareResult, ComparedPair<Model.EntityModel> comparedPair, CompareSolution solution)
        {
            // Without loaded rules no remarks are made.
            if (Rules == null) return;

            _author = ValidateAuthor(compareResult.Analyse, _author);

            // Person data is filled from the second result before any message is formatted.
            FillPersonData(compareResult.ResultPerson2);

            string comment = null;

            int sectionNumberInt = (int)compareResult.CurrentSection.SectionNumber;
            string itemClassName = compareResult.CurrentItemTypeName;
            // The tuple holds the type name, the item name and the root path, in that order.
            var typeData = GetTypeDetails(itemClassName, comparedPair.FirstItem, comparedPair.SecondItem);
            string typeName = typeData.Item1;
            string itemName = typeData.Item2;
            string rootPath = typeData.Item3;

            string sectionNumberString = sectionNumberInt.ToString();
            // A rule's SrcSectionId, when set, replaces SectionId in matching; e.g. section 3
            // matches SrcSectionId "3", or a null SrcSectionId with SectionId "3".
            var rules = Rules
                .Where(x => ((x.SrcSectionId == null && x.SectionId == sectionNumberString) || (x.SrcSectionId != null && x.SrcSectionId == sectionNumberString)) 
                    && x.ClassName == compareResult.CurrentItemTypeName);

            // The item-name filter applies only when the item has a name.
            if (!string.IsNullOrEmpty(itemName))
                rules = rules.Where(x => x.ItemName == itemName);

            if (rules == null) return;

            foreach (var ruleItem in rules)
            {
                comment = null;
                // Empty ClassDetails matches any type. "-" matches only when typeName is exactly
                // "", and any other value must equal typeName.
                if (!string.IsNullOrEmpty(ruleItem.ClassDetails))
                {
                    if (ruleItem.ClassDetails == "-" && typeName != "")
                        continue;
                    if (ruleItem.ClassDetails != "-" && ruleItem.ClassDetails != typeName)
                        continue;
                }

                // Remarks are generated only when the comparison is not about the current person.
                if (!compareResult.CurrentPerson)
                {
                    string msgFormat = ruleItem.Message;

                    // Уточнение для ПОДАЮЩЕГО (отчетный год совпадает)
                    bool isApplicable = false;
                    // In the same reporting year only the alternate messages can apply and
                    // EqualityType is ignored: MessageAlt for the same person with differing
                    // items, MessageAltOther for another person with equal items.
                    if (IsTheSameReportingYear())
                    {
                        if (TheSamePerson && !string.IsNullOrEmpty(ruleItem.MessageAlt) && !comparedPair.Equality)
                        {
                            isApplicable = true;
                            msgFormat = ruleItem.MessageAlt;
                        }
                        else if (!TheSamePerson && !string.IsNullOrEmpty(ruleItem.MessageAltOther) && comparedPair.Equality)
                        {
                            isApplicable = true;
                            msgFormat = ruleItem.MessageAltOther;
                        }
                    }
                    else if (ruleItem.EqualityType == "equal" && comparedPair.Equality)
                    {
                        isApplicable = true;
                    }
                    else if (ruleItem.EqualityType == "first_only" && comparedPair.FirstItem != null && comparedPair.SecondItem == null)
                    {
                        isApplicable = true;
                    }
                    else if (ruleItem.EqualityType == "second_only" && comparedPair.FirstItem == null && comparedPair.SecondItem != null)
                    {
                        isApplicable = true;
                    }

                    if (isApplicable)
                    {
                        // Text naming the rule's item id and name and its section, inserted into
                        // the message.
                        string parents = $"{ruleItem.ItemId}-{ruleItem.ItemName} раздела {ruleItem.SectionId}";
                        // Placeholders are {0} role, {1} Fio, {2} reporting year, {3} display name
                        // or item name, {4} parents, {5} root path and {6} rule Id.
                        if (comment == null)
                            comment = string.Format(msgFormat, PersonRole, Fio, ReportingYear, 
                                string.IsNullOrEmpty(ruleItem.ClassDisplayName) ? ruleItem.ItemName : ruleItem.ClassDisplayName, 
                                parents, rootPath, ruleItem.Id);

                        // Each applicable rule adds its own remark of type "Напоминание".
                        solution.AddSolution(_author, _type, comment, null);
                    }
                }
            }
        }
    }
}
