/*
 * Formats a DateTime as a Russian long date: a two-digit day, the month name in genitive form from
 * MonthNameRU, the year and the suffix " г.". For example, day 5 of month 3 starts "05 марта".
 */
namespace Norrivio.Xsb.UtilsImport.Utils
{
	public static class DateTimeExt
	{
		public static string ToStringRULong(this System.DateTime date)
		{
			// 19 is only the starting capacity; the builder grows if needed.
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(19);
			stringBuilder.Append(date.Day.ToString("D2"));
			stringBuilder.Append(" ");
			stringBuilder.Append(MonthNameRU(date.Month));
			stringBuilder.Append(" ");
			stringBuilder.Append(date.Year);
			stringBuilder.Append(" г.");
			return stringBuilder.ToString();
		}

		internal static string MonthNameRU(int monthNum)
		{
			switch (monthNum)
			{
				case 1:
				{
					return "января";
				}
				case 2:
				{
					return "февраля";
				}
				case 3:
				{
					return "марта";
				}
				case 4:
				{
					return "апреля";
				}
				case 5:
				{
					return "мая";
				}
				case 6:
				{
					return "июня";
				}
				case 7:
				{
					return "июля";
				}
				case 8:
				{
					return "августа";
				}
				case 9:
				{
					return "сентября";
				}
				case 10:
				{
					return "октября";
				}
				case 11:
				{
					return "ноября";
				}
				case 12:
				{
					return "декабря";
				}
				// Unreachable from ToStringRULong, since DateTime.Month is always 1 to 12.
				default:
				{
					return null;
				}
			}
		}
	}
}
