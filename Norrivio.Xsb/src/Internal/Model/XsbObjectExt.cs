/*
 * Extension methods that turn the string Value of an XsbObject into typed values. After a
 * successful conversion they call SetAction, which overwrites an existing "operation" attribute of
 * an XsbEntity with "100". If parsing fails, the bool, Guid and uint conversions return the type's
 * default and leave the attribute alone. The DateTime and decimal conversions wrap parse failures
 * in XsbParserException, naming the field. The enum conversion marks the attribute before it
 * parses.
 */
using Norrivio.Xsb.Model;
namespace Norrivio.Xsb.Internal.Model
{
	public static class XsbObjectExt
	{
		/// <summary>
		/// Accepts "true"/"false" in any case, then "Да"/"Нет" ignoring case; anything else,
		/// including null, returns false without calling SetAction.
		/// </summary>
		public static bool ConvertToBool(this XsbObject entity)
		{
			if (bool.TryParse(entity.Value, out bool result))
			{
				SetAction(entity);
				return result;
			}

			if (string.Equals("Да", entity.Value, System.StringComparison.OrdinalIgnoreCase))
			{
				SetAction(entity);
				return true;
			}

			if (string.Equals("Нет", entity.Value, System.StringComparison.OrdinalIgnoreCase))
			{
				SetAction(entity);
				return false;
			}

			return result;
		}

		public static System.DateTime ConvertToDateTime(this XsbObject entity)
		{
			try
			{
				System.DateTime result = System.DateTime.MinValue;
				// A null or empty Value yields DateTime.MinValue and still calls SetAction; other
				// text is parsed with the current culture.
				if (!string.IsNullOrEmpty(entity.Value))
				{
					result = System.DateTime.Parse(entity.Value);
				}
				SetAction(entity);
				return result;
			}
			catch (System.Exception ex)
			{
				throw new XsbParserException(System.String.Concat("Ошибка конвертации DateTime поля ", entity.Name), ex);
			}
		}
		public static decimal ConvertToDecimal(this XsbObject entity)
		{
			try
			{
				decimal result = 0;
				if (!string.IsNullOrEmpty(entity.Value))
				{
					// Commas become dots and spaces are removed before the invariant parse, so "1
					// 234,5" becomes "1234.5" and gives 1234.5; a null or empty Value gives 0.
					result = decimal.Parse(entity.Value.Replace(",", ".").Replace(" ", string.Empty), System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowTrailingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent,
												   System.Globalization.CultureInfo.InvariantCulture);
				}
				SetAction(entity);
				return result;
			}
			catch (System.Exception ex)
			{
				throw new XsbParserException(System.String.Concat("Ошибка конвертации в Decimal поля ", entity.Name, ": ", entity.Value), ex);
			}
		}

		public static T? ConvertToEnum<T>(this XsbObject entity) where T: struct
		{
			var val = entity.Value;
			// Called before parsing, so the attribute changes even when the result is null.
			SetAction(entity);
			if (!System.Enum.TryParse(val, out T enumval))
			{
				return null;
			}

			return enumval;
		}
		public static System.Guid ConvertToGuid(this XsbObject entity)
		{
			if (System.Guid.TryParse(entity.Value, out System.Guid result))
			{
				SetAction(entity);
				return result;
			}

			return result;
		}
		public static string ConvertToString(this XsbObject entity)
		{
			try
			{
				string result = null;
				// An empty Value is returned as null, whereas ConvertToStringNoSpace returns an
				// empty string unchanged.
				if (!string.IsNullOrEmpty(entity.Value))
				{
					result = entity.Value;
				}
				SetAction(entity);
				return result;
			}
			catch (System.Exception ex)
			{
				throw new XsbParserException(System.String.Concat("Ошибка конвертации String поля ", entity.Name), ex);
			}
		}
		public static uint ConvertToUint(this XsbObject entity)
		{
			if (uint.TryParse(entity.Value, out uint res))
			{
				SetAction(entity);
				return res;
			}

			return res;
		}
		public static string ConvertToStringNoSpace(this XsbObject entity)
		{
			try
			{
				string result = entity.Value;
				result = result?.Replace(" ", "");
				SetAction(entity);
				return result;
			}
			catch (System.Exception ex)
			{
				throw new XsbParserException(System.String.Concat("Ошибка конвертации String поля ", entity.Name), ex);
			}
		}
		
		/// <summary>
		/// Only changes an attribute that already exists; an entity without "operation", or an
		/// object that is not an XsbEntity, is left unchanged.
		/// </summary>
		private static void SetAction(XsbObject obj)
		{
			if (obj is XsbEntity entity && entity.ElementAttributes.ContainsKey("operation"))
			{
				entity.ElementAttributes["operation"] = "100";
			}
		}
	}
}
