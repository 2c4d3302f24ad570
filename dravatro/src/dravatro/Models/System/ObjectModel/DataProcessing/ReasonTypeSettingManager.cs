/*
 * Reads reason-type settings from the named file through ReasonTypeSettingClassifier and copies
 * them into a two-level tree of ReasonTypeSettingEntityItem. Each top-level entry keeps only its
 * Id, with an empty Value and both flags false. Its children copy Id, Value, IsVisible and
 * IsRequired.
 */
using System.Collections.Generic;
using System.ObjectModel.DataProcessing;

namespace dravatro.Models.System.ObjectModel.DataProcessing;

using БК.МодельДанных.КлассификаторОснованиеПодачи;

public class ReasonTypeSettingManager
{
    public IEnumerable<ReasonTypeSettingEntityItem> GetInformation(string fileName = "ReasonTypeSettings.xml")
    {
        var result = new List<ReasonTypeSettingEntityItem>();
        var ReasonTypeSettingClassifier = new ReasonTypeSettingClassifier(fileName);
        foreach (var item in ReasonTypeSettingClassifier.Items)
        {
            var e = new ReasonTypeSettingEntityItem
            {
                Id = item.Id,
                Value = string.Empty,
                IsVisible = false,
                IsRequired = false,
                Items = new List<ReasonTypeSettingEntityItem>()
            };
            // An entry without children still gets an empty Items list, not null.
            if (item.Items.Count > 0)
            {
                foreach (var ri in item.Items)
                {
                    // Each child gets a new empty Items list, so nesting below the second level is
                    // not copied.
                    var newItem = new ReasonTypeSettingEntityItem
                    {
                        Id = ri.Id,
                        Value = ri.Value,
                        IsVisible = ri.IsVisible,
                        IsRequired = ri.IsRequired,
                        Items = new List<ReasonTypeSettingEntityItem>()
                    };
                    e.Items.Add(newItem);
                }
            }
            result.Add(e);
        }

        return result;
    }
}
