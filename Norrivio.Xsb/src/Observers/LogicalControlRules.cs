/*
 * Holds the logic-control rule table: LogicalControlRules wraps a list of RuleItem records. Each
 * record is a flat set of public string fields that the observer services filter on and use as
 * message templates.
 */
using System.Collections.Generic;

namespace Norrivio.Xsb.Observers
{
    public class LogicalControlRules
    {
        public List<RuleItem> Rules;

        /// <summary>
        /// Leaves Rules null until it is assigned.
        /// </summary>
        public LogicalControlRules()
        {
        }

        /// <summary>
        /// Stores the passed list itself, so later changes to that list show through Rules.
        /// </summary>
        public LogicalControlRules(List<RuleItem> rules)
        {
            this.Rules = rules;
        }
    }

    public class RuleItem
    {
        public string Id;
        public string RuleType;
        public string SectionId;
        public string SectionName;
        /// <summary>
        /// When set, this is matched against the section number in place of SectionId.
        /// </summary>
        public string SrcSectionId;
        public string SubSectionId;
        public string SubSectionName;
        public string ItemId;
        public string ItemName;
        public string ClassName;
        /// <summary>
        /// Empty or null matches any type detail, "-" matches only an empty one, and anything else
        /// must match exactly.
        /// </summary>
        public string ClassDetails;
        public string ClassDisplayName;
        /// <summary>
        /// The complexP2 service acts only on "first", and only together with RuleItemId "2.4".
        /// </summary>
        public string EqualityType;
        /// <summary>
        /// Template used by the package rule П.1.; a null or empty Message produces no output
        /// there.
        /// </summary>
        public string Message;
        public string MessageAlt; //  Сообщение для self, person (был изменен состав семьи)
        public string MessageAltOther; // Сообщение для person (перестал быть занят в декларируемом году)
        public string MessageAltAnalyse; //  Сообщение для режима "контроль"
        public string ActivityFlag;
        public string ShowRuleNumber;
        public string RuleItemId;

        public RuleItem()
        {
        }

        /// <summary>
        /// Parameter order differs from field order: subSectionId and subSectionName come before
        /// srcSectionId, so positional callers must follow this list.
        /// </summary>
        public RuleItem(string id, string ruleType, string sectionId, string sectionName, string subSectionId, string subSectionName,
            string srcSectionId, string itemId, string itemName, string className, string classDetails, string classDisplayName,
            string equalityType, string message, string messageAlt, string messageAltOther, string messageAltAnalyse,
            string activityFlag, string showRuleNumber, string ruleItemId)
        {
           this.Id = id;
           this.RuleType = ruleType;
           this.SectionId = sectionId;
           this.SectionName = sectionName;
           this.SubSectionId = subSectionId;
           this.SubSectionName = subSectionName;
           this.SrcSectionId = srcSectionId;
           this.ItemId = itemId;
           this.ItemName = itemName;
           this.ClassName = className;
           this.ClassDetails = classDetails;
           this.ClassDisplayName = classDisplayName;
           this.EqualityType = equalityType;
           this.Message = message;
           this.MessageAlt = messageAlt;
           this.MessageAltOther = messageAltOther;
           this.MessageAltAnalyse = messageAltAnalyse;
           this.ActivityFlag = activityFlag;
           this.ShowRuleNumber = showRuleNumber;
           this.RuleItemId = ruleItemId;
        }
    }
}
