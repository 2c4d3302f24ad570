/*
 * Produces package-level reminders when two packages of declarations are compared for the same
 * person, outside analysis mode. Only the rule with Id "П.1." is acted on. For it, CheckRuleP1
 * yields one message per child in the second package who has no same-name child in the first. Both
 * methods share person fields set by FillPersonData, so each call changes what later reads see.
 */
using System.Linq;
using System.Collections.Generic;

using Norrivio.Xsb.Model;
using Norrivio.Xsb.Providers;

namespace Norrivio.Xsb.Observers
{
    public class PackageLogicalControlService : BaseLogicalControlService
    {
        public override string RuleFile { get; set; } = "SimpleRules";

        public override string RuleTypeFilter { get; set; } = "package";

        private string _author = "Результат сравнения справок";
        private string _type = "Напоминание";

        /// <summary>
        /// Returns null when a package is missing, the second package has no declarations or the
        /// rule has no Message. Otherwise it returns a list, which may be empty.
        /// </summary>
        private List<string> CheckRuleP1(Пакет packet1, Пакет packet2, RuleItem targetRule)
        {
            var result = new List<string>();

            if (packet1 == null || packet2 == null)
                return null;

            if (packet2.Справки == null || packet2.Справки.Count == 0)
                return null;

            if (targetRule.Message == null)
                return null;

            // The reporting period end of the first package's first declaration is the reference
            // date for the age check.
            var firstSpravkaReportingPeriodEnd = packet1?.Справки?.FirstOrDefault()?.ТитульныйЛист?.ОтчетныйПериодКонец;

            foreach (Справка spravka2 in packet2.Справки)
            {
                bool impossibleComparison = false; // связано или нет

                FillPersonData(spravka2);

                // Skips declarations that are not a child's, and those where
                // IsDateReached(BirthDate, period end, 18, 0, 1) is true.
                if (!ChildFlag || IsDateReached(BirthDate, firstSpravkaReportingPeriodEnd, 18, 0, 1)) 
                    continue;

                if (packet1.Справки == null || packet1.Справки.Count == 0)
                    impossibleComparison = true;
                else
                {
                    impossibleComparison = true;
                    // Saved because FillPersonData below overwrites Fio for each first-package
                    // declaration.
                    string fio2 = Fio;
                    foreach (Справка spravka1 in packet1.Справки)
                    {
                        FillPersonData(spravka1);
                        // Matching is by name alone. If the second package has child A and the
                        // first has only child B, no match is found and a message is produced.
                        if (ChildFlag && fio2 == Fio)
                        {
                            impossibleComparison = false;
                            break;
                        }
                    }
                }

                if (impossibleComparison && !string.IsNullOrEmpty(targetRule.Message))
                {
                    // Restores the second-package person, since the inner loop left the fields on
                    // the last first-package declaration it read.
                    FillPersonData(spravka2);
                    
                    string resultSolution = MakePersonSolutionText(targetRule.Message, targetRule);

                    result.Add(resultSolution);
                }
            }


            return result;
        }

        public override void MakePackageSolution(CompareResultClass compareResult, CompareSolution solution)
        {
            if (this.Rules == null)
                return;

            if (!this.TheSamePerson || compareResult.CurrentPerson || compareResult.Analyse)
                return;

            _author = this.ValidateAuthor(compareResult.Analyse, _author);

            var rules = this.Rules;

            FillPersonData(compareResult.ResultPerson1);

            List<string> checkRuleResult = null;

            foreach (RuleItem rule in rules)
            {
                bool addSolution = false;

                // Бессмысленное сравнение
                if (rule.Id == "П.1.")
                {
                    // addSolution is reset for every rule, so a list from an earlier rule is never
                    // added again.
                    checkRuleResult = CheckRuleP1(compareResult.Package1, compareResult.Package2, rule);
                    addSolution = checkRuleResult != null && checkRuleResult.Count > 0;
                }

                if (addSolution)
                {
                    foreach (var item in checkRuleResult)
                    {
                        solution.AddSolution(this._author, this._type, item, rule.Id);
                    }
                }
            }
        }
    }
}
