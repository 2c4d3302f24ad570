/*
 * Maps each section to an order key used to arrange sections by their fill order; unknown values
 * throw.
 */
namespace Norrivio.Xsb.Model;

/// <summary>
/// Порядок заполнения разделов
/// </summary>
public static class SectionNumberHelper
{
    public static int GetOrder(SectionNumbers section)
    {
        switch (section)
        {
            case SectionNumbers.AllSections:
                // AllSections gets -1 so it sorts ahead of every real section, including Title at
                // 0.
                return -1;
            case SectionNumbers.Title:
                return 0;
            case SectionNumbers.InfoOnIncome:
                return 10;
            case SectionNumbers.InfoOnExpenses:
                return 20;
            case SectionNumbers.RealEstate:
                return 31;
            case SectionNumbers.Vehicles:
                return 32;
            case SectionNumbers.Accounts:
                return 40;
            case SectionNumbers.Stocks:
                return 51;
            case SectionNumbers.Securities:
                return 52;
            case SectionNumbers.RealEstateInUse:
                return 61;
            case SectionNumbers.UrgentObligations:
                return 62;
            case SectionNumbers.RoyaltyFreeTransactions:
                return 70;
            case SectionNumbers.DigitalAssets:
                // The three digital sections slot between Vehicles (32) and Accounts (40) despite
                // coming later in the switch: sorting Accounts, DigitalCurrency, Vehicles by key
                // gives 32, 35, 40, that is Vehicles, DigitalCurrency, Accounts.
                return 33; //Цифровые финансовые активы
            case SectionNumbers.UtilityDigitalRights:
                return 34; //Цифровые права, включающие одновременно денежные требования, возможность осуществления прав по эмиссионным ценным бумагам
            case SectionNumbers.DigitalCurrency:
                return 35; //Цифровые валюты
            case SectionNumbers.Appendix:
                // Appendix is placed after all other sections.
                return 1000;
            default:
                // Any enum value not listed in this switch fails at runtime.
                throw new Exception("неизвестный раздел");
        }
    }
}
