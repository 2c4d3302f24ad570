/*
 * Workplace record holding five free-text fields, each raising a change notification when set,
 * plus one computed display property.
 */
using Norrivio.Xsb.UtilsImport.Sys;

namespace Norrivio.Xsb.Model
{
	/// <summary>
	/// A plain entity whose Accept overload lets a visitor handle the workplace along with the
	/// other model types.
	/// </summary>
	public class МестоРаботы : EntityModel
	{
		private string должностьField;
		private string должностьПретендуемаяField;
		/// <summary>
		/// Stored as a string rather than a bool, so any text the user or the XML provides is kept
		/// as it is.
		/// </summary>
		private string имеетсяField;
		private string названиеОрганизацииField;
		private string родЗанятийField;

		/// <summary>
		/// Returns РодЗанятий unchanged and raises no notification of its own, so bindings to it
		/// refresh only if something else raises a change for this name.
		/// </summary>
		public string РодЗанятийДляПечати => РодЗанятий;

		public string Должность
		{
			get => должностьField;
			set
			{
				должностьField = value;
				RaisePropertyChanged(nameof(Должность));
			}
		}

		public string ДолжностьПретендуемая
		{
			get => должностьПретендуемаяField;
			set
			{
				должностьПретендуемаяField = value;
				RaisePropertyChanged(nameof(ДолжностьПретендуемая));
			}
		}

		public string Имеется
		{
			get => имеетсяField;
			set
			{
				имеетсяField = value;
				RaisePropertyChanged(nameof(Имеется));
			}
		}

		public string НазваниеОрганизации
		{
			get => названиеОрганизацииField;
			set
			{
				названиеОрганизацииField = value;
				RaisePropertyChanged(nameof(НазваниеОрганизации));
			}
		}

		public string РодЗанятий
		{
			get => родЗанятийField;
			set
			{
				родЗанятийField = value;
				RaisePropertyChanged(nameof(РодЗанятий));
			}
		}

		/// <inheritdoc />
		public override TResult Accept<TArg, TResult>(IModelNodeVisitor<TArg, TResult> visitor, TArg arg)
			=> visitor.Visit(this, arg);
	}
}
