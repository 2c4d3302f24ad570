/*
 * Keeps the identity data of a Пакет and its Справка items consistent: Guids are filled or
 * regenerated for packages, persons and reviews, and each model node's string Id is a base-64
 * number drawn from the package's MaxId counter. Many routines walk a model tree with
 * ForEachVisitor and, some through reflection, act on nodes exposing an "Id" string or a "reviews"
 * collection. SaveEntityToReviews flattens reviews into one Рецензии list, tagging each with its
 * owner node's Id, and GetReviewsFromList uses that tag to hand them back to nodes on load.
 * ValidatePackageIds runs the Id steps in the order they need.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Norrivio.Xsb.UtilsImport.Collections;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Model.Visitors;

namespace Norrivio.Xsb.Utils;

public static class Utils
{
    #region Id управление

    // Guid
    public static Guid ValidateGuid(Guid? guid)
    {
        // A null or empty Guid is replaced by a fresh one and any other value is returned
        // unchanged, so the method never returns Guid.Empty.
        if (guid == null || guid.Value == Guid.Empty)
            return Guid.NewGuid();

        return guid.Value;
    }

    /// <summary>
    /// Regenerates the person's Guid when it is empty or forceChange is set; a null person is
    /// ignored.
    /// </summary>
    public static void ValidatePersonGuid(Справка? person, bool forceChange = false)
    {
        if (person == null)
            return;

        if (person.guid == Guid.Empty | forceChange)
        {
            person.guid = Guid.NewGuid();
        }
    }

    // Присоединяем Персону, проверяем Guid
    public static void ValidatePersonGuidOnJoin(Пакет package, Справка person)
    {
        // A person's Guid survives joining only if its title has both dates set, both equal the
        // dates of the package's first Справка, and the Guid is non-empty; otherwise it gets a new
        // Guid. When the package has no Справки, the package dates stay null, so a joined person
        // always gets a new Guid.
        if (package == null || person == null)
            return;

        DateTime? ДатаОтчетаПакета = null;
        DateTime? ОтчетныйПериодКонецПакета = null;

        if (package.Справки.Count > 0 && package.Справки[0].ТитульныйЛист != null)
        {
            ДатаОтчетаПакета = package.Справки[0].ТитульныйЛист.ДатаОтчета;
            ОтчетныйПериодКонецПакета = package.Справки[0].ТитульныйЛист.ОтчетныйПериодКонец;
        }

        if (person.ТитульныйЛист?.ДатаОтчета != null && person.ТитульныйЛист?.ОтчетныйПериодКонец != null &&
            ДатаОтчетаПакета == person.ТитульныйЛист?.ДатаОтчета &&
            ОтчетныйПериодКонецПакета == person.ТитульныйЛист?.ОтчетныйПериодКонец &&
            person.guid != Guid.Empty)
        {
            // Без изменений
        }
        else
        {
            person.guid = Guid.NewGuid();
        }
    }

    /// <summary>
    /// Writes targetDate into the title field named by targetFieldName and reports whether the
    /// stored value differed; the value is assigned even when equal. Any other field name leaves
    /// the title untouched and returns false.
    /// </summary>
    static bool ChangeTitleDate(СекцияТитульныйЛист title, DateTime targetDate, string targetFieldName)
    {
        if (title == null)
            return false;

        bool changed = false;

        switch (targetFieldName)
        {
            case "ДатаОтчета":
                changed = title.ДатаОтчета != targetDate;
                title.ДатаОтчета = targetDate;
                break;
            case "ОтчетныйПериодКонец":
                changed = title.ОтчетныйПериодКонец != targetDate;
                title.ОтчетныйПериодКонец = targetDate;
                break;
        }

        return changed;
    }

    // Изменение даты отчета в Титульном листе Персоны
    public static void ValidatePackageAndPersonGuidsOnDateChanged(Пакет package, int index,
        СекцияТитульныйЛист title, DateTime targetDate, string targetFieldName)
    {
        // Only a real change at index 0 triggers regeneration, and then forceChange gives the
        // package and every Справка in it new Guids; at other indices the date is written but no
        // Guid changes.
        if (package == null || title == null)
            return;

        if (ChangeTitleDate(title, targetDate, targetFieldName) && index == 0)
        {
            // Guid пакета тоже меняем
            ValidatePackageGuids(package, true);
        }
    }

    // Для пакета и персоны
    public static void ValidatePackageGuids(this Пакет package, bool forceChange = false)
    {
        // forceChange is passed down, so forcing renews the package Guid and the Guid of every
        // non-null Справка together; without it only empty Guids are filled.
        if (package.guid == Guid.Empty | forceChange)
        {
            package.guid = Guid.NewGuid();
        }

        foreach (var person in package.Справки)
        {
            ValidatePersonGuid(person, forceChange);
        }
    }

    // Только для персоны
    public static void ValidatePersonReviewGuids(Справка? person, bool forceChange = true)
    {
        // The person is passed as the visitor argument because the lambda casts arg back to
        // Справка to read its guid. Each review the visitor reaches under the person is stamped
        // with that guid when its value is empty or forceChange is true, which is the default.
        if (person == null)
            return;

        var visitor = new ForEachVisitor<object?, object?>(
            innerOp: (x, arg) =>
            {
                if (x.reviews != null)
                {
                    foreach (var review in x.reviews)
                    {
                        if (review.СправкаGuid == Guid.Empty | forceChange)
                        {
                            review.СправкаGuid = (arg as Справка)!.guid;
                        }
                    }
                }
            });

        person.Accept(visitor, person);
    }

    //проставление guid справки в рецензии для новых пакетов (чтобы было создано связывание)
    public static void ValidateReviewGuids(Пакет package, bool forceChange = true)
    {
        // Reviews attached directly to the package are cleared to Guid.Empty before the persons'
        // reviews are stamped; a package with no Справки returns before that, leaving its reviews
        // as they were.
        if (package?.Справки == null || package.Справки.Count == 0)
            return;

        if (package.reviews != null)
        {
            foreach (var review in package.reviews)
            {
                review.СправкаGuid = Guid.Empty;
            }
        }

        foreach (var person in package.Справки)
        {
            ValidatePersonReviewGuids(person, forceChange);
        }
    }

    /// <summary>
    /// Matches the tag written by SaveEntityToReviews: for a Пакет it picks reviews with a null or
    /// empty ЭлементПакетаId, for any other node those whose ЭлементПакетаId equals the node's Id.
    /// The result is a new list, so the source collection is not changed.
    /// </summary>
    public static List<Рецензия> GetReviewsFromList(ObservableCollection<Рецензия> reviewList, EntityModel entity)
    {
        string Id = entity.Id;

        if (entity is Пакет)
        {
            return reviewList.Where(r => string.IsNullOrEmpty(r.ЭлементПакетаId)).ToList();
        }
        else
        {
            return reviewList.Where(r => r.ЭлементПакетаId == Id).ToList();
        }
    }

    /// <summary>
    /// Only nodes whose runtime type has both a string Id property and a non-null reviews
    /// collection of type ObservableCollection&lt;Рецензия&gt; receive reviews. Matching reviews
    /// are appended to what the node already holds, and the result is true if any node got at least
    /// one review.
    /// </summary>
    public static bool LoadReviewsToEntityOld(Рецензии reviewsToCopy, EntityModel entity)
    {
        bool copied = false;
        var visitor = new ForEachVisitor<object?, object?>(
            innerOp: (EntityModel x, object? arg) =>
            {
                Type t = x.GetType();
                PropertyInfo? reviewsProperty = t.GetProperty("reviews", typeof(ObservableCollection<Рецензия>));
                if (t.GetProperty(IdFieldName, typeof(string)) != null &&
                    reviewsProperty != null)
                {
                    object? nodeReviewsPropertyObject = reviewsProperty.GetValue(x);
                    if (nodeReviewsPropertyObject != null)
                    {
                        ObservableCollection<Рецензия> nodeReviewsList = (ObservableCollection<Рецензия>)nodeReviewsPropertyObject;
                        List<Рецензия> rewiewList = GetReviewsFromList(reviewsToCopy.Список, x);

                        if (rewiewList.Count > 0 )
                        {
                            nodeReviewsList.AddRange(rewiewList);
                            copied = true;
                        }
                    }

                }
            });
        entity.Accept(visitor, null);

        return copied;
    }

    /// <summary>
    /// Sums, over the nodes the visitor reaches, how many reviews GetReviewsFromList would assign
    /// to each, so a review matching several nodes is counted once per node.
    /// </summary>
    public static int CheckReviewsFilled(Рецензии reviewsToCopy, EntityModel entity)
    {
        int linksCount = 0;
        var visitor = new ForEachVisitor<object?, object?>(
            innerOp: (EntityModel x, object? arg) =>
            {
                int reviewsCount = GetReviewsFromList(reviewsToCopy.Список, x).ToList().Count;
                linksCount += reviewsCount;
            });
        entity.Accept(visitor, null);

        return linksCount;
    }

    public static bool SaveEntityToReviewsOld(EntityModel entity, Рецензии copiedReviews)
    {
        bool copied = false;
        // The target list is emptied first, then every non-empty reviews collection found by
        // reflection is appended as is, without deduplication or Id tagging; returns true if
        // anything was appended.
        copiedReviews.Список.Clear();
        var visitor = new ForEachVisitor<object?, object?>(
            innerOp: (EntityModel x, object? arg) =>
            {
                PropertyInfo? property = x.GetType().GetProperty("reviews", typeof(ObservableCollection<Рецензия>));
                if (property != null)
                {
                    object? _propertyObject = property.GetValue(x);
                    if (_propertyObject != null)
                    {
                        ObservableCollection<Рецензия> reviews = (ObservableCollection<Рецензия>)_propertyObject;

                        if (reviews != null && reviews.Count > 0)
                        {
                            copiedReviews.Список.AddRange(reviews);
                            copied = true;
                        }
                    }

                }
            });
        entity.Accept(visitor, null);

        return copied;
    }

    /// <summary>
    /// Collects reviews from the whole tree into a new Рецензии, keeping the first review seen for
    /// each guid. A null entity yields an empty container, but a tree with no reviews yields null.
    /// </summary>
    public static Рецензии? SaveEntityToReviews(EntityModel entity)
    {
        ObservableCollection<Рецензия>? reviews;
        string Id;

        Рецензии? copiedReviews = new Рецензии();
        copiedReviews.Список = new ObservableCollection<Рецензия>();

        if (entity == null)
            return copiedReviews;

        var visitor = new ForEachVisitor<object?, object?>(
            innerOp: (EntityModel x, object? arg) =>
            {
                // reviews and Id are captured by every visitor call, so they are reset on each
                // node before use.
                reviews = null;
                Id = "";
                if (x.reviews != null)
                {
                    reviews = x.reviews;
                    Id = x.Id;
                }

                if ( reviews != null)
                {
                    foreach (var review in reviews)
                    {
                        if (copiedReviews.Список.Where(i => i.guid == review.guid).FirstOrDefault() == null)
                        {
                            // Kept reviews are changed in place: each is tagged with its owner
                            // node's Id, or null for a Пакет, so GetReviewsFromList can route it
                            // back on load, and an empty Комментарии collection becomes null. A
                            // guid seen again at a later node keeps the tag from its first owner.
                            review.ЭлементПакетаId = x is Пакет ? null : Id;

                            if (review.Комментарии?.Count == 0)
                                review.Комментарии = null;
                            
                            copiedReviews.Список.Add(review);
                        }
                    }
                }
            });

        entity.Accept(visitor, null);
        
        if ( copiedReviews.Список.Count == 0 )
            copiedReviews = null;

        return copiedReviews;
    }

    public static Рецензии? SavePacketToReviews(Пакет package)
    {
        Рецензии? copiedReviews = null;
        if (package != null)
        {
            // Stamps person Guids into the reviews first, so the flattened list carries each
            // review's СправкаGuid; a null package returns null.
            ValidateReviewGuids(package);
            copiedReviews = SaveEntityToReviews(package);
        }

        return copiedReviews;
    }

    public static bool CheckIfPreparePacketIsRequired(Пакет package)
    {
        //Если в пакете только одна справка, то можно обойтись и без подготовки списков - в этом случае в других полях будут подставлены данные из этой основной справки
        if (package.Справки.Count <= 1)
            return false;

        //если в не основной справке не заполнены личные данные заявителя - надо подготовить
        for (int i = 1; i < package.Справки.Count; i++)
        {
            // Only the Справки after the first are checked; the first one's personal data is not
            // examined.
            if (package.Справки[i].ТитульныйЛист.ЛичныеДанныеЗаявителя == null)
                return true;
        }

        return false;
    }

    public static bool IsSpouseExist(Пакет? packet_)
    {
        bool result = false;
        // True only when at least two Справки exist and the second one's ЗаполняетсяНа is
        // НаСупругаИлиСупругу; the first Справка is not examined.
        if (packet_.Справки.Count >= 2)
            result = packet_.Справки[1].ТитульныйЛист.ЗаполняетсяНа == ЗаполняетсяНа.НаСупругаИлиСупругу;

        return result;
    }

    /// <summary>
    /// IdGenerator
    /// </summary>
    private const string IdAlphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz-+";
    /// <summary>
    /// Name of the string property that reflection treats as a node's Id.
    /// </summary>
    private const string IdFieldName = "Id";

    /// <summary>
    /// The alphabet has 64 characters, so Ids are base-64 numbers whose digit value is a
    /// character's position: '0' is 0, 'A' is 10, 'a' is 36, '+' is 63.
    /// </summary>
    private static readonly int IdBase = IdAlphabet.Length;
    /// <summary>
    /// Reverse lookup from character to digit value, built once from the alphabet.
    /// </summary>
    private static readonly Dictionary<char, int> IdAlphabetDict =
        IdAlphabet.Select(s => (s, IdAlphabet.IndexOf(s))).ToDictionary(t => t.Item1, t => t.Item2);

    /// <summary>
    /// Reads the string most significant digit first: "1G" gives 1*64+16 = 80. Null, empty, any
    /// string containing a character outside the alphabet, and strings of zeros all give 0, which
    /// the callers treat as a missing Id.
    /// </summary>
    public static long? ToIntNodeId(string stringNodeId)
    {
        if (stringNodeId == null)
            return 0;

        long? intNodeId = 0;

        foreach (var c in stringNodeId)
        {
            if (!Utils.IdAlphabetDict.ContainsKey(c))
            {
                intNodeId = 0;
                break;
            }

            intNodeId = intNodeId * Utils.IdBase + Utils.IdAlphabetDict[c];
        }

        return intNodeId;
    }

    /// <summary>
    /// Inverse of ToIntNodeId, taking digits least significant first and prepending each: 80 gives
    /// remainder 16 ('G') and then 1 ('1'), so "1G". Zero or a negative value gives an empty
    /// string, null gives null.
    /// </summary>
    public static string? ToStringNodeId(long? intNodeId)
    {
        if (intNodeId == null)
            return null;

        string stringNodeId = "";
        long token = (long)intNodeId;

        while (token > 0)
        {
            int r = (int)(token % Utils.IdBase);

            token /= Utils.IdBase;

            stringNodeId = IdAlphabet[r] + stringNodeId;
        }

        return stringNodeId;
    }

    //Получить следующий Id приоритетным путем - через поле MaxId в объекте Пакет
    public static string GetNextId(this Пакет package)
    {
        string newId = "";
        // Locking on the package makes the read, increment and store of MaxId one step, so
        // concurrent GetNextId calls on one package get distinct Ids. A null MaxId starts the
        // sequence at 1; MaxId 79 gives 80, returned as "1G".
        lock (package)
        {
            long nextId = package.MaxId == null ? 1 : (long)package.MaxId + 1;

            newId = ToStringNodeId(nextId);
            package.MaxId = nextId;
        }

        return newId;
    }

    // Получить MaxId из существующих ItemId
    public static long GetNodeItemsMaxId(this EntityModel entity)
    {
        // Returns the largest decoded Id among nodes with a string Id property; a tree where every
        // Id decodes to 0, or with no Ids, gives 0.
        long itemsMaxId = 0;

        var visitor = new ForEachVisitor<object?, object?>(
            innerOp: (x, arg) =>
            {
                PropertyInfo? idProperty = x.GetType().GetProperty(IdFieldName, typeof(string));
                if (idProperty != null)
                {
                    object? o = idProperty.GetValue(x);
                    if (o != null)
                    {
                        long id = Utils.ToIntNodeId((string)o) ?? 0;
                        if (id > itemsMaxId)
                            itemsMaxId = id;
                    }
                }
            });
        entity.Accept(visitor, null);

        return itemsMaxId;
    }

    // Заполнение Id для пакета
    public static bool FillEmptyNodeItemsId(this Пакет package)
    {
        // Every node whose Id decodes to 0 (null, empty, invalid or all zeros) gets the next Id
        // from the package counter, while valid Ids are kept even if duplicated. Returns true if
        // any Id was assigned.
        bool filled = false;

        var visitor = new ForEachVisitor<object?, object?>(
            innerOp: (x, arg) =>
            {
                PropertyInfo? idProperty = x.GetType().GetProperty(IdFieldName, typeof(string));
                if (idProperty != null)
                {
                    long? intNodeId = Utils.ToIntNodeId((string)idProperty.GetValue(x));
                    if (intNodeId == 0)
                    {
                        string newId = package.GetNextId();
                        idProperty.SetValue(x, newId);

                        filled = true;
                    }
                }
            });
        package.Accept(visitor);

        return filled;
    }

    // Заполнение Id для конкретной справки
    public static bool FillEmptyNodeItemsId(this EntityModel entity, Пакет package, bool forceRewriteId = false)
    {
        // Works like the package overload but walks only the given entity while numbering from the
        // package's counter; forceRewriteId renumbers every node that has an Id property, valid or
        // not.
        bool filled = false;

        var visitor = new ForEachVisitor<object?, object?>(
            innerOp: (x, arg) =>
            {
                PropertyInfo? idProperty = x.GetType().GetProperty(IdFieldName, typeof(string));
                if (idProperty != null)
                {
                    string? stringNodeId = (string)idProperty.GetValue(x);
                    if (forceRewriteId || Utils.ToIntNodeId(stringNodeId) == 0)
                    {
                        string newId = package.GetNextId();
                        idProperty.SetValue(x, newId);

                        filled = true;
                    }
                }
            });
        entity.Accept(visitor);

        return filled;
    }

    // Доводка до уникальности
    public static bool DeduplicateNodeItemsId(this Пакет package)
    {
        // The first node reaching the visitor with a given Id keeps it; a later, different object
        // with the same Id gets a fresh Id from the counter, which is registered so it is checked
        // too. The same object reached twice is left alone because the comparison is by reference,
        // and nodes whose Id decodes to 0 are skipped.
        bool changed = false;

        Dictionary<string, object> idDictionary = new Dictionary<string, object>();
        var visitor = new ForEachVisitor<object?, object?>(
            innerOp: (x, arg) =>
            {
                PropertyInfo? idProperty = x.GetType().GetProperty(IdFieldName, typeof(string));
                if (idProperty != null)
                {
                    string? stringNodeId = (string)idProperty.GetValue(x);

                    if (Utils.ToIntNodeId(stringNodeId) != 0)
                    {
                        if (idDictionary.ContainsKey(stringNodeId))
                        {
                            // Не совпадение ключей и ссылок - меняем ключ
                            if (idDictionary[stringNodeId] != x)
                            {
                                // Получаем новый id
                                string newId = package.GetNextId();
                                idProperty.SetValue(x, newId);
                                idDictionary.Add(newId, x);

                                changed = true;
                            }
                        }
                        else
                        {
                            idDictionary.Add(stringNodeId, x);
                        }
                    }
                }
            });
        package.Accept(visitor);

        return changed;
    }

    // Доводка до уникальности
    public static bool DeduplicateNodeItemsId(this EntityModel entity, Пакет package)
    {
        // Same rules as the package overload, applied only to the nodes under entity, so
        // duplicates elsewhere in the package are not seen; new Ids still come from the package
        // counter.
        bool changed = false;

        Dictionary<string, object> idDictionary = new Dictionary<string, object>();
        var visitor = new ForEachVisitor<object?, object?>(
            innerOp: (x, arg) =>
            {
                PropertyInfo? idProperty = x.GetType().GetProperty(IdFieldName, typeof(string));
                if (idProperty != null)
                {
                    string? stringNodeId = (string)idProperty.GetValue(x);

                    if (Utils.ToIntNodeId(stringNodeId) != 0)
                    {
                        if (idDictionary.ContainsKey(stringNodeId))
                        {
                            // Не совпадение ключей и ссылок - меняем ключ
                            if (idDictionary[stringNodeId] != x)
                            {
                                // Получаем новый id
                                string newId = package.GetNextId();
                                idProperty.SetValue(x, newId);
                                idDictionary.Add(newId, x);

                                changed = true;
                            }
                        }
                        else
                        {
                            idDictionary.Add(stringNodeId, x);
                        }
                    }
                }
            });
        entity.Accept(visitor);

        return changed;
    }

    public static void ValidatePackageIds(this Пакет package)
    {
        // Для пакета и персоны
        package.ValidatePackageGuids();

        // Получим MaxId из существующих ItemId
        long itemsMaxId = package.GetNodeItemsMaxId();
        // MaxId is replaced by the largest existing Id, even if it was higher, so new Ids continue
        // right after it: with Ids "A" and "1F" (79) the next fill gets "1G" (80). Filling runs
        // before deduplication, and both draw from this one counter, so fresh Ids sit above all
        // decoded ones.
        if (itemsMaxId > 0)
        {
            package.MaxId = itemsMaxId;
        }

        // Заполнение ID для пакета
        package.FillEmptyNodeItemsId();

        // Доводка до уникальности
        package.DeduplicateNodeItemsId();
    }


    #endregion
}
