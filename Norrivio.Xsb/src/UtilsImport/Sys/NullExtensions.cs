using System;
namespace Norrivio.Xsb.UtilsImport.Sys
{
	public static class NullExtensions
	{
		/// <summary>
		/// Если объект не null, то вызывает метод, иначе возвращает дефолт
		/// </summary>
		/// <typeparam name="TObj"></typeparam>
		/// <typeparam name="TResult"></typeparam>
		/// <param name="obj"></param>
		/// <param name="func"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		public static TResult GetIfNotNull<TObj, TResult>(this TObj obj, Func<TObj, TResult> func, TResult defValue = default) where TObj : class
		{
			if (obj != null)
			{
				return func(obj);
			}

			return defValue;
		}

		/// <summary>
		/// Если объект не null, то вызывает метод обработки, иначе ничего.
		/// </summary>
		/// <typeparam name="TObj"></typeparam>
		/// <param name="obj"></param>
		/// <param name="func"></param>
		public static void DoIfNotNull<TObj>(this TObj obj, Action<TObj> func) where TObj : class
		{
			if (obj != null)
			{
				func(obj);
			}
		}

		/// <summary>
		/// Замена для as
		/// </summary>
		/// <typeparam name="TResult"></typeparam>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static TResult As<TResult>(this object obj) where TResult : class
		{
			// Returns null when obj is null or is not a TResult, and never throws.
			return obj as TResult;
		}
	}
}
