/*
 * Turns one compared pair of declaration entries into reminder messages under the complexP2 rules.
 * MakeSolution loads person data and narrows the inherited Rules to those for the current section,
 * item class and, when known, item name. It then keeps the rules whose ClassDetails fits the
 * pair's type. Only a rule with EqualityType "first" and RuleItemId "2.4" can emit a message, and
 * it includes the area that GetRealEstateSquare reads from the first item.
 */
using System.Linq;

using Norrivio.Xsb.Model;
using Norrivio.Xsb.Providers;
using static Norrivio.Xsb.Providers.PackageComparer;

namespace Norrivio.Xsb.Observers
{
    public class ComplexP2LogicalControlService : BaseLogicalControlService
    {
        public override string RuleFile { get; set; } = "SimpleRules";

        public override string RuleTypeFilter { get; set; } = "complexP2";

        private string _author = "Результат сравнения справок";
        private string _type = "Напоминание";

        /// <summary>
        /// Yields a fixed fallback text unless the item is a Собственность whose Имущество is a
        /// НедвижимоеИмущество with a Площадь value, in which case that value's string form is
        /// returned. A null item also gives the fallback.
        /// </summary>
        private string GetRealEstateSquare(EntityModel firstItem)
        {
            string strRealEstateSquare = $"не указана";

            if (firstItem != null)
            {
                if (firstItem is Собственность && (firstItem as Собственность).Имущество is НедвижимоеИмущество objXes)
                {
                    if (objXes.Площадь != null)
                        strRealEstateSquare = $"{objXes.Площадь.Value}";
                }
            }

            return strRealEstateSquare;
        }

        public override void MakeSolution(CompareResultClass compareResult, ComparedPair<EntityModel> comparedPair, CompareSolution solution)
        {
            if (this.Rules == null)
                return;

            // Overwrites the field itself, so the validated author carries into later calls on the
            // same instance.
            _author = this.ValidateAuthor(compareResult.Analyse, _author);

            // Sets the shared person fields (PersonRole, Fio, years, dates) that the message
            // arguments below read.
            FillPersonData(compareResult.ResultPerson1);

            string res = null;
            int sectNumber = (int)compareResult.CurrentSection.SectionNumber;
            string currType = compareResult.CurrentItemTypeName;

            (string outputName, string nameInRule, string itemName) typeDetails = GetTypeDetails(currType, comparedPair.FirstItem, comparedPair.SecondItem);
            string typeName = typeDetails.outputName;
            string itemName = typeDetails.nameInRule;

            // A rule's SrcSectionId, when set, replaces its SectionId for matching. For example,
            // section 3 matches SectionId "3" only if SrcSectionId is null.
            string sectionNumberString = sectNumber.ToString();

            // 1. Ищем правила по текущей секции
            var rules = this.Rules.Where(x => (x.SrcSectionId == null && x.SectionId == sectionNumberString
                || x.SrcSectionId != null && x.SrcSectionId == sectionNumberString) && x.ClassName == compareResult.CurrentItemTypeName);

            // 2. Если имя сущности известно, то фильтруем правила по имени и nameInRule
            if (!string.IsNullOrEmpty(itemName))
            {
                rules = rules.Where(x => x.ItemName == itemName);
            }

            if (rules == null)
                return;

            foreach (var rule in rules)
            {
                res = null;
                // Empty ClassDetails matches any type, "-" matches only an empty type name, and
                // any other value must equal typeName exactly.
                if (string.IsNullOrEmpty(rule.ClassDetails) ||
                    rule.ClassDetails == "-" && typeName == "" ||
                    rule.ClassDetails != "-" && rule.ClassDetails == typeName)
                {
                    if (rule.EqualityType == "first" && comparedPair.FirstItem != null && rule.RuleItemId == "2.4")
                    {
                        var strRealEstateSquare = GetRealEstateSquare(comparedPair.FirstItem);

                        if (CheckAkm24(compareResult.ResultPerson1, compareResult.Package1, typeName) && rule.MessageAltAnalyse != null)
                        {
                            // Template indexes are 0 role, 1 name, 2 first year, 6 rule id, 7
                            // child role, 8 birth year, 11 area, 13 second year and 19 to 22
                            // report and sign dates. Blanks fill the other slots, and an index
                            // above 22 makes string.Format throw.
                            res = AddRuleIdSuffix(string.Format(rule.MessageAltAnalyse,
                                PersonRole, Fio, FirstReportingYear, "", "", "", rule.Id,
                                ChildRole, BirthYear, "", "", strRealEstateSquare, "", SecondReportingYear,
                                "", "", "", "", "", FirstReportDate, SecondReportDate, FirstSignDate, SecondSignDate), rule);
                            solution.AddSolution(this._author, this._type, res);
                        }
                    }
                }
            }
        }
    }
}
