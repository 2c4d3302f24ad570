/*
 * Builds declarations in code, runs CompareUtils.CreatePersonComparision on them and checks for
 * remark texts at package, collection and item level of the result. NewDeclaration fills the title
 * page for a year and role; MainDeclaration adds one income and the realty. The first test
 * compares a 2023 declaration with a 2022 one whose package also holds a child's declaration. The
 * second compares a declaration with itself in analyse mode. Texts reduces any compare result to
 * its remark texts.
 */
using System.Linq;
using Norrivio.Xsb.Model;
using Norrivio.Xsb.Providers;
using Norrivio.Xsb.Utils;
using Xunit;

namespace NorrivioXsb.Tests;

/// <summary>
/// Сравнение двух версий справки (2023 и 2022 годы) через CompareUtils.CreatePersonComparision:
/// замечания берутся из Properties/LogicalControl/SimpleRules.xml.
/// </summary>
public class LogicalControlTests
{
    private static Справка NewDeclaration(int year, ЗаполняетсяНа role, string name, DateTime birth)
    {
        // Surname and patronymic are fixed, so the child below is named "Иванов Пётр Иванович" in
        // the expected remark.
        var doc = new Паспорт { Фамилия = "Иванов", Имя = name, Отчество = "Иванович", ДатаРождения = birth, Пол = Пол.Мужской };
        var data = new ЛичныеДанные
        {
            ДокументУдостоверяющийЛичность = doc,
            Регистрация = new Адрес { Город = "Москва", Улица = "Тверская", Дом = "1", Квартира = "5" }
        };
        // The timestamp falls in the year after the reporting year, like the signing date.
        var s = new Справка { МеткаВремени = new DateTime(year + 1, 3, 1) };
        var t = s.ТитульныйЛист;
        t.ЗаполняетсяНа = role;
        t.ОтчетныйПериодНачало = new DateTime(year, 1, 1);
        t.ОтчетныйПериодКонец = new DateTime(year, 12, 31);
        t.ДатаОтчета = new DateTime(year, 12, 31);
        t.ДатаПодписи = new DateTime(year + 1, 3, 15);
        // The applicant's own data goes to ЛичныеДанныеЗаявителя; a spouse or child declaration
        // keeps it in ЛичныеДанные.
        if (role == ЗаполняетсяНа.НаСебя) t.ЛичныеДанныеЗаявителя = data;
        else t.ЛичныеДанные = data;
        return s;
    }

    /// <summary>
    /// Only "ЖилойДом" gets the name "Жилой дом"; any other kind is named "Квартира". The house
    /// number is the id, so each object has its own address.
    /// </summary>
    private static Собственность Realty(string id, НедвижимоеИмущество item, string kind, decimal area)
    {
        item.ВидНедвижимогоИмущества = kind;
        item.НаименованиеНедвижимогоИмущества = kind == "ЖилойДом" ? "Жилой дом" : "Квартира";
        item.Площадь = area;
        item.МестонахождениеИмущества = new Адрес { Город = "Москва", Улица = "Лесная", Дом = id };
        return new Собственность { Id = id, ВидСобственности = "Индивидуальная", Имущество = item };
    }

    /// <summary>Заявитель за год: доход 1 200 000, квартира и жилой дом; за 2022 год ещё одна квартира.</summary>
    private static Справка MainDeclaration(int year)
    {
        var s = NewDeclaration(year, ЗаполняетсяНа.НаСебя, "Иван", new DateTime(1980, 5, 10));
        s.Доходы.Add(new ДоходПоОсновномуМестуРаботы { Id = "10", ВеличинаДохода = 1200000m });
        s.Недвижимость.Add(Realty("20", new Квартира(), "Квартира", 54.3m));
        s.Недвижимость.Add(Realty("21", new ЖилойДом(), "ЖилойДом", 120m));
        // The third flat (id 22) makes the count 3 in 2022 and 2 in 2023, the drop the remark
        // below expects.
        if (year == 2022) s.Недвижимость.Add(Realty("22", new Квартира(), "Квартира", 38m));
        return s;
    }

