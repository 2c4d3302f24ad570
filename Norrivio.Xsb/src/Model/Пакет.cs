/*
 * Root container of the serialized package: it holds an identifier, a maximum id, version and
 * program strings and the list of Справка documents, and keeps those documents' title pages in
 * step. When the first Справка's title page has ЗаполняетсяНа.НаСебя, each Справка added later
 * copies its shared title-page fields. Later changes to those fields on the first one are pushed
 * to every Справка not marked НаСебя. It also stamps modification times, records per-document
 * hashes at save and keeps a hash of the reviews.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Xml.Serialization;
using Norrivio.Xsb.Utils;

namespace Norrivio.Xsb.Model;

/// <remarks />
[XmlRoot(Namespace = "", IsNullable = true)]
public class Пакет : EntityModel, IDisposable
{
    private Guid guidField;

    private long? maxIdField;

    private string версияField;

    private string программаField;

    private ObservableCollection<Справка> справкиField;

    /// <summary>
    /// Guards against subscribing to the first title page more than once; reset when a НаСебя
    /// Справка is removed.
    /// </summary>
    private bool _addOnPropertyChangedTitulOwner;

    /// <remarks />
    public Guid guid
    {
        get => guidField;
        set
        {
            guidField = value;
            RaisePropertyChanged(nameof(guid));
        }
    }

    /// <remarks />
    [XmlElement(IsNullable = true)]
    public long? MaxId
    {
        get => maxIdField;
        set
        {
            maxIdField = value;
            RaisePropertyChanged(nameof(MaxId));
        }
    }

    /// <remarks />
    public string Версия
    {
        get => версияField;
        set
        {
            версияField = value;
            RaisePropertyChanged(nameof(Версия));
        }
    }

    /// <remarks />
    public string Программа
    {
        get => программаField;
        set
        {
            программаField = value;
            RaisePropertyChanged(nameof(Программа));
        }
    }

    /// <remarks />
    public ObservableCollection<Справка> Справки
    {
        get => справкиField;
        set
        {
            справкиField = value;
            RaisePropertyChanged(nameof(Справки));
        }
    }

    /// <inheritdoc />
    public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
    {
        return visitor.Visit(this, arg);
    }

    /// <summary>
    /// Runtime-only state, excluded from XML output.
    /// </summary>
    [XmlIgnore]
    public string? ReviewsHash { get; set; }

    [XmlIgnore]
    public bool hasUnsavedDeclarations { get; set; }

    public Пакет()
    {
        справкиField = new ObservableCollection<Справка>();
        // Hooked in the constructor so title-page syncing covers items added to this initial
        // collection.
        справкиField.CollectionChanged += OnСправкиCollectionChanged;
    }


    public void UpdateModificationDateTime()
    {
        // Each document gets its modification time updated before the reviews hash is recomputed
        // from the whole package.
        foreach (var item in Справки) item.updateModificationDateTime(true);

        ReviewsHash = CalcReviewsHash();
    }

    public void UpdateLastSaveVersionIds()
    {
        hasUnsavedDeclarations = false;
        // Stores each document's current MD5 string as its last-saved version, giving a baseline
        // for later comparison with a fresh hash.
        foreach (var item in Справки) item.LastSaveIdВерсии = item.CalcMD5String();
        ReviewsHash = CalcReviewsHash();
    }

    public string? CalcReviewsHash()
    {
        var reviews = Utils.Utils.SavePacketToReviews(this);
        // Null when SavePacketToReviews returns null, otherwise the MD5 string of the reviews it
        // built.
        return reviews?.calcMd5String();
    }

    protected void OnСправкиCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Add)
        {
            // Example: adding the first Справка leaves Count at 1 and nothing happens. Adding a
            // second while the first is НаСебя gives Count 2, so the second copies the first's
            // fields and the subscription is made.
            if (справкиField?.Count > 1)
                if (справкиField[0].ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя)
                {
                    foreach (var add in e.NewItems!.OfType<Справка>())
                    {
                        // ЛичныеДанныеЗаявителя is assigned here only at add time; the change
                        // handler below does not forward it.
                        add.ТитульныйЛист.ЛичныеДанныеЗаявителя =
                            справкиField[0].ТитульныйЛист.ЛичныеДанныеЗаявителя;
                        add.ТитульныйЛист.ДатаПодписи = справкиField[0].ТитульныйЛист.ДатаПодписи;
                        add.ТитульныйЛист.ДатаОтчета = справкиField[0].ТитульныйЛист.ДатаОтчета;
                        add.ТитульныйЛист.ДостоверностьИПолнотуНастоящихСведенийПодтверждаю =
                            справкиField[0].ТитульныйЛист.ДостоверностьИПолнотуНастоящихСведенийПодтверждаю;
                        add.ТитульныйЛист.НаименованиеКадровогоПодразделения =
                            справкиField[0].ТитульныйЛист.НаименованиеКадровогоПодразделения;
                        add.ТитульныйЛист.ОснованиеПодачиСправки = справкиField[0].ТитульныйЛист.ОснованиеПодачиСправки;
                        add.ТитульныйЛист.ОтчетныйПериодКонец = справкиField[0].ТитульныйЛист.ОтчетныйПериодКонец;
                        add.ТитульныйЛист.ОтчетныйПериодНачало = справкиField[0].ТитульныйЛист.ОтчетныйПериодНачало;
                        add.ТитульныйЛист.ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют =
                            справкиField[0].ТитульныйЛист.ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют;
                    }

                    if (!_addOnPropertyChangedTitulOwner)
                    {
                        // Subscribes to the first Справка's title page so that
                        // OnPropertyChangedTitulOwner can forward its edits.
                        справкиField[0].ТитульныйЛист.PropertyChanged += OnPropertyChangedTitulOwner;
                        _addOnPropertyChangedTitulOwner = true;
                    }
                }
        }

        if (e.Action == NotifyCollectionChangedAction.Remove)
            foreach (var remove in e.OldItems!.OfType<Справка>())
                if (remove.ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСебя)
                {
                    // Removing any НаСебя Справка unsubscribes from that item's title page and
                    // clears the guard, so the next qualifying add subscribes again to whatever is
                    // then first.
                    remove.ТитульныйЛист.PropertyChanged -= OnPropertyChangedTitulOwner;
                    _addOnPropertyChangedTitulOwner = false;
                }
    }

    protected void OnPropertyChangedTitulOwner(object? sender, PropertyChangedEventArgs e)
    {
        // Sender is the first Справка's title page, the only one this handler is attached to here.
        var owner = (СекцияТитульныйЛист)sender!;
        // Documents marked НаСебя, including the owner while it is НаСебя, are skipped, so a
        // change is not written back to its source.
        foreach (var item in Справки)
            if (item.ТитульныйЛист.ЗаполняетсяНа != ЗаполняетсяНа.НаСебя)
                switch (e.PropertyName)
                {
                    // Only the eight listed property names are forwarded; other changes are
                    // ignored.
                    case nameof(СекцияТитульныйЛист.ДатаПодписи):
                        item.ТитульныйЛист.ДатаПодписи = owner.ДатаПодписи;
                        break;
                    case nameof(СекцияТитульныйЛист.ДатаОтчета):
                        item.ТитульныйЛист.ДатаОтчета = owner.ДатаОтчета;
                        break;
                    case nameof(СекцияТитульныйЛист.ДостоверностьИПолнотуНастоящихСведенийПодтверждаю):
                        item.ТитульныйЛист.ДостоверностьИПолнотуНастоящихСведенийПодтверждаю =
                            owner.ДостоверностьИПолнотуНастоящихСведенийПодтверждаю;
                        break;
                    case nameof(СекцияТитульныйЛист.НаименованиеКадровогоПодразделения):
                        item.ТитульныйЛист.НаименованиеКадровогоПодразделения = owner.НаименованиеКадровогоПодразделения;
                        break;
                    case nameof(СекцияТитульныйЛист.ОснованиеПодачиСправки):
                        item.ТитульныйЛист.ОснованиеПодачиСправки = owner.ОснованиеПодачиСправки;
                        break;
                    case nameof(СекцияТитульныйЛист.ОтчетныйПериодКонец):
                        item.ТитульныйЛист.ОтчетныйПериодКонец = owner.ОтчетныйПериодКонец;
                        break;
                    case nameof(СекцияТитульныйЛист.ОтчетныйПериодНачало):
                        item.ТитульныйЛист.ОтчетныйПериодНачало = owner.ОтчетныйПериодНачало;
                        break;
                    case nameof(СекцияТитульныйЛист
                        .ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют):
                        item.ТитульныйЛист.ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют =
                            owner.ПравовыеОснованияДляПредоставленияСведенийОРасходахОтсутствуют;
                        break;
                }
    }

    #region Implementation of IDisposable

    /// <inheritdoc />
    public void Dispose()
    {
        // Each Справка is disposed before the list is cleared; Clear raises a Reset notification,
        // which the collection handler does not act on.
        if (справкиField != null && справкиField.Count > 0)
        {
            foreach (var справка in справкиField) справка.Dispose();
            справкиField.Clear();
        }
    }

    #endregion
}