    /// <summary>
    /// A result that is not a CompareSolution or has no data gives an empty list, so the asserts
    /// fail on a missing text instead of throwing.
    /// </summary>
    private static List<string> Texts(object compareResult) =>
        (compareResult as CompareSolution)?.data?.Select(x => x.text).ToList() ?? new List<string>();

    [Fact]
    public void PreviousYearComparison_GivesPackagePersonAndItemRemarks()
    {
        var current = MainDeclaration(2023);
        var previous = MainDeclaration(2022);
        var package1 = new Пакет();
        package1.Справки.Add(current);
        var package2 = new Пакет();
        package2.Справки.Add(previous);
        // The child's declaration exists only in the 2022 package, which is what the package
        // remark reports.
        package2.Справки.Add(NewDeclaration(2022, ЗаполняетсяНа.НаНесовершеннолетнегоРебенка, "Пётр", new DateTime(2015, 2, 1)));

        // result1 is the comparison of the current declaration against the previous; the second
        // value is not used.
        var (result1, _) = CompareUtils.CreatePersonComparision(current, previous, package1, package2);

        // package: ребёнок был в пакете за 2022 год, в текущем пакете его справки нет (П.1.)
        var package = ((result1.compareResult as CompareSolution)?.packageSolution as PackageSolution)?.compareResult;
        // Any null in the chain of casts leaves package null, and Texts then gives an empty list.
        Assert.Contains(Texts(package), x => x.StartsWith("В пакете справок за 2022 год представлялась справка на члена семьи: несовершеннолетний ребёнок (сын) Иванов Пётр Иванович, 2015 г.р."));

        // person: объектов недвижимости стало меньше (3.1.0.1.), перенесено в раздел недвижимости
        Assert.Contains(Texts(result1.НедвижимостьCollectionObj.compareResult),
            x => x.Contains("количество объектов недвижимого имущества уменьшилось с 3 (справка за 2022 год) до 2 (справка за 2023 год)"));

        // item: равный доход за два года (complexP1 1.1.1.)
        var income = result1.Доходы.Single();
        // The amount appears as 1200000, without group separators.
        Assert.Contains(Texts(income.compareResult), x => x.Contains("доход по основному месту работы за 2023 год (1200000 руб.) в точности совпадает с доходом за 2022 год"));

        // item: квартира только в справке за 2022 год (simple 3.1.1. и complexP1 3.1.3.)
        var gone = result1.Недвижимость.Single(x => x.Id == null && x.Имущество is Квартира);
        var goneTexts = Texts(gone.compareResult);
        Assert.Contains(goneTexts, x => x.Contains("квартира «") && x.Contains("была указана в справке за 2022 год, но отсутствует в сравниваемой справке"));
        Assert.Contains(goneTexts, x => x.Contains("указанная в справке за 2022 год, отсутствует в справке за 2023 год"));

        // item: жилой дом без земельного участка в пакете (complexP2 3.1.2.4.)
        var house = result1.Недвижимость.Single(x => x.Id == "21");
        // The house (id 21) has no land plot anywhere in the package.
        Assert.Contains(Texts(house.compareResult), x => x.Contains("указан жилой дом (дача) площадью 120 кв. м"));
    }

    [Fact]
    public void AnalyseMode_GivesAnalyseRemarks()
    {
        var current = MainDeclaration(2023);
        var package1 = new Пакет();
        package1.Справки.Add(current);

        // The same declaration and package are given as both sides, with analyse set.
        var (result1, _) = CompareUtils.CreatePersonComparision(current, current, package1, package1, analyse: true);

        // доход есть, счетов нет (4.0.2.); жилой дом без участка (3.1.2.1.4.)
        Assert.Contains(Texts(result1.СчетаCollectionObj.compareResult), x => x.Contains("не указан ни один счет в банке"));
        Assert.Contains(Texts(result1.НедвижимостьCollectionObj.compareResult), x => x.Contains("указан жилой дом площадью 120 кв. м"));
        // With identical sides, no remark about a decreased count may appear.
        Assert.DoesNotContain(Texts(result1.НедвижимостьCollectionObj.compareResult), x => x.Contains("уменьшилось"));
    }
}
